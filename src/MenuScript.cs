/*
 * Resets the "Cardboard" and "Controller" PlayerPrefs flags on wake and, in build index 3, shows
 * the win or lose text based on the "Win" pref. In that scene it turns the parent to follow the
 * head's yaw each frame, and its public methods load play scenes and set the controller flag.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuScript : MonoBehaviour
{
    public GameObject winText;
    public GameObject loseText;
    public GameObject canvas;
    public GameObject head;
    public GameObject parent;

	// Use this for initialization
	void Awake ()
    {
        PlayerPrefs.SetInt("Cardboard", 0);
        if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            // Both texts are hidden first so that only one ends up shown.
            winText.gameObject.SetActive(false);
            loseText.gameObject.SetActive(false);
            // Any other value shows the lose text, including an unset key, which GetInt reads as
            // 0.
            if (PlayerPrefs.GetInt("Win") == 1)
            {
                winText.gameObject.SetActive(true);
            }
            else
            {
                loseText.gameObject.SetActive(true);
            }
        }
        PlayerPrefs.SetInt("Controller", 0);
    }
	void Start()
    {
        // Only the yaw is copied, so the parent stays level: a head at (30, 90, 0) gives a parent
        // at (0, 90, 0).
        parent.transform.rotation = Quaternion.Euler(0, head.transform.rotation.eulerAngles.y, 0);
    }
	// Update is called once per frame
	void Update ()
    {
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            parent.transform.rotation = Quaternion.Euler(0, head.transform.rotation.eulerAngles.y, 0);
        }
    }
    public void RestartScene()
    {
        PlayerPrefs.SetInt("Cardboard", 0);
        SceneManager.LoadScene("NewGame");
        PlayerPrefs.SetInt("Controller", 0);

    }
    public void PlayWithController()
    {
        SceneManager.LoadScene("WindowsScene");
        // LoadScene finishes on the next frame, so this flag is set before the new scene starts.
        PlayerPrefs.SetInt("Controller", 1);
    }
    public void PlayWithOutController()
    {
        SceneManager.LoadScene("Cardboard");
        PlayerPrefs.SetInt("Controller", 0);
        PlayerPrefs.SetInt("Cardboard", 0);
    }
}
