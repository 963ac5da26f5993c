using UnityEngine;

/*
 * This is the script used to change the colour of the helix pieces.
 */
public class ColoeChanger : MonoBehaviour
{
    // Start is called before the first frame update

    //What the new colour of the helix pieces will be
    public Material Material;

    //Reference to the pieces that need to be changed.
    public GameObject[] box;

    void Start()
    {

        //Get game objects of type "h_piece(Helix Piece)" and change the colour of its renderer.
        box = GameObject.FindGameObjectsWithTag("h_piece");
        for (int i = 0; i < box.Length; i++)
            box[i].GetComponent<Renderer>().material = Material;
    }
}
