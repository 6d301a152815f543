/*
 * Switches the music on the attached AudioSource to the war clip while any "Warewolf"-tagged
 * object exists, and back to the peace clip when none does.
 */
using UnityEngine;

public class AudioControlTheme : MonoBehaviour
{

    private AudioSource source;

    public AudioClip peace;
    public AudioClip war;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }
	
	void Update ()
    {
	    // Checking the current clip makes each switch fire once per transition.
	    if (GameObject.FindGameObjectWithTag("Warewolf") && source.clip == peace)
        {
            source.clip = war;
            source.volume += 0.2f;
            source.PlayDelayed(2);
        }
      else  if (!GameObject.FindGameObjectWithTag("Warewolf") && source.clip == war)
        {
            source.clip = peace;
            source.volume -= 0.2f;
            source.PlayDelayed(2);
        }

	}
}
