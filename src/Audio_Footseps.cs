/*
 * Plays footstep and attack clips as one-shots on the attached AudioSource.
 */
using UnityEngine;

public class Audio_Footseps : MonoBehaviour
{
    private AudioSource audioSource;

    public AudioClip walkSound;

    public AudioClip attackSounds;

    float vol;


    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
	}

    void PlayWalkSound()
    {
        // Each step gets a random volume between 0.1 and 1, so repeated steps vary.
        vol = Random.Range(0.1f, 1f);
        audioSource.PlayOneShot(walkSound, vol);
    }

    void PlayAttackSound()
    {
        audioSource.PlayOneShot(attackSounds);
    }
}
