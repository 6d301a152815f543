using UnityEngine;

public class DestroyBloodPartice : MonoBehaviour {

    public float destroyTimer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // This is rescheduled every frame. The earliest call destroys the object after
        // destroyTimer seconds.
        Invoke("Destroy", destroyTimer);		
	}
    void Destroy()
    {
        Destroy(gameObject);
    }
}
