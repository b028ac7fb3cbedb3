/*
 * Gives the player a timed invincibility whose look cycles through colours. On touch, the pickup
 * stops any running pickup timers, marks the player invincible, swaps the player model to the
 * invincible material and tells the GameManager. It then hides itself and, once per second for the
 * duration, starts a short colour cycle. At the end it restores the default material, clears the
 * flag, tells the GameManager and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    [SerializeField] private GameObject pickupEffect;
    [SerializeField] private Material invincibleMat;
    [SerializeField] private Material defaultMat;
    
    [SerializeField] private float duration = 2f;
    [SerializeField] [Range(0,1)] private float lerpTime;
    [SerializeField] private float colorsPerSecond = 3f;
    [SerializeField] private List<Color> colors = new List<Color>();

    private Renderer rend;

    private Coroutine currentCoroutine;
    private int currentColor;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The renderer recoloured is on the player's first child, so the player prefab must
            // have that child first.
            rend = other.transform.GetChild(0).gameObject.GetComponent<Renderer>();
            rend.enabled = true;
            // Stops the Pickup coroutine on every PowerUp, so an earlier pickup never reaches its
            // reset step and this one's timer takes over. Colour cycles already started keep
            // running.
            resetAllPowerUps();
            currentCoroutine = StartCoroutine(Pickup(other));
        }
    }

    IEnumerator Pickup(Collider player)
    {
        Instantiate(pickupEffect, transform.position, Quaternion.identity);

        Player stats = player.GetComponent<Player>();

        stats.invincible = true; 


        rend.sharedMaterial = invincibleMat;
        rend.sharedMaterial.color = Color.red;


        FindObjectOfType<GameManager>().PlayerIsInvincible();

        GetComponent<MeshRenderer>().enabled = false;
        // The object is hidden and its collider disabled rather than destroyed, because destroying
        // it now would also stop the coroutine running on it.
        GetComponent<Collider>().enabled = false;

        // i is compared with a float, so duration 2 runs two one-second steps and 2.5 runs three.
        for (int i = 0 ; i < duration ; i++)
        {
            StartCoroutine(RainbowColor());
            yield return new WaitForSeconds(1);
        }

        stats.invincible = false;
        rend.sharedMaterial = defaultMat;
        FindObjectOfType<GameManager>().PlayerNoLongerInvincible();

        Destroy(gameObject);

    }

    IEnumerator RainbowColor()
    {
        // With colorsPerSecond 3 this sets three colours a third of a second apart. The colour
        // index wraps with a modulo, so colors must not be empty.
        for (int i = 0 ; i < colorsPerSecond ; i++)
        {
            changeColor(colors[currentColor % colors.Count]);
            currentColor++;
            
            yield return new WaitForSeconds(1/ colorsPerSecond);
        }
    }   

    private void changeColor(Color color)
    {
        // Cycles still running after the material is reset to defaultMat leave it untouched.
        if (rend.sharedMaterial != defaultMat)
        {
            rend.sharedMaterial.color = color;
        }
    }

    private void resetAllPowerUps()
    {
        foreach (PowerUp obj in FindObjectsOfType<PowerUp>())
        {
            obj.stopTheCoroutine();
        }
    }

    private void stopTheCoroutine()
    {
        if (currentCoroutine != null)
            StopCoroutine(currentCoroutine);
    }
}
