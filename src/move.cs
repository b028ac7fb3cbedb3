/*
 * Drives the player's Rigidbody in physics steps. It applies constant forward force, sideways
 * steering from d/right and q/left, and a jump allowed only near the ground. Falling below y -1
 * ends the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class move : MonoBehaviour
{

    public Rigidbody rb;
    public float forwardforce = 2000f;
    public float sidewayforce = 500f;
    public float upforce=500f;
    public GameObject music;
    bool jumpPressed;
    
    // Key-down lasts one rendered frame, which may run no physics step: keep it for the next step.
    void Update()
    {
        if (Input.GetKeyDown("space") || Input.GetKeyDown("z") || Input.GetKeyDown("up"))
        {
            jumpPressed = true;
        }
    }

    void FixedUpdate()
    {

        // Scaled by Time.deltaTime, which in FixedUpdate is the fixed step, so the push per step
        // stays constant.
        rb.AddForce(0, 0, forwardforce * Time.deltaTime);
        if(Input.GetKey("d") || Input.GetKey("right"))
        {
            // VelocityChange ignores mass, so steering changes speed by the same amount whatever
            // the body weighs.
            rb.AddForce(sidewayforce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
        if(Input.GetKey("q") || Input.GetKey("left"))
        {
            rb.AddForce(-sidewayforce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
        // Only below y 0.8 counts as grounded, which prevents jumping again in mid-air.
        if (transform.position.y < 0.8f)
        {
            if (jumpPressed)
            {
                rb.AddForce(0, upforce * Time.deltaTime, 0, ForceMode.VelocityChange);
                
            }
        }
        jumpPressed = false;
       
        // This repeats every physics step while the body stays below -1.
        if (rb.position.y < -1f)
        {
            FindObjectOfType<GameManager>().GameIsOver();
            Destroy(music);
        }
    }

}
