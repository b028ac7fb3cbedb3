/*
 * At startup, leaves only the main camera rendering by disabling the two bridge cameras assigned
 * in the Inspector.
 */
using UnityEngine;

public class Cameras : MonoBehaviour
{
    [SerializeField] 
    private Camera cam_bridge;
    
    [SerializeField]
    private Camera main_cam;

    [SerializeField]
    private Camera Camera_fps_bridge;
    
    void Start()
    {
        cam_bridge.enabled = false;
        Camera_fps_bridge.enabled = false;
        main_cam.enabled = true;

    }

}
