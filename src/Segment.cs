using UnityEngine;

public class Segment : MonoBehaviour
{
	/// <summary>
	/// Marks where the next segment is placed.
	/// </summary>
	public GameObject end;
	bool onTrgr;
	// Use this for initialization
	void Start()
	{
		
	}
	void OnTriggerEnter(Collider coll)
	{
		Debug.Log(gameObject.name);
		// onTrgr makes each segment spawn exactly one successor, even if the player enters its
		// trigger again.
		if (coll.gameObject.tag == "Player"&&!onTrgr) {
			onTrgr=true;
			SegmentGeneratorScript.Instance.DrawSegment ();
		}
	}

}
