using UnityEngine;

/// <summary>
/// Rotate object so Z forward matches direction to target transform.
/// </summary>
public class LookAtBehaviour : MonoBehaviour {

	/// <summary>
	/// Target transform.
	/// </summary>
	public Transform Target;

	// Use this for initialization
	void Start () { 
	
	}
	
	// Update is called once per frame
	void Update () {
		// Make sure our target is not null first :)
		if(Target != null){
			// Turns the forward axis toward the target's position every frame, with world up kept
			// as up.
			transform.LookAt(Target);
		}
	}
}
