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
            // Retries each frame until an active object named "Menu" exists.
            menu = GameObject.Find("Menu");
        }
    }

    private void OnTriggerEnter(Collider other) {
        //if it's the player, go to the next scene.
        if (other.gameObject.tag == "Player")
        {
            // Throws if the menu was never found before the ball reached the portal.
            menu.SetActive(true);

            GMScript.SaveCurrentScore();

            // Loads the next build index; there is no guard past the last scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    
}
