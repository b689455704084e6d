// Stand-in for the Unity engine's services and built-in components, which are not rebuilt here: only
// the members the game's scripts call. Calls that would leave the game (URLs, vibration, analytics,
// the Android activity) are recorded in Host for the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time => (float)Engine.now;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are never written to disk, unlike Unity, which
        /// keeps PlayerPrefs between runs.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        /// <summary>
        /// Always reports a local network, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Host.Urls.Add(url);
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large, InversedLarge, Small, InversedSmall }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Host.Handheld.Add("Style " + style);
        public static void StartActivityIndicator() => Host.Handheld.Add("StartActivityIndicator");
        public static void StopActivityIndicator() => Host.Handheld.Add("StopActivityIndicator");
        public static void Vibrate() => Host.Handheld.Add("Vibrate");
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => Host.MemoryMB ?? (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        public static string deviceUniqueIdentifier =>
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Resources
    {
        // A file under the output's Resources/ named path; a .wav loads as an AudioClip.
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            // Any other kind of file gives null here, unlike Unity, which also loads textures,
            // prefabs and other assets.
            return file != null && file.EndsWith(".wav") ? new AudioClip { name = path } : null;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.HeldKeys.Contains(key);
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => Host.Clicks.Remove(text);
    }

    public static class Screen
    {
        // As in Unity, a component's constructor or field initializer may not ask for the screen.
        public static int width => Engine.constructing ? throw new InvalidOperationException("get_width is not allowed to be called from a MonoBehaviour constructor") : Host.ScreenWidth;
        public static int height => Engine.constructing ? throw new InvalidOperationException("get_height is not allowed to be called from a MonoBehaviour constructor") : Host.ScreenHeight;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // A real form POST; a coroutine that yields it resumes once the answer is in.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
        string body, message;
        bool done;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public string text { get { Wait(); return body; } }
        public string error { get { Wait(); return message; } }

        internal void Wait()
        {
            if (done) return;
            done = true;
            try
            {
                var answer = request.GetAwaiter().GetResult();
                body = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!answer.IsSuccessStatusCode) message = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                body = "";
                message = e.GetBaseException().Message;
            }
        }
    }

    // Every object on the Java side is the Android activity stand-in: it records the methods called.
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => Host.Activity.Add(methodName);
        /// <summary>
        /// The field name is ignored and a new object comes back, unlike Unity, which reads that
        /// static field on the Java side.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored, unlike Unity, which looks up that Java class.
        /// </summary>
        public AndroidJavaClass(string className) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
    public class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }

    public class Collider : Component { }

    public partial class Collision
    {
        public GameObject gameObject { get; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 velocity { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000;
    }

    public class AudioClip : Object { }

    public partial class AudioSource : Behaviour
    {
        public void Play() => Played.Add(null);
        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1;
    }

    // Alive until its duration of scaled time has run since it was enabled.
    public partial class ParticleSystem : Behaviour
    {
        double started;
        void OnEnable() => started = Engine.now;
        /// <summary>
        /// withChildren is ignored and only elapsed time counts, unlike Unity, whose IsAlive also
        /// stays true while particles remain alive.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => Engine.now - started < Duration;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        float current, min, max = 1;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    // A load takes effect at the end of the frame (Host applies it).
    public static class SceneManager
    {
        internal static Scene active;
        internal static object pending;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Host.Analytics.Add(customEventName);
        /// <summary>
        /// The event data is dropped and only the name is recorded, while Unity sends both.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) => Host.Analytics.Add(customEventName);
    }
}

// Only named in MainMenu.cs's usings.
namespace UnityEngine.Purchasing { static class Placeholder { } }
namespace UnityEngine.Advertisements { static class Placeholder { } }
