/*
 * Moves a zombie toward world -Z at 10 units per second and drives its Animator integer
 * ZombieAnim: 0 from Awake, 1 when it touches the Player-tagged object or when AnimAttack is
 * called, 2 in AnimDeath and 3 in ZombieEat.
 */
using UnityEngine;

public class ZombieAttack : MonoBehaviour {

    public static ZombieAttack instance { private set; get; }

    public Animator anim;

    GameObject player;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        anim.SetInteger("ZombieAnim", 0);

    }
 
    void Update()
    {
        gameObject.transform.position += new Vector3(0, 0, Time.deltaTime * -10f);
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject == player)
        {
           Debug.Log("Trigger Zombie tag");
          anim.SetInteger("ZombieAnim",1);
            // Clones of these two named prefabs play the attack sound, other objects tagged Zombie
            // play the generic zombie sound, and anything else stays silent.
            if (gameObject.name == "FemaleZombiePrefab(Clone)" || gameObject.name == "Zombie 1(Clone)")
            {
                soundmenger.instance.ZombieAttack();
            }
            else if (gameObject.tag == "Zombie")
            {
                soundmenger.instance.ZombieSound();
            }
        }
    }

    public void AnimDeath(){
        anim.SetInteger("ZombieAnim" ,2);
        // Expects BoxColliders on the children at indexes 1 and 2.
        gameObject.transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.transform.GetChild(2).gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    public void AnimAttack(){
        anim.SetInteger("ZombieAnim", 1);
    }

    public void ZombieEat(){
        anim.SetInteger("ZombieAnim", 3);
    }
}
