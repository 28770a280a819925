// Plays the engine's part for the game's scripts: builds the scene, runs the frames and hands the
// scripts the player's taps, keys, swipes and contacts, one command a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Length of one frame. Every command except quit and unknown ones runs at least one frame of
    /// it, so "wait 1" runs 60 frames in all.
    /// </summary>
    const float Step = 1f / 60;
    /// <summary>
    /// Contacts already sent by Hit, as (first, second) pairs. Find skips a first object already
    /// paired with the same second, so repeating "hit Coins" reaches the next coin instead of the
    /// same one.
    /// </summary>
    static readonly HashSet<(GameObject, GameObject)> touched = new HashSet<(GameObject, GameObject)>();

    public static void Main()
    {
        // The opening state is printed before any command is read, after Start's first frame.
        Start();
        Console.WriteLine(State());
        string line;
        // HasQuit is checked before reading, so no line is read once a command or a script has
        // quit.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
        // End of input without a quit still quits, so the scripts get OnApplicationQuit.
        if (!Host.HasQuit)
            Application.Quit();
    }

    /// <summary>Loads the scene and shows its first frame, as the engine does before any input.</summary>
    public static void Start()
    {
        // The rebuilt scene has new objects, so pairs from an earlier run are dropped.
        touched.Clear();
        Host.Load(Scene.Build);
        // This first frame gives the scripts their Start calls, so State reads a scene already
        // past them.
        Host.Frame(Step);
    }

    /// <summary>Carries out one command and returns what the player sees after it.</summary>
    public static string Run(string line)
    {
        // Runs of spaces count as one, so "tap  play" has two words; a blank line has none and
        // falls to default.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string message = null;
        var input = new FrameInput();
        // A case whose guard fails, by word count or by a number that does not parse, also falls
        // to default, which runs no frame.
        switch (words.FirstOrDefault())
        {
            case "tap" when words.Length == 2:
                message = Tap(words[1]);
                break;
            // Enum.TryParse is case-sensitive here, so "key escape" is unknown while "key Escape"
            // works; the key counts as pressed only in the closing frame.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                input.keysDown.Add(key);
                break;
            // Invariant culture makes "0.5" parse whatever the system locale.
            case "swipe" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
                                                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy):
                var press = new FrameInput { mousePosition = new Vector3(400, 300, 0) };
                // The swipe takes two frames: this one presses Fire1 at (400, 300), and the
                // closing frame releases it at the offset, so "swipe 120 -40" releases at (520,
                // 260).
                press.buttonsDown.Add("Fire1");
                Host.Frame(Step, press);
                input.mousePosition = new Vector3(400 + dx, 300 + dy, 0);
                input.buttonsUp.Add("Fire1");
                break;
            // With one name the contact is with the object found as "Player".
            case "hit" when words.Length == 2 || words.Length == 3:
                message = Hit(words[1], words.Length == 3 ? words[2] : "Player");
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Frames before the closing one: the rounded frame count less one, so "wait 1"
                // runs 59 here and 60 in all, and "wait 0" runs only the closing frame.
                for (int i = 1; i < Math.Round(seconds / Step); i++)
                    Host.Frame(Step);
                break;
            // Quit returns before any frame and prints no state.
            case "quit":
                Application.Quit();
                return "quit";
            default:
                return "unknown command: " + line;
        }
        // The command's input is held for exactly this frame, the one in which scripts see the key
        // or the swipe's release.
        Host.Frame(Step, input);
        return (message == null ? "" : message + "\n") + State();
    }

    static string Tap(string name)
    {
        // Search order: the scripts held in GUIManager.GuiInstance,
        // AudioManagerScript.AudioInstence and soundmenger.instance, then every ShootBullet on an
        // active object, parents before children.
        var scripts = new MonoBehaviour[] { GUIManager.GuiInstance, AudioManagerScript.AudioInstence, soundmenger.instance }
            .Concat(Host.Objects.Select(g => g.GetComponent<ShootBullet>()).Where(s => s != null));
        foreach (var script in scripts)
        {
            // Only a public instance method with no parameters matches. The first script that has
            // one gets the call and the rest are skipped.
            var method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method == null)
                continue;
            method.Invoke(script, null);
            return null;
        }
        // Not an error: the frame still runs and the state follows this message.
        return "no button " + name;
    }

    /// <summary>
    /// A name matches a tag, a name, or the name of a copy made by Instantiate. Only active objects
    /// in the scene are searched, in Host.Objects order, and other itself is excluded.
    /// </summary>
    static GameObject Find(string name, GameObject other) => Host.Objects.FirstOrDefault(g => g != other
        && (g.tag == name || g.name == name || g.name == name + "(Clone)") && !touched.Contains((g, other)));

    /// <summary>A contact between A and B: OnTriggerEnter when either collider is a trigger, else OnCollisionEnter.</summary>
    static string Hit(string a, string b)
    {
        // The second object is found first so the first can be chosen apart from it; "hit Zombie
        // Zombie" thus pairs two different zombies.
        GameObject second = Find(b, null);
        GameObject first = second ? Find(a, second) : null;
        // The message names whichever name found nothing, b being looked up first.
        if (!first)
            return "nothing is called " + (second ? a : b);
        var colliders = (first: first.GetComponent<Collider>(), second: second.GetComponent<Collider>());
        // Both sides need an enabled collider; GetComponent finds a BoxCollider as a Collider.
        if (colliders.first == null || colliders.second == null || !colliders.first.enabled || !colliders.second.enabled)
            return "no contact";
        // The pair is recorded even when neither object has a handler for the message.
        touched.Add((first, second));
        // One trigger side is enough: each object then gets the other's collider. Otherwise each
        // gets a Collision holding the other object.
        if (colliders.first.isTrigger || colliders.second.isTrigger)
        {
            first.SendMessage("OnTriggerEnter", colliders.second);
            second.SendMessage("OnTriggerEnter", colliders.first);
        }
        else
        {
            first.SendMessage("OnCollisionEnter", new Collision(second));
            second.SendMessage("OnCollisionEnter", new Collision(first));
        }
        return null;
    }

    /// <summary>
    /// Counts active scene objects whose tag is any of the given ones.
    /// </summary>
    static int Count(params string[] tags) => Host.Objects.Count(g => tags.Contains(g.tag));

    /// <summary>One line of what a player would see.</summary>
    public static string State()
    {
        var gui = GUIManager.GuiInstance;
        // A panel is listed when its own active flag is set, whatever its parents' state.
        var panels = new[] { ("menu", gui.mainMenu), ("game", gui.gamePanel), ("pause", gui.pauseMenu), ("gameover", gui.gameOver),
            ("quit", gui.quit), ("instructions", gui.InstructionPanel), ("howtoplay", gui.howtoPlay), ("musicoff", gui.musicoffbutton), ("soundoff", gui.soundoffbutton) };
        // Only active objects are found, so while the player's object or a parent of it is
        // inactive, the position reads "-".
        var player = GameObject.FindGameObjectWithTag("Player")?.GetComponent<Player>();
        string where = "-";
        if (player != null)
        {
            Vector3 p = player.transform.position;
            // The lane is the marker nearest in x. With markers at 0, -8 and 8, a player at x = -7
            // is 7, 1 and 15 away and reads "left"; a tie goes to the earlier marker.
            float[] lanes = { player.position1.position.x, player.position2.position.x, player.position3.position.x };
            where = new[] { "middle", "left", "right" }[Array.IndexOf(lanes, lanes.OrderBy(x => Math.Abs(x - p.x)).First())] + " " + p;
        }
        // Bullets are counted by the name Instantiate gives their copies. Sound reads muted only
        // when every source is muted, and also when there are none.
        return $"[{string.Join(" ", panels.Where(p => p.Item2.activeSelf).Select(p => p.Item1))}] score {gui.scoreText.text} ({gui.txt.text})"
            + $" coins {gui.coinText.text} bar {gui.coinSlider.value}/{gui.coinSlider.maxValue} best {gui.BestScoreText.text} | player {where}"
            + $" | music {(AudioManagerScript.AudioInstence.backGroundMusic.mute ? "muted" : "on")} sound {(soundmenger.instance.player.All(s => s.mute) ? "muted" : "on")}"
            + $" | obstacles {Count("hurdle", "Zombie", "Animals")} coins {Count("Coins")} segments {Count("Segment")} zombies {Count("Zombie")}"
            + $" bullets {Host.Objects.Count(g => g.name == "Bullet(Clone)")}";
    }
}
