// The host's part of the engine: it builds the scenes (Scenes.cs), loads Menu, then plays the
// commands read from standard input, a line each, until the input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>A scene's button, with the name of the handler that it calls.</summary>
class HostButton : Button
{
    /// <summary>
    /// Click looks up a button by this name and sends the same name as the message. Scenes.Button
    /// names each button object after its handler.
    /// </summary>
    public string handler;
}

static class Program
{
    /// <summary>
    /// Screen is fixed at 1080 by 1920, so the centre is (540, 960), where every swipe starts.
    /// </summary>
    static readonly Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2);

    static void Main()
    {
        // Registering the scenes lets SceneManager.LoadScene rebuild either one by name, which
        // Engine.Frame does at the end of a frame.
        Engine.scenes["Menu"] = Scenes.Menu;
        Engine.scenes["Game"] = Scenes.Game;
        // Menu is built directly as the first scene. The frame after it runs Start on every new
        // active script before any command is read.
        Scenes.Menu();
        Engine.Frame();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Seconds become frames at 60 a second, rounded, so wait 1.5 runs 90 frames. A
                    // quit during them ends the wait early.
                    for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
                    break;
                // The optional third word picks which MissionUnlockBtn to click. It defaults to 0,
                // and other handlers ignore it.
                case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); break;
                case "swipe": Swipe(words[1]); break;
                case "tap":
                    Press(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                    Release();
                    break;
                case "key":
                    // Escape counts as pressed for one frame only, because Engine.Frame clears
                    // keyDown at its end.
                    Input.keyDown = KeyCode.Escape;
                    Engine.Frame();
                    break;
                case "net": Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
                // The name is matched without regard to case, and the result applies to the next
                // ad only, since Show resets it to Finished.
                case "ad": Advertisement.nextResult = Enum.Parse<ShowResult>(words[1], true); break;
                case "seed": UnityEngine.Random.InitState(int.Parse(words[1])); break;
                case "show":
                    // The rest of the line is joined back together, so a name with a space, such
                    // as Main Camera, can be asked for.
                    foreach (var root in Engine.roots.ToList()) Show(root.transform, "", string.Join(" ", words.Skip(1)));
                    break;
                case "prefs":
                    foreach (var pref in File.ReadLines(PlayerPrefs.path)) Console.WriteLine(pref);
                    break;
                // A blank line splits into no words and is passed over.
                case null: break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
    }

    /// <summary>Sends the button's handler to the scene's Menu or GameController, as its click would.</summary>
    static void Click(string handler, int slot)
    {
        // The three mission slots share one handler and follow Title and MissionsMenuBtn in
        // Missions, so slot 0 is sibling 2 and slot 2 is sibling 4.
        var button = UnityEngine.Object.FindObjectsOfType<HostButton>()
            .FirstOrDefault(b => b.handler == handler && (handler != "MissionUnlockBtn" || b.transform.GetSiblingIndex() == slot + 2));
        if (button == null)
        {
            Console.WriteLine(handler + ": no such button on the screen");
            return;
        }
        // The message goes to every script on the main camera, with the button as its argument.
        // That camera holds Menu in one scene and GameController in the other.
        Engine.Send(Camera.main.gameObject, handler, button);
        Engine.Frame();
    }

    static void Swipe(string direction)
    {
        // Any direction other than left, right or up is taken as down. Four steps of 25 make a
        // drag of 100 pixels.
        var step = direction == "left" ? new Vector3(-25, 0) : direction == "right" ? new Vector3(25, 0) : direction == "up" ? new Vector3(0, 25) : new Vector3(0, -25);
        Press(centre);
        for (int i = 1; i <= 4; i++)
        {
            Input.mousePosition = centre + step * i;
            Engine.Frame();
        }
        Release();
    }

    static void Press(Vector3 at)
    {
        Input.mousePosition = at;
        Input.mouseHeld = true;
        // This frame runs with the button held and not held in the frame before, so
        // GetMouseButtonDown is true for this frame only.
        Engine.Frame();
    }

    static void Release()
    {
        Input.mouseHeld = false;
        // One frame after the release lets GetMouseButtonUp report it.
        Engine.Frame();
    }

    /// <summary>A line for each active object whose path holds the name, with what its components show.</summary>
    static void Show(Transform transform, string path, string name)
    {
        var g = transform.gameObject;
        // An inactive object is skipped together with all its children.
        if (!g.activeSelf) return;
        path += g.name;
        // The name must match whole path segments: Top/Coins matches Canvas/Top/Coins, but Coin
        // does not. An empty name lists every active object.
        if (("/" + path + "/").Contains("/" + name + "/") || name == "")
        {
            var text = g.GetComponent<Text>();
            var image = g.GetComponent<Image>();
            var audio = g.GetComponent<AudioSource>();
            var animator = g.GetComponent<Animator>();
            var renderer = g.GetComponent<Renderer>();
            var body = g.GetComponent<Rigidbody>();
            Console.WriteLine(path
                + (text == null ? "" : text.enabled ? $" text \"{text.text}\"" : " text off")
                + (image == null ? "" : $" image {(image.enabled ? "on" : "off")} {image.color} fill {image.fillAmount:0.00}")
                + (audio == null ? "" : $" mute {audio.mute}")
                + (animator == null ? "" : $" animator {animator.state}")
                + (renderer == null ? "" : $" material {renderer.material?.name}")
                + (body == null ? "" : $" position {body.position}"));
        }
        foreach (Transform child in transform) Show(child, path + "/", name);
    }
}
