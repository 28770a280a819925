using UnityEngine;

/// <summary>
/// Has no fields or logic, so adding it changes no behaviour.
/// </summary>
public class ColliderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
