/*
 * Placed on road, river and rail blocks. At random intervals it picks one of its VehicleData groups
 * and spawns every vehicle of that group one after the other at its own position and rotation,
 * each driving at one speed taken between minSpeed and maxSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VehicleSpawner : MonoBehaviour
{
    [SerializeField] private List<VehicleData> vehicleDatas = new List<VehicleData>();
    [SerializeField] private float minSpeed;
    [SerializeField] private float maxSpeed;
    [SerializeField] private float minSeparationTime;
    [SerializeField] private float maxSeparationTime;

    void Start()
    {
        StartCoroutine(SpawnVehicles());
    }

    private IEnumerator SpawnVehicles()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minSeparationTime, maxSeparationTime));

            VehicleData group = vehicleDatas[Random.Range(0, vehicleDatas.Count)];
            float speed = Random.Range(minSpeed, maxSpeed);

            // Les véhicules d'un même groupe roulent à la suite, séparés du temps minimum
            foreach (GameObject prefab in group.possibleVehicle)
            {
                GameObject vehicle = Instantiate(prefab, transform.position, transform.rotation);
                vehicle.GetComponent<Vehicle>().SetSpeed(speed);
                yield return new WaitForSeconds(minSeparationTime);
            }
        }
    }
}
