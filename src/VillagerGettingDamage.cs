/*
 * Tracks a villager's health, which drops by 15 when it touches an "EnemyHit" trigger while the
 * "Warewolf" animator plays a state tagged "hitting". Each frame it swaps in a dead villager at
 * zero health, and under an "Enemy"-tagged root at 50 or less it hides the mesh, spawns ware once
 * and destroys the root after two seconds.
 */
using UnityEngine;
using System.Collections;

public class VillagerGettingDamage : MonoBehaviour {

	public GameObject Enemy;
	public Animator enemyAnim;
	public Animator vAnim;
	public int localHealth = 100;
	public bool alive;
	public GameObject deadVillager;
	public static bool publicAlive;
	public GameObject ware;
	public GameObject boom;
	bool once;

	void Awake()
	{
		alive = true;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This static holds the value from whichever instance ran Update last.
		publicAlive = alive;

		// From 100, seven hits of 15 are needed to reach -5.
		if (localHealth <= 0)
		{
			alive = false;
		}

		if (alive == false)
		{
			Instantiate (deadVillager, gameObject.transform.position, gameObject.transform.rotation);
			Destroy (transform.parent.gameObject);
		}
		else
		{
			vAnim.SetBool ("Dead", false);

		}


		if (GameObject.FindGameObjectWithTag ("Warewolf"))
		{

			// These lookups run only while the references are unset, so the first match found is
			// kept.
			if (Enemy == null)
			{
				Enemy = GameObject.FindGameObjectWithTag ("Warewolf");
			}

			if (enemyAnim == null)
			{
				enemyAnim = Enemy.GetComponent<Animator>();
			}
		}

		if (gameObject.transform.root.tag == "Enemy" && localHealth <= 50)
		{
			StartCoroutine ("Wait");
			boom.SetActive (true);
			GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
			// Without this flag, ware would be spawned every frame, because this branch keeps
			// running once health is 50 or less.
			if (!once)
			{
				Instantiate (ware, gameObject.transform.position, gameObject.transform.rotation);
				once = true;
			}
			StartCoroutine ("Destroy");
		}


	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("EnemyHit"))
		{
			// enemyAnim must already be assigned here, and it is assigned only after a "Warewolf"
			// object has been found.
			if  (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("hitting"))
			{
				localHealth -= 15;
			}
		}
	}

	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (1);
	}

	IEnumerator Destroy ()
	{
		boom.SetActive (true);
		yield return new WaitForSeconds (2);
		// This removes the whole hierarchy root, not just this object.
		Destroy (gameObject.transform.root.gameObject);
	}
}
