// The start: a console host over the engine stand-in. It builds the scene that the game asks for, runs its
// frames and gives it the input of typed commands, one a line (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host
{
    /// <summary>The scene index now loaded.</summary>
    public static int level;
    private static readonly Dictionary<Behaviour, string> shownTexts = new Dictionary<Behaviour, string>();

    public static void Main()
    {
        Load(0);
        string line;
        // Input ends at end of stream or at a line reading quit, surrounding spaces allowed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + e.Message);
            }
            PrintChangedTexts();
            if (Application.quitRequested)
            {
                Console.WriteLine("(the game quit)");
                return;
            }
        }
    }

    public static void Load(int index)
    {
        PlayerLoop.ClearScene();
        level = index;
        // Index 0 builds the menu; every other index builds the same level scene.
        if (index == 0)
        {
            Scenes.Menu();
        }
        else
        {
            Scenes.Level();
        }
        Console.WriteLine("== scene " + index + " ==");
    }

    /// <summary>Runs one command; each but screen and show runs at least one frame with its input.</summary>
    public static void Run(string line)
    {
        // Repeated spaces give no empty words, and a blank line gives no words at all, so it falls
        // to the null case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "screen":
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                return;
            case "show":
                Show(Find(words[1]));
                return;
            case "wait":
                // The do-while runs at least one frame even for wait 0. At about one frame per 20
                // ms, the count depends on real time.
                DateTime end = DateTime.Now.AddSeconds(Number(words[1]));
                do
                {
                    Frame();
                    Thread.Sleep(20);
                } while (DateTime.Now < end);
                return;
            case "frames":
                // This loop stops at 1 because the frame after the switch makes up the last one:
                // frames 12 runs 11 here plus 1. A count of 0 or less still runs one.
                for (int i = int.Parse(words[1]); i > 1; i--)
                {
                    Frame();
                }
                break;
            case "key":
                Input.keysDown.Add(words[1]);
                break;
            case "jump":
                Input.buttonsUp.Add("Jump");
                break;
            case "tap":
                Vector2 at = new Vector2(Number(words[1]), Number(words[2]));
                Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
                Input.mousePosition = at;
                Input.mouseButtonHeld = true;
                break;
            case "send":
                // The words after the method name are rejoined with single spaces and passed as
                // one argument.
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(string.Join(" ", words.Skip(3))) : null);
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "enter":
            case "leave":
                // words[1] receives the message and words[2] is the other object; an object
                // without a Collider sends null.
                Collider other = Find(words[2]).GetComponent<Collider>();
                Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Frame();
    }

    /// <summary>An active object first, else an inactive one of that name.</summary>
    public static GameObject Find(string name)
    {
        // GameObject.Find skips inactive objects, hence the fallback. Throwing ArgumentException
        // lets Main report a bad name.
        return GameObject.Find(name) ?? Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(go => go.name == name)
            ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>One frame; a level asked for is loaded after it, and its first frame run.</summary>
    private static void Frame()
    {
        PlayerLoop.RunFrame();
        if (Application.levelToLoad >= 0)
        {
            // Printed before Load, so the old scene's last texts still show.
            PrintChangedTexts();
            Load(Application.levelToLoad);
            Application.levelToLoad = -1;
            PlayerLoop.RunFrame();
        }
    }

    private static void PrintChangedTexts()
    {
        foreach (Behaviour shown in UnityEngine.Object.FindObjectsOfType<Behaviour>().Where(b => b.enabled))
        {
            string text = shown is GUIText guiText ? guiText.text : (shown as UnityEngine.UI.Text)?.text;
            // An object not yet seen compares against "", so an empty text is never printed.
            if (text != null && text != shownTexts.GetValueOrDefault(shown, ""))
            {
                Console.WriteLine(shown.name + ": " + text);
                shownTexts[shown] = text;
            }
        }
    }

    private static void Show(GameObject gameObject)
    {
        Console.WriteLine(gameObject.name + ": active " + gameObject.activeInHierarchy + ", position " + gameObject.transform.position + ", tag " + gameObject.tag);
        foreach (Component component in gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // The first matching arm wins, so the more specific arms stay above the Behaviour arm.
            string state = component switch
            {
                GUIText text => "text " + text.text,
                UnityEngine.UI.Text text => "text " + text.text,
                GUITexture texture => "pixelInset " + texture.pixelInset + ", texture " + texture.texture?.name,
                Rigidbody body => "isKinematic " + body.isKinematic + ", useGravity " + body.useGravity + ", mass " + body.mass + ", drag " + body.drag,
                Animator animator => "JumpDown " + animator.GetBool("JumpDown"),
                Collider collider => "enabled " + collider.enabled,
                Terrain terrain => "splats " + string.Join(", ", terrain.terrainData.splatPrototypes.Select(s => s.texture?.name)),
                Renderer renderer => "texture " + renderer.material.mainTexture?.name + ", colour " + renderer.material.color,
                Skybox skybox => "material " + skybox.material?.name,
                Behaviour behaviour => "enabled " + behaviour.enabled,
                _ => ""
            };
            Console.WriteLine("  " + component.GetType().Name + ": " + state);
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under any machine locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static object Argument(string word)
    {
        // int is tried first: 1 is passed as an int, true as a bool, and 0.5 or any other word as
        // a string.
        if (int.TryParse(word, out int number))
        {
            return number;
        }
        return bool.TryParse(word, out bool flag) ? flag : word;
    }
}
