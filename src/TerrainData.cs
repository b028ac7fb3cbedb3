/*
 * ScriptableObject asset holding one group of terrain prefabs and how many blocks of that group to
 * place in a row.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 Le scriptable object permet de créer un asset et de le stocker dans l'éditeur pour l'utilisé dans tous le code sans utilisé de référence.

 un asset peut contenir plusieurs prefab, on peut donc définir des couple de prefab à faire apparaître en meme temps
 par exemple avec deux terrain deux vehicules roulant à la suite
*/
[CreateAssetMenu(fileName = "Terrain Data", menuName = "Terrain Data")]
public class TerrainData : ScriptableObject
{
    public List<GameObject> possibleTerrain;
    /// <summary>
    /// Passed to Random.Range(int, int), whose upper bound is excluded, so min 1 and max 4 gives
    /// runs of 1 to 3 blocks.
    /// </summary>
    public int minInSuccession;
    public int maxInSuccession;
}
