/*
 * Destroys whatever object enters this trigger, regardless of tag.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("in Destroy");
        Destroy(coll.gameObject);
    }
}
