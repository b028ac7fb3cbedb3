/*
 * Tracks an enemy's health as a slider fraction of maxHealth and removes 20 points per collision
 * with an Attack-tagged object or one named Player; at zero health it spawns a death effect, rolls
 * item drops and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{
    [SerializeField] private List<GameObject> dropObjects = new List<GameObject>();
    [SerializeField] private List<float> dropProbas = new List<float>();

    private float health;
    [SerializeField]
    private float maxHealth;
    [SerializeField]
    private GameObject onDeath;

    public GameObject healthBarUI;
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        health = maxHealth;
        slider.value = CalculateHealth();
        
    }
    // Update is called once per frame
    void Update()
    {
        slider.value = CalculateHealth();

        // The bar appears from the first damage on; nothing here hides it again.
        if (health < maxHealth)
        {
            healthBarUI.SetActive(true);
        }
        if (health <= 0)
        {
            Instantiate(onDeath, transform.position, Quaternion.identity);
            dropItem();
            Destroy(gameObject);

        }
        if (health > maxHealth)
        {
            health = maxHealth;
        }
    }
    float CalculateHealth()
    {
        return health / maxHealth;
    }

    void OnCollisionEnter(Collision collision)
    {
        
        if (collision.gameObject.CompareTag("Attack") || collision.gameObject.name=="Player")
        {
           
            health -= 20;
        }

    }

    /// <summary>
    /// One random value in [0, 1] is shared by every entry, so each item whose probability is at
    /// least that value drops; e.g. a roll of 0.3 against probabilities 0.5 and 0.2 drops only the
    /// first.
    /// </summary>
    void dropItem()
    {
        float dropProb = Random.value;
        for(int i=0; i< dropObjects.Count; i++)
        {
            if (dropProb <= dropProbas[i]) Instantiate(dropObjects[i], transform.position, Quaternion.identity);
        }
    }
}
