/*
 * Switches menu panels on and off from button calls and holds the Audio flag that GameManager
 * reads to mute its AudioSource. Each frame it removes and re-adds OnSceneLoaded on sceneLoaded.
 * After a load it hides Slider and shows EndlessTxt in the scene with build index 21, and does the
 * reverse in other scenes.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/*This script is a way to act as a menu manager*/
public class MainMenuButtons : MonoBehaviour
{

    public GameObject Menu;

    public GameObject GoToShop;
    public GameObject GoToSettings;
    public GameObject GoToLevelSelect;


    //Sub menu ui
    public GameObject ShopContent;
    public GameObject MusicON;
    public GameObject MusicOFF;
    public GameObject Score,HighScore;
    public GameObject Slider, EndlessTxt;

    int CurrentLvl;

    //Audio
    public bool Audio;

    private void Update()
    {
        // Removing before adding keeps a single subscription though this runs every frame; adding
        // alone would stack one handler per frame.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded; //Event handler to keep track of Scene changes in-between the Game and menu.
    }
    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        
        
        //Enable/Disable UI hiders on Different Scenes.
        CurrentLvl = SceneManager.GetActiveScene().buildIndex;
        // Slider is checked for null but EndlessTxt is not, so EndlessTxt must be assigned
        // whenever Slider is.
        if (CurrentLvl == 21 && Slider != null)
        {
            Slider.SetActive(false);
            EndlessTxt.SetActive(true);
        }
        else if (CurrentLvl != 21 && Slider != null)
        {
            Slider.SetActive(true);
            EndlessTxt.SetActive(false);
        }
}


    public void StartGame()
    {

        HighScore.SetActive(false);
        Score.SetActive(true);
        Menu.SetActive(false);
    }

    public void GoToShopT()
    {
        Menu.SetActive(false);
        GoToShop.SetActive(true);
        // ShopContent is switched along with the shop panel, and BackToMain hides it too.
        ShopContent.SetActive(true);
    }

    public void GoToSettingsT()
    {
        Menu.SetActive(false);
        GoToSettings.SetActive(true);
    }

    public void GoToLevelSelectT()
    {
        Menu.SetActive(false);
        GoToLevelSelect.SetActive(true);
    }

    public void BackToMain()
    {
        GoToLevelSelect.SetActive(false);
        GoToSettings.SetActive(false);
        GoToShop.SetActive(false);

        ShopContent.SetActive(false);

        Menu.SetActive(true);
    }

    public void ResetAll()
    {
        // Clears every saved key, including the HighestLevel, CurrentLevel and HighScore values.
        PlayerPrefs.DeleteAll();
    }
    
    public void MusicONBtn()
    {
        // GameManager reads true as muted, so music on clears the flag.
        Audio = false;

        MusicOFF.SetActive(false);
        MusicON.SetActive(true);
    }

    public void MusicOffBtn()
    {
        Audio = true;

        MusicON.SetActive(false);
        MusicOFF.SetActive(true);
    }

    public void Endless()
    {
        SceneManager.LoadScene( "Endless");
    }
}
