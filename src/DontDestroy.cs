using UnityEngine;

/*
 * This script just tells Unity that when loading a scene. This object should not be destroyed.
 */
public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        // Keeps this object alive across scene loads; loading the same scene again can create
        // duplicates.
        DontDestroyOnLoad(this.gameObject);
    }
}
