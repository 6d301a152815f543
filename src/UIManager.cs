/*
 * Drives one level's flow. It pauses the game on load, plays an intro and a control guide chosen
 * from a stored setting, and unpauses after a skip delay or on the first click, trigger or Fire
 * press while paused. Each frame it recounts tagged objects into the on-screen counters and plays
 * a one-time clip when a stage is cleared. It ends the round through Win or Lose, which record the
 * result under the "Win" preference and load the game-over scene after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{


    /// <summary>
    /// Seconds of real time before the game unpauses on its own; set to zero once the player skips.
    /// </summary>
    public float skiptime = 17f;

    public GameObject firstText;

    /// <summary>
    /// Guard flags so each stage-clear clip is queued only once, even though the clearing
    /// conditions stay true on every later frame.
    /// </summary>
    private bool audioHelper;
    private bool audioHelperSecond;

    public Text skipText;
    public Text villagerCount;
    public GameObject[] villagerlistEN;
    public GameObject[] villagerlistPL;
    public int villagerNumber;
    public Text enemyCount;
    public GameObject[] enemylist;
    public int enemyNumber;

    public SpriteRenderer WinText;
    public SpriteRenderer LoseText;

    public int win;

    public GameObject FirstStage;
    public GameObject SecondStage;
    public GameObject ThirdStage;
    public GameObject ForthStage;

    public GameObject controlsGamepad;
    public GameObject controlsCardboard;

    public GameObject otherUI;

    private AudioSource source;

    public AudioClip firstAudio;
    public AudioClip controllerGuide;
    public AudioClip cardboardGuide;
    public AudioClip secondLong;
    public AudioClip winClip;

    public AudioClip stageOneEnd;
    public AudioClip stageTwoEnd;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        // -1 marks the round as undecided; Win writes 1 and Lose writes 0.
        PlayerPrefs.SetInt("Win", -1);
        controlsGamepad.SetActive(false);
        controlsCardboard.SetActive(false);
        otherUI.SetActive(false);

        WinText.gameObject.SetActive(false);
        LoseText.gameObject.SetActive(false);
        // Paused until StartGame runs; the coroutines wait in real time so they still count down
        // meanwhile.
        Time.timeScale = 0;
    }
    void Start()
    {
        source.PlayOneShot(firstAudio);
        StartCoroutine(UIControls(9));
        StartCoroutine(StartGame(skiptime));
    }

    void Update()
    {

        if ((Input.GetMouseButtonDown(0)) || (GvrViewer.Instance.Triggered) || (Input.GetButtonDown("Fire")))
        {
            // Input only skips while paused, so clicks during play don't restart StartGame.
            // StopAllCoroutines also cancels a pending UIControls, so the guide never appears
            // after a skip.
            if (Time.timeScale == 0)
            {
                skiptime = 0;
                StopAllCoroutines();
                StartCoroutine(StartGame(0));
            }

        }

        if (ForthStage.gameObject.activeInHierarchy)
        {
            // Runs every frame while the fourth stage is active, so Win is queued repeatedly. Win
            // rechecks the counts itself and acts only once.
            Invoke("Win",2f);
        }
        else if (villagerNumber == 0 && enemyNumber>0 && ForthStage.gameObject.activeInHierarchy)
        {
            
            Lose();
        }

        // Lose checks whether its text is already shown, so calling it every frame while health
        // stays at or below zero schedules a single restart.
        if(CharControl.playerHealth<=0)
        {
            Lose();
        }
               

        enemylist = GameObject.FindGameObjectsWithTag("Warewolf");
        enemyNumber = enemylist.Length;
        enemyCount.text = "" + enemyNumber;

        villagerlistPL = GameObject.FindGameObjectsWithTag("Player");
        villagerlistEN = GameObject.FindGameObjectsWithTag("Enemy");
        // Adds one to the tagged counts, so this counter never drops below 1; e.g. 2 "Player" plus
        // 3 "Enemy" objects show 6.
        villagerNumber = villagerlistEN.Length + villagerlistPL.Length +1;
        villagerCount.text = "" + villagerNumber;

        // Fires when only the first stage is active and no "Warewolf" objects remain, using the
        // count refreshed just above in the same frame.
        if(FirstStage.activeInHierarchy && SecondStage.activeInHierarchy==false && ThirdStage.activeInHierarchy == false && audioHelper==false && enemyNumber==0)
        {
            source.clip = stageOneEnd;
            source.PlayDelayed(1.5f);
            audioHelper = true;
        }

        if(SecondStage.activeInHierarchy && ThirdStage.activeInHierarchy == false && enemyNumber == 0 && audioHelperSecond ==false)
        {
            source.clip = stageTwoEnd;
            source.PlayDelayed(1.5f);
            audioHelperSecond = true;
        }
        
            

    }

    private IEnumerator UIControls(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        // 0 selects the cardboard guide, 1 the gamepad guide; any other stored value shows
        // neither.
        if (PlayerPrefs.GetInt("Controller") == 0)
        {
            source.PlayOneShot(cardboardGuide);
            controlsCardboard.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Controller") == 1)
        {
            source.PlayOneShot(controllerGuide);
            controlsGamepad.gameObject.SetActive(true);
        }
        yield return new WaitForSecondsRealtime(7);
    }

    private IEnumerator StartGame(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        
        // Both guide objects are destroyed whether or not UIControls ever showed them.
        Destroy(controlsCardboard);
        Destroy(controlsGamepad);
        source.Stop();
        source.PlayOneShot(secondLong);
        Time.timeScale = 1;
        otherUI.SetActive(true);
        source.PlayOneShot(secondLong);
        Destroy(skipText);
        Destroy(firstText, 5f);
        
    }

    void Win()
    {
        // When enemies remain this returns without effect, so the Invoke queued each frame from
        // Update keeps retrying until the count reaches zero.
        if(villagerNumber>0 && enemyNumber ==0)
        {
            if (!WinText.gameObject.activeInHierarchy)
            {
                WinText.gameObject.SetActive(true);
                PlayerPrefs.SetInt("Win", 1);
                source.PlayOneShot(winClip);
                Invoke("Restart", 10f);
            }
        }
        else
        {
          return;
        }
        

    }

    void Lose()
    {
        if(!LoseText.gameObject.activeInHierarchy)
        {
        LoseText.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Win", 0);
            Invoke("Restart", 5f);
        }
    }
    void Restart()
    {
        SceneManager.LoadScene("GameOverScene");
    }

    
}
