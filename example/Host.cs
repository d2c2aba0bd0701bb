// The host example: does the engine host's part for the scripts in src/. It says what each scene
// holds, loads menu_scene first and runs the player loop on commands typed on standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game scripts the way Unity's player would: Main reads an optional screen size, builds
/// menu_scene through Start, then alternates Run and Print for each input line; the tests call
/// Start and Run directly instead of Main.
/// </summary>
public static class Host
{
    // The left edge of the 16:9 view, which shows 5 world units above and below its centre.
    const float Left = -80f / 9;

    public static void Main(string[] args)
    {
        // The optional argument is the screen size as WIDTHxHEIGHT, e.g. 1440x1080 gives width
        // 1440 and height 1080.
        if (args.Length > 0)
        {
            string[] size = args[0].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        // At 60, each PlayerLoop.Frame sleeps 1000/60 = 16 ms; the tests never call Main, so their
        // in-process frames run without sleeping.
        Application.targetFrameRate = 60;
        Start();
        Print();
        string line;
        // Stops when a script has called Application.Quit or standard input ends, so piped
        // commands end the run after their last line.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Print();
        }
    }

    /// <summary>Says what each scene holds, loads menu_scene and lets its first frame pass.</summary>
    public static void Start()
    {
        // Each entry is a builder that PlayerLoop.Load runs after clearing the old objects, so a
        // scene is rebuilt from scratch every time it loads.
        PlayerLoop.scenes["menu_scene"] = () =>
        {
            Make("camera", 0, typeof(Camera), typeof(AudioSource), typeof(playBzz));
            Make("wasp", Left, typeof(SpriteRenderer), typeof(menu_wasp));
            Make("play", 0, typeof(play_button_script));
            Make("mute", 0, typeof(SpriteRenderer), typeof(muteMusicScript));
            Make("info", 0, typeof(infoOnClickScript));
            Make("scores", 0, typeof(showUsersScoresScript));
            Make("player", 0, typeof(Text), typeof(getSavedName));
            Make("upload", 0, typeof(Text), typeof(allKilledWaspsText));
        };
        PlayerLoop.scenes["name_scene"] = () =>
        {
            Make("camera", 0, typeof(Camera), typeof(setScreenSize));
            Make("name", 0, typeof(Text), typeof(inputName_script));
            Make("keyboard", 0, typeof(onClickScirpt));
            Make("save", 0, typeof(savedNameScript));
            Make("message", 0, typeof(Text), typeof(getMessageErrorScript), typeof(messageName_script));
        };
        PlayerLoop.scenes["default_scene"] = () =>
        {
            Make("camera", 0, typeof(Camera), typeof(setScreenSize));
            Make("background", 0, typeof(SpriteRenderer), typeof(getRandomBackground));
            Make("score", 0, typeof(Text), typeof(ScoreUpdating));
            // 0.8 - Left = 0.8 + 8.89 ≈ 9.69, just past the right edge at 8.89; the stub renderer
            // has no size of its own, so the wasp's 1.5 by 0.75 extent is set here.
            Make("wasp", 0.8f - Left, typeof(SpriteRenderer), typeof(AudioSource), typeof(VosaMoveScript))
                .GetComponent<Renderer>().bounds.size = new Vector3(1.5f, 0.75f, 0);
            Make("pause", 0, typeof(SpriteRenderer), typeof(pauseScript));
        };
        PlayerLoop.scenes["highscore_scene"] = () =>
        {
            Make("camera", 0, typeof(Camera), typeof(setScreenSize));
            Make("list", 0, typeof(Text), typeof(getUsersScoresScript));
            Make("back", 0, typeof(showHighscore));
        };
        // LoadScene only records the scene name; Load builds it and calls Start on its behaviours,
        // and Frame runs its first Update, so the first command meets a started scene.
        SceneManager.LoadScene("menu_scene");
        PlayerLoop.Load();
        PlayerLoop.Frame();
    }

    static GameObject Make(string name, float x, params Type[] componentTypes)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, 0);
        Array.ForEach(componentTypes, t => made.AddComponent(t));
        return made;
    }

    /// <summary>Carries out one command, then lets one frame pass (N for frames).</summary>
    public static void Run(string line)
    {
        // Splits into at most two parts, so the argument keeps inner spaces: "type Pe pa" gives
        // the command type and the argument "Pe pa".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        GameObject nameField = GameObject.Find("name");
        int frames = 1;
        switch (words[0])
        {
            // Each when guard sends a command whose target is missing, such as a tap on a name not
            // in the scene, to default instead of throwing.
            case "tap" when GameObject.Find(argument) != null:
                PlayerLoop.Tap(GameObject.Find(argument));
                break;
            case "back":
                // The key holds for the coming frame only, since Frame clears Input.pressed at its
                // end.
                Input.pressed = KeyCode.Escape;
                break;
            case "type" when nameField != null:
                nameField.GetComponent<Text>().text = argument;
                break;
            case "keyboard" when TouchScreenKeyboard.opened != null:
                TouchScreenKeyboard.opened.text = argument;
                break;
            case "choose" when MNPopup.current != null && MNPopup.current.actions.ContainsKey(argument):
                MNPopup.Choose(argument);
                break;
            case "dismiss" when MNPopup.current != null:
                MNPopup.Dismiss();
                break;
            // On success frames becomes N, so "frames 100" runs 100 frames; on failure TryParse
            // sets frames to 0, which default puts back to 1.
            case "frames" when int.TryParse(argument, out frames):
                break;
            case "load" when PlayerLoop.scenes.ContainsKey(argument):
                SceneManager.LoadScene(argument);
                break;
            default:
                Console.WriteLine("Unknown command or name: " + line);
                frames = 1;
                break;
        }
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>Prints what the screen shows: the scene, its objects and the popup that is up.</summary>
    public static void Print()
    {
        // Positions print through the stub Vector3.ToString as (x, y), e.g. "  mute (0, 0) sprite
        // " and the sprite name, the form the mute test searches for.
        Console.WriteLine("[" + PlayerLoop.scene + "]");
        foreach (GameObject shown in PlayerLoop.objects)
        {
            Text text = shown.GetComponent<Text>();
            Sprite sprite = shown.GetComponent<SpriteRenderer>()?.sprite;
            Console.WriteLine("  " + shown.name + " " + shown.transform.position
                + (text == null ? "" : " text \"" + text.text + "\"") + (sprite == null ? "" : " sprite " + sprite.name));
        }
        if (MNPopup.current != null)
        {
            Console.WriteLine("  popup \"" + MNPopup.current.title + "\" \"" + MNPopup.current.message + "\": "
                + string.Join(" | ", MNPopup.current.actions.Keys));
        }
    }
}
