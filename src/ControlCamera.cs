using UnityEngine;

public class ControlCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Moves forward at 40 units per second, only while the game panel is shown.
        if (GUIManager.GuiInstance.gamePanel.activeSelf)
        {
            gameObject.transform.position += new Vector3(0, 0, Time.deltaTime * 40);
        }
	
	}
}
