/*
 * Scene tests for the house's interactive scripts. Each test builds objects with the Scene
 * helpers, advances frames through Engine, presses buttons, and checks both object state and the
 * lines Engine.Log records. Targets are laid out in a row along x in front of the player's spot,
 * so Aim picks one by moving the player rather than turning the view. Sound checks compare clip
 * names in the order they were logged, so a sound that is extra, missing or out of order fails a
 * test.
 */
using System.Linq;
using BrateLor.Shaders.ImageEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Round the house: sounds, doors and chests, locks, switches, cameras, windows, a portal.</summary>
    public class HouseTests : Scene
    {
        /// <summary>
        /// Exposes the base class's protected shader field and blit so the test can read the
        /// material it produces. blit is called with null source and destination.
        /// </summary>
        class Effect : IEBase
        {
            public Material Blit(Shader s)
            {
                shader = s;
                blit(null, null);
                return material;
            }
        }

        void Aim(float x, float z = 0f)
        {
            player.transform.position = V(x, 1, z);
            Press("Interact");
        }

        /// <summary>
        /// The Collider is what lets the aim raycast hit the animated object.
        /// </summary>
        static Animator Anim(string name, Vector3 at) => Make<Animator>(name, at, typeof(Collider));

        /// <summary>
        /// Keeps log lines starting "sound " and cuts that six-character prefix: "sound doorSound"
        /// becomes "doorSound".
        /// </summary>
        static string[] Sounds() => Engine.Log.Where(l => l.StartsWith("sound ")).Select(l => l[6..]).ToArray();

        [Fact]
        public void Ambience()
        {
            // Twenty managers share three clips. Each is expected to log one "play" and to loop.
            // Requiring more than one distinct clip fails only if all twenty end up with the same
            // one.
            var clips = "wind owls rain".Split(' ').Select(n => new AudioClip(n)).ToArray();
            var all = Enumerable.Range(0, 20).Select(_ => Make<AmbianceManager>("Ambience", V(0, 0, 0), typeof(AudioSource))).ToList();
            all.ForEach(a => a.clips = clips);
            Engine.Run(0.1f);
            Assert.Equal(20, Engine.Log.Count(l => l.StartsWith("play ")));
            Assert.All(all, a => Assert.True(a.myAudio.isPlaying && a.myAudio.loop));
            Assert.True(all.Select(a => a.myAudio.clip).Distinct().Count() > 1);
        }

        [Fact]
        public void SoundEffects()
        {
            // After one frame the first manager stays the Instance. The second's GameObject is
            // destroyed, which Assert.False detects because a destroyed Unity object tests false.
            AudioManager first = Audio(), second = Audio();
            Engine.Step();
            Assert.Same(first, AudioManager.Instance);
            Assert.False(second.gameObject);
            first.PlaySound(new AudioClip("thud"));
            Assert.Equal(1, Heard("thud"));
        }

        [Fact]
        public void AxeBreaksCoffin()
        {
            Audio();
            Player(0, -0.5f);
            Obj axe = Item("axe", 1.5f, x: 10);
            GameObject coffin = Make("Coffin", V(0, 1.6f, 3), typeof(Collider), typeof(AxeCoffinOpen));
            Engine.Step();
            Press("Interact");
            // The axe starts out of reach at x 10. It is moved into the aim line and a frame runs
            // so hit is refreshed before the press that picks it up.
            axe.transform.position = V(0, 1.6f, 1.5f);
            Engine.Step();
            Press("Interact");
            Item("Cup", 1.5f);
            Engine.Step();
            Press("Interact");
            // After the cup is picked up, two more presses at the coffin leave it without a
            // Rigidbody.
            Press("Interact");
            Assert.False(coffin.GetComponent<Rigidbody>());
            // The cup is thrown, and 0.4 s pass before the next press. That press is expected to
            // make the coffin a loose wooden pickup with the woodico icon and a velocity near
            // (-46, 45.8, 0).
            Hold("Throw", 0.1f);
            Engine.Run(0.4f);
            Press("Interact");
            Rigidbody body = coffin.GetComponent<Rigidbody>();
            Assert.Equal("woodico", coffin.GetComponent<Obj>().iconName);
            Near(V(-46, 45.8f, 0), body.velocity, 0.1f);
            // The body is frozen and put back so one more press reaches it. The sound list then
            // shows impactWood heard only once across the whole test.
            body.isKinematic = true;
            coffin.transform.position = V(0, 1.6f, 3);
            Press("Interact");
            Assert.Equal(new[] { "impactWood" }, Sounds());
        }

        [Fact]
        public void BasementDoor()
        {
            Audio();
            Player();
            // Manager objects in these tests sit at y -50, below every aim ray.
            var door = Make<BasementDoor>("Basement", V(0, -50, 0));
            door.wood1 = Make("Board", V(0, 1.6f, 2), typeof(Collider));
            door.wood2 = Make("Board", V(0, 2.4f, 2));
            door.wood1.tag = "wood";
            door.keycardReader = Make("KeycardReader", V(5, 1.6f, 2), typeof(Collider));
            door.YellowLock = Make("YellowKeyLock", V(10, 1.6f, 2), typeof(Collider));
            door.lampYellow = Make("Lamp", V(5, 3, 2));
            door.lampGreen = Make("Lamp", V(5, 3, 2));
            GameObject[] items = { door.crowbar = Make("Crowbar", V(50, 1, 0)), door.keycard = Make("Keycard", V(50, 1, 0)), door.YellowKey = Make("YellowKey", V(50, 1, 0)) };
            door.yellowDoor = Make<DoorStandard>("YellowDoor", V(50, 1, 50), typeof(Animator));
            Engine.Step();
            // With no tools present, aiming at the boards (x 0), reader (x 5) and yellow lock (x
            // 10) must make no sound.
            for (int i = 0; i < 3; i++) Aim(5 * i);
            Assert.Empty(Sounds());
            for (int i = 0; i < 3; i++)
            {
                Assert.True(door.yellowDoor.locked);
                // Each tool is placed beside the player's spot just before its target is aimed at.
                // The yellow door stays locked until the third target has been opened.
                items[i].transform.position = V(5 * i + 1, 1, 1);
                Aim(5 * i);
            }
            Assert.True(door.wood1.GetComponent<Rigidbody>() && door.wood2.GetComponent<Rigidbody>() && door.YellowLock.GetComponent<Rigidbody>());
            Assert.True(door.lampGreen.activeSelf && !door.lampYellow.activeSelf && !door.yellowDoor.locked);
            Assert.Equal(new[] { "impactWood", "accessSound", "KeyOpenSound" }, Sounds());
        }

        [Fact]
        public void ImageEffectBase()
        {
            Effect fx = Make<Effect>("Camera", V(0, 0, 0));
            var shader = new Shader("blur");
            Material m = fx.Blit(shader);
            Assert.True(m.shader == shader && m.hideFlags == HideFlags.HideAndDontSave);
            Assert.Same(m, fx.Blit(shader));
            fx.enabled = false;
            Assert.False(m);
            fx.enabled = true;
            Material again = fx.Blit(shader);
            Assert.True(again && again != m);
        }

        [Fact]
        public void ButtonGate()
        {
            Audio();
            Player();
            var gate = Make<ButtonOpenManager>("Gate", V(0, -50, 0));
            gate.fenceAnim = Make<Animator>("Fence", V(0, 0, 20));
            GameObject panel = Make("Panel", V(2, 1, 1));
            var lit = new GameObject[10];
            for (int i = 1; i <= 9; i++)
            {
                // Buttons are 0.5 apart. With the panel at x 2, button i's local x of i × 0.5 - 2
                // puts it at world x i × 0.5; for example, button 3 sits at 1.5, which Aim(1.5)
                // hits.
                GameObject b = Child("Button" + i, panel.transform, V(i * 0.5f - 2, 0.6f, 0), typeof(Collider), typeof(PressButton));
                b.transform.localScale = Vector3.one * 0.4f;
                b.GetComponent<PressButton>().btnCount = i;
                lit[i] = Child("Lit", b.transform, V(0, 0, 0));
            }
            Engine.Step();
            // After the presses 1, 2, 4, 3, button 3 stays lit and open3 is set while open5 is
            // not.
            foreach (int i in new[] { 1, 2, 4, 3 }) Aim(i * 0.5f);
            Engine.Step();
            Assert.True(lit[3].activeSelf && gate.open3 && !gate.open5);
            Aim(4.5f);
            Engine.Step();
            Assert.False(gate.fenceAnim.GetBool("open"));
            // Pressing button 3 a second time unlights it, clears open3 and opens the fence. The
            // six presses each play "button", followed by one "bell".
            Aim(1.5f);
            Engine.Run(0.1f);
            Assert.True(!lit[3].activeSelf && !gate.open3 && gate.fenceAnim.GetBool("open"));
            Assert.Equal(Enumerable.Repeat("button", 6).Append("bell"), Sounds());
        }

        [Fact]
        public void SecretCamerasPlaced()
        {
            var manager = Make<CameraManager>("Cameras", V(0, -50, 0));
            manager.cameraObj = Engine.Prefab(Make("SecretCam", V(0, 0, 0), typeof(Camera)));
            var points = new[] { V(1, 2, 3), V(4, 2, 3), V(7, 2, 3), V(9, 2, 3) };
            manager.cameraPoint = points.Select(p => Make("Point", p).transform).ToList();
            Engine.Step();
            // Two of the four points get a camera after one frame, and one second later there are
            // still exactly two cameras.
            Assert.Equal(2, Object.FindObjectsOfType<Camera>().Select(c => c.transform.position).Intersect(points).Count());
            Engine.Run(1f);
            Assert.Equal(2, Object.FindObjectsOfType<Camera>().Length);
        }

        [Fact]
        public void Wardrobe()
        {
            Audio();
            Player();
            // The neighbour is placed 60 units away, out of the scene's way.
            Neighbour(60, 0, player.gameObject);
            Animator wardrobe = Make<Animator>("Wardrobe", V(0, 1.5f, 5), typeof(Collider), typeof(Cupboard));
            wardrobe.GetComponent<Collider>().isTrigger = true;
            wardrobe.transform.localScale = V(2, 3, 2);
            Engine.Step();
            Press("Interact");
            // Aim opens the wardrobe; the player is then moved into its 2×3×2 trigger. Each later
            // press toggles the door together with playerInside, and each open or close plays
            // doorSound.
            Aim(0, 2.5f);
            player.transform.position = V(0, 1, 5);
            Engine.Step();
            Assert.True(wardrobe.GetBool("open") && !player.playerInside);
            Press("Interact");
            Engine.Step();
            Assert.True(!wardrobe.GetBool("open") && player.playerInside);
            Press("Interact");
            Assert.True(wardrobe.GetBool("open") && !player.playerInside);
            Assert.Equal(3, Heard("doorSound"));
        }

        [Fact]
        public void DoorsAndChests()
        {
            Audio();
            Player();
            Animator door = Anim("Door", V(0, 1.6f, 2)), locked = Make<Animator>("CellarDoor", V(10, 1.6f, 2)), chest = Anim("Chest", V(20, 1.6f, 3.2f));
            // The cellar door has no collider of its own; its Panel child, tagged "Door", is what
            // the aim hits.
            door.tag = Child("Panel", locked.transform, default, typeof(Collider)).tag = "Door";
            foreach (Animator a in new[] { door, locked }) a.gameObject.AddComponent<DoorStandard>().type = DoorStandard.TYPE.Door;
            locked.GetComponent<DoorStandard>().Lockeded = true;
            chest.gameObject.AddComponent<DoorStandard>();
            Engine.Step();
            Aim(0);
            Assert.True(door.GetBool("openDoor"));
            Aim(0);
            Assert.False(door.GetBool("openDoor"));
            // The first press at the locked door plays LockeddoorSound and opens nothing. Once
            // locked is cleared, the next press opens it.
            Aim(10);
            locked.GetComponent<DoorStandard>().locked = false;
            Aim(10);
            Assert.True(locked.GetBool("openDoor"));
            // From z 0 the chest, at z 3.2, gets no response and no sound. From z 0.5, 2.7 away,
            // it opens with chestSound.
            Aim(20);
            Aim(20, 0.5f);
            Assert.True(chest.GetBool("openDoor"));
            Assert.Equal(new[] { "doorSound", "doorSound", "LockeddoorSound", "doorSound", "chestSound" }, Sounds());
        }

        [Fact]
        public void PowerSwitch()
        {
            Audio();
            Player(0, -1.5f);
            Animator box = Anim("Switch", V(0, 1.6f, 4));
            var power = box.gameObject.AddComponent<Electricity>();
            power.player = player;
            Engine.Step();
            // The first press, from the starting spot, plays nothing. The two aimed presses switch
            // the power off and then back on.
            Press("Interact");
            Aim(0);
            Assert.False(power.electricity || box.GetBool("elec"));
            Aim(0);
            Assert.True(power.electricity && box.GetBool("elec"));
            Assert.Equal(new[] { "electricityOFF", "electricityON" }, Sounds());
        }

        [Fact]
        public void WindowBreaks()
        {
            Audio();
            GameObject pane = Make("Glass", V(0, 1, 0), typeof(Collider), typeof(Glass));
            pane.transform.localScale = V(2, 2, 0.1f);
            pane.GetComponent<Glass>().brokeableGlass = Engine.Prefab(Make("Shards", V(0, 0, 0)));
            Rigidbody ball = Make<Rigidbody>("Ball", V(0, 1, -2), typeof(Collider));
            ball.useGravity = false;
            ball.velocity = V(0, 0, 10);
            // The ball is tagged "Player" for its first flight through the pane, then untagged and
            // sent again. Up to 50 frames are run until the pane goes inactive.
            ball.tag = "Player";
            Engine.Run(0.5f);
            ball.tag = "Untagged";
            ball.transform.position = V(0, 1, -2);
            for (int i = 0; i < 50 && pane.activeSelf; i++) Engine.Step();
            GameObject shards = GameObject.Find("Shards(Clone)");
            // The shards copy the pane's scale, and breakingGlassSound is heard once in all.
            Assert.Equal(pane.transform.localScale, shards.transform.localScale);
            Assert.Equal(1, Heard("breakingGlassSound"));
            // The shards still exist after 9.9 s and are gone by 10.1 s. The pane object outlives
            // them and is destroyed within the following second.
            Engine.Run(9.9f);
            Assert.True(shards && pane);
            Engine.Run(0.2f);
            Assert.True(!shards && pane);
            Engine.Run(1f);
            Assert.False(pane);
        }

        [Fact]
        public void DesertPortal()
        {
            // A crate inside the trigger leaves the scene name empty. The player entering it loads
            // "DesertEmpty".
            Make<Collider>("Portal", V(0, 1, 5), typeof(GodesertScript)).isTrigger = true;
            Make("Crate", V(0, 1, 5), typeof(Collider));
            Engine.Step();
            Assert.Equal("", SceneManager.GetActiveScene().name);
            Player(0, 5);
            Engine.Step();
            Assert.Equal("DesertEmpty", SceneManager.GetActiveScene().name);
        }
    }
}
