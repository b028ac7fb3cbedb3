/*
 * Boss health: each collision with anything not tagged Ground takes one point. The slider shows
 * the remaining fraction, and at zero the boss is destroyed and the level completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemy_life : MonoBehaviour
{
    public float maxlife;
    private float lifeEnemy;
    public GameObject healthBarUI;
    public Slider slider;

    [SerializeField] private GameManager gameManager;


    void Start()
    {
        lifeEnemy = maxlife; 
    }

    void Update()
    {
        // Gives a value from 1 down to 0, which assumes maxlife is above zero.
        slider.value = lifeEnemy / maxlife;
        
        if (lifeEnemy <= 0)
        {
            // Destroy takes effect at the end of the frame, so CompleteLevel still runs.
            Destroy(gameObject);
            gameManager.CompleteLevel();
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag != "Ground")
        {
            // Each hit costs exactly one point, so maxlife equals the number of hits needed.
            lifeEnemy--;
        }
    }
}
