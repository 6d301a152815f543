using UnityEngine;

public class RandomWare : MonoBehaviour {
    public int number;

	// Use this for initialization
	void Awake () {
        // The int Range gives 0 or 1, so about half become Enemy-tagged. SwapScript turns those
        // into werewolves.
        number = Random.Range(0, 2);
        if (number == 1)
        {
            gameObject.tag = "Enemy";
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
