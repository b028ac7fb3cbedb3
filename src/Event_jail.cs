/*
 * Keeps an Animator assigned in the Inspector alongside a public trigger-entry handler.
 */
using UnityEngine;

public class Event_jail : MonoBehaviour
{
    [SerializeField]
    private Animator jail;

    public void OnTriggerEnter()
    {
    }
}
