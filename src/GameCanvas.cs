using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/*
 * This is script is used to get the current scene number and the next one.
 * This was suppose to be a way to debug(Make sure)a problem with certain values carrying over to the wrong level.
 * I'm using it to show the number of the level.
 */
public class GameCanvas : MonoBehaviour
{
    public Text CurrentLevel; //Level we are on now
    public Text NextLevel;    //Level we are going to

    void Update()
    {
        // Rewritten every frame; a build index of 3 shows 3 as the current level and 4 as the
        // next.
        CurrentLevel.text = SceneManager.GetActiveScene().buildIndex.ToString();
        NextLevel.text = (SceneManager.GetActiveScene().buildIndex + 1).ToString();
    }
}
