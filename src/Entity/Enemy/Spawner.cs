/*
 * Maps enemy ids 101 to 110 and 401 to 405 to prefabs that are assigned in the inspector through
 * the serializable EnemyShipPrefabs group. It can also build a shuffled list of ship slots
 * numbered 0 to spawningShipCount minus 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
  [System.Serializable]
  public class EnemyShipPrefabs
  {
    public GameObject enemy101;
    public GameObject enemy102;
    public GameObject enemy103;
    public GameObject enemy104;
    public GameObject enemy105;
    public GameObject enemy106;
    public GameObject enemy107;
    public GameObject enemy108;
    public GameObject enemy109;
    public GameObject enemy110;
    public GameObject enemy401;
    public GameObject enemy402;
    public GameObject enemy403;
    public GameObject enemy404;
    public GameObject enemy405;
  }

  public EnemyShipPrefabs enemyPrefabsData;

  private Dictionary<int, GameObject> dictEnemyPrefabs = new Dictionary<int, GameObject>();


  public bool gameStart;

  public int spawningShipCount;



  private List<int> spawningQueue = new List<int>();

  public int spawningWaveCount = 1;

  // Use this for initialization
  void Start()
  {
    // Each key is the number in its field's name; a field left empty in the inspector stores a
    // null prefab under that key.
    dictEnemyPrefabs[101] = enemyPrefabsData.enemy101;
    dictEnemyPrefabs[102] = enemyPrefabsData.enemy102;
    dictEnemyPrefabs[103] = enemyPrefabsData.enemy103;
    dictEnemyPrefabs[104] = enemyPrefabsData.enemy104;
    dictEnemyPrefabs[105] = enemyPrefabsData.enemy105;
    dictEnemyPrefabs[106] = enemyPrefabsData.enemy106;
    dictEnemyPrefabs[107] = enemyPrefabsData.enemy107;
    dictEnemyPrefabs[108] = enemyPrefabsData.enemy108;
    dictEnemyPrefabs[109] = enemyPrefabsData.enemy109;
    dictEnemyPrefabs[110] = enemyPrefabsData.enemy110;

    dictEnemyPrefabs[401] = enemyPrefabsData.enemy401;
    dictEnemyPrefabs[402] = enemyPrefabsData.enemy402;
    dictEnemyPrefabs[403] = enemyPrefabsData.enemy403;
    dictEnemyPrefabs[404] = enemyPrefabsData.enemy404;
    dictEnemyPrefabs[405] = enemyPrefabsData.enemy405;
  }

  private void fillSpawningQueue()
  {
    // The list is not cleared first, so a second call appends another 0 to n-1 run, and the swaps
    // touch only the first n entries.
    for (int i = 0; i < spawningShipCount; ++i)
    {
      spawningQueue.Add(i);
    }

    // Makes spawningShipCount random pair swaps; with count 3 the list starts as 0, 1, 2, and a
    // swap whose two picks land on the same slot changes nothing.
    for (int i = 0; i < spawningShipCount; ++i)
    {
      int a = Random.Range(0, spawningShipCount);
      int b = Random.Range(0, spawningShipCount);
      int tmp = spawningQueue[b];
      spawningQueue[b] = spawningQueue[a];
      spawningQueue[a] = tmp;
    }
  }
}
