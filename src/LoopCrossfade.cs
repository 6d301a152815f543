using UnityEngine;

public class LoopCrossfade : MonoBehaviour {
    Animation animL;
	// Use this for initialization
	void Start () {
        animL = GetComponent<Animation>();
        // Makes the legacy Animation loop its clips by default.
        animL.wrapMode = WrapMode.Loop;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
