using UnityEngine;

public class Force : MonoBehaviour {

	// FixedUpdate is called once per physics step
	void FixedUpdate () {
        // Pushes along world +Z every physics step, using the default ForceMode.Force.
        gameObject.GetComponent<Rigidbody>().AddForce(0, 0, 40);
	}
}
