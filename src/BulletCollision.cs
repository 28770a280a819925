/*
 * Kills the zombie that owns the bulletCollision-tagged child collider this bullet enters, adds 50
 * × coin to the score (coin 3 adds 150), then destroys the bullet.
 */
using UnityEngine;



public class BulletCollision : MonoBehaviour {

    // Use this for initialization
    void Start () {
   
     
    }


    // Update is called once per frame
    void Update () {
	
	}


    public void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "bulletCollision")
        {
            Debug.Log("Bullet Collision");

            col.gameObject.transform.parent.GetComponent<ZombieAttack>().AnimDeath();
            // Disabling ZombieAttack stops its Update from moving the body forward.
            col.gameObject.transform.parent.GetComponent<ZombieAttack>().enabled = false;


            GUIManager.GuiInstance.score += 50 * GUIManager.GuiInstance.coin;
            Debug.Log("Bullet Collision" + col.gameObject.name);
            Destroy(gameObject);

        }

    }
}
