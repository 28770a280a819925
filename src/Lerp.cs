/*
 * Moves this object toward one of two markers when an arrow key is pressed. Left steps toward
 * startMarker, right toward endMarker, each by a small fraction of the remaining distance on the
 * key-down frame only.
 */
using UnityEngine;

public class Lerp : MonoBehaviour
{
    public Transform startMarker;
    public Transform endMarker;
    public float speed = 0.0005F;
    private float startTime;
    private float journeyLength;
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
    }

    // Update is called once per frame
    void Update()
    {

        float distCovered = (Time.time - startTime) * speed;
        float fracJourney = distCovered / journeyLength;
        float timer = 0.0f;
        // Since timer starts at zero each frame, it ends up equal to this frame's deltaTime.
        timer += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Example: deltaTime 0.016 and speed 0.0005 give 0.016 / 0.002 * 0.0005 = 0.004, so
            // each press covers 0.4% of the gap.
            transform.position = Vector3.Lerp(transform.position, startMarker.position, timer / 0.002f * speed);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            transform.position = Vector3.Lerp(transform.position, endMarker.position, timer / 0.002f * speed);
        }
    }
}
