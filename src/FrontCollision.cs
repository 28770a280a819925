/*
 * On a physical collision with an object tagged Animals, disables that object's HorseFollow
 * component.
 */
using UnityEngine;

public class FrontCollision : MonoBehaviour {

    void OnCollisionEnter(Collision coll)
    {
        Debug.Log("IN COLLISION with" + coll.gameObject.tag);
        if (coll.gameObject.tag == "Animals") {
            Debug.Log("IN animal COLLISION");
            coll.gameObject.GetComponent<HorseFollow>().enabled = false;
        }
    }

}
