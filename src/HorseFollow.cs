/*
 * Drives a horse's animator state and movement from its distance to the player, but only while the
 * game panel is active. Bands are checked nearest first: within numTemp the horse eats (state 2),
 * up to 140 it chases (state 1), up to 150 it backs off (state 4), and beyond that it idles (state
 * 0). Because numTemp is tested first, a numTemp above 140 hides the chase band. AnimDeath sets
 * state 3 from outside this loop.
 */
using UnityEngine;

public class HorseFollow : MonoBehaviour
{
    public Animator anim;
    public int animSpeed = 8;
    GameObject horse;
    float distance;
    float timeInRange;
    public float numTemp;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetInteger("AnimalState", 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (GUIManager.GuiInstance.gamePanel.activeSelf)
        {

               // Example: with numTemp 5, a distance of 3 gives state 2, 100 gives state 1, 145
               // gives state 4 and 200 gives state 0.
               distance = Vector3.Distance(this.gameObject.transform.position, Player.PlayerInstance.transform.position);
                if (distance < numTemp)
                {
                  // timeInRange accumulates while in range but is never read here.
                  timeInRange += Time.deltaTime;
                    // The turn and log happen only on entering state 2, not on every frame spent
                    // in range.
                    if (anim.GetInteger("AnimalState") != 2)
                    {
                    this.gameObject.transform.LookAt(Player.PlayerInstance.transform);
                    anim.SetInteger("AnimalState", 2);
                        Debug.Log(" I AM EATING" + this.gameObject.name);
                    }

                    // With the step scaled by zero, MoveTowards returns the current position, so
                    // the horse stays put while eating.
                    this.gameObject.transform.position = Vector3.MoveTowards(transform.position, Player.PlayerInstance.transform.position, Time.deltaTime * animSpeed * 0);
                }
                else if (distance <= 140)
                {
                    this.gameObject.transform.LookAt(Player.PlayerInstance.transform);
                    anim.SetInteger("AnimalState", 1);
                    this.gameObject.transform.position = Vector3.MoveTowards(transform.position, Player.PlayerInstance.transform.position, Time.deltaTime * animSpeed);
                }
                else if (distance <= 150)
                {
                    anim.SetInteger("AnimalState", 4);
                    
                    // The target is 10 units lower on z, and the step is 5 units per second, so
                    // the horse moves back steadily along z.
                    this.gameObject.transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y, transform.position.z - 10), Time.deltaTime * 5.00f);
                }
                else
                {
                    anim.SetInteger("AnimalState", 0);
                }
        }


    }

    public void AnimDeath()
    {
        anim.SetInteger("AnimalState", 3);

    }
}
