/*
 * Spawns a random prefab every three seconds of accumulated frame time, at a random spawn point
 * and with that point's position and rotation.
 */
using UnityEngine;

public class Creat : MonoBehaviour {

    public GameObject[] pos;
    public GameObject[] thePrefab;
    private float timer;
    private float P = 300f;

    void Update()
    {
        Debug.Log("P IS " + P);
       timer += Time.deltaTime;
        if (timer >= 3)
        {
            int prefabIndex = Random.Range(0, thePrefab.Length);
            int posIndex = Random.Range(0, pos.Length);
            Instantiate(thePrefab[prefabIndex], pos[posIndex].transform.position, pos[posIndex].transform.rotation);
            
            timer = 0f;
        }
    }

    void OnTriggerEnter()
    {       
                // P starts at 300, rises by 300 per trigger entry and is logged every frame.
                P = P + 300f;            
    }
}
