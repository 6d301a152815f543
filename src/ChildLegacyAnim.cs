/*
 * Loops a legacy animation, switching to salute while a Warrior-tagged collider is inside this
 * trigger and back to idle when it leaves.
 */
using UnityEngine;

public class ChildLegacyAnim : MonoBehaviour
{
    Animation animL;
    // Use this for initialization
    void Start()
    {
        animL = GetComponent<Animation>();
        animL.wrapMode = WrapMode.Loop;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider coll)
    {

        if (coll.tag == "Warrior")
        {
            animL.CrossFade("salute");
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Warrior")
        {
            animL.CrossFade("idle");
        }
    }
}
