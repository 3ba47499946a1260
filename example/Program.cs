// The start: it does Unity's part. It builds the three scenes from the project's scripts, as Unity
// loads them from scene files, and runs one frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main calls Start once and then Run for each line of standard input until it ends, and the tests
/// call the same two methods directly. Start resets the static Input state, registers a builder for
/// each scene name and loads one scene through Engine.Load, which empties the scene before calling
/// the builder. Run turns one line's words into Input state, clicks the tapped buttons and then
/// runs Engine.Frame as many times as asked. The Build methods only create objects and set fields:
/// each new GameObject adds itself to the active scene, and Engine wakes the components after the
/// builder returns.
/// </summary>
public static class Program {

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    // Options: --android, --no-gyro, --scene NAME (Menu by default).
    public static void Start(params string[] args)
    {
        // Input is static and Start can run many times in one process, so every call resets keys,
        // mouse and gyro before loading.
        Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        SystemInfo.supportsGyroscope = !args.Contains("--no-gyro");
        Input.Held.Clear();
        Input.MouseHeld = false;
        Input.mousePosition = Vector3.zero;
        Input.gyro.attitude = Quaternion.identity;
        // EndFrame copies the reset mouse into the previous-frame values, so the first frame sees
        // no fresh button press and a zero mouse axis.
        Input.EndFrame();

        // Load looks the name up in this dictionary, so a --scene name with no builder throws
        // there.
        Engine.Builders["Menu"] = BuildMenu;
        Engine.Builders["DemoScene"] = BuildDemoScene;
        Engine.Builders["ShootGame"] = BuildShootGame;
        // The handler is assigned rather than added, so a second Start does not print each scene
        // twice.
        SceneManager.sceneLoaded = scene => Console.WriteLine("scene " + scene.name);
        // --scene needs a name after it; as the last argument, args[sceneArg + 1] is out of range
        // and throws.
        int sceneArg = Array.IndexOf(args, "--scene");
        Engine.Load(sceneArg >= 0 ? args[sceneArg + 1] : "Menu");
    }

    // One line: its words set the input, taps click before the frame, then the frame runs.
    public static void Run(string line)
    {
        // RemoveEmptyEntries stops extra spaces from making empty words, and an empty line still
        // runs one frame with the input unchanged.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        List<string> taps = new List<string>();
        int frames = 1;
        bool drag = false, mouse = false, wait = false, show = false;
        KeyCode key;
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            // Each touch word adds one, so "touch touch" gives touchCount 2 for the next frame
            // only, because EndFrame resets it.
            if (word == "touch")
                Input.NewTouches++;
            else if (word == "mouse" || word == "drag")
            {
                drag |= word == "drag";
                mouse = true;
                // The next two words are consumed as x and y, and if one is missing this throws
                // IndexOutOfRangeException.
                Input.mousePosition = new Vector3(Number(words[++i]), Number(words[++i]), 0);
            }
            else if (word == "gyro")
                Input.gyro.attitude = new Quaternion(Number(words[++i]), Number(words[++i]), Number(words[++i]), Number(words[++i]));
            else if (word == "tap")
                taps.Add(words[++i]);
            else if (word == "wait")
            {
                wait = true;
                // The last wait on a line wins, and wait 0 runs no frame, although taps still
                // happen.
                frames = int.Parse(words[++i]);
            }
            else if (word == "show")
                show = true;
            else if ((word[0] == '+' || word[0] == '-') && Enum.TryParse(word.Substring(1), out key) && Enum.IsDefined(key))
            {
                if (word[0] == '+')
                {
                    Input.Held.Add(key);
                    Input.Pressed.Add(key);
                }
                else
                    Input.Held.Remove(key);
            }
            else
                Console.WriteLine("unknown word: " + word);
        }

        // The button stays held through wait; another line without drag lets it go.
        if (drag)
            Input.MouseHeld = true;
        else if (mouse || !wait)
            Input.MouseHeld = false;

