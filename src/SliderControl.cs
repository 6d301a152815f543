using UnityEngine;
using UnityEngine.UI;

public class SliderControl : MonoBehaviour
{
    public Slider healthbar;
    public int health;
	// Use this for initialization
	void Awake ()
    {
        healthbar = GetComponent<Slider>();
	}
	void Start ()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Shows the static HealthScript.health, which holds the last instance's value.
        health = HealthScript.health;
        healthbar.value = health;
	}
}
