using UnityEngine;

/*
 * Keeps the score of the level: the whole units that the ball has fallen since the level started.
 * The GameManager banks it and stops it at the end of a level.
 */
public class ScoreSystem : MonoBehaviour
{
    public int CurrentScore;
    public bool Stop;

    //The ball and the height it started from
    Transform ball;
    float startHeight;

    void Start()
    {
        ball = GameObject.Find("Ball").transform;
        startHeight = ball.position.y;
    }

    void Update()
    {
        //The score never goes down, and stays as it is once stopped.
        int fallen = (int)(startHeight - ball.position.y);
        if (!Stop && fallen > CurrentScore)
        {
            CurrentScore = fallen;
        }
    }
}
