using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private GameObject onImpact;
    [SerializeField]
    // Marked public for access in PlayerShoot script
    public float speed = 8.0f;
    [SerializeField]
    private float lifeDuration = 2.0f;
    private float lifeTimer;

    // Start is called before the first frame update
    void Start()
    {
        lifeTimer = lifeDuration;
    }
    
    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
        lifeTimer -= Time.deltaTime;
        if (lifeTimer <= 0) Destroy(gameObject);
    }

    // Collision when solid
    private void OnCollisionEnter(Collision collision)
    {
        Instantiate(onImpact, transform.position, Quaternion.identity);
        Destroy(gameObject);

        if (collision.gameObject.CompareTag("Breakable")) Destroy(collision.gameObject);
    }
}
