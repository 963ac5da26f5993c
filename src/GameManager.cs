using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * The Game Manager uses singletons to keep track of things between scenes.
 * Values like highest score, highest level, current score/level, etc. 
 */
public class GameManager : MonoBehaviour
{

    //Make this a singleton

    static GameManager instance; //only one refence to this instantiated here.

    //Settings
    //Sensitivity = divisor based on 0.4 being normal.
    public float Sensitivity = 0.4f;

    //References to UI Elements

    //Keepers of the level count
    static int HighestLvl;
    static int CurrentLvl;

    //References to Different UI Panels
    static GameObject canvas;
    public GameObject Settings;
    public GameObject LevelSelect;
    public GameObject Shop;
    public GameObject Score, HighScore;
    public GameObject GameOverUI;
    
    //To keep track of score
    public int PreviewsScore;
    public int TotalScore;
    public Text ScoreText;

    //References to Scripts
    static GameObject ScoreSystemObject;
    static MainMenuButtons MainMenuScript;
    static ScoreSystem ScoreSystemScript;

    //admob
    private AdMobManager adMobManager;

    void Awake()
    {
        
        adMobManager = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
        adMobManager.RequestInterstitial();


            // Static, so the value is shared by every GameManager, including a duplicate that is
            // about to be destroyed.
            CurrentLvl = SceneManager.GetActiveScene().buildIndex; //Grabbing the number of the scene we are currently on.


        //Destroy this object on Scene Load. Specifically the GameObject from GameManager.cs
        //If only one reference to this existists.

        //Make this the only reference, With immortality.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }



        //Setting current level if its a main scene and not the first
        if (CurrentLvl == 0) //If Scene number is 0, set first level
        {
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }
        else //If this IS a level scene, Set the current level to the scene that it's attached to.
        {
            PlayerPrefs.SetInt("CurrentLevel", CurrentLvl);
        }

        //Setting the Highest level
        if (CurrentLvl > PlayerPrefs.GetInt("HighestLevel") && CurrentLvl <= 20)
        {
            PlayerPrefs.SetInt("HighestLevel", CurrentLvl);
        }
        Debug.Log("CurrentLevel" + PlayerPrefs.GetInt("CurrentLevel", 1) + "|HighestLevel" + PlayerPrefs.GetInt("HighestLevel", 1));
        

        //Finding references to UI Elements to use in Consequent Update()


        //Grabbing reference to Menu UI and Scripts
        canvas = GameObject.Find("Canvas");
        MainMenuScript = canvas.GetComponent<MainMenuButtons>();

        // Any sensitivity set before this is reset to the 0.4 default on every Awake.
        Sensitivity = 0.4f;

    }

    private void OnEnable()
    {
        // Each time this object is enabled, the game loads the highest unlocked level, defaulting
        // to scene 1.
        SceneManager.LoadScene(PlayerPrefs.GetInt("HighestLevel",1));

        Application.targetFrameRate = 60;
    }

    void Update()
    {
        //Score
        if (ScoreSystemObject == null)
        {
            ScoreSystemObject = GameObject.Find("ScoreSystem");
        }
        else if (ScoreSystemScript == null)
        {
            ScoreSystemScript = ScoreSystemObject.GetComponent<ScoreSystem>();
        }
        else if(ScoreSystemScript != null && ScoreSystemObject != null){
            // The total is the banked score from earlier levels plus the live score of this level.
            TotalScore = PreviewsScore + ScoreSystemScript.CurrentScore;
            ScoreText.text = TotalScore.ToString();
        }

        //Actions the takes place when score changes
        if (HighScore == null)
        {
            HighScore = GameObject.Find("HighScore");
        }
        else if (Score == null)
        {
            Score = GameObject.Find("Score");
        }
        else if (HighScore != null && Score != null)
        {
            ScoreLogic();
        }


        //Mute Logic
        if (MainMenuScript.Audio == true)
        {
            this.gameObject.GetComponent<AudioSource>().mute = true;
        }
        else if (MainMenuScript.Audio == false)
        {
            this.gameObject.GetComponent<AudioSource>().mute = false;
        }
    }

    //Method that changes the singleton
    public void SensitivityAdjust(float value)
    {
        Sensitivity = value; 
    }

    //Save What the player has so far at End Level Portals
    public void SaveCurrentScore()
    {
        // Banks the level score into PreviewsScore and zeroes the live counter, so the total does
        // not count it twice.
        ScoreSystemScript.Stop = true;
        PreviewsScore = PreviewsScore + ScoreSystemScript.CurrentScore;
        ScoreSystemScript.CurrentScore = 0;
    }

    //Reset score if player dies or when leaving main level.
    public void ResetScore()
    {
        // The high score is saved before PreviewsScore is cleared.
        SetHighScore();
        PreviewsScore = 0;
        ScoreSystemScript.Stop = true;
        ScoreSystemScript.CurrentScore = 0;
    }
    public void SetHighScore()
    {
        // TotalScore is cleared only when a new record is set; otherwise Update rebuilds it from
        // the parts.
        if(TotalScore > PlayerPrefs.GetInt("HighScore",0))
        {
            PlayerPrefs.SetInt("HighScore", TotalScore);
            TotalScore = 0;
        }
        
    }

    //FX to make it look cool. (It really didn't make it look cool)
    public void ScoreLogic()
    {
        //Change Score Text
        if (TotalScore > 0 && (!Settings.activeInHierarchy && !LevelSelect.activeInHierarchy && !Shop.activeInHierarchy && !GameOverUI.activeInHierarchy))
        {
            HighScore.SetActive(false);
            Score.SetActive(true);
        }
        else if (TotalScore == 0 && (!Settings.activeInHierarchy && !LevelSelect.activeInHierarchy && !Shop.activeInHierarchy && !GameOverUI.activeInHierarchy))
        {
            HighScore.SetActive(true);
            Score.SetActive(false);
        }

        //Remove the UI if you're on the Sub-Menus
        if (Settings.activeInHierarchy || LevelSelect.activeInHierarchy || Shop.activeInHierarchy)
        {
            HighScore.SetActive(false);
            Score.SetActive(false);
        }
    }

    //What happens when going on to the GameOver Screen. UI Only State that needs to be called
    public void GameOver()
    {
        GameOverUI.SetActive(true);
    }
}
