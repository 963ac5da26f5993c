using UnityEngine;

/*
 * This is the script that acutally spawns the patterns into the scene with their respective prefabs.
 * What basically happens is that the player calls the trigger and it spawns a specfied object based on a random Int value.
 * Then, this script spawns another one to ready the scene to call the next refill.
 */

public class ObstacleSpawner : MonoBehaviour
{
    // Start is called before the first frame update

    //The point in which the object willl spawn.
    public GameObject SpawnPoint;

    //Points to other object to get the the stored array.
    private PrefabStorage prefabStorage;

    //Toggle to make sure this script only runs once.
    bool toggle;

    void Start()
    {
        prefabStorage = GameObject.Find("Prefabs").GetComponent<PrefabStorage>();
    }

    private void OnTriggerEnter(Collider other)
    {
        //If the Player is in teh trigger and the toggle is false
        if (other.gameObject.tag == "Player" && toggle == false)
        {
            //Random Int for the prebuilt pattern.
            int selector = Random.Range(0, prefabStorage.obstaclePatterns.Length);

            //Call all the stuff
            Instantiate(prefabStorage.obstaclePatterns[selector], SpawnPoint.transform.position, SpawnPoint.transform.rotation);
            // Once set, this trigger never spawns again, so each spawner adds at most one pattern.
            toggle = true;
        }

    }
}
