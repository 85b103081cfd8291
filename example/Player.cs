// The start: plays the engine player's part for the game's scripts. It builds each scene with the
// real scripts in the engine stand-in, loads "Logo", and takes typed commands, one a line:
// click NAME, set NAME VALUE, wait SECONDS, show. The first argument is the data folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// The scenes that get a button on the Main Menu, each button named after its scene.
    /// </summary>
    static readonly string[] MenuScenes = { "Reception", "BuddyBench", "TreeHouse", "University", "Promotion", "Squads", "Raid" };

    public static void Main(string[] args)
    {
        // The data folder is set before Start, as the scripts build their HQRequest paths from
        // Application.persistentDataPath; with no argument it is the current folder.
        Application.persistentDataPath = args.Length > 0 ? args[0] : ".";
        Start();
        string line;
        // One command per input line until the input ends, each answered on standard output.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line, Console.Out);
        }
    }

    public static void Start()
    {
        // Build becomes the scene table before the first scene, Logo, is loaded.
        Engine.SceneTable = Build;
        Engine.LoadScene("Logo");
    }

    /// <summary>
    /// Frames run first, as the engine delivers input in its next frame, until one loads no new
    /// scene, so that the scene that input reaches has started.
    /// </summary>
    public static void Command(string line, TextWriter output)
    {
        while (Engine.Frame())
        {
        }
        // The verb is the first word and the rest is everything after it, trimmed: "set Volume
        // 0.5" gives the verb "set" and the rest "Volume 0.5". A blank line gives the verb "",
        // which does nothing.
        string verb = line.Trim().Split(' ')[0];
        string rest = line.Trim().Substring(verb.Length).Trim();
        switch (verb)
        {
            case "click":
                Click(rest, output);
                break;
            case "set":
                string name = rest.Split(' ')[0];
                // The value keeps its inner spaces, so "set Name Ann Lee" sets "Ann Lee".
                Set(name, rest.Substring(name.Length).Trim(), output);
                break;
            case "wait":
                // Seconds are read with a dot whatever the machine's culture; text that is not a
                // number makes double.Parse throw, and nothing here catches it.
                Engine.Run(double.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(output);
                break;
            case "":
                break;
            default:
                output.WriteLine("commands: click NAME, set NAME VALUE, wait SECONDS, show");
                break;
        }
    }

    static GameObject Named(string name)
    {
        // With two objects of one name, the earlier one in Engine.Objects wins; no match gives
        // null.
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    static T Part<T>(GameObject o) where T : Component
    {
        // A null object gives null, so callers can pass Named's result straight in.
        return o?.GetComponents<T>().FirstOrDefault();
    }

    static void Click(string name, TextWriter output)
    {
        // The checks run in order: no button, object switched off (by its own active flag only),
        // not interactable. Only then is onClick invoked, through Engine.Safely.
        Button button = Part<Button>(Named(name));
        if (button == null)
        {
            output.WriteLine("no button " + name);
        }
        else if (!button.gameObject.activeSelf)
        {
            output.WriteLine(name + " is off");
        }
        else if (!button.interactable)
        {
            output.WriteLine(name + " can't be clicked now");
        }
        else
        {
            Engine.Safely(button.onClick.Invoke);
        }
    }

    static void Set(string name, string value, TextWriter output)
    {
        GameObject o = Named(name);
        // An InputField is tried before a Text, and a Text before a Slider, so an object holding
        // more than one gets only the first of these set. A name with no object falls through to
        // the message.
        if (Part<InputField>(o) != null)
        {
            Part<InputField>(o).text = value;
        }
        else if (Part<Text>(o) != null)
        {
            Part<Text>(o).text = value;
        }
        else if (Part<Slider>(o) != null)
        {
            Part<Slider>(o).value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else
        {
            output.WriteLine("nothing to set named " + name);
        }
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Engine.Scene);
        foreach (GameObject o in Engine.Objects)
        {
            string state = o.activeSelf ? "on" : "off";
            // The text shown comes from the first of a Text, an InputField and a TextMesh that the
            // object holds.
            string text = Part<Text>(o)?.text ?? Part<InputField>(o)?.text ?? Part<TextMesh>(o)?.text;
            if (Part<Button>(o) != null)
            {
                // A button counts as clickable only when it is both on and interactable, which
                // matches the checks in Click.
                state = o.activeSelf && Part<Button>(o).interactable ? "can be clicked" : "can't be clicked";
            }
            else if (Part<Slider>(o) != null)
            {
                // For example, an active slider at 0.5 of 1 prints "Volume: 0.5 of 1, on".
                state = Part<Slider>(o).value.ToString(CultureInfo.InvariantCulture) + " of " + Part<Slider>(o).maxValue.ToString(CultureInfo.InvariantCulture) + ", " + state;
            }
            else if (text != null)
            {
                state = "\"" + text + "\", " + state;
            }
            output.WriteLine(o.name + ": " + state);
        }
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void Off(params GameObject[] objects)
    {
        foreach (GameObject o in objects)
        {
            o.SetActive(false);
        }
    }

    /// <summary>Hands a script another script's object, in place of the one made for its field.</summary>
    static void Share<T>(ref T field, T value) where T : UnityEngine.Object
    {
        // The object first made for the field is dropped from Engine.Objects, so Named and Show no
        // longer see it. The field must not be null here, because a null field reaches .gameObject
        // through a null reference and throws.
        Engine.Objects.Remove(field as GameObject ?? (field as Component).gameObject);
        field = value;
    }

    static void SceneButton(string scene)
    {
        var button = Add<Button>(scene);
        var switcher = button.gameObject.AddComponent<SceneSwitch>();
        // The switcher's self is pointed at the button it sits on, and its LevelToLoad is the
        // scene the button is named after.
        Share(ref switcher.self, button);
        switcher.LevelToLoad = scene;
    }

    /// <summary>The scene table: each scene as the scene would hold it, with the real scripts.</summary>
    public static void Build(string scene)
    {
        // Logo and Main Menu return at once. Every other scene, including a name with no case,
        // breaks out of the switch and gets the Main Menu button at the end.
        switch (scene)
        {
            case "Logo":
                Add<LogoSwitch>("Logo");
                return;
            case "Main Menu":
                Add<PlayMovie>("Title");
                var board = Add<LeaderBoard>("LeaderBoard");
                Off(board.ConfirmPopup, board.PPPopup);
                // NameChecker sits on the confirm popup and is given LeaderBoard's own name text
                // and confirm button, so both scripts act on the same objects.
                var checker = board.ConfirmPopup.AddComponent<NameChecker>();
                Share(ref checker.nameText, board.NameText);
                Share(ref checker.okBtn, board.ConfirmName);
                Add<Slider>("Volume").gameObject.AddComponent<VolumeSlider>();
                foreach (string menuScene in MenuScenes)
                {
                    SceneButton(menuScene);
                }
                return;
            case "Reception":
                var words = Add<WordsForReceptionist>("Receptionist");
                Off(words.Word2, words.FriendPop);
                break;
            case "BuddyBench":
                Add<TextBuddyBench>("BuddyBench");
                break;
            case "TreeHouse":
                Add<TreeScript>("TreeHouse");
                break;
            case "University":
                var uni = Add<UniversityScript>("University");
                Off(uni.F1_GradText, uni.F2_GradText, uni.F3_GradText, uni.F4_GradText, uni.F1_Particles, uni.F2_Particles, uni.F3_Particles, uni.F4_Particles);
                break;
            case "Promotion":
                var sacrifice = Add<Sacrifice>("Promotion");
                sacrifice.Percent.maxValue = 100;
                Button[] picks = { sacrifice.F1Select, sacrifice.F2Select, sacrifice.F3Select, sacrifice.F4Select };
                Button[] fodders = { sacrifice.Fodder1Select, sacrifice.Fodder2Select, sacrifice.Fodder3Select, sacrifice.Fodder4Select };
                for (int i = 0; i < 4; i++)
                {
                    // Slot i has a pick button and a fodder button that share one tag, from
                    // "DissF1" for i = 0 up to "DissF4". The pick's Tagger gets its own object as
                    // ObjectToGetTag and the Executioner's object as ObjectToPlaceTag. The
                    // fodder's TagDisser gets the fodder button and the SacrificedPerson's button.
                    picks[i].tag = fodders[i].tag = "DissF" + (i + 1);
                    var tagger = picks[i].gameObject.AddComponent<Tagger>();
                    Share(ref tagger.ObjectToGetTag, picks[i].gameObject);
                    Share(ref tagger.ObjectToPlaceTag, sacrifice.Executioner.gameObject);
                    var disser = fodders[i].gameObject.AddComponent<TagDisser>();
                    Share(ref disser.TheOneToDiss, fodders[i]);
                    Share(ref disser.DissBtn, sacrifice.SacrificedPerson.GetComponent<Button>());
                }
                break;
            case "Squads":
                var squads = Add<SquadScript>("Squads");
                Off(squads.ErrorText, squads.GoldWarning);
                // Nine members, Member1 to Member9, with M_num "1" to "9"; each DissBTNOb is the
                // object of its own DissBTN.
                for (int m = 1; m <= 9; m++)
                {
                    var member = Add<MemberSquad>("Member" + m);
                    member.M_num = "" + m;
                    Share(ref member.DissBTNOb, member.DissBTN.gameObject);
                }
                Add<SetFriends>("SetFriends");
                break;
            case "Raid":
                var raid = Add<RaidReturn>("Raid");
                raid.RoundSeconds = 1;
                Off(raid.HB_Ob, raid.EB_Ob, raid.GameOverBar, raid.Chest);
                foreach (Slider bar in new[] { raid.FriendHealth, raid.EnemyHealth })
                {
                    // Each health bar gets a SliderTest whose self is that bar.
                    Share(ref bar.gameObject.AddComponent<SliderTest>().self, bar);
                }
                break;
        }
        SceneButton("Main Menu");
    }
}
