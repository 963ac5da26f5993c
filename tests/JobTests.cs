/*
 * Plays the game without a player through xUnit. Each test clears the saved preferences, starts
 * the engine, advances frames and presses buttons, then checks the scene index, PlayerPrefs,
 * component state and UI text. The helpers look objects up by name on every call, so a null result
 * stands for an object that is hidden or already destroyed. Clicks take effect at once, while
 * scene loads and physics need frames to pass.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md, played as the example joins the game: its scenes, Engine.Start,
// frames and taps. The engine's state is static, so the tests don't run in parallel.
public class JobTests
{
    /// <summary>
    /// Runs once, before the first test, so that every Engine.Start can load the registered scenes.
    /// </summary>
    static JobTests()
    {
        Scenes.Register();
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so each test begins with empty preferences and a
    /// freshly started engine.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Engine.Start();
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The condition is checked before each frame, for at most 1000 frames. A condition that never
    /// holds therefore fails the test instead of looping forever, and a condition that already
    /// holds runs no frame at all.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Calls the button's listeners directly, with no pointer event. If the object is hidden or
    /// gone, Find returns null and GetComponent throws a NullReferenceException.
    /// </summary>
    static void Click(string name) => Find(name).GetComponent<Button>().onClick.Invoke();
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static GameManager Manager => Find("GameManager").GetComponent<GameManager>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static Rigidbody Body(string name) => Find(name).GetComponent<Rigidbody>();
    static ObjectDestroyer[] PatternPieces => Object.FindObjectsOfType<ObjectDestroyer>();

    [Fact]
    public void StartLoadsTheHighestLevelReachedWithOneGameManager()
    {
        // The scene load that Start requests shows only after one frame. With no saved level, it
        // defaults to level 1 and saves that as HighestLevel.
        Run(1);
        Assert.Equal(1, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        PlayerPrefs.SetInt("HighestLevel", 7);
        // Restarting with HighestLevel 7 loads scene 7 and copies the 7 into CurrentLevel.
        // Assert.Single checks that the restart did not add a second GameManager.
        Engine.Start();
        Run(1);
        Assert.Equal(7, Scene);
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }

    [Fact]
    public void BallBouncesAtItsJumpHeightWithTheBounceSound()
    {
        Run(1);
        var ball = Body("Ball");
        RunUntil(() => ball.velocity.y > 0);
        // The first rising velocity seen is jumpHeight less one frame of gravity. With a
        // jumpHeight of 5 and a deltaTime of 0.02, the test expects 5 - 0.1962 = 4.8038, to three
        // decimals.
        Assert.Equal(ball.GetComponent<Ball>().jumpHeight - 9.81f * Time.deltaTime, ball.velocity.y, 3);
        Assert.True(Find("BounceEffect").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BallDoesNotBounceOffLayer9()
    {
        Run(1);
        // The test treats the Spawner as the layer 9 surface. After two frames the ball placed
        // just above it must still be falling.
        Find("Ball").transform.position = Find("Spawner").transform.position + Vector3.up * 0.5f;
        Run(2);
        Assert.True(Body("Ball").velocity.y < 0);
    }

    [Fact]
    public void HitHelixPieceFallsAndIsGoneFiveSecondsLater()
    {
        Run(1);
        var piece = Find("Piece");
        RunUntil(() => !piece.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(piece.transform.parent);
        // The piece must still exist, and have fallen below -4, after 240 frames. Ten frames later
        // Unity's overloaded equality reports it as destroyed.
        Run(240);
        Assert.True(piece.transform.position.y < -4);
        Run(10);
        Assert.True(piece == null);
    }

    [Fact]
    public void HelixPiecesGetTheColourChangersMaterial()
    {
        Run(2);
        var material = Find("Helix").GetComponent<ColoeChanger>().Material;
        // Assert.Same requires every piece to hold the changer's own material instance, not a copy
        // of it.
        Assert.All(GameObject.FindGameObjectsWithTag("h_piece"), piece => Assert.Same(material, piece.GetComponent<Renderer>().material));
    }

    [Fact]
    public void SpawnerPutsOnePatternAtTheSpawnPointOnce()
    {
        Run(1);
        Assert.Empty(PatternPieces);
        RunUntil(() => PatternPieces.Length > 0);
        Assert.Equal(2, PatternPieces.Length);
        Assert.All(PatternPieces, piece => Assert.Equal(Find("SpawnPoint").transform.position.y, piece.transform.position.y));
        Find("Ball").transform.position = Find("Spawner").transform.position + Vector3.up;
        Run(20);
        // Moving the ball next to the Spawner must not add a second pattern, so the count stays at
        // the first pattern's two pieces.
        Assert.Equal(2, PatternPieces.Length);
    }

    [Fact]
    public void DestroyerChasesAtItsSpeedUntilStoppingDistance()
    {
        Run(2);
        var destroyer = Find("ObjectDestroyer");
        var chase = destroyer.GetComponent<DestroyerObject>();
        // A kinematic ball stays still, so the destroyer's motion alone sets the distance between
        // them. In one frame the destroyer drops by speed times deltaTime. After 200 frames it
        // must rest within 0.2 inside its stoppingDistance.
        Body("Ball").isKinematic = true;
        float before = destroyer.transform.position.y;
        Run(1);
        Assert.Equal(chase.speed * Time.deltaTime, before - destroyer.transform.position.y, 3);
        Run(200);
        Assert.InRange(Vector3.Distance(destroyer.transform.position, Find("Ball").transform.position), chase.stoppingDistance - 0.2f, chase.stoppingDistance);
    }

    [Fact]
    public void DestroyerFreesPatternPiecesAndDeSpawnerRemovesTheObstacle()
    {
        Click("EndlessButton");
        Run(1);
        var obstacle = Find("Obstacle");
        RunUntil(() => PatternPieces.Length > 0);
        Assert.False(obstacle == null);
        // The piece off x = 0 is a side piece that the destroyer frees, not the centre piece.
        var side = PatternPieces.First(piece => piece.transform.position.x != 0).gameObject;
        RunUntil(() => !side.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(side.transform.parent);
        Run(240);
        // At 240 frames the obstacle is gone while the freed piece survives. The piece goes during
        // the next 10 frames.
        Assert.False(side == null);
        Assert.True(obstacle == null);
        Run(10);
        Assert.True(side == null);
    }

    [Fact]
    public void SliderShowsHowNearTheDestroyerHasCome()
    {
        Run(2);
        Body("Ball").isKinematic = true;
        Run(30);
        float distance = Find("ObjectDestroyer").transform.position.y - Find("Ball").transform.position.y;
        // The slider value falls linearly from full to empty over eight units of distance. For
        // example, a distance of 2 gives 1 - 2/8 = 0.75.
        Assert.Equal(1 - distance / 8, Find("Slider").GetComponent<Slider>().value, 2);
    }

    [Fact]
    public void HazardShowsGameOverAndTheInterstitial()
    {
        var printed = new StringWriter();
        // The interstitial only prints to the console, so the test captures console output to see
        // it.
        Console.SetOut(printed);
        Click("EndlessButton");
        RunUntil(() => Find("GameOver") != null);
        Assert.Contains("interstitial shown", printed.ToString());
    }

    [Fact]
    public void ObjectDestroyerKillsTheBall()
    {
        Run(2);
        Body("Ball").isKinematic = true;
        // With a stoppingDistance of 0, the destroyer keeps closing in until it reaches the ball.
        // The test passes only through the assert inside RunUntil.
        Find("ObjectDestroyer").GetComponent<DestroyerObject>().stoppingDistance = 0;
        RunUntil(() => Find("GameOver") != null);
    }

    [Fact]
    public void PortalShowsTheMenuBanksTheScoreAndLoadsTheNextLevel()
    {
        Run(2);
        Click("Start");
        RunUntil(() => Scene == 2);
        Assert.NotNull(Find("Menu"));
        int banked = Manager.PreviewsScore;
        // Scene 2 loads only through the portal, after some play. The banked score carried across
        // must exceed 15 by then.
        Assert.True(banked > 15);
        Run(3);
        Assert.Equal(banked.ToString(), Text("Score"));
        Click("LevelSelectButton");
        Run(1);
        Click("Level2");
        RunUntil(() => Scene == 3);
    }

    [Fact]
    public void ScoreShowsBankedPlusLevelScoreAndHidesOnSubMenus()
    {
        Run(3);
        Assert.NotNull(Find("HighScore"));
        Assert.Null(Find("Score"));
        // After 60 frames, the Score text shows the banked 10 plus the level's own score. A
        // CurrentScore of 4 would show "14".
        Manager.PreviewsScore = 10;
        Run(60);
        Assert.Null(Find("HighScore"));
        Assert.Equal((10 + Find("ScoreSystem").GetComponent<ScoreSystem>().CurrentScore).ToString(), Text("Score"));
        Click("ShopButton");
        Run(1);
        Assert.Null(Find("Score"));
        Assert.Null(Find("HighScore"));
    }

    [Fact]
    public void ResettingTheScoreSavesABeatenHighScoreAndShowsIt()
    {
        Run(60);
        int score = Manager.TotalScore;
        Assert.True(score > 0);
        Click("LevelSelectButton");
        Run(1);
        // Pressing a level button resets the score. The total is saved because it beats the stored
        // HighScore, which is 0 after the preferences were cleared.
        Click("Level1");
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Click("Back");
        Run(1);
        Assert.Equal(score.ToString(), Text("HighScore"));
    }

    [Fact]
    public void ResettingTheScoreKeepsAnUnbeatenHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 1000);
        Run(60);
        Click("LevelSelectButton");
        Run(1);
        // A stored 1000 is higher than any score reached in 60 frames, so the reset leaves it
        // unchanged.
        Click("Level1");
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void LevelNumbersAreShown()
    {
        Run(2);
        Assert.Equal("1", Text("CurrentLevel"));
        Assert.Equal("2", Text("NextLevel"));
    }

    [Fact]
    public void MenuButtonsOpenTheirPanelsAndBackReturns()
    {
        Run(1);
        Click("ShopButton");
        Assert.NotNull(Find("ShopContent"));
        // These clicks run no frames between them, so each panel switch happens inside the click
        // handler itself.
        Assert.Null(Find("Menu"));
        Click("Back");
        Assert.Null(Find("Shop"));
        Click("SettingsButton");
        Assert.NotNull(Find("Settings"));
        Click("Back");
        Click("LevelSelectButton");
        Assert.NotNull(Find("LevelSelect"));
        Click("Back");
        Assert.Null(Find("LevelSelect"));
        Click("Start");
        Assert.Null(Find("Menu"));
        Assert.NotNull(Find("Score"));
    }

    [Fact]
    public void MusicButtonsSwapAndMuteOrPlayTheMusic()
    {
        Run(1);
        var music = Find("GameManager").GetComponent<AudioSource>();
        Assert.False(music.mute);
        Click("SettingsButton");
        Click("MusicON");
        Run(1);
        // Pressing MusicON mutes the music and hides its button, leaving MusicOFF to undo it.
        Assert.True(music.mute);
        Assert.Null(Find("MusicON"));
        Click("MusicOFF");
        Run(1);
        Assert.False(music.mute);
        Assert.Null(Find("MusicOFF"));
    }

    [Fact]
    public void ResetAllForgetsEverySavedValue()
    {
        Run(1);
        PlayerPrefs.SetInt("HighScore", 50);
        Click("SettingsButton");
        Click("ResetButton");
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 shows that both keys were deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighestLevel"));
    }

    [Fact]
    public void EndlessHidesTheSliderShowsTheEndlessTextAndKeepsTheHighestLevel()
    {
        Run(1);
        Click("EndlessButton");
        Run(2);
        Assert.Equal("Endless", SceneManager.GetActiveScene().name);
        // Playing Endless must not raise HighestLevel above its default of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        Assert.Null(Find("Slider"));
        Assert.NotNull(Find("EndlessTxt"));
        Click("LevelSelectButton");
        Run(1);
        Click("Level1");
        Run(1);
        Assert.NotNull(Find("Slider"));
        Assert.Null(Find("EndlessTxt"));
    }

    [Fact]
    public void LevelButtonsLoadTheirLevelAndLocksHideOnceReached()
    {
        Run(3);
        Click("LevelSelectButton");
        Run(1);
        Assert.Equal("3", Text("Level3"));
        // With HighestLevel at 1, the locks cover levels 2 to 20, listed in ascending order.
        // Assert.Equal compares the two sequences element by element.
        Assert.Equal(Enumerable.Range(2, 19), Object.FindObjectsOfType<LevelLock>().Select(levelLock => levelLock.LockLevel));
        Manager.PreviewsScore = 7;
        Click("Level3");
        Run(1);
        Assert.Equal(3, Scene);
        Assert.Equal(0, Manager.PreviewsScore);
        Click("Back");
        Click("LevelSelectButton");
        // Reaching level 3 removes the locks up to 3, leaving the 17 locks for levels 4 to 20.
        // Loading a level also clears the banked score, which is why PreviewsScore is 0.
        Assert.Equal(Enumerable.Range(4, 17), Object.FindObjectsOfType<LevelLock>().Select(levelLock => levelLock.LockLevel));
    }

    [Fact]
    public void SensitivityAdjustSetsTheSensitivity()
    {
        Run(1);
        // SendMessage calls the method by name, passing 0.6 as its argument.
        Find("GameManager").SendMessage("SensitivityAdjust", 0.6f);
        Assert.Equal(0.6f, Manager.Sensitivity);
    }

    [Fact]
    public void DontDestroyKeepsAnObjectAcrossSceneLoads()
    {
        Run(2);
        var canvas = Find("Canvas");
        var ball = Find("Ball");
        Click("EndlessButton");
        Run(1);
        // Loading another scene destroys the ball, but the same Canvas instance survives the load.
        Assert.True(ball == null);
        Assert.Same(canvas, Find("Canvas"));
    }
}
