// Stand-in for the Unity engine's built-in components (camera, rendering, audio, physics, animation): they hold values, nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera found counts as main here, whatever its tag; Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public float nearClipPlane { get; set; } = 0.3f;
        /// <summary>
        /// Gives the point back unchanged; Unity projects the screen point through the camera into
        /// world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Vector2 mainTextureOffset
        {
            get { return _values.TryGetValue("_MainTex", out var v) ? (Vector2)v : Vector2.zero; }
            set { SetTextureOffset("_MainTex", value); }
        }
        public void SetColor(string name, Color value) => _values[name + "#color"] = value;
        public void SetTextureOffset(string name, Vector2 value) => _values[name] = value;
    }

    public class Renderer : Component
    {
        Material _material;
        Material[] _materials;

        public Material material
        {
            get { return _material ??= new Material(); }
            set { _material = value; }
        }
        public Material[] materials
        {
            get { return _materials ??= new[] { material }; }
            set { _materials = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];

        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, Math.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Empty body: nothing is emitted, while Unity's Play starts the particle system.
        /// </summary>
        public void Play() { }
    }

    public sealed class Animation : Behaviour
    {
        // No clips here, so nothing ever plays.
        public bool isPlaying => false;
        public bool Play() => false;
        public void CrossFade(string animation) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => _bools[name] = value;
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
    }

    public class Collider : Component { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public enum Space
    {
        World,
        Self
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioBehaviour : Behaviour { }

    // Holds its settings; playing is silent. A clip plays from Play until Stop (blank clips have no length).
    public sealed class AudioSource : AudioBehaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public float dopplerLevel { get; set; } = 1;
        public float maxDistance { get; set; } = 500;
        public AudioRolloffMode rolloffMode { get; set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }
}
