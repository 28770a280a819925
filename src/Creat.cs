using UnityEngine;

public class Creat : MonoBehaviour {

    public GameObject[] pos;
    public GameObject[] thePrefab;
    private float T;
    private float P = 300f;

    void Update()
    {
        Debug.Log("P IS " + P);
       T += Time.deltaTime;
        // Spawns one random prefab at a random point every 3 seconds. Both arrays must be
        // non-empty.
        if (T >= 3)
        {
            int num1 = Random.Range(0, thePrefab.Length);
            int num2 = Random.Range(0, pos.Length);
            Instantiate(thePrefab[num1], pos[num2].transform.position, pos[num2].transform.rotation);
            
            T = 0f;
        }
    }

    void OnTriggerEnter()
    {       
                P = P + 300f;            
    }
}
