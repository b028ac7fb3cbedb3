/*
 * Shows the first-person bridge camera instead of the main camera while something is inside the
 * trigger, restoring the main camera on exit.
 */
using UnityEngine;

public class Event_bridge_2_1 : MonoBehaviour
{
    [SerializeField] 
    private Camera camera_fps_bridge;
    [SerializeField]
    private Camera main_cam;
    
    
    private void OnTriggerEnter()
    {
        main_cam.enabled = false;
        camera_fps_bridge.enabled = true;
    }
    
    private void OnTriggerExit()
    {
        camera_fps_bridge.enabled = false;
        main_cam.enabled = true;
    }
}
