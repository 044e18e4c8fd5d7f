// The start: plays the Unity player's part. It registers the build list, loads scene 0 and reads the
// player's taps and keys as commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the saved values are read from, and later written back to,
        // PlayerPrefs.txt in the working directory.
        Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string line;
        // The loop stops when a script calls Application.Quit, when input ends, or on a line
        // reading quit. A blank line still goes to Run and is reported as an unknown command.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        // Saving here keeps the values set during the run even when input simply ends.
        PlayerPrefs.Save();
    }

    public static void Start(string prefsFile)
    {
        // The invariant culture makes float.Parse accept a dot, as in wait 0.5, and makes numbers
        // print with one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset(prefsFile);
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only marks scene 0 as pending. This frame builds and wakes it at its end, and
        // its scripts' Start runs on the next frame.
        Engine.Frame();
    }

    public static void Run(string command)
    {
        // Splits off the command word, so move Player 0 0 20 gives move and Player 0 0 20.
        var word = command.Trim().Split(' ', 2);
        var rest = word.Length > 1 ? word[1] : "";
        switch (word[0])
        {
            case "wait":
                // Seconds become frames at the fixed 1/30 s step: wait 1 runs 30 frames and wait
                // 0.5 runs 15. Time scale does not change the count.
                for (var n = (int)Math.Round(float.Parse(rest) / Time.deltaTime); n > 0 && !Engine.quit; n--)
                {
                    Engine.Frame();
                }
                return;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(rest));
                break;
            case "type":
                Engine.Type(rest);
                break;
            case "call":
                Call(rest);
                break;
            case "move":
                var p = rest.Split(' ');
                // Find matches only objects that are active in hierarchy.
                GameObject.Find(p[0]).transform.position = new Vector3(float.Parse(p[1]), float.Parse(p[2]), float.Parse(p[3]));
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command " + word[0]);
                return;
        }
        // One frame runs after key, type, call and move, so Update sees a pressed key through
        // Input.GetKeyDown before Frame clears the keys. Wait, show and unknown commands return
        // without this extra frame.
        Engine.Frame();
    }

    /// <summary>
    /// The instance of the script whose GameObject is active in hierarchy, else the first one.
    /// </summary>
    public static T Script<T>() where T : MonoBehaviour => (T)Script(typeof(T));

    static MonoBehaviour Script(Type type)
    {
        // OrderBy puts active objects (key false) ahead of inactive ones and, being stable, keeps
        // creation order within each group. The result is null when there is no instance.
        return Object.FindObjectsOfType(type, true).Cast<MonoBehaviour>().OrderBy(b => !b.gameObject.activeInHierarchy).FirstOrDefault();
    }

    /// <summary>
    /// A button's click or an event: SCRIPT.METHOD [ARG], the argument as int where the method takes one.
    /// </summary>
    static void Call(string call)
    {
        var part = call.Split(' ', 2);
        var name = part[0].Split('.');
        // The script type is found by its simple name in the game's assembly, the one holding
        // GameManager.
        var script = Script(typeof(GameManager).Assembly.GetTypes().First(t => t.Name == name[0]));
        var method = script.GetType().GetMethod(name[1]);
        // Only the first parameter counts: an int parameter gets the argument parsed, and any
        // other gets the text. A method without parameters ignores the argument.
        var parameter = method.GetParameters().FirstOrDefault();
        method.Invoke(script, parameter == null ? null
            : new object[] { parameter.ParameterType == typeof(int) ? int.Parse(part[1]) : part[1] });
    }

    static void Show()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.name} {scene.buildIndex}");
        // Only objects active in hierarchy are listed, one line each in creation order, since each
        // GameObject gets its Transform when created.
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform), false))
        {
            var states = t.gameObject.GetComponents<Component>().Select(State).Where(s => s != null);
            // A shown object holding a Slider at 100 prints as HealthSlider Slider 100.
            Console.WriteLine(string.Join(" ", states.Prepend(t.gameObject.name)));
        }
    }

    /// <summary>
    /// Components with no case here give null and are left out of the line. A missing sprite or
    /// material leaves just Image or Renderer.
    /// </summary>
    static string State(Component c) => c switch
    {
        Text text => $"\"{text.text}\"",
        Slider slider => "Slider " + slider.value,
        Image image => "Image " + image.sprite?.name,
        Renderer renderer => "Renderer " + renderer.material?.name,
        Animator or AudioSource => c.GetType().Name + (((Behaviour)c).enabled ? " on" : " off"),
        _ => null,
    };
}
