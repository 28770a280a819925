using UnityEngine;


public class DestroyBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void OnTriggerEnter(Collider col)
    {

        // A zombie death collider removes the bullet at once. Any other trigger schedules removal
        // after 4 seconds.
        if (col.gameObject.tag == "ZombieDeathColliders")
        {

            Destroy(gameObject);

        }
        else {
            Destroy(gameObject, 4); 
        }
    }
}
