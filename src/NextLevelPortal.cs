using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NextLevelPortal : MonoBehaviour
{
    // Start is called before the first frame update

    GameObject menu;

    public GameObject GameManager;
    public GameManager GMScript;

    void Start() {
        this.GameManager = GameObject.Find("GameManager");
        GMScript = this.GameManager.GetComponent<GameManager>();
    }

    void LateUpdate()
    {
        if (menu == null)
        {
            // A hidden menu (as during play) is not found by name, so it is taken from its manager.
            menu = FindObjectOfType<MainMenuButtons>().Menu;
        }
    }

    private void OnTriggerEnter(Collider other) {
        //if it's the player, go to the next scene.
        if (other.gameObject.tag == "Player")
        {
            menu.SetActive(true);

            GMScript.SaveCurrentScore();

            // Loads the next build index; there is no guard past the last scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    
}
