// Stand-in for the Unity engine's parts that draw, sound or animate. There is no renderer or speaker here:
// they hold their state, a played sound is printed, and the animator runs its clips' events by name.
// Also Application, Debug, PlayerPrefs and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("Sound: " + clip.name);
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
    }

    // Plays the clips that the scene gives it, one state a clip by its name; the first is the default state.
    public sealed class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        private AnimationClip current;
        private float clipTime;

        public void Play(string stateName)
        {
            current = clips.FirstOrDefault(c => c.name == stateName);
            clipTime = 0;
        }

        // Restarts from the default state when enabled.
        internal override void Switch(bool on)
        {
            if (on) Play(clips.FirstOrDefault()?.name);
        }

        internal void Tick(float dt)
        {
            if (current == null || !isActiveAndEnabled || clipTime >= current.length) return;
            float from = clipTime;
            clipTime = Math.Min(clipTime + dt, current.length);
            foreach (AnimationEvent animationEvent in current.events.Where(e => e.time > from && e.time <= clipTime + 1e-5f).ToArray())
            {
                gameObject.SendMessage(animationEvent.functionName);
                if (!isActiveAndEnabled) return;
            }
        }
    }

    public static class Application
    {
        // The data folder: the setting CACING_DATA, or else the user's local application data.
        public static string persistentDataPath => Environment.GetEnvironmentVariable("CACING_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CacingBesarAlaska");

        public static void OpenURL(string url) => Engine.Print("Open URL: " + url);

        public static void Quit()
        {
            Engine.Print("Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Log: " + message);
    }

    // Kept as key=value lines in a file of the data folder.
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Read() => !File.Exists(FilePath) ? new Dictionary<string, string>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    // There is no Android activity here: every static lookup answers null.
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
    }
}
