// The example host: starts the game at the Logo scene, then takes one command a line on standard
// input and runs the frames it asks for (60 a second).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at startup and again for any unknown command or any command whose arguments
    /// fail its guard.
    /// </summary>
    const string Help = "commands: wait SECONDS | tap left|right | click NAME | look | send OBJECT METHOD [ARG] | quit";

    public static void Main(string[] args)
    {
        // The argument after "--prefs" names the PlayerPrefs file. Without the flag,
        // playerprefs.txt beside the program is used.
        int prefs = Array.IndexOf(args, "--prefs");
        PlayerPrefs.FilePath = prefs >= 0 ? args[prefs + 1] : Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        // The tick count is the seed, so a run repeats only when Start is called directly with a
        // fixed seed.
        Start(args.Contains("--invincible"), Environment.TickCount);
        Console.WriteLine(Help);
        string line;
        // The loop body is empty because the condition does the work: it stops at end of input or
        // when Command returns false for quit.
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
    }

    /// <summary>A fresh world at the Logo scene.</summary>
    public static void Start(bool invincible, int seed)
    {
        // Set before the scene is built, because Play copies this into PlayerControl.IsTest when
        // it creates a play scene.
        Scenes.Invincible = invincible;
        World.Reset(seed);
        Scenes.Register();
        World.LoadScene("Logo");
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Command(string line)
    {
        // With a count of 4, everything after the third word stays in the fourth, so "send Dialog
        // Say a b" gives the ARG "a b". A blank line gives no words, and FirstOrDefault returns
        // null.
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "quit":
                return false;
            // The invariant culture makes "0.5" parse the same on any locale. A missing or
            // unparsable number falls through to default.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                World.Run(seconds);
                break;
            case "tap" when words.Length == 2 && (words[1] == "left" || words[1] == "right"):
                // Integer division picks the left or right quarter of the screen at mid height.
                // For an 800 by 600 screen that is (200, 300) or (600, 300).
                var point = new Vector3(words[1] == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2, 0);
                World.Mouse(point, true);
                // Press and release each get their own frame, so the game sees a down and then an
                // up. The following 0.2 seconds (12 frames) let the result play out.
                World.Step();
                World.Mouse(point, false);
                World.Step();
                World.Run(0.2f);
                break;
            case "click" when words.Length == 2:
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                // Buttons that are disabled or not interactable, shown as "[button, locked]" by
                // look, are refused as a player would find them.
                if (button == null || !button.enabled || !button.interactable)
                {
                    Console.WriteLine("no button " + words[1] + " to click");
                    break;
                }
                // Listeners are invoked directly with no pointer event, then 0.1 seconds (6
                // frames) run.
                button.onClick.Invoke();
                World.Run(0.1f);
                break;
            case "look":
                Look();
                break;
            case "send" when words.Length >= 3:
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no object " + words[1]);
                    break;
                }
                // A missing ARG is sent as an empty string, and one frame then runs so the message
                // takes effect.
                target.SendMessage(words[2], words.Length == 4 ? words[3] : "");
                World.Step();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
        return true;
    }

    /// <summary>The scene, the music playing, the tower from the bottom up, and each active text, sprite and button.</summary>
    static void Look()
    {
        Console.WriteLine("scene: " + World.SceneName);
        AudioSource music = UnityEngine.Object.FindObjectOfType<BGMControl>()?.GetComponent<AudioSource>();
        // "none" covers no BGMControl, no AudioSource or a stopped source. A muted source that is
        // playing still prints its clip.
        Console.WriteLine("music: " + (music != null && music.isPlaying ? music.clip.name + (music.mute ? " (muted)" : "") : "none"));
        BoxControl boxes = UnityEngine.Object.FindObjectOfType<BoxControl>();
        if (boxes != null)
        {
            // Only active boxes are listed, each as its Type number.
            Console.WriteLine("tower: " + string.Join(" ", boxes.Box_List.Where(b => b.gameObject.activeSelf).Select(b => b.Type)) +
                "  (type 1: tap right, 2: tap left, 0: either, 3: lock, 4: end)");
        }
        foreach (GameObject go in World.Objects)
        {
            // Boxes are left out here because the tower line already lists them.
            if (!go.activeInHierarchy || go.GetComponent<BoxClass>() != null)
            {
                continue;
            }
            // Text is preferred, and TextMesh is used only when there is no Text.
            string shown = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            Button button = go.GetComponent<Button>();
            // Only an AnimatorOverrideController is printed, under the name of the controller it
            // overrides.
            RuntimeAnimatorController skin = go.GetComponent<Animator>()?.runtimeAnimatorController;
            string parts = (shown != null ? " \"" + shown.Replace("\n", " ") + "\"" : "") + (sprite != null ? " sprite " + sprite.name : "") +
                (button != null ? button.interactable ? " [button]" : " [button, locked]" : "") +
                (skin is AnimatorOverrideController over ? " skin " + over.runtimeAnimatorController.name : "");
            // Objects with no text, sprite, button or skin print nothing.
            if (parts != "")
            {
                Console.WriteLine("  " + go.name + ":" + parts);
            }
        }
    }
}
