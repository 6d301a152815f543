/*
 * Advances level stages and a guide arrow. Trigger objects tagged 2c, 3c or 4c activate the next
 * stage when the Warrior enters and no Warewolf-tagged objects remain. Activating stage three or
 * four also hides the stage two steps back. Every frame the arrow keeps only its yaw and points at
 * the next stage's collider, and it is switched off once the fourth stage is active.
 */
using UnityEngine;

public class Stages : MonoBehaviour {
    public GameObject first;
    public GameObject second;
    public GameObject third;
    public GameObject fourth;
    public GameObject arrow;
    public GameObject[] colls;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Quaternion arrowRotation = arrow.transform.rotation;
        arrowRotation.x = 0;
        arrowRotation.z = 0;
        arrow.transform.rotation = arrowRotation;
        // Branch order matters: colls[0] is targeted only while stages two to four are all
        // inactive, and colls needs at least three entries.
        if (second.activeInHierarchy==false && fourth.activeInHierarchy == false && third.activeInHierarchy == false)
        {
            arrow.transform.LookAt(colls[0].transform);
        }
        else if (third.activeInHierarchy==false && second.activeInHierarchy==true )
        {
            arrow.transform.LookAt(colls[1].transform);
        }
        else if(fourth.activeInHierarchy==false && third.activeInHierarchy == true)
        {
            arrow.transform.LookAt(colls[2].transform);
        }
        else if (fourth.activeInHierarchy==true)
        {
            arrow.gameObject.SetActive(false);
        }
	}
    void OnTriggerEnter (Collider coll)
    {
        if (GameObject.FindGameObjectsWithTag("Warewolf").Length == 0 && coll.CompareTag("Warrior") && gameObject.tag == "2c" && second.activeInHierarchy == false)
        {
            second.SetActive(true);
        }
        if (GameObject.FindGameObjectsWithTag("Warewolf").Length == 0 && coll.CompareTag("Warrior") && gameObject.tag == "3c" && third.activeInHierarchy == false)
        {
            first.SetActive(false);
            third.SetActive(true);
        }
        if (GameObject.FindGameObjectsWithTag("Warewolf").Length == 0 && coll.CompareTag("Warrior") && gameObject.tag == "4c" && fourth.activeInHierarchy == false)
        {
            second.SetActive(false);
            fourth.SetActive(true);
        }
    }
}
