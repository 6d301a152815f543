/*
 * Pickup trigger for the Warrior: a Life pack restores health to 200 only if it is below that, and
 * an Energy pack grants the charge only if none is held; each vanishes only when used.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {
    public int healthcheck;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        healthcheck = CharControl.playerHealth;
	}
    void OnTriggerEnter (Collider coll)
    {
        if(coll.gameObject.tag == "Warrior")
        {
            if(gameObject.tag == "Life" && CharControl.playerHealth<200)
            {
                CharControl.playerHealth = 200;
                Destroy(this.gameObject);
            }
            if (gameObject.tag == "Energy" && CharControl.energy == false)
            {
                CharControl.energy = true;
                Destroy(this.gameObject);
            }
        }
    }
}
