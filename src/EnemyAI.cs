/*
 * Steers a NavMeshAgent enemy toward whichever is nearer on the ground plane: the Warrior-tagged
 * player, or the villager target set by Detection. It turns by hand and sets walk and attack
 * animator parameters from the agent's speed and distance. Once the player is dead it falls back
 * to Player- or Enemy-tagged objects. Update stops while this object's renderer is off screen.
 * AttackPlay and RoarWhilePlaying play the attack and roar sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{

    public Animator anim;
    GameObject warrior;
    Transform player;
    NavMeshAgent agent;
    float speed;
    Slider healthbar;
    AudioSource source;
    public AudioClip roar;
    public AudioClip attack;
    public GameObject villager;
    float villagerDistance;
    public float playerDistance;
    void Awake()
    {
        source = GetComponent<AudioSource>();
        warrior = GameObject.FindGameObjectWithTag("Warrior");

        player = warrior.transform;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }
    // Use this for initialization
    void Start ()
    {
        agent.updatePosition = true;
        // Rotation is applied in Update with Slerp, so the agent only moves the position.
        agent.updateRotation = false;
        agent.stoppingDistance = 1.2f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 directionToPlayer = player.position - transform.position;
        // Zeroing y measures flat distance, so height differences do not affect target choice or
        // attack range.
        directionToPlayer.y = 0;
        playerDistance = directionToPlayer.magnitude;
        if(villager != null)
        {
            Vector3 directionToVillager = villager.transform.position - transform.position;
            directionToVillager.y = 0;
            villagerDistance = directionToVillager.magnitude;
            // Equal distances match neither branch here or below, so rotation and destination stay
            // as they were that frame.
            if (CharControl.alive && playerDistance < villagerDistance)
            { 
                // A Slerp factor of 0.2 covers a fifth of the remaining turn each frame, so the
                // turning rate depends on frame rate.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(directionToPlayer), 0.2f); 
            }
            else if (CharControl.alive == false || playerDistance > villagerDistance)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(directionToVillager), 0.2f);
            }
            if (  playerDistance > 1.1f && CharControl.alive && playerDistance < villagerDistance)
            {
                agent.SetDestination(player.transform.position);
            }
            else if ( villagerDistance > 1.1f && VillagerGettingDamage.publicAlive && playerDistance > villagerDistance)
            {
                agent.SetDestination(villager.transform.position);
            }
        }
        else if(villager == null)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(directionToPlayer), 0.2f);
            agent.SetDestination(player.transform.position);
        }
        // A speed of exactly 0.1 matches neither branch below and keeps the previous IsWalking
        // value.
        speed = Mathf.Abs(agent.velocity.magnitude);
        anim.SetFloat("Walking", speed);
        if (speed > 0.1f)
        {
            anim.SetBool("IsWalking", true);
        }
        else if(speed<0.1f)
        {
            anim.SetBool("IsWalking", false);
        }
        // villagerDistance keeps its last value while villager is null.
        if ((playerDistance <= 1.1f && speed < 0.2f) || (villagerDistance <= 1.1f && speed < 0.2f))
        {
            anim.SetBool("IsAttacking", true);
        }
        else
        {
            anim.SetBool("IsAttacking", false);
        }
        // After the player dies, an existing target is chased directly; with none, the first
        // Player-tagged object, or else an Enemy-tagged one, becomes the target for later frames.
        if (!CharControl.alive && villager != null)
        {
            agent.SetDestination(villager.transform.position);
        }
        else if (!CharControl.alive && villager == null)
        {
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                villager = GameObject.FindGameObjectWithTag("Player");
            }
            else if (GameObject.FindGameObjectWithTag("Enemy") != null)
            {
                villager = GameObject.FindGameObjectWithTag("Enemy");
            }
        }
    }

    /// <summary>
    /// Disabling the component stops Update, so the agent keeps its last destination while unseen
    /// until OnBecameVisible re-enables it.
    /// </summary>
    void OnBecameInvisible()
    {
        Debug.Log("OnBecameInvisible");
        enabled = false;

    }
    private void OnBecameVisible()
    {
        enabled = true;
    }
    private void AttackPlay()
    {
        source.clip = attack;
        source.PlayScheduled(-0.07);
    }
    void RoarWhilePlaying()
    {
        source.PlayOneShot(roar);
    }


   
}
