/*
 * Extends an endless track. Each DrawSegment call places a random segment prefab at the current
 * leaf's end point and makes it the new leaf, then switches random environment objects on and off.
 */
using UnityEngine;
public class SegmentGeneratorScript : MonoBehaviour
{
	private static SegmentGeneratorScript instance;

	public static SegmentGeneratorScript Instance{ 
		get{
			return instance;
		}
	}

	public GameObject[] segmentArray;
	
	public GameObject leafGameObject;

	public GameObject[] enviornment;

	// Use this for initialization
	void Awake(){
		instance = this;
	}
	void Start()
	{
		enviornment[(Random.Range(0,enviornment.Length))].SetActive(false);
	}


	public void DrawSegment()
	{
		// leafGameObject must already hold a Segment whose end is assigned.
		leafGameObject = Instantiate(segmentArray[Random.Range(0,segmentArray.Length)], leafGameObject.GetComponent<Segment>().end.transform.position, Quaternion.identity);
		enviornment[(Random.Range(0,enviornment.Length))].SetActive(true);
		enviornment[(Random.Range(0,enviornment.Length))].SetActive(false);
	}


	public void Update()
	{
	}
}
