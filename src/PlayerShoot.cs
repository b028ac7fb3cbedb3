/*
 * Fires a bullet on F or left click, then blocks further shots until a cooldown of rate seconds
 * has counted down.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    [SerializeField]
    private GameObject bulletPrefab;
    [SerializeField]
    private float rate;
    public AudioClip pan;
    private bool canshoot = true;
    private float delay;
    // Update is called once per frame
    void Update()
    {
        if (canshoot)
        {
            if (Input.GetKeyDown(KeyCode.F) || Input.GetMouseButtonDown(0))
            {
                Shoot();

                canshoot = false;
                delay = rate;
            }
        }
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
        
        // The cooldown ends once delay goes below zero; e.g. rate 0.5 with 0.2 s frames reaches
        // -0.1 on the third frame. rate must be above zero, since a delay of exactly 0 meets
        // neither check.
        if (delay < 0)
        {
            canshoot = true;
        }
    }
    
    public void Shoot()
    {
        GetComponent<AudioSource>().PlayOneShot(pan);
       

        GameObject bullet = Instantiate(bulletPrefab);
        bullet.GetComponent<Bullet>().speed = 8.0f;
        // Move the bullet position slightly in front of the player
        bullet.transform.position = transform.position + transform.forward;
        bullet.transform.forward = transform.forward;
    }
}
