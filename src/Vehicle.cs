/*
 * Moves a spawned vehicle along its own forward axis at a speed set from outside and removes it
 * once it falls below y -1. A train clone also enables its sound and gravity once within 30 units
 * of z 0.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour
{
    private float speed;

    public void SetSpeed(float _speed)
    {
        speed = _speed;
    }

    public float GetSpeed()
    {
        return speed;
    }

    private void Update()
    {
        if (transform.position.y < -1)
        {
            Destroy(gameObject);
            return;
        }

        // Translate works in local space, so the direction follows the vehicle's rotation.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        // Matches only the exact clone name Instantiate gives a prefab named "train". The settings
        // are reapplied every frame while it stays in range.
        if (transform.name == "train(Clone)" && Mathf.Abs(transform.position.z) < 30) {
            GetComponent<AudioSource>().enabled = true;
            GetComponent<Rigidbody>().useGravity = true;
        }
    }
}
