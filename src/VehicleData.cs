/*
 * ScriptableObject asset listing vehicle prefabs that can be spawned together as one group.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 Le scriptable object permet de créer un asset et de le stocker dans l'éditeur pour l'utilisé dans tous le code sans utilisé de référence.

 un asset peut contenir plusieurs prefab, on peut donc définir des couple de prefab à faire apparaître en meme temps
 par exemple avec deux terrain deux vehicules roulant à la suite
*/
[CreateAssetMenu(fileName = "Vehicle Data", menuName = "Vehicle Data")]
public class VehicleData : ScriptableObject
{
    public List<GameObject> possibleVehicle;
}
