/*
 * Plays walking and hurt sounds as one-shots at a random volume between 0.1 and 1, so repeated
 * sounds vary.
 */
using UnityEngine;

public class Monsterwalk : MonoBehaviour {
    AudioSource audioSource;
    public AudioClip walkSound;
    public AudioClip hurt;
    float vol;

    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
	}
    void PlayMonsterWalkSound()
    {
        vol = Random.Range(0.1f, 1f);
        audioSource.PlayOneShot(walkSound, vol);
    }
    void MonsterHurt()
    {
        vol = Random.Range(0.1f, 1f);
        audioSource.PlayOneShot(hurt, vol);
    }
}
