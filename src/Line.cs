/*
 * Creates a copy of pre at this object's position and rotation about every 0.8 seconds.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    public GameObject pre;
    private float timer;


    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 0.8)
        {
            Instantiate(pre, transform.position, transform.rotation);
            // Resetting to zero drops any time past 0.8, so the intervals drift slightly longer.
            timer = 0;
        }
    }
}
