using UnityEngine;
using UnityEngine.UI;
/* This script is used to grab the high score value and display it on the screen.
 * .GetComponet<Text>() is a super helpful script in grabbing the text component fromt eh UI element.  
 *
 */
public class HighScoreText : MonoBehaviour
{
    public Text ScoreText; //An actual text component that will be assigned in the editor.
    void OnEnable() //Get the high score when the script is enabled, forcing an update
    {      
        // Reads this object's own Text, replacing anything set in the inspector.
        ScoreText = this.gameObject.GetComponent<Text>();
        // Shows 0 when no high score has been saved.
        ScoreText.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
    }
    
}
