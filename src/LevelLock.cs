using UnityEngine;

/*
 * This script is used to hide a level's lock on the level select once that level has been unlocked.
 */
public class LevelLock : MonoBehaviour
{
    //The level in which the level should hide itself when it's been unlocked.
    public int LockLevel;
    
    void OnEnable()
    {
        
        // A missing HighestLevel reads as 0, so only locks with LockLevel 0 or below hide before
        // anything is saved.
        if (PlayerPrefs.GetInt("HighestLevel") >= LockLevel) {
            gameObject.SetActive(false);
        }
    }
}
