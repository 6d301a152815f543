/*
 * Drives the player character each frame. Input from the mouse, the Cardboard viewer trigger or
 * the Fire button becomes animator attack flags. Forward walking comes from how far the VR camera
 * is tilted down, or from the Vertical axis, and a CharacterController moves the body with gravity
 * applied by hand. Update raises the attack flags, and coroutines or Invoke-scheduled methods
 * clear them later, so each combo stage runs on timers. Health, life and energy are static fields
 * shared with other scripts: HealthPack refills health and energy, EnemyAI reads alive, and enemy
 * hit colliders lower health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CharControl : MonoBehaviour
{
    private Animator anim;
    private float vSpeed;
    public CharacterController controller;
    public Camera thirdPersonCam;
    public Camera firstPersonCam;
    public static Vector3 vel;
    Vector3 mVel;
    public AudioClip jumpSound;
    public AudioClip landSound;
    public AudioClip swordOne;
    AudioSource source;
    /// <summary>
    /// Static so enemy scripts can read it. PlayerStatus recomputes it from playerHealth, but only
    /// while it is true, so once false it stays false; within this class only Start sets it back to
    /// true.
    /// </summary>
    public static bool alive;
    /// <summary>
    /// Starts at 200 in Start, which is also the cap HealthPack refills to; each qualifying enemy
    /// hit subtracts 10, so 20 hits from full health kill.
    /// </summary>
    public static int playerHealth;
    public Slider healthbar;
    public Animator enemyAnim;
    public GameObject Enemy;
    public static bool firstpersonmode;
    /// <summary>
    /// Walk factor multiplied by speed: it ramps up while the player looks down, or follows the
    /// Vertical axis when altInput is on.
    /// </summary>
    public float IsWalking;
    public Transform vrCamera;
    /// <summary>
    /// Pitch in degrees at or above which the VR camera counts as looking down and walking starts.
    /// </summary>
    public float moveAngle;
    /// <summary>
    /// Static charge flag: an Energy pickup sets it, it sends the next attack press to the right
    /// attack, and StopRight clears it.
    /// </summary>
    public static bool energy;
    public GameObject energyParticle;
    public int counter;
    public bool altInput;
    public int phase;

    public float speed = 6.0f;           // How fast the player walks forward/backward.
    public float rotationSpeed = 100.0f; // How fast the player turns. Edit this each Update, if you want.
    public float jumpSpeed = 3.5f;       // How high the player flies when jumping.
    private float gravity = 9.8f;       // Pulls the player down.
    private void Awake()
    {
        altInput = false;
        energyParticle.SetActive(false);
        energy = false;
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();


    }
    void Start()
    {
        // A Cardboard value of 0 means local play and 1 means the headset; any other value leaves
        // the animator flag untouched.
        if (PlayerPrefs.GetInt("Cardboard") == 0)
        {
            anim.SetBool("Cardboard", false);
        }
        else if (PlayerPrefs.GetInt("Cardboard") == 1)
        {
            anim.SetBool("Cardboard", true);
        }
        IsWalking = 0.0f;
        firstpersonmode = false;
        playerHealth = 200;
        alive = true;
        firstPersonCam.gameObject.SetActive(true);

        // Controller 1 switches walking to the Vertical axis; values other than 0 or 1 keep the
        // false set in Awake.
        if (PlayerPrefs.GetInt("Controller") == 0)
        {
            altInput = false;
        }
        else if (PlayerPrefs.GetInt("Controller") == 1)
        {
            altInput = true;
        }
    }
    void Update()
    {
        //local
        if (PlayerPrefs.GetInt("Cardboard") == 0)
        {
            // Without a charge, a press starts the left attack. FirstPhase clears it after 1 s. With a
            // charge, the same press goes to the right attack instead.
            if ((Input.GetMouseButtonDown(0) && !energy) || (GvrViewer.Instance.Triggered == true && !energy) || (Input.GetButtonDown("Fire") && !energy))
            {
                anim.SetBool("AttackLeft", true);
                // The state name is matched exactly, trailing space included. Pressing again while
                // this state plays chains to the second stage, and pressing during attack04 chains
                // to the third.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack Left ") && (Input.GetMouseButtonDown(0) && !energy || GvrViewer.Instance.Triggered && !energy || Input.GetButtonDown("Fire") && !energy))
                {
                    Invoke("SecondAttackStage", 0);
                }
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack04") && (Input.GetMouseButtonDown(0) && !energy || GvrViewer.Instance.Triggered && !energy || Input.GetButtonDown("Fire") && !energy))
                {
                    Invoke("ThirdAttackStage", 0);
                }
                // Every press starts its own FirstPhase, so the first coroutine clears AttackLeft
                // 1 s after the first press even if later presses follow.
                StartCoroutine(FirstPhase());
            }
            else
            {
                if ((Input.GetMouseButtonDown(0) && energy || GvrViewer.Instance.Triggered == true && energy) || (Input.GetButtonDown("Fire") && energy))
                {
                    anim.SetBool("AttackRight", true);
                    // StopRight clears AttackRight and spends the energy charge 1 s later.
                    Invoke("StopRight", 1.0f);

                }
            }
        }
        //cardboard
        if (PlayerPrefs.GetInt("Cardboard") == 1)
        {
            // In Cardboard mode a press picks a random combo stage instead of chaining by animator
            // state.
            if (Input.GetMouseButtonDown(0) || GvrViewer.Instance.Triggered == true || Input.GetButtonDown("Fire"))
            {
                if (!energy)
                {
                    CardboardAttack();
                }
                else
                {
                    anim.SetBool("AttackRight", true);
                    Invoke("StopRight", 1.0f);
                }

            }
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("AL") || anim.GetCurrentAnimatorStateInfo(0).IsTag("AR"))
        {
            IsWalking = 0.0f;
        }
        if (energy)
        {
            energyParticle.SetActive(true);
        }
        else
        {
            energyParticle.SetActive(false);
        }
        // eulerAngles.x wraps into 0 to 360, so looking down gives small positive values and
        // looking up gives values near 360, which the < 90 check excludes. Example: at 0.9 with a
        // 0.1 s frame, the sum 0.92 is scaled to 1.104; once the sum passes 1 it clamps to 1 and
        // settles at 1.2.
        if (vrCamera.eulerAngles.x >= moveAngle)
        {
            if (vrCamera.eulerAngles.x < 90.0f && altInput == false)
            {
                IsWalking += Time.deltaTime / 5.0f;
                IsWalking = Mathf.Clamp01(IsWalking) * 1.2f;
            }
            else
            {
                IsWalking = 0.0f;
            }
        }
        else
        {
            IsWalking = 0.0f;
        }
        // With altInput the axis overrides the head-tilt result, and backward input gives negative
        // values.
        if (altInput)
        {
            IsWalking = Input.GetAxis("Vertical");
        }
        if (alive)
        {
            // Enemy and enemyAnim are filled only while null, from the first Warewolf-tagged
            // object found; OnTriggerEnter depends on enemyAnim being set.
            if (GameObject.FindGameObjectWithTag("Warewolf"))
            {
                if (Enemy == null) { Enemy = GameObject.FindGameObjectWithTag("Warewolf"); }
                if (enemyAnim == null) { enemyAnim = Enemy.GetComponent<Animator>(); }
            }
            // Horizontal velocity in units per second; y is replaced by the vertical speed below.
            Vector3 forwardMove = transform.forward * IsWalking * speed;
            // Apply gravity. Gravity is multiplied by deltaTime twice (once here, and once below
            // when the moveDirection is multiplied by deltaTime). This is because gravity should be applied
            // as an acceleration (ms^-2)

            if (controller.isGrounded)
            {
                // Landing resets the fall speed so gravity does not pile up while standing. The
                // gravity step that follows still adds a small downward push each frame, which
                // keeps the controller touching the ground.
                vSpeed = 0;
            }

            // Move the controller.
            transform.Rotate(0, (Input.GetAxis("Horizontal") * rotationSpeed) * Time.deltaTime, 0);
            vSpeed -= gravity * Time.deltaTime;
            forwardMove.y = vSpeed;
            // Backward input halves the whole move, vertical part included. Example: speed 6 and
            // IsWalking -1 give -6 units/s, moved at -3.
            if (Input.GetAxis("Vertical") < 0)
            {
                controller.Move((forwardMove / 2) * Time.deltaTime);
            }
            else
            {
                controller.Move(forwardMove * Time.deltaTime);
            }
            // The right mouse button triggers the right attack even without energy, and StopRight
            // still clears energy afterwards.
            if (Input.GetMouseButtonDown(1)) // right attack
            {
                anim.SetBool("AttackRight", true);
                Invoke("StopRight", 1.0f);
            }

            // Any horizontal motion sets running. The float parameter is -0.6 while backing up and
            // 1 otherwise, and IsRunningBack is only cleared once motion stops.
            if (forwardMove.x != 0.0f || forwardMove.z != 0.0f)
            {
                anim.SetBool("IsRunning", true);
                if (Input.GetAxis("Vertical") < 0)
                {
                    anim.SetBool("IsRunningBack", true);
                    anim.SetFloat("IsRunningBackf", -0.6f);
                }
                else
                {
                    anim.SetFloat("IsRunningBackf", 1.0f);
                }
            }
            else
            {
                anim.SetBool("IsRunning", false);
                anim.SetBool("IsRunningBack", false);
            }
            // Health is checked after moving, and Dead is set in the same frame health reaches 0;
            // later frames skip this whole block because alive is false.
            PlayerStatus();
            healthbar.value = playerHealth;
            if (alive == false)
            {
                anim.SetBool("Dead", true);
            }
        }
    }

    /// <summary>
    /// Clears the left attack flag and IsJumping one second after starting; overlapping runs from
    /// repeated presses each clear the flags on their own schedule.
    /// </summary>
    IEnumerator FirstPhase()
    {
        yield return new WaitForSeconds(1f);
        anim.SetBool("IsJumping", false);
        anim.SetBool("AttackLeft", false);
    }

    /// <summary>
    /// The 0.9 s delay sets how long the second combo flag stays on.
    /// </summary>
    IEnumerator SecondPhase()
    {
        yield return new WaitForSeconds(0.9f);
        anim.SetBool("SecondAttack", false);
    }
    /// <summary>
    /// The 2.5 s delay sets how long the third combo flag stays on.
    /// </summary>
    IEnumerator ThirdPhase()
    {
        yield return new WaitForSeconds(2.5f);
        anim.SetBool("ThirdAttack", false);
    }
    void StopRight()
    {
        anim.SetBool("AttackRight", false);
        energy = false;
    }
    /// <summary>
    /// Zero or negative health counts as dead.
    /// </summary>
    void PlayerStatus()
    {
        if (playerHealth <= 0)
        {
            alive = false;
        }
        else
        {
            alive = true;
        }
    }
    /// <summary>
    /// Damage needs both an EnemyHit-tagged collider and the cached enemy animator in a state
    /// tagged hitting, so touching a claw outside an attack does nothing.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("EnemyHit"))
        {
            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("hitting"))
            {
                playerHealth -= 10;
            }
        }
    }
    /// <summary>
    /// Public entry that starts the left attack with the same 1 s clear-down as Update.
    /// </summary>
    public void AttackVR()
    {
        anim.SetBool("AttackLeft", true);
        StartCoroutine(FirstPhase());
    }
    void SecondAttackStage()
    {
        anim.SetBool("SecondAttack", true);
        StartCoroutine(SecondPhase());
    }
    void ThirdAttackStage()
    {
        anim.SetBool("ThirdAttack", true);
        StartCoroutine(ThirdPhase());
    }
    /// <summary>
    /// Picks stage 0, 1 or 2 at random, since Random.Range with int bounds excludes the max. The
    /// stage fires only when the other two stage flags are off; otherwise the press is ignored.
    /// </summary>
    void CardboardAttack()
    {
        phase = Random.Range(0, 3);
        if (phase == 0 && !anim.GetBool("SecondAttack") && !anim.GetBool("ThirdAttack"))
        {
            anim.SetBool("AttackLeft", true);
            StartCoroutine(FirstPhase());
        }
        else if (phase == 1 && !anim.GetBool("AttackLeft") && !anim.GetBool("ThirdAttack"))
        {
            Invoke("SecondAttackStage", 0);
        }
        else if (phase == 2 && !anim.GetBool("SecondAttack") && !anim.GetBool("AttackLeft"))
        {
            Invoke("ThirdAttackStage", 0);
        }
    }
}
