using UnityEngine;

/*
 * This is the script that is attached to the group of objects that are spawned by the patterens. They are destroyed when they pass the destroyer object.
 * The way that this is initiated is by calling the other object and checking the name of the object that enters. This script acutally modifies the group of balls when it dies.
 */
public class ObjectDestroyer : MonoBehaviour
{



    void OnTriggerEnter(Collider other)
    {
        //Baiscally, the destroyer can not un-parent its self. So the objects inside of the group will unchild themselves from it and die.
        if (other.gameObject.name == "ObjectDestroyer")
        {
            transform.parent = null;
            // Turning off kinematic lets physics drop the freed piece before it is destroyed.
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            Destroy(gameObject, 5);  //De-spawn the object
        }
    }
}
