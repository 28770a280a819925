/*
 * Fire schedules ShootBullets one second later and clears bullet, so repeat calls are ignored
 * until the shot runs and sets it back. ShootBullets switches the archer animation to 3, plays a
 * shotgun sound and launches a bullet from max under shootingRot; changeAnim restores animation 0
 * half a second later.
 */
using UnityEngine;

public class ShootBullet : MonoBehaviour
{
    public GameObject max;
    private GameObject bulletshoot;
    public GameObject shootingRot;

    public Animator animm;
    public GameObject shootBullet;
    public bool bullet = true;
    // Use this for initialization
    void Start()
    {

        Debug.Log(gameObject.name + "Shoot Bullet");
    }

    // Update is called once per frame
    void Update()
    {
        
        Debug.Log(Player.PlayerInstance.anim.GetInteger("ArcherAnim"));

    }









    public void ShootBullets()
    {
        Player.PlayerInstance.anim.SetInteger("ArcherAnim", 3);
        soundmenger.instance.Shotgun();
        bulletshoot = Instantiate(shootBullet, max.transform.position, transform.rotation);
        bulletshoot.GetComponent<Rigidbody>().isKinematic = false;
        bulletshoot.transform.parent = shootingRot.transform;

        bulletshoot.transform.localEulerAngles = new Vector3(-90, 0f, 0f);
        // Vector3.forward is world +Z, so the 250 impulse ignores the bullet's own rotation.
        bulletshoot.GetComponent<Rigidbody>().AddForce(Vector3.forward * 250, ForceMode.Impulse);
     


        bullet = true;
        Invoke("changeAnim", 0.5f);

    }


    private void changeAnim()
    {
        Player.PlayerInstance.anim.SetInteger("ArcherAnim", 0);
        gameObject.transform.position += new Vector3(0, 0, Time.deltaTime * 40);
    }

    public void Fire()
    {

        if (bullet)
        {
            bullet = false;
            Invoke("ShootBullets", 1f);

        }
    }



}
