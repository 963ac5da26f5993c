using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{

    // Start is called before the first frame update
    public int GoToLvl;
    public Text text;

    public GameObject GameManager;
    public GameManager GMScript;

    void Start() //Jumps you to specific level Custom to user
    {

        this.GameManager = GameObject.Find("GameManager");
        GMScript = this.GameManager.GetComponent<GameManager>();


        GetComponent<Button>().onClick.AddListener(TaskOnClick);
        // Scene names must follow "Level" plus the number, for example Level5.
        text.text = GoToLvl.ToString();
    }

    void TaskOnClick()
    {
        SceneManager.LoadScene(("Level" + GoToLvl), LoadSceneMode.Single);
        // Runs right after the load request; LoadScene only takes effect later in the frame.
        GMScript.ResetScore();
    }
}
