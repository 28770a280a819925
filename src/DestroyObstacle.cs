/*
 * Destroys objects tagged hurdle or Grass that enter this trigger, leaves all others, and logs its
 * own name on every entry.
 */
using UnityEngine;

public class DestroyObstacle : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    void OnTriggerEnter(Collider col)
    {
        Debug.Log(gameObject.name);
        if (col.gameObject.tag =="hurdle")
        {
            Destroy(col.gameObject);
        }
        if (col.gameObject.tag == "Grass")
        {
            Destroy(col.gameObject);
        }
    }


}
