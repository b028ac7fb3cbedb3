using UnityEngine;
using UnityEngine.AI;

public class Follow: MonoBehaviour
{
    public NavMeshAgent Boss;
    public Transform Player;
    
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Player != null) Boss.SetDestination(Player.position);
    }
}
