// Stand-in for the parts of Unity the game's scripts use beside its core: components (Camera,
// Animator, MeshRenderer, AudioSource, BoxCollider, VideoPlayer, TextMeshProUGUI), assets, Input,
// Time, Random, Application, coroutine waits, SceneManager and UnityEvent. Input is set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// Returns the first Camera of any tag; Unity's Camera.main is the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Animator : Component
    {
        private Dictionary<string, float> m_Floats;
        public void SetFloat(string name, float value) => (m_Floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => m_Floats != null && m_Floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class Material : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        private Material[] m_Materials = new Material[1];
        /// <summary>
        /// Returns the shared material itself; Unity's renderer.material returns a per-renderer
        /// copy whose name ends in (Instance).
        /// </summary>
        public Material material => m_Materials[0];
        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, with or without a clip; in Unity it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }

    /// <summary>A trigger box; centre and size are on the world axes.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public enum KeyCode { Escape, Joystick1Button7 }

    public static class Input
    {
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static readonly HashSet<string> s_Held = new HashSet<string>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKey(string name) => s_Held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
        public static void SetKey(string name, bool held) { if (held) s_Held.Add(name); else s_Held.Remove(name); }
        /// <summary>Down for the next frame only.</summary>
        public static void Press(KeyCode key) => s_Down.Add(key);

        internal static void Clear(bool all)
        {
            s_Down.Clear();
            if (!all) return;
            s_Axes.Clear();
            s_Held.Clear();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here, so every frame lasts 0.02 seconds; Unity's deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    /// <summary>A generator with a fixed seed, so runs repeat.</summary>
    public static class Random
    {
        private static System.Random s_Generator = new System.Random(1);
        public static int Range(int minInclusive, int maxExclusive) => s_Generator.Next(minInclusive, maxExclusive);
        internal static void Reseed() => s_Generator = new System.Random(1);
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }
        public static void Quit() => hasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    public class VideoPlayer : Component
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction m_Calls;
        public void AddListener(UnityAction call) => m_Calls += call;
        public void Invoke() => m_Calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> m_Calls;
        public void AddListener(UnityAction<T0> call) => m_Calls += call;
        public void Invoke(T0 arg0) => m_Calls?.Invoke(arg0);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}
