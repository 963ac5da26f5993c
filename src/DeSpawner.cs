using UnityEngine;

/*
 * The concept of this thing is to act as a way to de-spawn obstacles once they go behind the player.
 * 
 * This script is outdated and will not be worked on any more. This method of de-spawning obstacles was canned.
 */

public class DeSpawner : MonoBehaviour
{
    // Start is called before the first frame update

    //Reference to game object
    public GameObject obstacle;

    //Have this work while the trigger is on. I forget why I'm using OnTrigger, but getting this to work is the first step.
    private void OnTriggerEnter(Collider theCollision)
    {
        //If the player enters the trigger
        if (theCollision.gameObject.tag == "Player")
        {
            //Destroy object after 5 seconds
            Destroy(obstacle, 5);
        }
    }
}
