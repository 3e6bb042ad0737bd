// Does the host's (Unity's) part for the scripts: the typed commands of README.md, as the person's
// mouse, keyboard and UI events, each followed by one frame; `show` prints what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Set by the quit command and, from Program, by Application.quitting. The read loop in Program
/// stops once it is true.
/// </summary>
public static class Commands
{
    public static bool quit;

    // runs one command line; returns what it prints
    public static string Run(string line)
    {
        // Splits off only the command word; the rest stays one argument, so "type hello world"
        // types "hello world".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "";
        // The same argument split on spaces, for commands with several values such as "mouse 100
        // 200" or "slide Sensitivity 1.5".
        var numbers = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var field = InputField.focused;
        switch (words[0])
        {
            // show, quit and unknown commands return at once without a frame; every other command
            // falls through to the frame after the switch.
            case "show":
                return Show(arg);
            case "quit":
                quit = true;
                return "";
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(numbers[0]), float.Parse(numbers[1]), 0);
                break;
            case "press":
                Input.Press(int.Parse(arg));
                break;
            case "release":
                Input.Release(int.Parse(arg));
                break;
            case "scroll":
                Input.Scroll(float.Parse(arg));
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(arg);
                Input.Key(key);
                // Besides the key event, Backspace drops the last character of the focused field's
                // text; an empty text is left as it is.
                if (key == KeyCode.Backspace && field && field.text.Length > 0) Player.Try(() => field.text = field.text.Substring(0, field.text.Length - 1));
                break;
            case "type":
                if (field) Player.Try(() => field.text += arg);
                break;
            case "return":
                if (field)
                {
                    // The field is deactivated before onEndEdit is invoked with its text, and in
                    // that order.
                    field.DeactivateInputField();
                    Player.Try(() => field.onEndEdit.Invoke(field.text));
                }
                break;
            case "frame":
                // The loop runs one frame fewer than asked, and the frame after the switch makes
                // up the count. "frame 3" runs two frames here and one below; "frame" alone runs
                // only the one below.
                for (int i = 1; i < (arg == "" ? 1 : int.Parse(arg)); i++) Player.Frame();
                break;
            case "slide":
            case "click":
            case "enter":
            case "exit":
            case "down":
            case "up":
                var target = Find(numbers[0]);
                // Returns without running a frame when no active object matches.
                if (target == null) return "no active object " + numbers[0];
                Pointer(words[0], target, numbers);
                break;
            default:
                return "unknown command: " + line;
        }
        Player.Frame();
        return "";
    }

    static void Pointer(string command, GameObject target, string[] numbers)
    {
        // Every pointer event carries the position last set by the mouse command.
        var data = new PointerEventData { position = Input.mousePosition };
        // Sets the target's Slider value from the second argument, e.g. "slide Sensitivity 1.5".
        if (command == "slide") Player.Try(() => target.GetComponent<Slider>().value = float.Parse(numbers[1]));
        // click sends down, up and click in that order. ExecuteHierarchy gives each event to the
        // first object, from the target upward, that handles it.
        if (command == "click" || command == "down") ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
        if (command == "click" || command == "up") ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, data, (h, d) => h.OnPointerUp(d));
        if (command == "click") ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        if (command == "enter") ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(target, data, (h, d) => h.OnPointerEnter(d));
        if (command == "exit") ExecuteEvents.ExecuteHierarchy<IPointerExitHandler>(target, data, (h, d) => h.OnPointerExit(d));
    }

    // an active object by name, or by its path A/B/C from a root object; the first in scene order
    public static GameObject Find(string name) =>
        Player.Objects(false).FirstOrDefault(g => name.Contains('/') ? Path(g) == name : g.name == name);

    /// <summary>
    /// The full path from the scene root, e.g. "Canvas/Results/Item". Find compares against it
    /// whenever the name contains a slash.
    /// </summary>
    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    public static string Show(string name)
    {
        var text = new StringBuilder($"Screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")} window {Screen.mainWindowPosition}\n");
        var root = name == "" ? null : Find(name);
        if (name != "" && root == null) return "no active object " + name;
        // With a name, the list is that object and the descendants GetComponentsInChildren
        // returns; without one, it is every object Player.Objects(false) gives.
        var objects = root == null ? Player.Objects(false) : root.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToList();
        foreach (var g in objects)
        {
            var t = g.transform;
            // Indents two spaces per level below the shown root. With root Canvas/Results,
            // Canvas/Results/Item has one slash more and gets two spaces.
            text.Append(new string(' ', 2 * (Path(g).Count(c => c == '/') - (root == null ? 0 : Path(root).Count(c => c == '/')))));
            text.Append($"{g.name} pos {t.position} rot {t.eulerAngles} scale {t.lossyScale}");
            foreach (var c in g.GetComponents<Component>()) text.Append(Describe(c));
            text.Append('\n');
        }
        // TrimEnd drops the newline after the last object.
        return text.ToString().TrimEnd();
    }

    static string Describe(Component c)
    {
        // Only the first matching case describes a component. LineRenderer must come before
        // Renderer, because it is itself a Renderer.
        switch (c)
        {
            // Only the first two points of the line are printed.
            case LineRenderer line: return $" | line {line.GetPosition(0)} -> {line.GetPosition(1)}";
            // Gives one colour and queue entry per shared material.
            case Renderer r: return string.Concat(r.sharedMaterials.Select(m => $" | colour {m.color} queue {m.renderQueue}"));
            case Image image: return $" | sprite {image.sprite?.name}";
            case Text label: return $" | text \"{label.text}\"";
            case InputField input: return $" | input \"{input.text}\"{(input.isFocused ? " focused" : "")}";
            case Slider slider: return $" | value {slider.value}";
            case Animator animator: return $" | animator {(animator.enabled ? "on" : "off")} state {animator.state}";
            default: return "";
        }
    }
}
