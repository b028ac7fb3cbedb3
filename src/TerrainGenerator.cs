/*
 * Builds the level as a row of one-unit terrain blocks along x, placed at currentPosition.x. Start
 * lays fixed scenery behind the spawn point, then fills ahead. Later, SpawnTerrain is called with
 * the player position and adds a random run of blocks from one TerrainData whenever the player
 * gets close to the last block. Once currentPosition.x reaches LevelEndPos, it places the end
 * piece plus 18 filler blocks and stops for good. currentTerrains is a first-in-first-out window:
 * once the startup size is fixed, each new block beyond it destroys the oldest one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainGenerator : MonoBehaviour
{

    /*
     * Ceci est l'un des script le plus gros, il gère la génération des terrain qui s'avance
     *
     * minDistanceFromPlayer permet de définir la tolérance de distance entre le joueur et le dernier
     * bloc de terrain generé,pour que le prochain bloc soit généré.
     * 
     * 
     MaxTerrainCount permet de définir le nombre maximum de bloc de terrain que l'on veut avoir dans le jeu.
     */

    [SerializeField] private int minDistanceFromPlayer;
    /// <summary>
    /// Before Start finishes, this is the x up to which the initial terrain is generated. After
    /// that, it is the number of blocks kept alive.
    /// </summary>
    [SerializeField] private int maxTerrainCount;

    /*
     les deux premier scriptable object permettent de généré le terrain qui se trouve à l'arrière du joueur
     backSpawn correspond aux deux colonnes de champ dans la map du tutorial
     frontSpawn correspond à 8 autre colonnes de champs que le joueur est censé voir en se retournant pour voir en arrière
    */

    [SerializeField] private TerrainData backSpawn, frontSpawn;

    /*
     Le Transform est simplement utile pour poser les terrain généré à l'intérieur du dossier Terrains qui est une enfant du
     parent Map, cela permet de gérer la hiérachie du jeu
    */

    [SerializeField] private Transform terrainHolder;

    /*
    
    l'utilité des tirets est de ne pas généré de fausse passage sur la route, les tirets sont seulement visible en une voie
    donc on les désactive sur les blocs de terrain qui ne sont adjacent à autre chose que une route
     */

    [SerializeField] private GameObject tirets;


    /*
     ce liste de scriptable object contient le terrain générale du jeu,les champ, les rues, les grilles
     */
    [SerializeField] private List<TerrainData> terrainDatas = new List<TerrainData>();

    /*
     position en X à partir de laquelle la fin du niveau est générée
     */

    [SerializeField] public int LevelEndPos = 50;


    /// <summary>
    /// Blocks in placement order, oldest first; the last entry is always the newest block.
    /// </summary>
    private List<GameObject> currentTerrains = new List<GameObject>();

    // currentPosition correspond à la prochaine position où on peut généré le prochain terrain
    public Vector3 currentPosition = new Vector3(0,0,0);

    /*
     le scriptable object end fait référence au bloc de terrain de fin, utilisé par createEnd()
     */

    [SerializeField] private TerrainData end;

    /*
     une manière de savoir pour arreter toute les générations probable de bloc de terrain
     */

    private bool endGenerated;

    /// <summary>
    /// Counts blocks removed from the front of currentTerrains.
    /// </summary>
    private int offset;

    /*
     Avant de lancer l'exécution du jeu on a d'abord
     la génération du bloc de terrain de départ, donc le monde est généré en premier
     autre chose fait attention il faut noter que le spawnTerrain est appellé dans le player afin de
     généré le terrain de plus en plus on va vers la fin
     il faut aussi noté boolean true en deuxième paramétré spawnTerrain pour styler que on a la créatiojn de la position de début
     */
    private void Start()
    {
        // Runs first so the blocks at x 0 and 1 exist and currentPosition.x starts at 2.
        createSpawn();
    
        // isStart skips the player-distance check and disables trimming. Generation runs in whole
        // runs, so it can pass maxTerrainCount.
        while (currentPosition.x < maxTerrainCount && !endGenerated)
            SpawnTerrain(true, new Vector3(0, 0, 0));

        // For example, with maxTerrainCount 20 there are 18 spawn blocks plus runs reaching x 22,
        // giving 38 blocks. The window then stays at 38.
        maxTerrainCount = currentTerrains.Count;

    }


    /*
     C'est le déclenchement de la génération de tout le terrain permettant de faire généré une certaine
     quantité de terrain en un passage.
     si le joueur n'est pas trop proche on annule
     */

    public void SpawnTerrain(bool isStart, Vector3 playerPos)
    {
        // After the end is built, every later call does nothing.
        if (endGenerated) return;

        /*
         Une fois la distance entiere atteint par la position courante du prochain terrain à généré on lance
         la génération de la fin du niveau, cependant on désactive la génération de terrain aléatoire
         pour les prochains tours de passages

         */
        if (currentPosition.x >= LevelEndPos && !endGenerated)
        {
            createEnd();
            return;
        }

        // For example, with currentPosition.x 30, player x 25 and minDistanceFromPlayer 10, the
        // gap of 5 triggers a new run.
        if (currentPosition.x - playerPos.x < minDistanceFromPlayer || isStart)
        {
            /*
                Avant la position 15 on exclut le dernier type de terrain de la liste
             */

            int terrainDataIndex;
            // The upper bound of Random.Range is exclusive, so Count - 1 leaves out the last
            // TerrainData until x 15.
            if(currentPosition.x < 15)
            {
                terrainDataIndex = UnityEngine.Random.Range(0, terrainDatas.Count - 1);
            } else
            {
                terrainDataIndex = UnityEngine.Random.Range(0, terrainDatas.Count);
            }

            
            /*
            Ici on génère d'abord le nombre de passage de génération, on procède à un code aléatoire entre
            les deux nombre maximum et minimum de passage de génération de terrain possible
             */
            int successionNb = UnityEngine.Random.Range(terrainDatas[terrainDataIndex].minInSuccession, terrainDatas[terrainDataIndex].maxInSuccession);


            /*
             ici on procede à la génération grâce au nombre aléaoitre produit auparavant
             il y a une vérification extra où on verifie si le terrain généré est une route, et si l'endroit
             actuel n'est pas le début de la map et si le terrain précédent est aussi une route
             et on active alors les tirets du terrain
             */
            for (int i = 0; i < successionNb; i++)
            {
                // All blocks in a run come from the same TerrainData. The end check only happens
                // at the start of a call, so a run can go past LevelEndPos.
                GameObject prefab = terrainDatas[terrainDataIndex].possibleTerrain[UnityEngine.Random.Range(0, terrainDatas[terrainDataIndex].possibleTerrain.Count)];
                GameObject block = generateTerrain(prefab, currentPosition, isStart);

                // The new block was just added, so Count - 2 is the block placed before it. Road
                // prefabs need a child named "tirets" for Find to succeed.
                if (block.tag == "Road" && currentPosition.x != 0 && currentTerrains[currentTerrains.Count - 2].tag == "Road")
                {
                    block.transform.Find("tirets").gameObject.SetActive(true);
                }

            }
        }
    }

    // Stockage du terrain actuelle généré dans la liste terrain courant
    // verification que c'est pas le début du jeu puis si le nombre total de terrain est supérieur au nombre
    // maximum permit on enlève le premier terrain

    // isBeforeSpawn empêche l'incrémentation de la position courante pour les terrains placés derrière le départ

    private GameObject generateTerrain(GameObject prefab, Vector3 position, bool isStart = false, bool isBeforeSpawn = false)
    {
        GameObject place = Instantiate(prefab, position, Quaternion.identity, terrainHolder);
        currentTerrains.Add(place);
        // Startup blocks are never trimmed; later, each block added beyond the window removes the
        // oldest.
        if (!isStart && currentTerrains.Count > maxTerrainCount)
        {
            Destroy(currentTerrains[0]);
            currentTerrains.RemoveAt(0);
            offset = offset + 1;
        }
        if (!isBeforeSpawn)
        {
            // Blocks behind the spawn point use explicit x positions and leave the next free slot
            // unchanged.
            currentPosition.x += 1;
        }

        return place;

    }

    /*
     Création de la fin du jeu avec un nombre de bloc de terrain "emprunté" à l'endroit actuelle où se trouve
     le jouer plus les 18 blocs de terrain plus à droite pour rejoindre la dernière place
     */
    private void createEnd()
    {
        // Set first so that no later SpawnTerrain call adds random terrain after the end.
        endGenerated = true;
        // end.possibleTerrain needs at least two entries: index 0 is the end piece and index 1 the
        // filler.
        generateTerrain(end.possibleTerrain[0], currentPosition);
        int pos = Mathf.RoundToInt(currentPosition.x);
        // The end piece has already advanced currentPosition.x. With x at 50, the end piece lands
        // at 50 and fillers fill 51 to 68.
        for (int i = pos; i < pos + 18; i++)
        {
            generateTerrain(end.possibleTerrain[1], new Vector3(i, 0, 0));
        }
    }

    /*
     Dans le décompte des 8 + 8 + 2 avant départ on notera que le 0 est déjà pris
     comme premier bloc de champ où le lampadaire se trouve
    */
    private void createSpawn()
    {

        // x from -16 to -9 uses backSpawn, and -8 to -1 uses frontSpawn. Both are placed with
        // isBeforeSpawn so currentPosition stays at 0.
        for (int i = -16; i < -8; i++)
        {

            GameObject prefab = getRandomTerrain(backSpawn);
            generateTerrain(prefab, new Vector3(i, 0, 0), true, true);
        }
        for (int i = -8; i < 0; i++)
        {
            GameObject prefab = getRandomTerrain(frontSpawn);
            generateTerrain(prefab, new Vector3(i, 0, 0), true, true);
        }

        // These two blocks at 0 and 1 do advance currentPosition.x, to 2.
        for (int i = 0; i < 2; i++)
        {
            GameObject prefab = getRandomTerrain(terrainDatas[0]);
            generateTerrain(prefab, new Vector3(i, 0, 0), true);
        }
    }
    /*
     Nous sommes entrain de récupérer un bloc de terrain de la fonction généraliste pour la génération des terrain
     */

    private GameObject getRandomTerrain(TerrainData terrain)
    {
        // An empty possibleTerrain makes Range return 0 and the indexer throw.
        return terrain.possibleTerrain[UnityEngine.Random.Range(0, terrain.possibleTerrain.Count)];
    }
}
