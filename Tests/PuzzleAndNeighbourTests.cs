/*
 * Builds small parts of the house around a player and checks puzzles, the neighbour's chasing and
 * patrolling, menus and scene loads against Engine.Log and the engine clock. Every test starts
 * with an AudioManager and a player made by the constructor. Helpers fill a component's unset
 * public fields by reflection, turn colliders into enlarged triggers, pick the sound, play and
 * scene lines out of the log, and stamp each with the time since a start. Timings can then be
 * compared as strings such as "2.50 0". Many checks compare tuples or arrays in one Assert.Equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Tests
{
    /// <summary>Round the house, each with its AudioManager and player: puzzles, the neighbour, menus, scenes.</summary>
    public class PuzzleAndNeighbourTests : Scene
    {
        /// <summary>
        /// The base Scene constructor runs first and clears the engine, so these two objects
        /// survive into every test.
        /// </summary>
        public PuzzleAndNeighbourTests()
        {
            Audio();
            Player();
        }

        /// <summary>Empty fields: clips, sprites and GameObjects named after them, components from o's object.</summary>
        static T Fill<T>(T o) where T : Component
        {
            // Only public fields of the static type T that read null are filled. Clips, sprites
            // and GameObjects are made and named after the field, component-typed fields take o's
            // own GetComponent result, which can be null, and any other type stays null.
            foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(o) == null))
            {
                Type t = f.FieldType;
                f.SetValue(o, t == typeof(AudioClip) ? new AudioClip(f.Name) : t == typeof(Sprite) ? new Sprite(f.Name) : t == typeof(GameObject) ? new GameObject(f.Name) : t.IsSubclassOf(typeof(Component)) ? o.GetComponent(t) : null);
            }
            return o;
        }

        static T Trigger<T>(T c) where T : Component
        {
            // The collider becomes a trigger and the object is doubled in size, so a player
            // standing at its position counts as entering it.
            c.GetComponent<Collider>().isTrigger = true;
            c.transform.localScale = V(2, 2, 2);
            return c;
        }

        /// <summary>
        /// Heard counts only "sound " lines. This also keeps "play" lines, such as "play
        /// elevatorMoveSound (looped)", and "scene" lines.
        /// </summary>
        static IEnumerable<string> Played() => Engine.Log.Where(l => l.Split(' ')[0] is "sound" or "play" or "scene");

        /// <summary>Sounds and scenes over that time, as "seconds since the call, name".</summary>
        static List<string> Timed(float seconds)
        {
            var heard = new List<string>();
            // The 1e-3 slack stops float error in Time.time from adding one more step. Each step
            // takes only the log lines added during it and keeps their second word with two
            // decimals, so "scene 0" logged at 2.5 s becomes "2.50 0".
            for (float t0 = Time.time; Time.time < t0 + seconds - 1e-3f; )
            {
                int n = Played().Count();
                Engine.Step();
                heard.AddRange(Played().Skip(n).Select(l => $"{Time.time - t0:0.00} {l.Split(' ')[1]}"));
            }
            return heard;
        }

        /// <summary>Not yet a frame before that many seconds, then so.</summary>
        static void After(float seconds, Func<bool> done)
        {
            // The condition must still be false 0.04 s before the given time and true at it, which
            // pins the change to that last 0.04 s.
            Engine.Run(seconds - 0.04f);
            Assert.False(done());
            Engine.Run(0.04f);
            Assert.True(done());
        }

        void Stand(float x, float z) => player.transform.position = V(x, 1, z);

        static void Take(Obj item)
        {
            // The item is moved to 1.5 straight ahead of the camera of a player at the origin, so
            // Interact reaches it wherever it was made.
            item.transform.position = V(0, 1.6f, 1.5f);
            Press("Interact");
        }

        [Fact]
        public void DigGrave()
        {
            // The first Interact, with empty hands, must not dig. The shovel is taken, then the
            // cup, and with the cup held the grave must survive. Throwing the cup and waiting 0.4
            // s brings the shovel back out, and only then does Interact destroy the grave. Unity
            // objects read false once destroyed.
            GameObject grave = Make("Grave", V(0, 1.6f, 5), typeof(Collider), typeof(Graveyard));
            Obj shovel = Item("shovel", 2, x: 1);
            Press("Interact");
            Take(shovel);
            Take(Item("Cup", 0));
            Press("Interact");
            Assert.True(grave);
            Hold("Throw", 0.1f);
            Engine.Run(0.4f);
            Press("Interact");
            Assert.False(grave);
            Assert.Equal(1, Heard("diggingSound"));
        }

        [Fact]
        public void ColouredKeys()
        {
            KeyManager keys = Make<KeyManager>("Keys", default);
            keys.GreenLock = Make("GreenKeyLock", V(0, 1.6f, 2), typeof(Collider));
            keys.GreenKey = Make("GreenKey", V(0, 1.6f, 5.5f));
            // Red and blue share one lock and one key. The green lock, 2 ahead, is expected to
            // stay shut: no Rigidbody added and the green door still locked.
            keys.redLock = keys.BlueLock = Make("RedKeyLock", V(0, 1.6f, 4), typeof(Collider));
            keys.redKey = keys.BlueKey = Make("RedKey", V(0, 0, 4));
            keys.redDoor = Make<DoorStandard>("RedDoor", V(50, 1, 0), typeof(Animator));
            keys.greenDoor = Make<DoorStandard>("GreenDoor", V(-50, 1, 0), typeof(Animator));
            Press("Interact");
            Assert.False(keys.GreenOpen || keys.GreenLock.GetComponent<Rigidbody>() || !keys.greenDoor.locked);
            // With the green lock hidden, Interact reaches the red lock at z 4. It is expected to
            // gain a Rigidbody, unlock the red door and play KeyOpenSound once.
            keys.GreenLock.SetActive(false);
            Press("Interact");
            Assert.True(keys.redOpen && keys.redLock.GetComponent<Rigidbody>() && !keys.redDoor.locked);
            Assert.Equal(1, Heard("KeyOpenSound"));
        }

        [Fact]
        public void LeverLift()
        {
            Lever lever = Make<Lever>("Lever", V(0, 1.6f, 2), typeof(Collider), typeof(Animator));
            lever.pRay = player;
            // The lift starts at y 19.79 and is expected at 18.77 after one second and at 16.79,
            // three below the start, after four seconds. The four sounds come in the order given,
            // and the looped source has stopped by the end.
            lever.DownObj = Make("Lift", V(5, 19.79f, 5));
            Press("Interact");
            Assert.True(lever.GetComponent<Animator>().GetBool("open"));
            Engine.Run(1);
            Assert.Equal(18.77, lever.DownObj.transform.position.y, 2);
            Engine.Run(3);
            Assert.Equal(16.79, lever.DownObj.transform.position.y, 3);
            Assert.Equal(new[] { "sound leverSound", "sound elevatorStartSound", "play elevatorMoveSound (looped)", "sound elevatorStopSound" }, Played());
            Assert.False(AudioManager.Instance.audioSource.isPlaying);
        }

        [Fact]
        public void QuestHouse()
        {
            // The house is a trigger at z 20 with its clips, sprites and GameObjects filled in.
            MyHousesc house = Fill(Trigger(Make<MyHousesc>("House", V(0, 1, 20), typeof(Collider), typeof(AudioSource), typeof(SpriteRenderer))));
            var ticks = new List<string>();
            // Each round steps out to z 15 (except round 1, which stays at z 18), walks back in to
            // z 18 and drops a box at z 20. It then records the quest sprite name followed by the
            // total tickSound count: three rounds give "OneTick1" and the fourth "TwoTick2".
            for (int i = 0; i < 4; i++)
            {
                if (i != 1) Stand(0, 15);
                Engine.Step();
                Stand(0, 18);
                Engine.Step();
                Item("Box" + i, 20);
                Engine.Step();
                ticks.Add(house.questSprite.sprite.name + Heard("tickSound"));
            }
            Assert.Equal(new[] { "OneTick1", "OneTick1", "OneTick1", "TwoTick2" }, ticks);
            // Three seconds after the last round the house is expected to be destroyed, and not
            // before 2.96 s.
            After(3, () => !house);
        }

        [Fact]
        public void NeighbourPatrol()
        {
            Neighbor n = Neighbour(50, 50, player.gameObject);
            // The two points lie 4 from the neighbour. Within 1.2 s it should be within 2 of its
            // destination, then stand at speed 0 for 2.7 s, then move again toward a point more
            // than 1 from the first.
            n.patrolPoint = new[] { Make("P0", V(50, 1, 54)).transform, Make("P1", V(54, 1, 50)).transform };
            NavMeshAgent agent = n.GetComponent<NavMeshAgent>();
            Engine.Run(1.2f);
            Vector3 goal = agent.destination, stop = n.transform.position;
            Near(goal, stop, 2);
            Engine.Run(2.7f);
            Assert.Equal((0f, stop), (n.speed, n.transform.position));
            Engine.Run(0.3f);
            Assert.True(n.speed > 0 && Vector3.Distance(agent.destination, goal) > 1);
            // A second neighbour is added, and 3.5 s of engine time run on a worker task must end
            // within 9000 ms, so the test fails instead of hanging if the run never returns.
            Neighbour(0, -100, player.gameObject);
            Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Run(3.5f)).Wait(9000));
        }

        [Fact]
        public void ChaseAndCatch()
        {
            // Starting 9 ahead, the neighbour is expected within 0.6 s to follow at agent speed 7,
            // with chaseSound looping on the music source and breathing heard.
            Neighbor n = Neighbour(0, 9, player.gameObject);
            Engine.Run(0.6f);
            AudioSource music = AudioManager.Instance.audioSource;
            Assert.Equal((Neighbor.modes.FOLLOW, 7f, "chaseSound", true, true), (n.neighborMOD, n.GetComponent<NavMeshAgent>().speed, music.clip.name, music.loop, music.isPlaying));
            Assert.NotEqual(0, Heard("neighborBreath"));
            // Moved 200 behind, the player is still chased at 6.9 s and dropped by 7.1 s, and the
            // music stops then.
            Stand(0, -200);
            Engine.Run(6.9f);
            Assert.Equal(Neighbor.modes.FOLLOW, n.neighborMOD);
            Engine.Run(0.2f);
            Assert.Equal(Neighbor.modes.IDLE, n.neighborMOD);
            Assert.False(music.isPlaying);
            // Put 5 ahead of the neighbour on +z, the player is expected to be attacked within a
            // second: speed 0, attack set, the controller off, FreakSound once, and the neighbour
            // facing +z.
            player.transform.position = n.transform.position + V(0, 0, 5);
            Engine.Run(1);
            Assert.Equal((0f, true, false, 1), (n.speed, n.GetComponent<Animator>().GetBool("attack"), player.GetComponent<FirstPersonController>().enabled, Heard("FreakSound")));
            Near(V(0, 0, 1), n.transform.forward);
        }

        [Fact]
        public void SafeAtHome()
        {
            Neighbor n = Neighbour(0, 9, player.gameObject);
            Engine.Step();
            // (-90, 1, -100) is 10 from the home point Neighbour sets at (-100, 1, -100). There
            // the neighbour drops to IDLE at speed 0 in one step, and its speed reaches 2 only at
            // the 2-second mark.
            Stand(-90, -100);
            Engine.Step();
            Assert.Equal((Neighbor.modes.IDLE, 0f), (n.neighborMOD, n.speed));
            After(2, () => n.speed == 2);
        }

        [Fact]
        public void HitTheNeighbour()
        {
            Neighbor n = Neighbour(0, 40, player.gameObject);
            Animator anim = n.GetComponent<Animator>();
            // Makes a rock, lets one frame pass, then drops it on the neighbour as a thrown,
            // non-kinematic body with the given saved force and steps once more.
            void Throw(float force)
            {
                Obj rock = Item("Rock", 0, x: 3);
                Engine.Step();
                rock.transform.position = n.transform.position;
                rock.GetComponent<Rigidbody>().isKinematic = false;
                rock.throwded = true;
                rock.throwForceSAVED = force;
                Engine.Step();
            }
            // Force 1300 knocks the neighbour down (FALL, speed 0, hitfall without hit,
            // neighborFallHit once), and wake comes on at 3 s. Force 1000 gives a plain hit in
            // IDLE, and following resumes at 1.3 s.
            Throw(1300);
            Assert.Equal((Neighbor.modes.FALL, 0f, true, false, 1), (n.neighborMOD, n.speed, anim.GetBool("hitfall"), anim.GetBool("hit"), Heard("neighborFallHit")));
            After(3, () => anim.GetBool("wake"));
            Throw(1000);
            Assert.Equal((Neighbor.modes.IDLE, true, 1), (n.neighborMOD, anim.GetBool("hit"), Heard("neighborHit")));
            After(1.3f, () => n.neighborMOD == Neighbor.modes.FOLLOW);
        }

        [Fact]
        public void Footsteps()
        {
            Neighbor n = Neighbour(0, 40, player.gameObject);
            // The footstep component gets its own AudioSource on the neighbour. At the starting
            // speed steps land 1 s apart (0.02, then 1.02). At speed 7 they land 0.4 s apart, and
            // at speed 0 none are heard in a second.
            Fill(n.gameObject.AddComponent<NeighborFootStep>()).audioSource = n.gameObject.AddComponent<AudioSource>();
            Assert.Equal(new[] { "0.02 foot1", "1.02 foot2" }, Timed(2.02f));
            n.speed = 7;
            Assert.Equal(new[] { "0.02 foot1", "0.42 foot2" }, Timed(0.42f));
            n.speed = 0;
            Assert.Empty(Timed(1));
        }

        [Fact]
        public void NeighbourOpensDoors()
        {
            // Each door stands 1.5 ahead of its own NeighborRay, with a collider child tagged
            // "Door". After one step only the unlocked door at x 20 is expected to open.
            Animator Door(float x, bool lockeded)
            {
                Make<NeighborRay>("NeighborHead", V(x, 1, 0));
                DoorStandard door = Make<DoorStandard>("Door", V(x, 1, 1.5f), typeof(Animator));
                door.Lockeded = lockeded;
                Child("Panel", door.transform, default, typeof(Collider)).tag = "Door";
                return door.GetComponent<Animator>();
            }
            Animator open = Door(20, false), shut = Door(-20, true);
            Engine.Step();
            Assert.Equal((true, false), (open.GetBool("openDoor"), shut.GetBool("openDoor")));
        }

        [Fact]
        public void PauseMenu()
        {
            Neighbour(0, -60, Make("Respawn", V(20, 1, 20)));
            PausePanel pause = Fill(Make<PausePanel>("PausePanel", default));
            FirstPersonController fpc = player.GetComponent<FirstPersonController>();
            (bool, float, bool) State() => (pause.PauseObj.activeSelf, Time.timeScale, fpc.enabled);
            // Each Pause press toggles between paused (panel shown, time 0, controller off) and
            // running. RESUMEBTN, CloseBTN and RESPAWNBTN each return to running, and RESPAWNBTN
            // also puts the player at (20, 1, 20). RESTARTGAMEBTN's last log line is expected to
            // be "scene 2".
            SceneManager.LoadScene(2);
            Press("Pause");
            Assert.Equal((true, 0f, false), State());
            Press("Pause");
            Assert.Equal((false, 1f, true), State());
            Press("Pause");
            pause.RESUMEBTN();
            Assert.Equal((false, 1f, true), State());
            Press("Pause");
            pause.CloseBTN();
            Assert.Equal((false, 1f, true), State());
            Press("Pause");
            pause.RESPAWNBTN();
            Assert.Equal((false, 1f, true), State());
            Near(V(20, 1, 20), player.transform.position);
            pause.RESTARTGAMEBTN();
            Assert.Equal("scene 2", Engine.Log.Last());
        }

        [Fact]
        public void PowerBox()
        {
            // The battery at x 1 is the box's normalBattery. Empty hands leave the power off.
            // After the battery is taken, Interact turns the power on, shows showBattery, destroys
            // the battery, empties slot 1 and plays electricityON once.
            PowerBox box = Fill(Make<PowerBox>("PowerBox", V(0, 1.6f, 4), typeof(Collider)));
            Obj battery = Item("Battery", 2, x: 1);
            box.normalBattery = battery.gameObject;
            Press("Interact");
            Assert.False(box.powerOn);
            Take(battery);
            Press("Interact");
            Assert.True(box.powerOn && box.showBattery.activeSelf && !battery && player.item1 == null);
            Assert.Equal(1, Heard("electricityON"));
        }

        [Fact]
        public void LoadingScreen()
        {
            SceneLoader loader = Make<SceneLoader>("Loader", default, typeof(Text));
            Text text = loader.GetComponent<Text>();
            // loadingText is non-public, so reflection points it at the loader's own Text.
            typeof(SceneLoader).GetField("loadingText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loader, text);
            Engine.Step();
            // Two GoGame calls are expected to leave three log lines beginning "ReklamScript". The
            // text reads "Loading...", its alpha follows Mathf.PingPong(Time.time, 1), and the one
            // scene line, "scene 0", comes 2.50 s later.
            loader.GoGame();
            loader.GoGame();
            Assert.Equal(3, Engine.Log.Count(l => l.StartsWith("ReklamScript")));
            Assert.Equal("Loading...", text.text);
            Engine.Run(0.5f);
            Assert.Equal(Mathf.PingPong(Time.time, 1), text.color.a);
            Assert.Equal(new[] { "2.50 0" }, Timed(3));
        }

        [Fact]
        public void SecurityCamera()
        {
            Make<Electricity>("Switch", V(30, 1, 30), typeof(Animator)).player = player;
            SecretCam eye = Trigger(Make<SecretCam>("SecretCam", V(0, 1, 20), typeof(Collider), typeof(Animator)));
            Neighbor n = Neighbour(0, 80, player.gameObject);
            // Each round steps out to the origin, sets the power, then walks into the camera's
            // trigger at z 20. SeePlayer and the "cam" flag are expected to match the power, so
            // they are false with it off and true with it on.
            foreach (bool power in new[] { false, true })
            {
                Stand(0, 0);
                Engine.Step();
                Electricity.Instance.electricity = power;
                Stand(0, 20);
                Engine.Step();
                Assert.Equal((power, power), (eye.SeePlayer, eye.GetComponent<Animator>().GetBool("cam")));
            }
            // With the power on, SeePlayer is expected to turn off at 4 s, leaving the neighbour
            // 80 away in FOLLOW and CameraDetect heard once.
            After(4, () => !eye.SeePlayer);
            Assert.Equal((Neighbor.modes.FOLLOW, 1), (n.neighborMOD, Heard("CameraDetect")));
        }

        [Fact]
        public void SpaceshipCutScene()
        {
            // Walking into the trigger at z 20 is expected to hide the player and canvas, show the
            // cut-scene camera, DarkNeighbor and spaceShip, and play shipCome once. Four more log
            // entries then follow at the listed times within 14 s.
            TeleportMain portal = Fill(Trigger(Make<TeleportMain>("Portal", V(0, 1, 20), typeof(Collider), typeof(AudioSource))));
            portal.player = player.gameObject;
            Engine.Step();
            Stand(0, 20);
            Engine.Step();
            Assert.Equal(new[] { false, false, true, true, true }, new[] { portal.player, portal.myCanvas, portal.animCamera, portal.DarkNeighbor, portal.spaceShip }.Select(g => g.activeSelf));
            Assert.Equal(1, Heard("shipCome"));
            Assert.Equal(new[] { "3.40 neighborDownSpaceShip", "5.90 spaceshipPass", "6.10 tension", "13.70 Main" }, Timed(14));
        }

        [Fact]
        public void ValvePuzzle()
        {
            // Valves stand at x 0, 5 and 10, each given its index as its enum value, and the
            // yellow button stands at x 15.
            valve[] valves = new[] { "valve", "valve2", "valve3" }.Select((name, i) =>
            {
                valve v = Make<valve>(name, V(5 * i, 1.6f, 1.5f), typeof(Collider), typeof(Animator));
                v.myValve = (valve.valves)i;
                return v;
            }).ToArray();
            ValveController control = Fill(Make<ValveController>("Valves", default, typeof(SpriteRenderer)));
            (control.valve1, control.valve2, control.valve3) = (valves[0], valves[1], valves[2]);
            WaterLevelInfo info = Fill(Make<WaterLevelInfo>("Info", default));
            YellowKeyOpenBTN button = Make<YellowKeyOpenBTN>("YellowButton", V(15, 1.6f, 1.5f), typeof(Collider));
            button.player = player;
            button.yellowDoor = Make<DoorStandard>("YellowDoor", V(50, 1, 50), typeof(Animator));
            string water = "";
            // Each stop presses Interact and records the last character of the water sprite's
            // name, giving "0011233": nothing from the button at first or from valve 1 at z -1,
            // one from valve 1 pressed twice, then two and three. The final button press shows the
            // access message and opens the yellow door.
            foreach (var (x, z) in new[] { (15, 0), (0, -1), (0, 0), (0, 0), (5, 0), (10, 0), (15, 0) })
            {
                Stand(x, z);
                Press("Interact");
                water += control.waterLevelSprite.sprite.name[^1];
            }
            Assert.Equal("0011233", water);
            Assert.True(info.accesMessage.activeSelf && !info.errorMessage.activeSelf);
            Assert.True(new[] { "open", "open2", "open3" }.Select((t, i) => valves[i].GetComponent<Animator>().GetBool(t)).All(b => b));
            Assert.Equal((3, 1, 1), (Heard("valveSound"), Heard("errorSound"), Heard("accessSound")));
            Assert.True(button.yellowDoor.GetComponent<Animator>().GetBool("openDoor"));
        }

        [Fact]
        public void Splash()
        {
            Make<splashScreenLoader>("Splash", default);
            Engine.Step();
            // The splash loader is expected to log one entry, "intro", at 6.00 s, and nothing else
            // within 7 s.
            Assert.Equal(new[] { "6.00 intro" }, Timed(7));
        }
    }
}
