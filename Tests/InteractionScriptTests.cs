/*
 * Tests for click-driven scripts. The shared ActivationScript eye at (0, 1, 0) is expected to act
 * only on boxes tagged "Interact" within reach along +z, and the remaining tests drive components
 * that work alone. Click holds mouse button 0 through one frame and releases it without running
 * another, so each call is one press. Crate makes a box whose AddRandomForce lists the box itself,
 * so a successful activation shows up as its gravity turning on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The interaction scripts: clicks that reach an Activate through SendMessage, and the scripts that stand alone.</summary>
    public class InteractionScriptTests : Scene
    {
        /// <summary>An ActivationScript at (0, 1, 0) looking along +z.</summary>
        public InteractionScriptTests() => Make("Eye", V(0, 1, 0), typeof(ActivationScript));

        static void Click()
        {
            Input.SetMouseButton(0, true);
            Engine.Step();
            Input.SetMouseButton(0, false);
        }

        /// <summary>An "Interact" box at (x, 1, z) carrying T.</summary>
        static T Target<T>(float z = 3f, float x = 0f) where T : Component
        {
            T target = Make<T>("Target", V(x, 1, z), typeof(Collider));
            target.tag = "Interact";
            return target;
        }

        /// <summary>An "Interact" body, gravity off until its AddRandomForce runs.</summary>
        static Rigidbody Crate(float z, float x = 0f)
        {
            // Gravity starts off so that useGravity becoming true is the sign that the activation
            // reached this body.
            Rigidbody body = Target<Rigidbody>(z, x);
            body.useGravity = false;
            body.gameObject.AddComponent<AddRandomForce>().myObject = new[] { body.transform };
            return body;
        }

        [Fact]
        public void ClickToActivate()
        {
            // At z 5.6 the click does nothing. At 5.4 an untagged box is ignored, and the same box
            // tagged Interact is activated, so reach falls between the two and the tag is
            // required.
            Rigidbody crate = Crate(5.6f);
            Click();
            crate.tag = "Untagged";
            crate.transform.position = V(0, 1, 5.4f);
            Click();
            Assert.False(crate.useGravity);
            crate.tag = "Interact";
            Click();
            Assert.True(crate.useGravity);
        }

        [Fact]
        public void ClickThroughCursor()
        {
            Make<Camera>("Camera", V(0, 1, 0)).tag = "MainCamera";
            Make("Cursor", V(0, -50, 0), typeof(ActivationScriptTop));
            // Both crates are 50 ahead. The right one is offset by 50 × 0.57735, which is 30
            // degrees to the side (tan 30° ≈ 0.57735). Cursor x 1500 picks it; cursor x 960 picks
            // the one straight ahead.
            Rigidbody ahead = Crate(50), right = Crate(50, 50 * 0.57735f);
            Input.mousePosition = V(1500, 540, 0);
            Click();
            Assert.True(right.useGravity && !ahead.useGravity);
            Input.mousePosition = V(960, 540, 0);
            Click();
            Assert.True(ahead.useGravity);
        }

        [Fact]
        public void Scatter()
        {
            AddRandomForce crate = Target<AddRandomForce>();
            Rigidbody[] parts = { Make<Rigidbody>("Part", V(0, 2, 3)), Make<Rigidbody>("Part", V(0, 3, 3)) };
            crate.myObject = parts.Select(b => b.transform).ToArray();
            foreach (Rigidbody b in parts)
            {
                b.transform.parent = crate.transform;
                b.useGravity = false;
                b.constraints = RigidbodyConstraints.FreezeAll;
            }
            // One click frees both parts: gravity on, constraints cleared and unparented.
            Click();
            foreach (Rigidbody b in parts)
            {
                Assert.True(b.useGravity && b.constraints == RigidbodyConstraints.None && b.transform.parent == null);
                // One 0.02 s step of gravity is removed from each velocity, which is then divided
                // by the step and halved. Every axis must come out as a whole number from 0 to
                // 359.
                Vector3 half = (b.velocity - Physics.gravity * 0.02f) / 0.02f / 2;
                Assert.All(new[] { half.x, half.y, half.z }, f => Assert.Equal(Mathf.Clamp(Mathf.Round(f), 0, 359), f, 2));
            }
        }

        [Fact]
        public void AnimationCycle()
        {
            AnimationSwitch door = Target<AnimationSwitch>();
            Animation anim = door.gameObject.AddComponent<Animation>();
            anim.clip = new AnimationClip("Shut", 2);
            door.animations = new[] { "Open", "Close" };
            Engine.Step();
            // After one frame the starting clip "Shut", 2 s long, is set to its end time.
            Assert.Equal(2, anim["Shut"].time);
            // Each click plays the next name in the list, wrapping after "Close" back to "Open".
            foreach (string clip in new[] { "Open", "Close", "Open" })
            {
                Click();
                Assert.True(anim.IsPlaying(clip));
            }
        }

        [Fact]
        public void LightSwitch()
        {
            LightSwitch panel = Target<LightSwitch>();
            Light[] lights = { Make<Light>("Lamp", V(0, 5, 0)), Make<Light>("Lamp", V(5, 5, 0)) };
            panel.myObject = lights.Select(l => l.transform).ToArray();
            // The first click enables the disabled lamp and raises both lamps to about 1 within
            // 1.5 s. The ranges allow for a frame's overshoot to 1.04 and -0.04.
            lights[0].enabled = false;
            Click();
            Engine.Run(1.5f);
            Assert.All(lights, l => Assert.InRange(l.intensity, 1f, 1.04f));
            Assert.True(lights[0].enabled);
            Click();
            // 0.24 s after the second click both lamps read 0.52, and a second later they are at
            // or just below zero.
            Engine.Run(0.24f);
            Assert.All(lights, l => Assert.Equal(0.52f, l.intensity, 3));
            Engine.Run(1f);
            Assert.All(lights, l => Assert.InRange(l.intensity, -0.04f, 0f));
        }

        [Fact]
        public void Mover()
        {
            MoveTowards lift = Target<MoveTowards>();
            Transform gate = lift.myObject = Make("Gate", V(10, 0, 0)).transform;
            lift.newPos = V(10, 0, 1.95f);
            // About 0.2 s after the first click the gate is near z 1. A click while it is moving
            // sends it back to the start, and the third click brings it to newPos.
            Click();
            Engine.Run(0.2f);
            Near(V(10, 0, 1), gate.position);
            Click();
            Engine.Run(0.3f);
            Assert.Equal(V(10, 0, 0), gate.position);
            Click();
            Engine.Run(0.5f);
            Assert.Equal(lift.newPos, gate.position);
        }

        [Fact]
        public void Spawner()
        {
            SpawnObject spawner = Target<SpawnObject>();
            spawner.myObject = Engine.Prefab(Make("Ball", V(0, 0, 0), typeof(Renderer))).transform;
            spawner.spawnPos = new[] { V(5, 0, 0), V(-5, 0, 0) }.Select(p => Make("Point", p).transform).ToArray();
            spawner.spawnPos[1].rotation = Quaternion.Euler(0, 90, 0);
            spawner.randomColors = new[] { Color.green, Color.black };
            // One ball appears at each spawn point with that point's position and rotation,
            // coloured from randomColors.
            Click();
            Renderer[] balls = Object.FindObjectsOfType<Renderer>();
            Assert.Equal(spawner.spawnPos.Select(p => (p.position, p.rotation)), balls.Select(b => (b.transform.position, b.transform.rotation)));
            Assert.All(balls, b => Assert.Contains(b.material.color, spawner.randomColors));
        }

        [Fact]
        public void CharacterMovement()
        {
            Make("Floor", V(0, 0, 0), typeof(Collider)).transform.localScale = V(400, 1, 400);
            Transform body = Make<CharacterMovement>("Body", V(0, 1, 0), typeof(CharacterController)).transform;
            Rigidbody box = Make<Rigidbody>("Box", V(0, 1, 15), typeof(Collider));
            box.useGravity = false;
            // Each key held for 1 s moves the body 7 units: w toward +z, a toward -x, s toward -z,
            // d toward +x.
            foreach (var (key, to) in new[] { ("w", V(0, 1, 7)), ("a", V(-7, 1, 7)), ("s", V(-7, 1, 0)), ("d", V(0, 1, 0)) })
            {
                Input.SetKey(key, true);
                Engine.Run(1f);
                Input.SetKey(key, false);
                Near(to, body.position, 0.05f);
            }
            Input.SetKey("w", true);
            Input.SetKey("space", true);
            Engine.Step();
            Engine.Run(1f);
            // With w and space held, after 1 s the body is at height 2.9 and only 7 / 1.5 ≈ 4.67
            // along z, two thirds of the ground distance.
            Near(V(0, 2.9f, 7 / 1.5f), body.position, 0.05f);
            Engine.Run(2f);
            // Walking on, the body pushes the box at z 15 straight along +z, with no sideways
            // velocity.
            Assert.True(box.velocity.z > 0 && box.velocity.x == 0);
            Input.SetKey("w", false);
            body.position = V(0, 21, 0);
            Engine.Run(1f);
            // Dropped from 21 with no key held, the body is expected between 10.7 and 11 after one
            // second.
            Assert.InRange(body.position.y, 10.7f, 11f);
        }

        [Fact]
        public void Float()
        {
            Transform low = Make("Low", V(0, 10, 0), typeof(Float)).transform, high = Make("High", V(0, 20, 0), typeof(Float)).transform;
            Engine.Step();
            // After one frame the object at 10 is at 15.5 and the one at 20 has not moved.
            Assert.Equal((15.5f, 20f), (low.position.y, high.position.y));
        }

        [Fact]
        public void HideOnPlay()
        {
            Renderer sign = Make<Renderer>("Sign", V(0, 0, 0), typeof(HideOnPlay));
            Engine.Step();
            Assert.True(!sign.enabled && sign.gameObject.activeSelf);
        }

        [Fact]
        public void ReflectionProbe()
        {
            Camera camera = Make<Camera>("Camera", V(3, 4, 5));
            CameraReflectionProbe probe = Make<CameraReflectionProbe>("Probe", V(0, 0, 0));
            probe.cam = camera;
            Engine.Step();
            // The probe mirrors the camera across y = 0: (3, 4, 5) gives (3, -4, 5).
            Assert.Equal(V(3, -4, 5), probe.transform.position);
            camera.transform.position = V(-1, 2, 7);
            Engine.Step();
            Assert.Equal(V(-1, -2, 7), probe.transform.position);
        }

        [Fact]
        public void LightShafts()
        {
            LightShaftScaling shaft = Make<LightShaftScaling>("Shaft", V(0, 1, 0), typeof(Light), typeof(Renderer));
            shaft.GetComponent<Light>().range = 8;
            shaft.SourceRange = shaft.SampleColor = shaft.enableFading = shaft.billBoardOn = true;
            shaft.hitLayer = 1;
            shaft.fadeDistance = 10;
            shaft.playerPosition = Make("Player", V(5, 1, 0)).transform;
            GameObject wall = Make("Wall", V(0, 1, 4), typeof(Collider));
            var texture = new Texture2D("Wallpaper", 1, 1);
            var colour = new Color(0.2f, 0.4f, 0.6f);
            texture.SetPixel(0, 0, colour);
            Make<Renderer>("Backdrop", V(0, 1, -0.6f), typeof(MeshCollider)).material.mainTexture = texture;
            Material material = shaft.GetComponent<Renderer>().material;
            Engine.Step();
            // With the wall at z 4 the shaft is 3.5 long, it samples the backdrop texture's
            // colour, and it is turned to 270 degrees on z. Fading is 5 / 10 = 0.5: the player is
            // 5 away with fadeDistance 10.
            Assert.Equal(3.5f, shaft.transform.localScale.z, 3);
            Assert.Equal(colour, material.GetColor("_SampleColor"));
            Assert.Equal(0.5f, material.GetFloat("_ShaftFading"), 3);
            Assert.Equal(270f, shaft.transform.localRotation.eulerAngles.z, 1);
            wall.transform.position = V(0, 1, 10);
            shaft.playerPosition.position = V(20, 1, 0);
            Engine.Step();
            // With the wall at z 10, beyond the light's range of 8, the shaft takes the full
            // range. With the player 20 away, fading stops at 1.
            Assert.Equal(8f, shaft.transform.localScale.z);
            Assert.Equal(1f, material.GetFloat("_ShaftFading"));
        }

        [Fact]
        public void MathHelpers()
        {
            // Percentage with true gives 33 for 1 of 3, not 33.3. Differences are absolute either
            // way round, and Map does not clamp: 15 on 0–10 maps to 1.5.
            Assert.Equal((25f, 33f), (MathG.Percentage(1, 4, false), MathG.Percentage(1, 3, true)));
            Assert.Equal((4, 4), (MathG.DifferenceInt(3, 7), MathG.DifferenceInt(7, 3)));
            Assert.Equal((1.5f, 1.5f), (MathG.DifferenceFloat(1, 2.5f), MathG.DifferenceFloat(2.5f, 1)));
            Assert.Equal((0.5f, 1.5f), (MathG.Map(5, 0, 10, 0, 1), MathG.Map(15, 0, 10, 0, 1)));
        }
    }
}
