using UnityEngine;

public class Force : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Pushes along world +Z every rendered frame, using the default ForceMode.Force.
        gameObject.GetComponent<Rigidbody>().AddForce(0, 0, 40);
	}
}
