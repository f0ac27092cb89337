// Runs the game from typed commands, doing the part of Unity and of the scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
    public static void Main(string[] args) {
        SceneManager.builders["Game"] = BuildGame;
        SceneManager.builders["Milestones"] = BuildMilestones;
        SceneManager.builders["Settings"] = BuildSettings;
        SceneManager.LoadScene("Game");
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] word = line.Split(' ');
            int frames = 1;
            switch (word[0]) {
                case "accel": Input.acceleration = new Vector3(float.Parse(word[1]), float.Parse(word[2]), float.Parse(word[3])); break;
                case "key": Input.keyDown = word[1]; break;
                case "wait": frames = int.Parse(word[1]); break;
                // A control missing from the open scene makes this do nothing, but the command's
                // frame and screen still follow.
                case "click": Control<MenuButton>("Menu Button")?.OnButtonClick(word[1]); break;
                case "mute": Control<Toggle>("Mute")?.isOn = word[1] == "on"; break;
                case "volume": Control<Slider>("Volume")?.value = float.Parse(word[1]); break;
                case "sensitivity": Control<Slider>("Sensitivity")?.value = float.Parse(word[1]); break;
                case "reset": Control<ResetProgress>("ResetProgress")?.OnClick(); break;
                default: Console.WriteLine("Unknown command: " + line); continue;
            }
            // Runs exactly the given count of frames; wait 0 or a negative count runs none but
            // still prints the screen.
            while (frames-- > 0) {
                SceneManager.Frame();
            }
            // Objects print in the order they were created; TrimEnd turns the line of an object
            // with nothing shown into its name and a colon.
            foreach (GameObject o in SceneManager.objects.Where(o => o.activeSelf)) {
                Console.WriteLine((o.name + ": " + string.Join(", ", o.components.Select(Show).OfType<string>())).TrimEnd());
            }
            Console.WriteLine();
        }
        SceneManager.Close();
    }

    /// <summary>
    /// Gives null for any component it doesn't show, and OfType&lt;string&gt; drops those, so an
    /// object's line lists only its shown components, in the order they were added.
    /// </summary>
    static string Show(Component c) => c switch {
        TextMeshProUGUI t => "\"" + t.text + "\" " + Paint(t),
        Image i => Paint(i) + " " + i.sprite?.name,
        Toggle t => t.isOn ? "on" : "off",
        Slider s => s.value.ToString(),
        Transform t when t.gameObject.name == "Progress Bar" => "scale " + t.localScale.x,
        Animator a => string.Join(", ", a.values.Select(pair => pair.Key + " " + pair.Value)),
        AudioSource s when c.GetComponent<Camera>() != null => "music " + (s.enabled ? "on" : "off") + ", volume " + s.volume,
        _ => null
    };

    static string Paint(Graphic g) => $"RGB({g.color.r}, {g.color.g}, {g.color.b})";

    /// <summary>
    /// Null when no object in the open scene has that name or it has no T; the first object with
    /// the name wins.
    /// </summary>
    static T Control<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    /// <summary>
    /// The new GameObject joins the scene being built, so objects made inside a builder appear when
    /// LoadScene opens that scene.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioClip Clip(string name) => new() { name = name };

    // Sets [SerializeField] fields, given as name and value pairs, as a scene file does.
    static void Fill(Component target, params object[] pairs) {
        for (int i = 0; i < pairs.Length; i += 2) {
            // Private fields of a base class aren't found this way; an unknown name makes GetField
            // return null and SetValue throw, and an odd count of arguments fails at the last
            // pair.
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
        }
    }

    /// <summary>
    /// The camera's AudioSource is the music Show reports. Arguments are evaluated in order, so the
    /// objects print as Step Count, Progress Bar, Progress, Milestone Complete, Milestone Text,
    /// Player, which puts the bar's scale line just before the Progress text.
    /// </summary>
    static void BuildGame() {
        Make<Camera>("Main Camera").gameObject.AddComponent<AudioSource>();
        StepCounter counter = Make<StepCounter>("Step Counter");
        Fill(counter, "audioSource", counter.gameObject.AddComponent<AudioSource>(),
            "stepCountUI", Make<TextMeshProUGUI>("Step Count").gameObject,
            "progressBar", new GameObject("Progress Bar"),
            "progressText", Make<TextMeshProUGUI>("Progress").gameObject,
            "milestoneComplete", Make<Image>("Milestone Complete").gameObject,
            "milestoneText", Make<TextMeshProUGUI>("Milestone Text").gameObject,
            "milestoneImages", Enumerable.Range(1, 13).Select(i => new Sprite { name = "Milestone " + i }).ToList(),
            "milestoneJingles", new List<AudioClip> { Clip("Jingle 1"), Clip("Jingle 2") },
            "timerTime", 3f, "animator", Make<Animator>("Player"), "menuSound", Clip("Menu Sound"));
        Make<MenuButton>("Menu Button");
    }

    /// <summary>
    /// Each label is its own scene object, parented to its icon so GetComponentInChildren on the
    /// icon reaches it; it prints on the line after its icon.
    /// </summary>
    static void BuildMilestones() {
        List<GameObject> icons = new();
        for (int i = 1; i <= 13; i++) {
            Image icon = Make<Image>("Milestone " + i);
            TextMeshProUGUI label = Make<TextMeshProUGUI>("Milestone " + i + " Text");
            // Labels start black, where a Graphic otherwise defaults to white.
            label.color = new Color(0f, 0f, 0f);
            label.transform.SetParent(icon.transform);
            icons.Add(icon.gameObject);
        }
        Fill(Make<MilestoneTracker>("Milestone Tracker"), "milestoneIcons", icons);
        AddAudioPlayer();
    }

    static void BuildSettings() {
        Wire<Toggle>(Make<Mute>("Mute"), "toggle", "OnToggle");
        Wire<Slider>(Make<Volume>("Volume"), "volumeSlider", "SetVolume");
        Wire<Slider>(Make<Sensitivity>("Sensitivity"), "sensitivitySlider", "SetSensitivity");
        ResetProgress reset = Make<ResetProgress>("ResetProgress");
        Fill(reset, "audioSource", reset.gameObject.AddComponent<AudioSource>(), "clip", Clip("Reset Sound"));
        AddAudioPlayer();
    }

    // Adds the script's control, wired to the named method as a scene file does.
    static void Wire<T>(Component script, string field, string method) where T : Selectable, new() {
        T control = script.gameObject.AddComponent<T>();
        // SendMessage calls the method on each MonoBehaviour of the object that has it, public or
        // private.
        control.onValueChanged = () => script.gameObject.SendMessage(method);
        Fill(script, field, control);
    }

    // The opening sound and the menu button.
    static void AddAudioPlayer() {
        // Shared by Milestones and Settings, so both scenes end with an AudioPlayer and a Menu
        // Button.
        AudioPlayer player = Make<AudioPlayer>("AudioPlayer");
        Fill(player, "audioSource", player.gameObject.AddComponent<AudioSource>(), "openAudio", Clip("Opening Sound"));
        Make<MenuButton>("Menu Button");
    }
}
