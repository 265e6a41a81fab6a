// The example program: plays the engine's part for the game's scripts. It builds the core of the
// house in code, as a scene would hold it, then runs frames while it reads commands from standard
// input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Program
{
    /// <summary>
    /// Every scene object in Main is built here: the listed components are attached, then world
    /// position and scale are set.
    /// </summary>
    static GameObject Make(string name, Vector3 at, Vector3 scale, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.position = at;
        g.transform.localScale = scale;
        return g;
    }

    /// <summary>
    /// The parent is set before localPosition, so the offset is measured in the parent's space. The
    /// child keeps unit scale and is not stretched to the parent's.
    /// </summary>
    static GameObject Child(string name, Transform parent, Vector3 local, params Type[] types)
    {
        GameObject g = Make(name, Vector3.zero, Vector3.one, types);
        g.transform.parent = parent;
        g.transform.localPosition = local;
        return g;
    }

    /// <summary>Blank placeholder art: each empty clip field gets a clip named after it.</summary>
    static void Clips(Component script)
    {
        // Only public fields declared exactly as AudioClip match. Each one is overwritten whether
        // or not it already held a clip.
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(script, new AudioClip(field.Name));
        }
    }

    /// <summary>
    /// Builds the house once and runs one frame before any command is read. It then loops, one
    /// command per line, until standard input ends.
    /// </summary>
    static void Main()
    {
        Vector3 one = Vector3.one;
        // The floor is 40 by 40 and tagged "floor". The four walls sit at ±20 on x and z and
        // enclose it.
        Make("Floor", Vector3.zero, new Vector3(40, 1, 40), typeof(Collider)).tag = "floor";
        Make("NorthWall", new Vector3(0, 2.5f, 20), new Vector3(40, 4, 1), typeof(Collider));
        Make("SouthWall", new Vector3(0, 2.5f, -20), new Vector3(40, 4, 1), typeof(Collider));
        Make("EastWall", new Vector3(20, 2.5f, 0), new Vector3(1, 4, 40), typeof(Collider));
        Make("WestWall", new Vector3(-20, 2.5f, 0), new Vector3(1, 4, 40), typeof(Collider));

        GameObject audio = Make("AudioManager", new Vector3(0, 10, 0), one, typeof(AudioSource), typeof(AudioManager));
        Clips(audio.GetComponent<AudioManager>());

        // The player starts at (0, 1, -15), the same spot as the respawn point made below, so a
        // restart returns them to where play began.
        GameObject playerObject = Make("Player", new Vector3(0, 1, -15), one, typeof(CharacterController), typeof(FpsRaycast), typeof(FirstPersonController));
        playerObject.tag = "Player";
        FpsRaycast player = playerObject.GetComponent<FpsRaycast>();
        // The MainCamera tag is what lets Camera.main find this camera, and both FpsRaycast and
        // FirstPersonController aim and turn through Camera.main.
        GameObject cam = Child("Main Camera", playerObject.transform, new Vector3(0, 0.6f, 0), typeof(Camera), typeof(CatchedCam));
        cam.tag = "MainCamera";
        Child("placeHolder", cam.transform, new Vector3(0.5f, -0.4f, 0.8f));
        player.emptyIcon = new Sprite("emptyIcon");
        // The single icon is named "cupico", the same name the cup's Obj is given below.
        player.icons = new[] { new Sprite("cupico") };
        // Four slot buttons, each starting on the empty icon. The look command reports these
        // sprite names as the slot contents.
        GameObject[] slots = Enumerable.Range(1, 4).Select(i => new GameObject("Item" + i + "Btn", typeof(Image))).ToArray();
        foreach (GameObject slot in slots) slot.GetComponent<Image>().sprite = player.emptyIcon;
        (player.Item1Btn, player.Item2Btn, player.Item3Btn, player.Item4Btn) = (slots[0], slots[1], slots[2], slots[3]);

        Make("GameManager", Vector3.zero, one, typeof(GameManager)).GetComponent<GameManager>().respawnPoint = Make("RespawnPoint", new Vector3(0, 1, -15), one).transform;
        PausePanel pause = Make("Canvas", Vector3.zero, one, typeof(PausePanel)).GetComponent<PausePanel>();
        pause.PauseObj = new GameObject("PauseMenu", typeof(Image));
        pause.sensivitySlider = new GameObject("Sensitivity", typeof(Slider)).GetComponent<Slider>();
        Make("PowerSwitch", new Vector3(3, 1.6f, -15), new Vector3(0.3f, 0.5f, 0.3f), typeof(Collider), typeof(Animator), typeof(Electricity)).GetComponent<Electricity>().player = player;

        // The neighbour starts at (0, 1, 12), 27 units from the player's start, on the far side of
        // the front door at z -12.
        GameObject neighbour = Make("Neighbor", new Vector3(0, 1, 12), one, typeof(Collider), typeof(NavMeshAgent), typeof(Animator), typeof(AudioSource), typeof(GroundCheckerRay), typeof(Neighbor), typeof(NeighborFootStep));
        Neighbor neighbor = neighbour.GetComponent<Neighbor>();
        neighbor.player = playerObject;
        neighbor.homePoint = Make("HomePoint", new Vector3(0, 1, -40), one);
        neighbor.patrolPoint = new[] { new Vector3(-10, 1, 10), new Vector3(10, 1, 10), new Vector3(0, 1, 16) }.Select(p => Make("PatrolPoint", p, one).transform).ToArray();
        NeighborFootStep steps = neighbour.GetComponent<NeighborFootStep>();
        steps.audioSource = neighbour.GetComponent<AudioSource>();
        Clips(steps);
        // The head transform is what CatchedCam is given to look at when the player is caught.
        cam.GetComponent<CatchedCam>().neighborHead = Child("Head", neighbour.transform, new Vector3(0, 0.8f, 0)).transform;
        Child("Eyes", neighbour.transform, new Vector3(0, 0.5f, 0), typeof(NeighborRay));

        GameObject door = Make("FrontDoor", new Vector3(0, 1, -12), one, typeof(Animator), typeof(DoorStandard));
        door.GetComponent<DoorStandard>().type = DoorStandard.TYPE.Door;
        Child("DoorPanel", door.transform, new Vector3(0, 0.5f, 0), typeof(Collider)).tag = "Door";
        // GetChild(0) is the DoorPanel added just above; only the panel, not the door root, is
        // stretched to door size.
        door.transform.GetChild(0).localScale = new Vector3(1.5f, 3, 0.2f);

        GameObject cup = Make("Cup", new Vector3(-2, 1.6f, -13), new Vector3(0.3f, 0.3f, 0.3f), typeof(Collider), typeof(Rigidbody), typeof(Obj));
        // Kinematic, so gravity and collisions leave the cup where it is placed.
        cup.GetComponent<Rigidbody>().isKinematic = true;
        cup.GetComponent<Obj>().iconName = "cupico";

        // Read once, before any command runs. turn divides by it because MouseLook multiplies
        // Mouse X by sensitivity: "turn 90" with sensitivity 2 sets the axis to 45, which adds 45
        // × 2 = 90 degrees of yaw.
        float sensitivity = playerObject.GetComponent<FirstPersonController>().mouseLook.sensitivity;
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps doubled spaces from producing empty words. A blank line
            // yields no words and is skipped.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            // Parsing uses the invariant culture, so "0.5" reads the same on any machine. A bad
            // number throws FormatException and a missing word throws IndexOutOfRangeException;
            // both are caught below.
            float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
            try
            {
                switch (word[0])
                {
                    // The button is down for exactly one frame, then up for one frame, so a
                    // GetButtonDown check fires once and the release is seen before the next
                    // command.
                    case "Interact": case "Throw": case "Jump": case "Pause":
                        Input.SetButton(word[0], true);
                        Engine.Step();
                        Input.SetButton(word[0], false);
                        Engine.Step();
                        break;
                    // For example, "hold Throw 0.1" keeps Throw down through 0.1 s of frames, then
                    // releases it for one frame.
                    case "hold":
                        Input.SetButton(word[1], true);
                        Engine.Run(Number(2));
                        Input.SetButton(word[1], false);
                        Engine.Step();
                        break;
                    // For example, "move 1 0 2" asks FirstPersonController for 5 units per second
                    // forward (axis 1 times walkSpeed 5) for 2 s. The axes drop back to zero
                    // without an extra frame.
                    case "move":
                        Input.SetAxis("Vertical", Number(1));
                        Input.SetAxis("Horizontal", Number(2));
                        Engine.Run(Number(3));
                        Input.SetAxis("Vertical", 0);
                        Input.SetAxis("Horizontal", 0);
                        break;
                    case "turn":
                        Input.SetAxis("Mouse X", Number(1) / sensitivity);
                        Engine.Step();
                        Input.SetAxis("Mouse X", 0);
                        Engine.Step();
                        break;
                    case "wait":
                        Engine.Run(Number(1));
                        break;
                    // The guards read word[1]. A bare "click" therefore throws
                    // IndexOutOfRangeException, and an unknown button name falls to default; both
                    // print the skip message.
                    case "click" when word[1] == "RESUMEBTN": pause.RESUMEBTN(); break;
                    case "click" when word[1] == "CloseBTN": pause.CloseBTN(); break;
                    case "click" when word[1] == "RESPAWNBTN": pause.RESPAWNBTN(); break;
                    case "click" when word[1] == "RESTARTGAMEBTN": pause.RESTARTGAMEBTN(); break;
                    case "look":
                        // hit.transform is null when the last raycast hit nothing, and a Unity
                        // object tests false when null.
                        string aim = player.hit.transform ? $"{player.hit.transform.name}, {player.hit.distance:F1} m" : "nothing";
                        // A slot whose Image has no sprite shows as an empty entry.
                        string icons = string.Join(", ", slots.Select(s => s.GetComponent<Image>().sprite?.name));
                        float distance = Vector3.Distance(neighbour.transform.position, playerObject.transform.position);
                        Console.WriteLine($"look: aiming at {aim}; slots: {icons}; neighbour {neighbor.neighborMOD}, {distance:F1} m away");
                        break;
                    default:
                        // Throwing FormatException sends unknown commands through the same catch
                        // as bad arguments.
                        throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Only format and index errors are caught. Any other exception leaves the loop and
                // ends Main.
                Console.WriteLine("unknown command, skipped: " + line);
            }
        }
    }
}
