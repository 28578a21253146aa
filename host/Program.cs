// The host: does the engine's part. Registers the scene builders, loads "Loading", then reads one command
// a line from standard input, runs frames and prints what a player would see and hear.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Holds no scene references between commands: every lookup goes through Engine.AllObjects or the
/// Player tag when a command runs, so each command sees the scene as it is now, including after a
/// scene load.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler. It ends both the command loop and any frames
    /// still left to step in Frames.
    /// </summary>
    static bool quit;

    public static int Main(string[] args)
    {
        // An optional "--prefs <dir>" pair sets persistentDataPath to that directory's full path
        // before any scene loads; a trailing "--prefs" with no value after it is ignored.
        int prefsAt = Array.IndexOf(args, "--prefs");
        if (prefsAt >= 0 && prefsAt + 1 < args.Length) Application.persistentDataPath = Path.GetFullPath(args[prefsAt + 1]);
        // Engine output goes to standard output too, so its messages appear in order between the
        // echoed commands.
        Engine.Output = Console.WriteLine;
        Application.quitting += () => { quit = true; Console.WriteLine("[quit]"); };
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        // Steps three frames so that the Loading scene has run before the first command is read.
        Frames(3);

        string line;
        // The quit flag is tested before each read, so a command that quits the game ends the loop
        // without consuming another line; end of input ends it as well.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Echoing with "> " lets the output show which command produced each line. A failing
            // command prints "! " and its message, and the loop goes on to the next line.
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        return 0;
    }

    /// <summary>
    /// Fetched again on every use; all commands drive player 0.
    /// </summary>
    static Player Input { get { return ReInput.players.GetPlayer(0); } }

    /// <summary>
    /// Each frame is one Engine.Step followed by EndFrame on player 0's input. Stepping stops early
    /// once quit is set, so count is an upper bound.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.Step();
            Input.EndFrame();
        }
    }

    /// <summary>
    /// The verb is the text before the first space, and rest is everything after it, trimmed, so
    /// names may contain spaces. For example, "set Music Volume 0.5" gives verb "set" and rest
    /// "Music Volume 0.5".
    /// </summary>
    static void Run(string line)
    {
        string[] words = line.Split(' ');
        string verb = words[0], rest = line.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "press": Input.Press(rest); Frames(1); break;
            case "axis":
                // The last space separates the axis name from its value. With no space, cut is -1
                // and Substring throws, which is printed as an error. No frame is stepped, so the
                // value is first used by the next command that steps frames.
                int cut = rest.LastIndexOf(' ');
                Input.SetAxis(rest.Substring(0, cut), Number(rest.Substring(cut + 1)));
                break;
            // rest must be a KeyCode member name; Enum.Parse here is case-sensitive and throws on
            // an unknown name.
            case "key": UnityEngine.Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest)); Frames(1); break;
            case "click":
                Button button = Active<Button>(rest);
                // A button the player could not click is refused. Otherwise onClick is invoked
                // directly, without pointer events or selection.
                if (!button.interactable) throw new Exception(rest + " is not interactable");
                button.onClick.Invoke();
                Frames(1);
                break;
            case "set":
                // As with axis, the value follows the last space: "Music Volume 0.5" splits into
                // the name "Music Volume" and the value "0.5".
                cut = rest.LastIndexOf(' ');
                string name = rest.Substring(0, cut), value = rest.Substring(cut + 1);
                // The values on and off drive a Toggle; any other value must parse as a number for
                // a Slider of that name.
                if (value == "on" || value == "off") Active<Toggle>(name).isOn = value == "on";
                else Active<Slider>(name).value = Number(value);
                Frames(1);
                break;
            case "look": Look(Find(rest).transform.position); Frames(1); break;
            // Moves the Player-tagged object onto the target's position and steps two frames.
            case "goto": PlayerObject().transform.position = Find(rest).transform.position; Frames(2); break;
            // Seconds become frames by dividing by the capture frame time and rounding up. With
            // 0.25 s frames, "wait 1" steps 4 frames and "wait 1.1" steps 5.
            case "wait": Frames(Mathf.CeilToInt(Number(rest) / Time.captureDeltaTime)); break;
            // This command and the read-out commands after it step no frames.
            case "state": Console.Write(State()); break;
            case "names": Console.Write(Names()); break;
            case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value); break;
            case "audio": Console.Write(Audio()); break;
            case "inspect": Console.Write(Inspect(rest)); break;
            default: throw new Exception("unknown command: " + verb);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        // Takes the first object with exactly this name that is active in the hierarchy; inactive
        // namesakes are skipped.
        GameObject go = Engine.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null) throw new Exception("no active object named " + name);
        return go;
    }

    static T Active<T>(string name) where T : Component
    {
        // Among active objects with this name, takes the first one that carries a T, so a namesake
        // without T does not hide one that has it.
        T found = Engine.AllObjects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (found == null) throw new Exception("no active " + typeof(T).Name + " named " + name);
        return found;
    }

    static GameObject PlayerObject()
    {
        // Unlike State, which just leaves out the player lines, commands that need the player fail
        // when no object is tagged Player.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) throw new Exception("no player in this scene");
        return player;
    }

    static void Look(Vector3 target)
    {
        FirstPersonController fpc = PlayerObject().GetComponent<FirstPersonController>();
        Transform camera = fpc.GetComponentInChildren<Camera>().transform;
        Vector3 d = target - camera.position;
        // Atan2(x, z) gives yaw 0 when facing +z and positive toward +x. For d = (0, 1, 1), yaw is
        // 0.
        float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        // Pitch is negated because a positive x rotation tilts the view down; for d = (0, 1, 1),
        // pitch is -45 degrees.
        float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, camera, pitch, yaw);
    }

    static string State()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        // Active objects are collected once and shared by the panel, text and seen read-outs.
        var active = Engine.AllObjects.Where(o => o.activeInHierarchy).ToArray();
        // A panel is any active object with a Canvas, or whose name ends in Menu or Panel.
        s.AppendLine("panels: " + string.Join(", ", active.Where(o => o.GetComponent<Canvas>() != null || o.name.EndsWith("Menu") || o.name.EndsWith("Panel")).Select(o => o.name)));
        foreach (GameObject o in active)
        {
            TMP_Text tmp = o.GetComponent<TMP_Text>();
            Text text = o.GetComponent<Text>();
            // Text counts as shown only if its component is enabled with nonzero colour alpha. For
            // TMP, the material's _FaceColor alpha must also be above zero. TMP text takes
            // precedence over a legacy Text on the same object, and empty text is left out.
            string shown = tmp != null && tmp.enabled && tmp.color.a > 0 && tmp.fontMaterial.GetColor("_FaceColor").a > 0 ? tmp.text
                : text != null && text.enabled && text.color.a > 0 ? text.text : null;
            if (!string.IsNullOrEmpty(shown)) s.AppendLine("text " + o.name + ": " + shown);
        }
        s.AppendLine("seen: " + string.Join(", ", Seen(active)));
        foreach (CursorHoverAnim cursor in UnityEngine.Object.FindObjectsOfType<CursorHoverAnim>())
            s.AppendLine("cursor: " + (cursor.image != null && cursor.image.sprite != null ? cursor.image.sprite.name : "none") + " scale " + cursor.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
        GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        s.AppendLine("selected: " + (selected == null ? "none" : selected.name));
        // The player and flag lines appear only when a Player-tagged object exists.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            FirstPersonController fpc = player.GetComponent<FirstPersonController>();
            Camera camera = player.GetComponentInChildren<Camera>();
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "player: {0} yaw {1:0.0} pitch {2:0.0} walk {3:0.00}",
                player.transform.position, player.transform.eulerAngles.y, Pitch(camera), fpc.m_WalkSpeed));
            // paused and canPause read false when the controller has no pauseMenu.
            s.AppendLine(string.Format("flags: canMove {0} canRotate {1} canInteract {2} paused {3} canPause {4}",
                fpc.canMove, fpc.canRotate, fpc.canInteract, fpc.pauseMenu != null && fpc.pauseMenu.paused, fpc.pauseMenu != null && fpc.pauseMenu.canPause));
        }
        s.AppendLine("quality: " + QualitySettings.GetQualityLevel() + " fullscreen: " + Screen.fullScreen + " cursor: " + Cursor.lockState);
        // Photos are listed by their own activeSelf, not by whether their parents are active.
        foreach (MenuPhotos photos in UnityEngine.Object.FindObjectsOfType<MenuPhotos>())
            s.AppendLine("photos: " + string.Join(", ", photos.photos.Where(p => p.activeSelf).Select(p => p.name)));
        // Searches all objects, inactive ones included, and reports in one of two shapes. With
        // displayMemories set, it reads the first entry of each text list plus the memory display
        // options. Without it, it reads the example text and the first TextSpeed found.
        TextSizeAndContrast options = Engine.AllObjects.Select(o => o.GetComponent<TextSizeAndContrast>()).FirstOrDefault(c => c != null);
        if (options != null && options.displayMemories != null)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "text size: memory {0} hover {1} subtitles {2} contrast {3} speed {4} audio subtitles {5}", options.tmpro_memoryThoughts[0].fontSize,
                options.tmpro_detectAndInteract[0].fontSize, options.tmpro_AudioSubs[0].fontSize, options.displayMemories.highContrast, options.displayMemories.durationMultiplier, options.displayMemories.audioSubtitle.audioSubsOn));
        else if (options != null)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "text size: example {0} speed {1}", options.textSizeExample.fontSize,
                Engine.AllObjects.Select(o => o.GetComponent<TextSpeed>()).First(c => c != null).durationMultiplier));
        return s.ToString();
    }

    /// <summary>What shows besides texts: hints and icons, close-ups with their roll, colour spread, lamps, particles.</summary>
    static System.Collections.Generic.IEnumerable<string> Seen(GameObject[] active)
    {
        // Yields lazily, and one object may yield several entries.
        foreach (GameObject o in active)
        {
            Image image = o.GetComponent<Image>();
            // An image counts only if its name ends in Hint or Icon.
            if (image != null && image.enabled && image.color.a > 0 && (o.name.EndsWith("Hint") || o.name.EndsWith("Icon"))) yield return o.name;
            MemoryObject memory = o.GetComponent<MemoryObject>();
            Renderer closeUp = memory != null && memory.objectCamera != null ? memory.objectCamera.GetComponentInChildren<Renderer>() : null;
            // A close-up counts when its object camera has an enabled renderer below it; the roll
            // is the camera's local z angle rounded to whole degrees.
            if (closeUp != null && closeUp.enabled) yield return "close-up " + o.name + " roll " + memory.objectCamera.transform.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture);
            if (o.GetComponent<FadeToGrey>() != null && o.GetComponent<Renderer>().material.GetFloat("_Cutoff") > 0) yield return "colour " + o.name;
            Light light = o.GetComponent<Light>();
            // Directional lights are left out.
            if (light != null && light.enabled && light.type != LightType.Directional) yield return "light " + o.name;
            ParticleSystem particles = o.GetComponent<ParticleSystem>();
            if (particles != null && particles.isPlaying) yield return "particles " + o.name;
        }
    }

    static float Pitch(Camera camera)
    {
        if (camera == null) return 0;
        float x = camera.transform.localEulerAngles.x;
        // Local euler x lies in [0, 360), and values above 180 are folded to negative, so 350
        // reads as -10. A missing camera reads 0.
        return x > 180 ? x - 360 : x;
    }

    static string Names()
    {
        StringBuilder s = new StringBuilder();
        var active = Engine.AllObjects.Where(o => o.activeInHierarchy).ToArray();
        // Buttons marked "(off)" are the ones the click command refuses.
        s.AppendLine("buttons: " + string.Join(", ", active.Where(o => o.GetComponent<Button>() != null).Select(o => o.name + (o.GetComponent<Button>().interactable ? "" : "(off)"))));
        s.AppendLine("sliders: " + string.Join(", ", active.Where(o => o.GetComponent<Slider>() != null).Select(o => o.name)));
        s.AppendLine("toggles: " + string.Join(", ", active.Where(o => o.GetComponent<Toggle>() != null).Select(o => o.name)));
        // Slider values come first, then toggle states as on or off.
        s.AppendLine("values: " + string.Join(", ", active.Where(o => o.GetComponent<Slider>() != null).Select(o => o.name + " " + o.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture))
            .Concat(active.Where(o => o.GetComponent<Toggle>() != null).Select(o => o.name + (o.GetComponent<Toggle>().isOn ? " on" : " off")))));
        s.AppendLine("interactables: " + string.Join(", ", active.Where(o => o.GetComponent<InteractableObject>() != null).Select(o => o.name)));
        // An object counts if any of its colliders is both a trigger and enabled.
        s.AppendLine("triggers: " + string.Join(", ", active.Where(o => o.GetComponents<Collider>().Any(c => c.isTrigger && c.enabled)).Select(o => o.name)));
        return s.ToString();
    }

    /// <summary>What the scene effects change on an object: its transform, light, camera, image effects, material values and colliders.</summary>
    static string Inspect(string name)
    {
        // Unlike Find, inactive objects are allowed here. Ordering by !activeInHierarchy puts
        // active namesakes first (false sorts before true), and the stable sort keeps scene order
        // among ties.
        GameObject go = Engine.AllObjects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (go == null) throw new Exception("no object named " + name);
        StringBuilder s = new StringBuilder();
        s.AppendLine(string.Format(CultureInfo.InvariantCulture, "active {0} position {1} rotation {2}", go.activeInHierarchy, go.transform.position, go.transform.eulerAngles));
        Light light = go.GetComponent<Light>();
        if (light != null) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "light intensity {0:0.000} range {1:0.000}", light.intensity, light.range));
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera fov {0:0.00}", camera.fieldOfView));
        BlurOptimized blur = go.GetComponent<BlurOptimized>();
        if (blur != null) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "blur enabled {0} size {1:0.000} iterations {2}", blur.enabled, blur.blurSize, blur.blurIterations));
        VignetteAndChromaticAberration vignette = go.GetComponent<VignetteAndChromaticAberration>();
        if (vignette != null) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "vignette enabled {0} intensity {1:0.000} blur {2:0.000}", vignette.enabled, vignette.intensity, vignette.blur));
        Fisheye fisheye = go.GetComponent<Fisheye>();
        if (fisheye != null) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "fisheye enabled {0} strengthX {1:0.000} strengthY {2:0.000}", fisheye.enabled, fisheye.strengthX, fisheye.strengthY));
        // a UI graphic (the cloud vignette) has its material on the graphic, not on a renderer
        Renderer renderer = go.GetComponent<Renderer>();
        Graphic graphic = go.GetComponent<Graphic>();
        // A renderer's shared material is preferred; a Graphic's material is used only when there
        // is no renderer.
        Material material = renderer != null ? renderer.sharedMaterial : graphic != null ? graphic.material : null;
        if (material != null)
            foreach (var value in material.Values)
            {
                Texture2D texture = value.Value as Texture2D;
                // Texture values are summarised by the mean red channel of their pixels to four
                // decimals; other values are written to three decimals.
                s.AppendLine("material " + value.Key + " " + (texture == null ? string.Format(CultureInfo.InvariantCulture, "{0:0.000}", value.Value)
                    : string.Format(CultureInfo.InvariantCulture, "mean {0:0.0000}", texture.GetPixels().Average(c => c.r))));
            }
        // Lists every collider with its type, trigger flag and enabled state, whether or not the
        // collider is active.
        foreach (Collider collider in go.GetComponents<Collider>()) s.AppendLine("collider " + collider.GetType().Name + (collider.isTrigger ? " trigger" : "") + " enabled " + collider.enabled);
        return s.ToString();
    }

    static string Audio()
    {
        StringBuilder s = new StringBuilder();
        // Paused instances count as playing here.
        foreach (FMOD.Studio.EventInstance instance in FMODUnity.RuntimeManager.PlayingInstances) s.AppendLine("playing " + instance);
        foreach (FMOD.Studio.Bus bus in FMODUnity.RuntimeManager.Buses)
        {
            bool paused;
            bus.getPaused(out paused);
            // Only paused buses are listed, while every VCA is listed with its volume.
            if (paused) s.AppendLine("paused bus " + bus.Path);
        }
        foreach (FMOD.Studio.VCA vca in FMODUnity.RuntimeManager.VCAs)
        {
            float volume;
            vca.getVolume(out volume);
            s.AppendLine("vca " + vca.Path + " " + volume.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying) s.AppendLine("playing source " + source.name);
        s.AppendLine("listener volume " + AudioListener.volume.ToString("0.00", CultureInfo.InvariantCulture));
        return s.ToString();
    }
}
