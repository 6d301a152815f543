/*
 * Reacts to the Warrior entering this trigger. An Enemy-tagged object shows its explosion, hides
 * its mesh, spawns one ware object and destroys itself after 2 seconds. A Player- or Monk-tagged
 * object instead drops one random kit next to itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwapScript : MonoBehaviour {
    public GameObject ware;
    public GameObject boom;
    /// <summary>
    /// Stops repeated trigger entries from spawning more than one ware or kit.
    /// </summary>
    bool once;
    public GameObject[] kits;
    // Use this for initialization
    void Start () {
        once = false;
    }
	
	// Update is called once per frame
	void Update () {
        
	}
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Warrior" && gameObject.tag == "Enemy")
        {
            StartCoroutine("Wait");
            boom.SetActive(true);
            GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
            if (!once)
            {
                Instantiate(ware, gameObject.transform.position, gameObject.transform.rotation);
                once = true;
            }
            StartCoroutine("Destroy");
        }
        else if (coll.tag == "Warrior" && gameObject.tag == "Player" || coll.tag=="Warrior" && gameObject.tag=="Monk")
        {
            if (!once)
            {
                // The int Random.Range excludes its max, so any index from 0 to kits.Length minus
                // 1 can be picked; the 0.3 offset sets the kit diagonally beside the object.
                Instantiate(kits[UnityEngine.Random.Range(0, kits.Length)], gameObject.transform.position+new Vector3(0.3f,0,0.3f), Quaternion.identity);
                once = true;
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
    }
    IEnumerator Destroy()
    {
        boom.SetActive(true);
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }
}
