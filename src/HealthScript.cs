/*
 * Tracks this character's health. Sword hits lose 7 during the Warrior's AL-tagged attack or 40
 * during an AR one, and Axe hits lose 7; each hit flags the hurt animation for 0.5 s and spawns
 * blood. Every frame it copies health to the slider and a static field, and at zero or below it
 * spawns the explosion and corpse objects and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour {
    public int localHealth = 100;
    /// <summary>
    /// Shared by every instance, so it holds the value from whichever instance's Update ran last;
    /// SliderControl reads it.
    /// </summary>
    public static int health;
    public bool alive;
    public Animator playeranim;
    Animator mAnim;
    GameObject player;
    public GameObject deadVillager;
    public GameObject boom;
    public GameObject blood;
    public Slider slider;
	// Use this for initialization
	void Awake () {
        player = GameObject.FindGameObjectWithTag("Warrior");
        playeranim = player.GetComponent<Animator>();
        mAnim = GetComponent<Animator>();
	}
	void Start () {
        alive = true;
	}
	
	// Update is called once per frame
	void Update () {
        health = localHealth;
        slider.value = localHealth;
        // Example: at 5 health an AL hit brings it to -2, and next frame this object spawns boom
        // and deadVillager and is destroyed.
        if (localHealth <= 0)
        {
            alive = false;
        }
        if (!alive)
        {
            Instantiate(boom, gameObject.transform.position, gameObject.transform.rotation);
            Instantiate(deadVillager, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter(Collider coll)
    {
        // The player's animator state tag, not the sword itself, sets the damage; a sword touch
        // outside AL and AR states does nothing.
        if (coll.CompareTag("Sword") && playeranim.GetCurrentAnimatorStateInfo(0).IsTag("AL"))
        {
            mAnim.SetBool("IsGettingDamage", true);
            localHealth -= 7;
            Instantiate(blood, gameObject.transform.position, Quaternion.identity);
            Invoke("StopDealingDamage", 0.5f);
           
        }
       else if (coll.CompareTag("Sword") && playeranim.GetCurrentAnimatorStateInfo(0).IsTag("AR"))
        {
            mAnim.SetBool("IsGettingDamage", true);
            localHealth -= 40;
            Instantiate(blood, gameObject.transform.position, Quaternion.identity);
            Invoke("StopDealingDamage", 0.5f);
        }
        if (coll.CompareTag("Axe"))
        {
            mAnim.SetBool("IsGettingDamage", true);
            localHealth -= 7;
            Instantiate(blood, gameObject.transform.position, Quaternion.identity);
            Invoke("StopDealingDamage", 0.5f);
        }
    }
    void StopDealingDamage()
    {
        mAnim.SetBool("IsGettingDamage", false);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.5f);
    }
    public void Slider()
    {
        slider.value = localHealth;
    }
}
