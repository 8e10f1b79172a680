/*
 * Main boots scene 0, then feeds each input line to Command until input ends, printing any
 * exception and going on to the next line. Command runs a wait or a tap, then one more second of
 * frames, and prints the screen with Show. Tap checks that the object can take a tap before
 * PlayerLoop.Send calls the method.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console start: builds the scenes, runs the frames, takes taps typed on standard input, a command a
/// line, and prints what the screen shows after each.
///   &lt;object&gt; &lt;method&gt; [argument]   a tap: the method on each component of that object that has it
///   wait &lt;seconds&gt;                the game runs on
/// </summary>
public static class Program
{
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }

    public static void Boot()
    {
        // The card prefabs must exist before a scene asks Resources.Load for them.
        Scenes.RegisterCards();
        SceneManager.sceneBuilder = Scenes.Build;
        // LoadScene only marks the scene as pending; the Frame that follows builds it and runs
        // Awake and Start.
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
        Show();
    }

    public static void Command(string line)
    {
        // Splits into at most three parts, so the argument keeps its spaces: "Menu SetName two
        // words" gives Menu, SetName and "two words".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + line);
        if (words[0] == "wait")
        {
            // wait needs a number; without one, words[1] throws and Main prints the error.
            PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else
        {
            Tap(words[0], words.Length > 1 ? words[1] : "", words.Length > 2 ? new object[] { words[2] } : new object[0]);
        }
        // Every command ends with 60 more frames, one second at 1/60 each.
        PlayerLoop.Run(1);
        Show();
    }

    static void Tap(string name, string method, object[] argument)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine(name + " is not on the screen");
            return;
        }
        Button button = target.GetComponent<Button>();
        BoxCollider2D collider = target.GetComponent<BoxCollider2D>();
        // && binds tighter than ||, so the tap is refused when a button is not interactable, a
        // collider is disabled, or a sprite lies outside the camera's view.
        if (button != null && !button.interactable || collider != null && !collider.enabled || target.GetComponent<SpriteRenderer>() != null && !InView(target))
        {
            Console.WriteLine(name + " takes no tap");
        }
        else if (!PlayerLoop.Send(target, method, argument))
        {
            Console.WriteLine(name + " has no " + method);
        }
    }

    static bool InView(GameObject target)
    {
        Vector3 point = Camera.main.WorldToViewportPoint(target.transform.position);
        // Viewport 0 to 1 on both axes is the screen, edges included.
        return point.x >= 0 && point.x <= 1 && point.y >= 0 && point.y <= 1;
    }

    public static void Show()
    {
        Console.WriteLine("scene " + Scenes.Index);
        foreach (GameObject shown in PlayerLoop.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            Button button = shown.GetComponent<Button>();
            SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
            if (text != null)
            {
                Console.WriteLine("text " + shown.name + ": " + text.text);
            }
            if (image != null)
            {
                Console.WriteLine("image " + shown.name + ": " + image.sprite.name);
            }
            if (button != null && !button.interactable)
            {
                Console.WriteLine("button " + shown.name + ": not interactable");
            }
            if (sprite != null && InView(shown))
            {
                Camera camera = Camera.main;
                Vector3 point = camera.WorldToViewportPoint(shown.transform.position);
                // Gives sizes as fractions of the screen: a card 1.2 wide under size 5 at 16:9
                // gives 1.2 / 17.78 ≈ 0.07, and one 1.7 high gives 0.17.
                float width = sprite.sprite.bounds.size.x * shown.transform.localScale.x / (2 * camera.orthographicSize * Screen.width / Screen.height);
                float height = sprite.sprite.bounds.size.y * shown.transform.localScale.y / (2 * camera.orthographicSize);
                // A red channel below 1 marks the sprite as greyed.
                Console.WriteLine(FormattableString.Invariant($"sprite {sprite.sprite.name} at ({point.x:0.00}, {point.y:0.00}) size ({width:0.00}, {height:0.00}){(sprite.color.r < 1 ? " greyed" : "")}"));
            }
        }
    }
}
