using UnityEngine;
using UnityEngine.UI;

public class PlayerLife : MonoBehaviour
{
    public float maxlife;
    float lifePlayer;
    public GameObject music;
    public GameObject healthBarUI;
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        lifePlayer = maxlife;
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = lifePlayer/maxlife;

        if (lifePlayer <=0)
        {
            Destroy(gameObject);
            Destroy(this.music);
             FindObjectOfType<GameManager>().GameIsOver();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "Finish")
        {
            lifePlayer++;
        }
        lifePlayer--;
    }
}
