// Stand-in for the game engine's parts. There is no renderer, physics or sound device here: each
// part keeps what the scripts read back, and prints a material's value and an animation's cross-fade.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Texture : Object
    {
        public int width = 64, height = 64;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public void SetFloat(string property, float value) => Debug.Log(name + ": " + property + " = " + value);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        /// <summary>The screen rectangle: the object's position in screen fractions plus the
        /// pixel inset.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public enum TextAlignment { Left, Center, Right }

    public class GUIText : Behaviour
    {
        public string text = "";
        public TextAlignment alignment;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        /// <summary>
        /// The screen point is ignored. The ray always starts at the camera and points along its
        /// forward axis, unlike the engine, which casts through the given pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component { }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    /// <summary>There is no physics scene: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { hit = default; return false; }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown clip name creates and stores a new state here, while the engine's indexer
        /// gives null for a clip it does not have.
        /// </summary>
        public AnimationState this[string clip] =>
            states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();

        public void CrossFade(string clip)
        {
            _ = this[clip];
            Debug.Log(name + ": cross-fade to " + clip);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The social platform interfaces: the scripts import the namespace and use none of it.
    internal static class Placeholder { }
}
