using UnityEngine;

/*
 * Holds the obstacle patterns that the ObstacleSpawner picks from.
 */
public class PrefabStorage : MonoBehaviour
{
    public GameObject[] obstaclePatterns;
}
