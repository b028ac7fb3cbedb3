/*
 * Entering the trigger swaps the main camera for the bridge camera and the level audio for the
 * bridge audio; leaving hands over to the first-person bridge camera while main stays off.
 */
using UnityEngine;

public class Event_bridge_2 : MonoBehaviour
{
    [SerializeField]
    private Camera cam_bridge;
    [SerializeField]
    private Camera main_cam;
    [SerializeField] 
    private Camera camera_fps_bridge;

   public GameObject AudioLevel, AudioBridge;
    
    private void OnTriggerEnter()
    {
        cam_bridge.enabled = true;
        main_cam.enabled = false;
        AudioLevel.SetActive(false);
        AudioBridge.SetActive(true);
    }
    private void OnTriggerExit()
    {
        camera_fps_bridge.enabled = true;
        cam_bridge.enabled = false;
    }
}
