/*
 * Stores whether the player chose Cardboard mode as the PlayerPrefs int "Cardboard" (1 with, 0
 * without) and loads "WindowsScene"; Awake resets the value to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cardboard : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
        PlayerPrefs.SetInt("Cardboard", 0);
    }
	
	void Start ()
    {
	}

    void Update()
    {
    }

    public void WithCardboard()
    {
        PlayerPrefs.SetInt("Cardboard", 1);
        SceneManager.LoadScene("WindowsScene");
    }

    public void WithoutCardboard()
    {
        PlayerPrefs.SetInt("Cardboard", 0);
        SceneManager.LoadScene("WindowsScene");

    }
}
