// Stand-in for the Unity engine, not Unity's code: animation, audio, camera, lights, renderers
// and assets. No renderer and no audio output: sounds played are logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Parameters by name; a set trigger reads as true.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;
        public bool GetBool(string name) => parameters.TryGetValue(name, out float value) && value != 0f;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = 1f;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    /// <summary>Named clips; CrossFade makes one current.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip defaultClip;
        string current;

        public AnimationClip clip
        {
            get => defaultClip;
            set
            {
                defaultClip = value;
                AddClip(value, value.name);
            }
        }

        public AnimationState this[string name] => states[name];

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };
        public void CrossFade(string animation) => current = animation;
        public bool IsPlaying(string name) => current == name;
    }

    public class AnimationState
    {
        public float time;
        public float length;
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip;
            Engine.Show("play " + clip?.name + (loop ? " (looped)" : ""));
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Engine.Show("sound " + clip?.name);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public int pixelWidth => 1920;
        public int pixelHeight => 1080;

        /// <summary>From the camera through that point of the screen, 60 degrees of vertical view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = pixelHeight / 2f, tan = MathF.Tan(30f * Mathf.Deg2Rad);
            var through = new Vector3((position.x - pixelWidth / 2f) / half * tan, (position.y - half) / half * tan, 1f);
            return new Ray(transform.position, transform.rotation * through);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>The renderer's own material; a copy gets its own too.</summary>
        public Material material = new Material((Shader)null);

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.material = new Material(material);
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader;
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            properties = new Dictionary<string, object>(source.properties);
            name = source.name;
        }

        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => (Color)properties[name];
        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => (float)properties[name];
    }

    public class Shader : Object
    {
        public Shader(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Texture2D : Texture
    {
        readonly Color[,] pixels;

        public Texture2D(string name, int width, int height)
        {
            this.name = name;
            pixels = new Color[width, height];
        }

        public int width => pixels.GetLength(0);
        public int height => pixels.GetLength(1);

        public void SetPixel(int x, int y, Color color) => pixels[x, y] = color;

        /// <summary>Samples between the four nearest pixels; u and v run 0..1 across the texture.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x = (int)MathF.Floor(fx), y = (int)MathF.Floor(fy);
            Color Pixel(int px, int py) => pixels[Math.Clamp(px, 0, width - 1), Math.Clamp(py, 0, height - 1)];
            return Color.Lerp(Color.Lerp(Pixel(x, y), Pixel(x + 1, y), fx - x), Color.Lerp(Pixel(x, y + 1), Pixel(x + 1, y + 1), fx - x), fy - y);
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public enum KeyCode { Space = 32 }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
