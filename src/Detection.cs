/*
 * Sensing trigger for the parent EnemyAI: the latest Player-, Enemy- or Monk-tagged collider to
 * enter becomes that AI's villager target, replacing any earlier one.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
    public GameObject triggeredVill;
    GameObject Main;
	// Use this for initialization
	void Start () {
        Main = gameObject.transform.GetComponentInParent<EnemyAI>().gameObject;
	}
	
	// Update is called once per frame
	void Update() { }
	void OnTriggerEnter (Collider coll)
    {
        if(coll.CompareTag("Player")|| coll.CompareTag("Enemy") || coll.CompareTag("Monk"))
        {
            triggeredVill = coll.gameObject;
            if (triggeredVill != null)
            {
                Main.GetComponent<EnemyAI>().villager = triggeredVill;
            }
        }
    }
}
