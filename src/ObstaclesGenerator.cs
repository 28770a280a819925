/*
 * Spawns obstacle prefabs 300 units ahead of lane markers on a countdown that slowly shortens.
 * Each time the timer passes zero, a random pattern is rolled: one or two single-lane obstacles, a
 * double-lane, a triple-lane or a full-path obstacle. Each pattern draws from its own index range
 * of randomallobstacles and its own marker array. The same object also removes Grass-tagged
 * objects that enter its trigger.
 */
using UnityEngine;

public class ObstaclesGenerator : MonoBehaviour
{
	private GameObject player;

	public Transform[] singleLaneObstaclePos;
	public Transform[] doubleLaneObstaclePos;
	public Transform[] triLaneObstaclePos;
	public Transform[] fullPathObstaclePos;
	public float timeStep;
	private float timer = 0f;

	/// <summary>
	/// Needs at least 18 prefabs, ordered as single-lane 0-10, double 11-13, triple 14-15 and full
	/// path 16-17.
	/// </summary>
	public GameObject[] randomallobstacles;


	private int count = 0;


	void Start()
	{
		timer = timeStep;

		player = GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// OnTriggerEnter fires only if a collider on this object or on the entering one is set as a
	/// trigger.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Grass")
		{
            Destroy(col.gameObject);
		}
	}

    // Update is called once per frame
    void Update()
    {
        if (timeStep >= 1)
        {
            // The interval shrinks by one second for every 70 seconds of play until it drops below
            // 1. For example, a timeStep of 3 falls under 1 after about 140 seconds.
            timeStep -= Time.deltaTime/70;
        }

        if (timer < 0)
        {
        	count += 1;
        	// The new, shorter timeStep applies from the next countdown.
        	timer = timeStep;

        	int tempSpawnArea;

        	if (count >= 0)
        	{
        		tempSpawnArea = Random.Range(0, 6);
        	}
        	else if (count >= 20)
        	{
        		tempSpawnArea = Random.Range(0, 5);
        	}
        	else if (count >=15)
        	{
                tempSpawnArea = Random.Range(0, 5);
            }
        	else
        	{
        		tempSpawnArea = Random.Range (0, 5);
        	}
            



        	// tempSpawnArea lies in 0..5: values 0-1 give single lanes, 2-3 double, 4 triple, 5 full
        	// path.
        	if (tempSpawnArea <= 1)
        	{
        		// This gives an even chance of one obstacle or two obstacles in separate single
        		// lanes.
        		int typeNum = Random.Range (0, 2);

        		if (typeNum == 0)
        		{
        			// Int ranges exclude the top, so single-lane picks use indices 0-10, double
        			// 11-13, triple 14-15, full path 16-17.
        			GameObject currentEnemy = randomallobstacles[Random.Range (0, 11)];
        			int randomPos = Random.Range(0, singleLaneObstaclePos.Length);


        			// Spawned obstacles sit at height 0 and use the prefab's own rotation, not the
        			// marker's.
        			Instantiate(currentEnemy, new Vector3(singleLaneObstaclePos[randomPos].position.x, 0, singleLaneObstaclePos[randomPos].position.z + 300), currentEnemy.transform.rotation);
        		}
        		else 
        		{
        			GameObject currentEnemyOne = randomallobstacles[Random.Range (0, 11)];
        			// The two prefabs are drawn independently, so both lanes may get the same
        			// obstacle type.
        			GameObject currentEnemyTwo = randomallobstacles[Random.Range (0, 11)];
        			int tempPos = Random.Range (0, singleLaneObstaclePos.Length);
        			int tempPosTwo;

        			// This rerolls until the second lane differs from the first, so
        			// singleLaneObstaclePos must hold at least two markers or the loop never ends.
        			do
        			{
        				tempPosTwo = Random.Range (0, singleLaneObstaclePos.Length);
        			} while (tempPos == tempPosTwo);

        			
        			Instantiate (currentEnemyOne, new Vector3(singleLaneObstaclePos[tempPos].position.x, 0, singleLaneObstaclePos[tempPos].position.z + 300), currentEnemyOne.transform.rotation);
        			Instantiate (currentEnemyTwo, new Vector3(singleLaneObstaclePos[tempPosTwo].position.x, 0, singleLaneObstaclePos[tempPosTwo].position.z + 300), currentEnemyTwo.transform.rotation);

        		}
        	}
        	else if (tempSpawnArea <= 3)
        	{
        		GameObject currentEnemy = randomallobstacles[Random.Range (11, 14)];

        		int tempSpawn = Random.Range(0, doubleLaneObstaclePos.Length);
        		// Only the marker's x and z are used, with z pushed 300 units forward. The same
        		// placement rule is used for every pattern.
        		Instantiate(currentEnemy, new Vector3(doubleLaneObstaclePos[tempSpawn].position.x, 0, doubleLaneObstaclePos[tempSpawn].position.z + 300), currentEnemy.transform.rotation);
        	}
        	else if (tempSpawnArea <= 4)
        	{
        		GameObject currentEnemy = randomallobstacles[Random.Range (14, 16)];

        		int tempSpawn = Random.Range(0, triLaneObstaclePos.Length);
        		Instantiate(currentEnemy, new Vector3(triLaneObstaclePos[tempSpawn].position.x, 0, triLaneObstaclePos[tempSpawn].position.z + 300), currentEnemy.transform.rotation);
        	}
        	else if (tempSpawnArea <= 5)
        	{
        		GameObject currentEnemy = randomallobstacles[Random.Range (16, 18)];

        		int tempSpawn = Random.Range(0, fullPathObstaclePos.Length);
        		Instantiate(currentEnemy, new Vector3(fullPathObstaclePos[tempSpawn].position.x, 0, fullPathObstaclePos[tempSpawn].position.z + 300), currentEnemy.transform.rotation);
        	}
        }
        else
        {
        	timer -= Time.deltaTime;
        }
    }
}
