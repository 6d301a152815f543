/*
 * Drives an NPC that patrols waypoints, pauses to face a "Warrior" for two seconds after one
 * enters its trigger, and chases a "Warewolf" that enters it, attacking within 0.9 units. Trigger
 * callbacks set visible, target and closestEnemy, which Update reads each frame to choose Patrol,
 * Idle or Battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AIScriptVIll : MonoBehaviour
    {
        public NavMeshAgent agent;
        ThirdPersonCharacter character;

        public GameObject target;
        public Animator mAnim;

        public GameObject[] waypoints;
        public int waypointInd;

        public bool visible;

        public float patrolSpeed = 0.5f;

        public GameObject closestEnemy;

        
        
        // Use this for initialization
        void Awake()
        {
            mAnim = GetComponent<Animator>();
            agent = GetComponent<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

            // The agent moves the transform but doesn't rotate it; in Patrol,
            // ThirdPersonCharacter.Move handles facing and animation.
            agent.stoppingDistance = 0.5f;
            agent.updatePosition = true;
            agent.updateRotation = false;
        }

        private void Start()
        {
            visible = false;

        }

        // Update is called once per frame
        private void Update()

        {
           // The attack parameter name includes a trailing space and must match the Animator
           // parameter exactly.
           if(visible == false && closestEnemy == null)
            {
                mAnim.SetBool("IsAttacking ", false);
                Patrol();
               
               
            }else if (visible == true && closestEnemy == null)
            {
                mAnim.SetBool("IsAttacking ", false);
                Idle();
                
            }

            // This is checked separately: once closestEnemy is set, neither branch above runs and
            // Battle takes over every frame.
            if (closestEnemy != null)
            {
                Battle();
            }
            
        }

        void Patrol()
        {
            agent.speed = patrolSpeed;
            agent.updatePosition = true;
            agent.updateRotation = false;

                // This needs at least one waypoint. Within 2 units the index advances and wraps,
                // so with 3 waypoints index 2 becomes 3 and then 0; the agent heads for the new
                // waypoint on the next frame.
                if (Vector3.Distance(transform.position, waypoints[waypointInd].transform.position) >= 2f)
                {
                    agent.SetDestination(waypoints[waypointInd].transform.position);
                    character.Move(agent.desiredVelocity, false, false);
                }

                else if (Vector3.Distance(transform.position, waypoints[waypointInd].transform.position) <= 2f)
                {
                    waypointInd++;
                    if (waypointInd >= waypoints.Length)
                    {
                        waypointInd = 0;
                    }
                }
                else
                {
                    character.Move(Vector3.zero, false, false);
                }
        }

        void Idle()
        {
            // Stop moving and point towards the target
            agent.velocity = Vector3.zero;
            character.Move(Vector3.zero, false, false);
            // With position updates off and rotation on, the agent only turns toward its path to
            // target, which must already have been set by a Warrior trigger.
            agent.updatePosition = false;
            agent.updateRotation = true;
            agent.SetDestination(target.transform.position);
        }

        void Battle()
        {
            // Update the destination of the agent to the enemy's current position
            agent.updatePosition = true;
            agent.updateRotation = false;
            agent.SetDestination(closestEnemy.transform.position);

            // Inside 0.9 units the attack animation plays; movement here comes from the agent
            // itself, not from character.Move.
            if (Vector3.Distance(transform.position, closestEnemy.transform.position) <= 0.9f)
            {
                mAnim.SetBool("IsAttacking ", true);
            }
            else if (Vector3.Distance(transform.position, closestEnemy.transform.position) > 0.9f || closestEnemy == null)
            {
                mAnim.SetBool("IsAttacking ", false);
            }
            

        }

        private void OnTriggerEnter(Collider coll)
        {
            if(coll.tag == "Warrior")
            {
                visible = true;
                mAnim.SetBool("Visible", true);
                target = coll.gameObject;
                // Each entry starts another Exit coroutine, so an earlier one can clear visibility
                // early: entries at 0 and 1.5 seconds end visibility at 2 seconds, not 3.5.
                StartCoroutine("Exit");
            }

             if (coll.CompareTag("Warewolf"))
            {
                closestEnemy = coll.gameObject;
            }

        }

        IEnumerator Exit()
        {
            yield return new WaitForSeconds(2);
            visible = false;
            mAnim.SetBool("Visible", false);
        }
    }
}
