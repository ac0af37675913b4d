// The engine's part of the game: it builds the scenes that the scripts load by name, runs frames
// and passes the player's input, one action a line on standard input:
//   click NAME | press NAME | type NAME TEXT | slide NAME VALUE | key Escape | wait SECONDS | look
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>A UI button: pressing it calls what the scene wired to it.</summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// Marked NonSerialized, so the engine's serializer leaves it null and Engine.Copy does not
    /// carry it to copies; only a scene builder sets it, and the press action calls it directly.
    /// </summary>
    [NonSerialized] public Action onClick;
}

public static class Game
{
    /// <summary>
    /// Seconds that each frame adds to Time.time; Wait turns a number of seconds into a number of
    /// frames with it.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Name of the last scene announced. It starts empty, so the first frame, which loads Intro,
    /// prints its line.
    /// </summary>
    static string shown = "";

    public static void Main()
    {
        Scenes.Register();
        // This only queues Intro. The Frame call below builds it, because the engine loads a
        // queued scene at the start of a frame.
        SceneManager.LoadScene("Intro");
        Frame();
        string line;
        while (Engine.Running && (line = Console.ReadLine()) != null)
            Do(line);
        // Reached when input runs out while the game still runs, so OnApplicationQuit is still
        // sent and the prefs are still saved.
        if (Engine.Running)
            Engine.Quit();
    }

    public static void Frame()
    {
        Engine.Frame(Step);
        string scene = SceneManager.GetActiveScene().name;
        if (scene != shown)
            Console.WriteLine("-- scene: " + (shown = scene));
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 1 second gives 20 frames, and 0.12 gives 2.4, so 2 frames. It
        // stops early once the game quits.
        for (int i = 0; i < Math.Round(seconds / Step) && Engine.Running; i++)
            Frame();
    }

    /// <summary>
    /// OrderBy on the bool puts active objects first and keeps list order among equals, so a name
    /// shared by a hidden object and a shown one finds the shown one.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    public static void Do(string line)
    {
        // Splits into at most three words, and the third keeps its spaces, so "type EmailField a
        // b" sets the text "a b".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = string.Join(" ", words.Skip(2));
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        // wait, look and key need no object on the screen. Every other action does, so a missing
        // or inactive name is rejected before any component lookup.
        if (words[0] == "wait")
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "look")
            Console.Write(Look());
        else if (words[0] == "key")
            Engine.Press(Enum.Parse<KeyCode>(words[1]));
        else if (target == null || !target.activeInHierarchy)
            Console.WriteLine("Not on the screen: " + line);
        else if (words[0] == "click")
            Engine.Click(target);
        else if (words[0] == "press")
            target.GetComponent<Button>().onClick();
        else if (words[0] == "type")
            target.GetComponent<InputField>().text = rest;
        else if (words[0] == "slide")
            target.GetComponent<Slider>().value = float.Parse(rest, CultureInfo.InvariantCulture);
        else
            Console.WriteLine("Unknown action: " + line);
        // Every action except wait, which runs its own frames, and look, which only reads, is
        // followed by one frame. That frame delivers a queued click and loads a queued scene.
        if (words[0] != "wait" && words[0] != "look")
            Frame();
    }

    /// <summary>The active objects that show something, each with what it shows.</summary>
    public static string Look()
    {
        var screen = new StringBuilder();
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var shows = go.GetComponents<Component>().Select(Shows).Where(s => s != null).ToList();
            Transform t = go.transform;
            if (t.localScale.x != 1 || t.eulerAngles.z != 0)
                shows.Add("scale " + t.localScale + " turned " + t.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
            int depth = 0;
            for (Transform p = t.parent; p != null; p = p.parent)
                depth++;
            // Objects with nothing to describe are left out. The rest are indented two spaces per
            // ancestor, so a root is not indented and a child of a root gets two spaces.
            if (shows.Count > 0)
                screen.Append(' ', 2 * depth).Append(go.name).Append(": ").AppendLine(string.Join(", ", shows));
        }
        return screen.ToString();
    }

    /// <summary>
    /// Components that describe nothing give null, which Look filters out. Animation and audio
    /// appear only while they are playing.
    /// </summary>
    static string Shows(Component c) => c switch
    {
        TextMesh t => t.text,
        Text t => t.text,
        InputField f => "[" + f.text + "]",
        Slider s => "slider " + s.value.ToString(CultureInfo.InvariantCulture),
        Image i => i.enabled ? "image" : "image off",
        SpriteRenderer r => "alpha " + r.color.a.ToString("0.##", CultureInfo.InvariantCulture) + " order " + r.sortingOrder,
        Animation a when a.playing != null => "animation " + a.playing,
        AudioSource a when a.isPlaying => "playing " + a.clip.name,
        Camera cam => "camera size " + cam.orthographicSize.ToString(CultureInfo.InvariantCulture),
        _ => null,
    };
}