        // Taps run before the frames, so a scene change that a button asks for through LoadScene
        // happens at the end of the first frame.
        foreach (string tap in taps)
            Tap(tap);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        if (show)
            Show();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A UI button's click, as its OnClick in the scene would call it.
    static void Tap(string name)
    {
        // A tap whose component is not in the active scene prints a message instead of clicking.
        PLAY play = Find<PLAY>();
        EnableCardboard cardboard = Find<EnableCardboard>();
        GyroCam gyroCam = Find<GyroCam>();
        if (name == "Play" && play != null)
            play.PlayLevel();
        else if (name == "Cardboard" && cardboard != null)
            cardboard.CardboardButtonClicked();
        else if (name == "Gyro" && gyroCam != null)
            gyroCam.SetGyroInput();
        else if (name == "Look" && gyroCam != null)
            gyroCam.SetManualInput();
        else
            Console.WriteLine("no " + name + " button in " + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Objects that are inactive are skipped, and the class constraint lets the method return null
    /// when no active object has a T.
    /// </summary>
    static T Find<T>() where T : class
    {
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
            if (go.activeSelf && go.GetComponent<T>() != null)
                return go.GetComponent<T>();
        return null;
    }

    static void Show()
    {
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Transform t = go.transform;
            // Vector3.ToString uses two decimals in the invariant culture, so a line reads the
            // same on every locale, for example "Pivot (0.00, 2.00, 25.00) ...".
            string line = go.name + " " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale;
            if (!go.activeSelf)
                line += " inactive";
            Image image = go.GetComponent<Image>();
            if (image != null)
                line += " sprite " + (image.sprite == null ? "none" : image.sprite.name) + " alpha " + image.color.a.ToString("F2", CultureInfo.InvariantCulture);
            Text text = go.GetComponent<Text>();
            if (text != null)
                line += " text \"" + text.text + "\"";
            Cardboard cardboard = go.GetComponent<Cardboard>();
            if (cardboard != null)
                line += " VR " + (cardboard.VRModeEnabled ? "on" : "off");
            // Each disabled Behaviour adds its type name, so a camera with VR off lists the
            // Cardboard components that are turned off.
            foreach (Component component in go._components)
                if (component is Behaviour behaviour && !behaviour.enabled)
                    line += " disabled " + component.GetType().Name;
            Console.WriteLine(line);
        }
    }

    static GameObject Make(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    static GameObject Trigger(GameObject go, string tag)
    {
        // A Collider is a sphere of radius 0.5, so this trigger meets another such collider once
        // their centres are less than 1 apart.
        go.AddComponent<Collider>().isTrigger = true;
        go.tag = tag;
        return go;
    }

    // A prefab stays out of the scene; Instantiate puts its copies in.
    static GameObject Prefab(GameObject go)
    {
        // Taking the object out of Engine.Objects keeps it out of Update, trigger checks, Find and
        // Show, and Engine never wakes it. Components added to it afterwards still belong to the
        // prefab and are copied by Instantiate.
        Engine.Objects.Remove(go);
        return go;
    }

    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Cardboard>();
        return camera;
    }

    static void BuildMenu()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<StereoController>();
        camera.AddComponent<CardboardHead>();
        camera.AddComponent<GyroCam>().GyroButtonGO = new GameObject("GyroButton");

        GameObject cardboardButton = new GameObject("CardboardButton");
        EnableCardboard enableCardboard = cardboardButton.AddComponent<EnableCardboard>();
        enableCardboard.CameraGO = camera;
        enableCardboard.CardboardButtonImage = cardboardButton.AddComponent<Image>();
        // The sprites are named cardboard0 to cardboard3. The tests expect cardboard3 at first,
        // and cardboard1 and then cardboard0 after a tap.
        enableCardboard.CardboardSprites = new Sprite[4];
        for (int i = 0; i < 4; i++)
            enableCardboard.CardboardSprites[i] = new Sprite { name = "cardboard" + i };

        GameObject panel = new GameObject("Panel");
        Image panelImage = panel.AddComponent<Image>();
        // The panel starts fully opaque. The tests expect alpha 0.5 after 15 frames and 0 after 30
        // frames, which is three seconds at 0.1 s per frame.
        panelImage.color = new Color(1, 1, 1, 1);
        panel.AddComponent<MenuAppearScript>().myPanel = panelImage;

        new GameObject("PlayButton").AddComponent<PLAY>();
        GameObject touchText = new GameObject("TouchText");
        touchText.AddComponent<Text>();
        touchText.AddComponent<test>();
    }

    static void BuildDemoScene()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<CharacterController>();
        camera.AddComponent<InputControl>();

        // The camera starts at the origin facing +z. Enemy lies 45 degrees to its left,
        // GhostShootInteraction is 25 ahead and Finish is 50 ahead.
        GameObject knight1 = Make("Knight1", new Vector3(-5, 0, 15));
        GameObject knight2 = Make("Knight2", new Vector3(5, 0, 15));
        Make("Knights", Vector3.zero).AddComponent<KnightRotate>().KnightProperties = new List<GameObject> { knight1, knight2 };

        Make("GhostShootInteraction", new Vector3(0, 0, 25)).AddComponent<ShowText>();
        Make("Pivot", new Vector3(0, 2, 25)).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Trigger(Make("Enemy", new Vector3(-10, 0, 10)), "Enemy");
        Trigger(Make("Finish", new Vector3(0, 0, 50)), "Finish");

        GameObject walker = Make("Walker", new Vector3(3, 0, 0));
        walker.AddComponent<CharacterController>();
        walker.AddComponent<InputControl2>();
    }

    static void BuildShootGame()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<CharacterController>();
        InputControl inputControl = camera.AddComponent<InputControl>();
        // The tests expect a shot fired from the origin to be gone after 15 frames, which is 30
        // units at 2 units per frame.
        inputControl.shootrange = 30;
        inputControl.Bullet = Prefab(new GameObject("Bullet"));
        // These components are added after Prefab, so they are part of the prefab and of every
        // clone.
        inputControl.Bullet.AddComponent<Collider>();
        inputControl.Bullet.AddComponent<Bullet>();

        GameObject ghost = Prefab(Trigger(new GameObject("Ghost"), "Enemy"));
        // The name Spawner matters, because Bullet finds this object by that name to count kills.
        Make("Spawner", Vector3.zero).AddComponent<SpawnSpherical>().ghostSprites = new List<GameObject> { ghost };
    }
}
