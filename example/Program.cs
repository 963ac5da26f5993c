// The host's part: registers the scenes, starts the engine and runs its frames on typed commands,
// printing the screen as text after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
Engine.Start();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Extra spaces are dropped, so a blank line gives no words and falls through to the
    // not-a-command message.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // The second word is looked up for every command, even for run, where it is a frame count;
    // Find sees only active objects, so a hidden object can't be clicked or sent to.
    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    float number = 0;
    try
    {
        // A count of zero or less runs no frame but still prints the screen.
        if (words.Length == 2 && words[0] == "run" && int.TryParse(words[1], out int frames))
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
        else if (words.Length == 2 && words[0] == "click" && target?.GetComponent<Button>() != null)
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
        else if (words.Length == 3 && words[0] == "send" && target != null)
        {
            target.SendMessage(words[2]);
        }
        else if (words.Length == 4 && words[0] == "send" && target != null && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            target.SendMessage(words[2], number);
        }
        else
        {
            Console.WriteLine("Not a command, or no such object: " + line);
            // Skips Show, so the screen is printed only after a command that was accepted or that
            // threw.
            continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    Show();
}

static void Show()
{
    var scene = SceneManager.GetActiveScene();
    var ball = GameObject.Find("Ball");
    Console.WriteLine("== Scene " + scene.buildIndex + " " + scene.name + (ball == null ? "" : ", ball at height " + ball.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture)));
    var texts = Object.FindObjectsOfType<Text>().Select(text => text.gameObject.name + ": " + text.text);
    var sliders = Object.FindObjectsOfType<Slider>().Select(slider => slider.gameObject.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
    Console.WriteLine("   " + string.Join(" | ", texts.Concat(sliders)));
    // Find sees only active objects, so this lists just the panels now shown, in this fixed order.
    var panels = new[] { "Menu", "Shop", "Settings", "MusicON", "MusicOFF", "LevelSelect", "GameOver" }.Where(panel => GameObject.Find(panel) != null);
    Console.WriteLine("   Shown: " + string.Join(", ", panels));
    var manager = GameObject.Find("GameManager");
    // Reads the first active object named GameManager; the mute state comes from its AudioSource,
    // the sensitivity from its GameManager script.
    Console.WriteLine("   Music " + (manager.GetComponent<AudioSource>().mute ? "muted" : "playing") + ", sensitivity " + manager.GetComponent<GameManager>().Sensitivity.ToString(CultureInfo.InvariantCulture));
    // Only active LevelLock objects count, so the line is left out when none are shown.
    var locks = Object.FindObjectsOfType<LevelLock>().Select(levelLock => levelLock.LockLevel).ToArray();
    if (locks.Length > 0)
    {
        Console.WriteLine("   Locked levels: " + string.Join(", ", locks));
    }
}
