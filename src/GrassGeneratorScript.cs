/*
 * Spawns a coin ahead of the player at a fixed interval. The timer counts down each frame, and
 * when it passes below zero it resets to timeStep and places one randomly chosen coin prefab.
 */
using UnityEngine;

public class GrassGeneratorScript : MonoBehaviour
{
	public Transform[] coinPosition;
	public GameObject[] coin;
	public GameObject player;
	public float timeStep;
	private float timer = 0f;

    // Start is called before the first frame update
    void Start()
    {
        timer = timeStep;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < 0)
        {
        	timer = timeStep;
        	// The integer Random.Range excludes its upper bound, so only coin[0] or coin[1] is
        	// ever picked, and the array needs at least two entries.
        	GameObject currentCoin = coin[Random.Range (0, 2)];
        	int tempSpawn = Random.Range(0, coinPosition.Length);
        	// The x comes from a random marker, the height is fixed at 8, and z is 500 units
        	// beyond the player's current z.
        	Instantiate(currentCoin, new Vector3(coinPosition[tempSpawn].position.x, 8f, player.transform.position.z + 500), transform.rotation);
        } 
        else {
        	timer -= Time.deltaTime;
        }
    }
}
