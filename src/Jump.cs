using UnityEngine;

// This class basically allows the hero to jump: if the user press the jump inside the 
// game, the hero gets an higher y force which allow him to jump. For this to work,
// include into the hero's inspector this script (drag and drop).

public class Jump : MonoBehaviour {

	

	// Update is called once per frame
	void Update () 
    {
		// Fires on button release, once per press; there is no ground check, so repeated presses
		// stack impulses.
		if (Input.GetButtonUp ("Jump")) 
        {
            gameObject.GetComponent<Rigidbody> ().AddForce (0, 4, 0, ForceMode.Impulse); 
        }
	}
}
