/*
 * Destroys every object whose collider enters this trigger, with no filtering.
 */
using UnityEngine;

public class Destructor : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        Destroy(col.gameObject);
    }

}
