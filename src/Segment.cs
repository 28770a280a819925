using UnityEngine;

public class Segment : MonoBehaviour
{
	/// <summary>
	/// Marks where the next segment is placed.
	/// </summary>
	public GameObject end;
	bool triggered;
	// Use this for initialization
	void Start()
	{
		
	}
	void OnTriggerEnter(Collider coll)
	{
		Debug.Log(gameObject.name);
		// triggered makes each segment spawn exactly one successor, even if the player enters its
		// trigger again.
		if (coll.gameObject.tag == "Player"&&!triggered) {
			triggered=true;
			SegmentGeneratorScript.Instance.DrawSegment ();
		}
	}

}
