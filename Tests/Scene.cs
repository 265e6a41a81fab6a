using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Builds what a job needs as a scene would hold it, on a fresh engine; each test ends by
    /// checking that no script threw.
    /// </summary>
    public abstract class Scene : IDisposable
    {
        protected FpsRaycast player;
        protected Transform cam;

        protected Scene() => Engine.Clear();

        public void Dispose() => Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));

        protected static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

        protected static GameObject Make(string name, Vector3 at, params Type[] types)
        {
            var g = new GameObject(name, types);
            g.transform.position = at;
            return g;
        }

        protected static T Make<T>(string name, Vector3 at, params Type[] types) where T : Component
            => Make(name, at, types.Append(typeof(T)).ToArray()).GetComponent<T>();

        /// <summary>A child of the parent, placed relative to it.</summary>
        protected static GameObject Child(string name, Transform parent, Vector3 local, params Type[] types)
        {
            GameObject g = Make(name, Vector3.zero, types);
            g.transform.parent = parent;
            g.transform.localPosition = local;
            return g;
        }

        /// <summary>
        /// A floor, and the player standing on it at (x, 1, z) looking along +z from a camera at
        /// height 1.6, with four inventory slots.
        /// </summary>
        protected FpsRaycast Player(float x = 0f, float z = 0f)
        {
            GameObject floor = Make("Floor", V(0, 0, 0), typeof(Collider));
            floor.tag = "floor";
            floor.transform.localScale = V(400, 1, 400);
            player = Make<FpsRaycast>("Player", V(x, 1, z), typeof(CharacterController));
            player.tag = "Player";
            GameObject camera = Child("Main Camera", player.transform, V(0, 0.6f, 0), typeof(Camera));
            camera.tag = "MainCamera";
            cam = camera.transform;
            Child("placeHolder", cam, V(0.5f, -0.4f, 0.8f));
            player.Item1Btn = new GameObject("Item1", typeof(Image));
            player.Item2Btn = new GameObject("Item2", typeof(Image));
            player.Item3Btn = new GameObject("Item3", typeof(Image));
            player.Item4Btn = new GameObject("Item4", typeof(Image));
            player.icons = new[] { new Sprite("cupico"), new Sprite("woodico") };
            player.emptyIcon = new Sprite("empty");
            player.gameObject.AddComponent<FirstPersonController>();
            return player;
        }

        /// <summary>
        /// The neighbour at (x, 1, z) chasing the player, with the camera that watches a catch and a
        /// GameManager that respawns the player there.
        /// </summary>
        protected Neighbor Neighbour(float x, float z, GameObject respawn)
        {
            Neighbor n = Make<Neighbor>("Neighbor", V(x, 1, z), typeof(Collider), typeof(Animator), typeof(NavMeshAgent), typeof(GroundCheckerRay));
            n.player = player.gameObject;
            n.homePoint = Make("Home", V(-100, 1, -100));
            n.patrolPoint = new[] { Make("Patrol", V(0, 1, -100)).transform };
            cam.gameObject.AddComponent<CatchedCam>().neighborHead = n.transform;
            Make<GameManager>("GameManager", V(0, -50, 0)).respawnPoint = respawn.transform;
            return n;
        }

        /// <summary>An AudioManager whose clips are named after the fields they fill.</summary>
        protected static AudioManager Audio()
        {
            AudioManager audio = Make<AudioManager>("AudioManager", V(0, -50, 0), typeof(AudioSource));
            foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            {
                f.SetValue(audio, new AudioClip(f.Name));
            }
            return audio;
        }

        /// <summary>A small kinematic box with an Obj, at camera height.</summary>
        protected static Obj Item(string name, float z, string icon = "cupico", float x = 0f)
        {
            Obj item = Make<Obj>(name, V(x, 1.6f, z), typeof(Collider), typeof(Rigidbody));
            item.transform.localScale = V(0.3f, 0.3f, 0.3f);
            item.GetComponent<Rigidbody>().isKinematic = true;
            item.iconName = icon;
            return item;
        }

        protected static int Heard(string clip) => Engine.Log.Count(line => line == "sound " + clip);

        /// <summary>Pressed for one frame, then released.</summary>
        protected static void Press(string button)
        {
            Input.SetButton(button, true);
            Engine.Step();
            Input.SetButton(button, false);
        }

        protected static void Hold(string button, float seconds)
        {
            Input.SetButton(button, true);
            Engine.Run(seconds);
            Input.SetButton(button, false);
            Engine.Step();
        }

        protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
            => Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, was {actual}");
    }
}
