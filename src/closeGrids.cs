/*
 * Fires the "Jail" animation trigger on the first collider entering this trigger, then removes the
 * component so it fires only once.
 */
using UnityEngine;

public class closeGrids : MonoBehaviour
{

    [SerializeField] private Animator closeGrid;


    private void OnTriggerEnter()
    {
        closeGrid.SetTrigger("Jail");
        // Only this component is destroyed; the object and its collider remain.
        Destroy(this);

    }

}
