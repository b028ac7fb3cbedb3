using UnityEngine;

public class LifeTime : MonoBehaviour
{
    [SerializeField]
    private float lifeDuration = 0.5f;

    private float lifeTimer;


    // Start is called before the first frame update
    void Start()
    {
        lifeTimer = lifeDuration;
    }

    // Update is called once per frame
    void Update()
    {
        lifeTimer -= Time.deltaTime;
        if (transform.position.y < -1 || lifeTimer <= 0)
        {
            Destroy(gameObject);
            return;
        }
    }
}
