using UnityEngine;

/*
 * This script is used to find the ball and maintain a distance between itself and the ball. If the ball get too close, it gets "Eaten"
 */
public class DestroyerObject : MonoBehaviour
{
    //reference to player/ball
    private GameObject Player;
    public Transform player;
    
    //Obstacle destroyer position and speed
    public int speed;
    public int stoppingDistance;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named exactly "Ball" in the scene when Start runs.
        Player = GameObject.Find("Ball");
        player = Player.GetComponent<Transform>();
    }
    // Update is called once per frame
    void Update()
    {
        //Distance between the destroyer and the ball. The object follows the balls axis with a set distance and maintains a set speed.
        if (Vector3.Distance(transform.position, player.position) > stoppingDistance)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }
}
