// The start: plays the host's part of Unity. It registers the scenes, loads the first one and feeds the
// game time and input typed on standard input, one command a line.
using System;
using System.Globalization;
using System.IO;
using CacingBesarAlaska;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    private static Analog heldAnalog;
    private static GameObject pressed;
    private static bool over;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Information");
        Run(Console.In);
    }

    public static void Start(string scene)
    {
        Engine.quit = false;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.LoadPending();
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            try
            {
                Execute(words);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("Commands: click NAME, press NAME, leave, enter, release, stick X Y, wait SECONDS, show, quit");
            }
            Engine.LoadPending();
        }
    }

    private static void Execute(string[] words)
    {
        switch (words[0])
        {
            case "click": if (Press(words[1])) Release(); break;
            case "press": Press(words[1]); break;
            case "leave": if (Pressed()) Over(false); break;
            case "enter": if (Pressed()) Over(true); break;
            case "release": if (Pressed()) Release(); break;
            case "stick": Stick(Number(words[1]), Number(words[2])); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "show": Show(); break;
            default: throw new FormatException();
        }
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // Pointer down on the active button of that name; the pointer is then over it.
    private static bool Press(string name)
    {
        GameObject button = GameObject.Find(name);
        if (button == null || button.GetComponent<Button>() == null)
        {
            Console.WriteLine("No active button " + name);
            return false;
        }
        pressed = button;
        over = true;
        foreach (IPointerDownHandler handler in button.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        return true;
    }

    // Whether a button is pressed; says so when none is.
    private static bool Pressed()
    {
        if (pressed == null) Console.WriteLine("No pressed button");
        return pressed != null;
    }

    // Pointer exit from the pressed button, or pointer enter on it again.
    private static void Over(bool enter)
    {
        over = enter;
        PointerEventData data = new PointerEventData();
        if (enter) foreach (IPointerEnterHandler handler in pressed.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(data);
        else foreach (IPointerExitHandler handler in pressed.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(data);
    }

    // Pointer up on the pressed button, and the click only when the pointer is over it, as Unity sends it.
    private static void Release()
    {
        GameObject button = pressed;
        pressed = null;
        PointerEventData data = new PointerEventData();
        foreach (IPointerUpHandler handler in button.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
        if (over) foreach (IPointerClickHandler handler in button.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
    }

    // Holds the joystick at x, y of its radius; 0 0 lets go.
    private static void Stick(float x, float y)
    {
        Analog analog = Analog.Instance;
        if (!analog)
        {
            Console.WriteLine("No joystick in this scene");
            return;
        }
        PointerEventData data = new PointerEventData { position = analog.transform.position + new Vector3(x, y) * analog.radius };
        if (x == 0 && y == 0)
        {
            ((IPointerUpHandler)analog).OnPointerUp(data);
            heldAnalog = null;
        }
        else if (heldAnalog != analog)
        {
            ((IPointerDownHandler)analog).OnPointerDown(data);
            heldAnalog = analog;
        }
        else ((IDragHandler)analog).OnDrag(data);
    }

    // The scene's name and its active objects: name, position, scale and any text.
    private static void Show()
    {
        Console.WriteLine("Scene " + Engine.sceneName);
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeInHierarchy) continue;
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
            Console.WriteLine("  " + o.name + " " + o.transform.position + " scale " + o.transform.localScale + (text == null ? "" : " \"" + text.Replace("\n", " ") + "\""));
        }
    }
}
