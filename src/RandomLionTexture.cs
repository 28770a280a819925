using UnityEngine;

/// <summary>
/// Holds no state and does nothing each frame.
/// </summary>
public class RandomLionTexture : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
	}
}
