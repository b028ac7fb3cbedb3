/*
 * On any trigger entry, lets physics take over the object named Bridge, shows the bullet-time
 * object and slows time to 40%.
 */
using UnityEngine;

public class Event : MonoBehaviour
{
    public GameObject bridge;
    public GameObject BulletTime;
    void OnTriggerEnter()
    {
        bridge = GameObject.Find("Bridge");
        bridge.GetComponent<Rigidbody>().isKinematic = false;
        BulletTime.SetActive(true);
        Time.timeScale = 0.4f;
    }
}
