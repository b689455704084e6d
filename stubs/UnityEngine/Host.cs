// Host side of the Unity engine stand-in: what the engine itself would do around the game's
// scripts (step frames, load scenes from the build list, reset) and the records of outside calls.
// Only the example and the tests use these members; nothing in src/ does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static string[] BuildList =
            new[] { "Splash", "Menu" }.Concat(Enumerable.Range(1, 15).Select(i => "Level" + i)).Append("Level9B").ToArray();

        // Called once a scene has loaded, to build the scene's objects.
        public static Action<Scene> SceneLoaded;

        public static RuntimePlatform Platform;
        public static int? MemoryMB;
        public static int ScreenWidth, ScreenHeight;
        public static HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static HashSet<string> Clicks = new HashSet<string>();
        public static List<string> Urls = new List<string>(), Handheld = new List<string>(),
            Activity = new List<string>(), Analytics = new List<string>();

        static Host() => Reset();

        // Steps frames of the given seconds each: Start, FixedUpdate, Update, due invokes and
        // coroutines, LateUpdate, OnGUI, then pending destroys and the pending scene load.
        public static void Frame(int count = 1, float seconds = 0.02f)
        {
            for (int n = 0; n < count; n++)
            {
                Engine.frame++;
                Engine.now += seconds * Time.timeScale;
                Each("Start", b => !b.started && (b.started = true));
                Time.deltaTime = 0.02f * Time.timeScale;
                Each("FixedUpdate");
                Time.deltaTime = seconds * Time.timeScale;
                Each("Update");
                Engine.RunDue();
                Each("LateUpdate");
                Each("OnGUI");
                foreach (var g in Engine.doomed.ToList()) if (!g.destroyed) Engine.Kill(g);
                Engine.doomed.Clear();
                if (SceneManager.pending != null) Load(SceneManager.pending);
            }
        }

        // Steps 0.02 s frames for the given seconds.
        public static void Run(float seconds) => Frame((int)Math.Round(seconds / 0.02f));

        static void Each(string message, Func<Behaviour, bool> when = null)
        {
            foreach (var g in GameObject.all.ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (b.isActiveAndEnabled && (when?.Invoke(b) ?? b.started)) b.Call(message);
        }

        // Loads a scene by name or build index now: every object not kept is destroyed.
        public static void Load(object scene)
        {
            SceneManager.pending = null;
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Engine.Kill(g);
            int index = scene is int i ? i : Array.IndexOf(BuildList, scene);
            SceneManager.active = new Scene { name = index >= 0 && index < BuildList.Length ? BuildList[index] : (string)scene, buildIndex = index };
            SceneLoaded?.Invoke(SceneManager.active);
        }

        public static void Reset()
        {
            foreach (var g in GameObject.all) g.components.Append<Object>(g).ToList().ForEach(o => o.destroyed = true);
            GameObject.all.Clear();
            Engine.routines.Clear();
            Engine.invokes.Clear();
            Engine.doomed.Clear();
            Engine.now = 0;
            PlayerPrefs.ints.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            SceneManager.pending = null;
            SceneManager.active = new Scene { name = "Splash", buildIndex = 0 };
            SceneLoaded = null;
            Platform = RuntimePlatform.LinuxPlayer;
            MemoryMB = null;
            (ScreenWidth, ScreenHeight) = (1920, 1080);
            foreach (var set in new[] { Urls, Handheld, Activity, Analytics }) set.Clear();
            HeldKeys.Clear();
            Clicks.Clear();
        }
    }

    public partial class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
    }

    public partial class AudioSource
    {
        public List<AudioClip> Played = new List<AudioClip>();
    }

    public partial class ParticleSystem
    {
        public float Duration = 5;
    }
}
