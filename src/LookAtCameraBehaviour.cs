using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {

	

    private void Start()
    {

    }
	
	
	private void Update () {	

        // With no camera tagged MainCamera, the object keeps its last rotation.
        if (Camera.main == null)
            return; // no camera, probably before init or something else.

        // rotate our transform to look at the camera position, but restrict it to the Y axis for when using it in billboard maxmode.
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));

	}
}
