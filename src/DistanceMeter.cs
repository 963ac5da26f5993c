using UnityEngine;
using UnityEngine.UI;

/*
 * This is a script I used to visualize how far the player was from the destroyer before it destroyed the objects behind it.
 * This script worked fine. The problem was that I'm using a slider on the side to represent this. I've decided to make this a Endlessly randomized game.
 * So this idea is way out. The next iteration of Helix game, Might use a Meter like this one.
 */
public class DistanceMeter : MonoBehaviour
{
    // Start is called before the first frame update

    //Reference to object that we want to calculate the distance to.
    public Transform point;
    public float dist;

    //UI to represent the distance
    Slider progress;


    float dist1;
    float Maxdist;

    void Start()
    {
        // This reads point before it is reassigned below, so the inspector value sets the maximum
        // distance.
        Maxdist = transform.position.y - point.transform.position.y;
        progress = GameObject.Find("Slider").GetComponent<Slider>();
        point = GameObject.Find("ObjectDestroyer").GetComponent<Transform>();
        progress.value = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float currentDistance = transform.position.y - point.transform.position.y;

        //Scale the values represented in the slider according to how far away the destroyer is from the ball
        float remappedDistance = Mathf.InverseLerp(Maxdist,0,currentDistance);
        progress.value = remappedDistance;
    }
}
