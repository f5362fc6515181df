// The host: plays Unity's part for the game. It lays out the scenes (Scenes.cs), starts at scene 0
// and runs 60 frames a second on the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Scene 0 is Splash in Scenes.All, and Start also empties the saved values, so every run
        // begins fresh.
        Start(0);
        string line;
        // Engine.Quitting is checked before each read, so once a command or Application.Quit sets
        // it, no further line is read.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // A new run from the given scene, with nothing saved yet.
    public static void Start(int scene)
    {
        Application.identifier = "com.example.terroristshooter";
        Engine.Scenes = Scenes.All;
        Engine.Begin(scene);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // For "wait 0.5" this is "0.5"; a one-word command gives an empty name, which neither
        // parses as a number nor names any object.
        string name = words.ElementAtOrDefault(1) ?? "";
        // Invariant culture keeps the decimal separator a dot whatever the machine's locale is.
        bool isNumber = float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        // Looked up again for each command; outside the mission scenes there is no FPSPlayer, so
        // the hurt and pickup guards below fall through to the help line there.
        FPSPlayer player = UnityEngine.Object.FindObjectOfType<FPSPlayer>();
        switch (words.FirstOrDefault())
        {
            case "wait" when isNumber:
                // Seconds become whole frames at 60 a second: "wait 0.5" runs 30 frames, and "wait
                // 0.001" rounds to none; a quit raised inside a frame stops the remaining frames.
                for (int frames = (int)Math.Round(number * 60); frames > 0 && !Engine.Quitting; frames--)
                {
                    Engine.Frame(1 / 60f);
                }
                break;
            case "click":
                // When nothing matches, Find has already printed why, so the click is simply
                // skipped.
                Find<Button>(name)?.onClick.Invoke();
                break;
            case "show":
                Console.WriteLine(Engine.Scenes[Engine.ActiveScene].name);
                Engine.Objects.Where(g => g.transform.parent == null).ToList().ForEach(g => Show(g, 1));
                break;
            case "shoot":
                Petroling enemy = Find<Petroling>(name);
                if (enemy)
                {
                    // Only a third word of exactly "head" counts the kill as a head shot; anything
                    // else is a body shot.
                    Enemy.Instance.EnemyKilled(enemy.gameObject, words.ElementAtOrDefault(2) == "head");
                }
                break;
            case "hurt" when isNumber && player:
                // A negative number adds hit points instead of taking them.
                player.hitPoints -= number;
                break;
            case "pickup" when player:
                Find<HealthPickup>(name)?.PickUpItem(player);
                break;
            case "quit":
                Engine.Quitting = true;
                break;
            default:
                // Reached by any unknown word, by a wait or hurt without a number, and by hurt or
                // pickup when there is no player.
                Console.WriteLine("can't do '" + line + "' here; commands: wait S, click NAME, show, shoot NAME [head], hurt N, pickup NAME, quit");
                break;
        }
    }

    static T Find<T>(string name) where T : Component
    {
        // GameObject.Find sees only active objects, so hidden dialogs and inactive waves can't be
        // clicked or shot until shown; when names repeat, the first match wins.
        T found = GameObject.Find(name)?.GetComponent<T>();
        if (found == null)
        {
            Console.WriteLine("nothing named " + name + " to " + (typeof(T) == typeof(Button) ? "click" : "use") + " here");
        }
        return found;
    }

    // One line for an active object, with what it shows that isn't the default, then its children.
    static void Show(GameObject gameObject, int depth)
    {
        // An inactive object is skipped together with all its children, whatever their own flags
        // are.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // The cast holds because every GameObject here gets a RectTransform as its first
        // component.
        RectTransform transform = (RectTransform)gameObject.transform;
        string line = new string(' ', 2 * depth) + gameObject.name;
        line += gameObject.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : "";
        if (gameObject.GetComponent<Image>() is Image image)
        {
            // Fill is shown only below 1: an Image at 0.5 adds " fill 0.5".
            line += (image.sprite ? " sprite " + image.sprite.name : "") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "");
        }
        // Only an Animation that has played something adds " playing" and the clip name.
        line += gameObject.GetComponent<Animation>()?.playing is string clip ? " playing " + clip : "";
        foreach ((string label, object value, string normal) in new (string, object, string)[]
        {
            ("at", transform.position, "(0, 0, 0)"),
            ("rotation", transform.rotation, "(0, 0, 0, 1)"),
            ("anchored", transform.anchoredPosition, "(0, 0, 0)"),
            ("scale", transform.localScale, "(1, 1, 1)"),
        })
        {
            // Values are compared as text, so one within rounding of the default, such as a
            // position of (0.001, 0, 0) that prints as (0, 0, 0), is left out.
            line += value.ToString() == normal ? "" : " " + label + " " + value;
        }
        Console.WriteLine(line);
        // Each level indents two more spaces; roots start at two.
        transform.children.ForEach(child => Show(child.gameObject, depth + 1));
    }
}
