using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] 
    private GameObject player;
    
    [SerializeField]
    private Vector3 offset;
    
    [SerializeField]
    private float smoothness;


    // Start is called before the first frame update
    void Start()
    {
        transform.position = player.transform.position + offset;
    }


    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            transform.position = Vector3.Lerp(transform.position, 
                player.transform.position + offset, smoothness);
        }
    }
}
