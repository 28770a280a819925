using UnityEngine;

/// <summary>
/// Attached for the animator setup; it has no behaviour of its own.
/// </summary>
public class horseAnimatorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
