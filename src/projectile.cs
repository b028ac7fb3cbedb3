/*
 * Projectile that flies along its own forward axis. On start it records the player's position,
 * then destroys itself on touching the player or once it passes that position.
 */
using UnityEngine;

public class projectile : MonoBehaviour
{

    public float speed;
    public GameObject player;
    public float offset = 10f;

    private Vector3 target;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            // The target is taken once; without a player it stays at the zero vector.
            target = player.transform.position;
        }
    }

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        // For example, with a target z of 100 and offset 10, it is removed below z 90.
        if (transform.position.z < target.z - offset)
            { 
            DestroyProjectile();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            DestroyProjectile();
        }
    }

    void DestroyProjectile()
    {
        Destroy(gameObject);
    }

   

}
