// The host's part, which Unity does for the game: builds each scene's objects when it loads, runs the
// frames, and takes the player's typed commands from standard input (see README). It starts in MainMenu.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program {

    /// <summary>
    /// LoadScene only records the name, so the EndFrame call is what builds MainMenu and sends
    /// Start to its scripts before the first command is read.
    /// </summary>
    public static void Main() {
        Engine.Output = Console.WriteLine;
        SceneManager.Builder = Build;
        SceneManager.LoadScene("MainMenu");
        Engine.EndFrame();
        string line;
        // The loop ends when a script sets Engine.Quitting or when input runs out, because
        // ReadLine returns null at the end of the stream.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null) {
            // Everything from the first '#' on is dropped, so "wait 2 # pause" becomes "wait 2". A
            // blank or comment-only line is neither echoed nor given a frame end.
            line = line.Split('#')[0].Trim();
            if (line.Length == 0) {
                continue;
            }
            Console.WriteLine("> " + line);
            try {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) {
                // A failing command is reported after "? " and the loop goes on. Failures include
                // an unknown word, a missing argument (an index out of range) or an unparsable
                // number.
                Console.WriteLine("? " + e.Message);
            }
            // A scene asked for during the command loads here, so a click that calls LoadScene has
            // taken effect before the next line is read.
            Engine.EndFrame();
        }
        if (Engine.Quitting) {
            Console.WriteLine("quit");
        }
    }

    static void Command(string[] words) {
        switch (words[0]) {
            case "click":
                // The object name is one space-split word, so "click" cannot reach names with
                // spaces. Words after the method name are its arguments.
                Click(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "enter":
                Touch("OnTriggerEnter", words);
                break;
            case "exit":
                Touch("OnTriggerExit", words);
                break;
            case "key":
                // Input.Key is cleared at the end of Engine.Frame, so a key is seen by the Update
                // calls of the next frame only, as run by a "wait".
                Input.Key = words[1];
                break;
            case "axis":
                CrossPlatformInputManager.SetAxis("Horizontal", Number(words[1]));
                CrossPlatformInputManager.SetAxis("Vertical", Number(words[2]));
                break;
            case "wait":
                //ten frames a second
                for (int frames = (int)Math.Round(Number(words[1]) * 10); frames > 0; frames--) {
                    Engine.Frame(0.1f);
                }
                break;
            case "show":
                // The remaining words are joined back together, so "show Main Camera" finds the
                // object named "Main Camera".
                string name = string.Join(" ", words.Skip(1));
                Transform place = Find(name).transform;
                Console.WriteLine(name + " at " + place.position + " scale " + place.localScale);
                break;
            default:
                throw new ArgumentException("no command " + words[0]);
        }
    }

    /// <summary>
    /// With the invariant culture the decimal mark is always '.', so "0.5" parses the same on every
    /// machine.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find gives the first object of that name in the list of live and kept objects. A
    /// null becomes the "no … here" error.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no " + name + " here");

    //a public method of a script on the object, as a UI button or slider calls it
    static void Click(GameObject obj, string method, string[] values) {
        // The first script on the object that has a public method of that name is chosen, so two
        // scripts sharing a method name make the later one unreachable here.
        MonoBehaviour script = obj.transform.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method) != null)
            ?? throw new ArgumentException(obj.name + " has no " + method);
        MethodInfo call = script.GetType().GetMethod(method);
        // Each parameter takes the word at its own index, converted to the parameter's type. A
        // missing word throws, and extra words are ignored.
        object[] args = call.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // DoNotWrapExceptions lets the script's own exception message reach the "? " line instead
        // of a TargetInvocationException.
        call.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    //A and B (the player when left out) meet or part: each one's scripts hear of the other's collider, unless either is disabled
    static void Touch(string message, string[] words) {
        GameObject a = Find(words[1]), b = Find(words.Length > 2 ? words[2] : "Player");
        Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
        // Both colliders must be enabled. The Spotlight starts with its collider off, so "enter
        // Wife Spotlight" does nothing until a script enables it.
        if (!colliderA.enabled || !colliderB.enabled) {
            return;
        }
        foreach (MonoBehaviour script in a.transform.GetComponents<MonoBehaviour>()) {
            // Engine.Send skips scripts that lack the message, so only scripts defining
            // OnTriggerEnter or OnTriggerExit are called, each with the other object's collider.
            Engine.Send(script, message, colliderB);
        }
        foreach (MonoBehaviour script in b.transform.GetComponents<MonoBehaviour>()) {
            Engine.Send(script, message, colliderA);
        }
    }

    /// <summary>
    /// Components are added in the given order, and each script gets Awake as it is added. Start
    /// waits for the next frame or frame end. Repeated AudioSources keep their order, which is how
    /// an index picks one.
    /// </summary>
    static GameObject Make(string name, params Type[] components) {
        GameObject obj = new GameObject(name);
        foreach (Type type in components) {
            obj.AddComponent(type);
        }
        return obj;
    }

    //hidden the way the scripts hide things
    static GameObject Hidden(GameObject obj) {
        obj.transform.localScale = Vector3.zero;
        return obj;
    }

    static GameObject At(GameObject obj, float x, float z, string tag = "Untagged") {
        // Every placed object stands at height 12, so distances between them depend only on x and
        // z. For example, Player at (160,270) and Wife at (200,350) are about 89.4 apart.
        obj.transform.position = new Vector3(x, 12, z);
        obj.tag = tag;
        return obj;
    }

    //something the player walks into
    static GameObject Trigger(string name, params Type[] components) {
        GameObject obj = Make(name, components);
        ((Collider)obj.AddComponent(typeof(BoxCollider))).isTrigger = true;
        return obj;
    }

    /// <summary>
    /// Objects not kept are already destroyed when this runs. Only MainMenu makes GameControl, and
    /// the other scenes build none.
    /// </summary>
    static void Build(string scene) {
        if (scene == "MainMenu") {
            Make("GameControl", typeof(GameControl));
            Make("MainMenu", typeof(MainMenu), typeof(AudioSource));
            Make("MainMenuCamera", typeof(Camera), typeof(MainMenuCam));
            Hidden(Make("Loading", typeof(Text)));
            Make("PlayerText", typeof(Text));
            Hidden(Make("DeadImage", typeof(Image)));
            Hidden(Make("CreditImage", typeof(Image)));
            return;
        }

        //the player, the camera, the HUD and the lantern, the same in the town and in every house
        At(Make("Player", typeof(CharacterController), typeof(Animator), typeof(PlayerControl),
            typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)), 160, 270, "Player");
        At(Make("Main Camera", typeof(Camera), typeof(GameCamera)), 160, 240, "MainCamera");
        Make("UseButton", typeof(Button));
        Hidden(Make("LampButton", typeof(Button)));
        Make("StepButton", typeof(Button));
        Make("MenuButton", typeof(Button));
        Make("MobileJoystick", typeof(Joystick));
        Make("PlayerText", typeof(Text));
        Make("ExitText", typeof(Text));
        Hidden(Make("DeadImage", typeof(Image)));
        Hidden(Make("Save"));
        At(Make("Lantern", typeof(MeshRenderer)), 160, 270, "Lantern").GetComponent<MeshRenderer>().enabled = false;
        // The Spotlight is also a trigger, so it can meet the Wife once both its light and its
        // collider are turned on.
        GameObject light = At(Trigger("Spotlight", typeof(Light)), 160, 270, "LanternLight");
        light.GetComponent<Light>().enabled = false;
        light.GetComponent<Collider>().enabled = false;

        // An unlisted scene name gets only the shared objects above plus the way back.
        switch (scene) {
            case "sandbox":
                Hidden(Make("IntroImage", typeof(Image)));
                At(Trigger("Rich"), 120, 300);
                At(Trigger("TradingPost"), 180, 300);
                At(Trigger("HeinrichHouse"), 140, 240);
                At(Trigger("HouseByChurch"), 240, 330);
                At(Trigger("LakeHouse"), 260, 230);
                At(Trigger("ButtonHouse"), 100, 250);
                At(Trigger("ChurchEntry"), 230, 350);
                At(Trigger("ExitPath"), 470, 60);
                At(Trigger("Grave"), 210, 360);
                At(Trigger("Lake"), 207, 320);
                At(Trigger("Water"), 207, 300, "Drown");
                At(Trigger("Wife", typeof(WifeAI)), 200, 350);
                break;
            case "Rich":
                Trigger("LetterRich");
                Trigger("PassCodeOneChest", typeof(Animator));
                Make("InputText", typeof(Text), typeof(NumberInput), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
                Hidden(Make("NumberInputSlider", typeof(Slider)));
                Hidden(Make("NumberInputButton", typeof(Button)));
                // Makes the nine triggers F1 to F9, each with its own Animator.
                for (int box = 1; box <= 9; box++) {
                    Trigger("F" + box, typeof(Animator));
                }
                break;
            case "ButtonHouse":
                Trigger("LetterButton");
                Trigger("PassCodeTwoChest", typeof(HouseWithButtons), typeof(Animator), typeof(AudioSource), typeof(AudioSource));
                foreach (string button in new[] { "ButtonOne", "ButtonTwo", "ButtonThree", "ButtonFour" }) {
                    Trigger(button, typeof(Animator));
                }
                break;
            case "LakeHouse":
                Trigger("LetterLakeHouse");
                Trigger("Piano", typeof(PianoController),
                    typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
                Trigger("PassCodeThreeChest", typeof(Animator));
                Trigger("MusicBox", typeof(Animator));
                Hidden(Make("NoteButtonA", typeof(Button)));
                break;
            case "HeinrichHouse":
                Trigger("LetterHeinRich");
                Trigger("HeinrichChest", typeof(Animator));
                break;
            case "TradingPost":
                Trigger("LetterTradingPost");
                Trigger("TradingPostChest", typeof(Animator));
                Trigger("Shelves");
                break;
            case "HouseByChurch":
                Trigger("LetterHouseByChurch");
                Trigger("MovableCrate");
                // LetterSecret's collider starts off, so touching it is ignored until a script
                // enables it.
                Trigger("LetterSecret").GetComponent<Collider>().enabled = false;
                break;
        }
        if (scene != "sandbox") {
            //the way back out
            Trigger("sandbox");
        }
    }
}
