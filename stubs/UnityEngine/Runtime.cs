// Stand-in for Unity's runtime services and the Android device: Time, Input, Screen (a 1080 x 1920
// portrait phone), Application, Debug, PlayerPrefs (kept in a file), Resources (read from the
// Resources folder beside the build), WWW (local files only, no network), the yield instructions,
// AndroidJavaObject (the Java side is not here) and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's length; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; } = World.FrameTime;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool down, up;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void EndFrame() => down = up = false;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadLevel(string name) => World.pendingScene = name;

        public static void OpenURL(string url) => Console.WriteLine("[Open URL] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>Where the values are kept between starts; every change is written at once.</summary>
        public static string FilePath = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        internal static void Reload() => values = null;
    }

    /// <summary>A .png is a Sprite, a .wav an AudioClip, a .json a TextAsset; named by file name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path + Extension<T>());
            return File.Exists(file) ? (T)Asset<T>(file) : null;
        }

        /// <summary>The folder's assets of that type, ordered by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*" + Extension<T>()).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)Asset<T>(f)).ToArray();
        }

        static string Extension<T>() =>
            typeof(T) == typeof(Sprite) ? ".png" : typeof(T) == typeof(AudioClip) ? ".wav" : ".json";

        static Object Asset<T>(string file)
        {
            if (assets.TryGetValue(file, out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (typeof(T) == typeof(Sprite))
            {
                var texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                texture.LoadImage(File.ReadAllBytes(file));
                asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else asset = typeof(T) == typeof(AudioClip) ? new AudioClip() : new TextAsset(File.ReadAllText(file));
            asset.name = name;
            return assets[file] = asset;
        }
    }

    /// <summary>Reads a local file; any other address fails, as with no network.</summary>
    public class WWW : IDisposable
    {
        readonly byte[] bytes;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes != null) texture.LoadImage(bytes);
        }

        public void Dispose()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    /// <summary>The Java side is not here: each construction and call is printed and returns the type's default.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className.Substring(className.LastIndexOf('.') + 1);
            Print("new", args);
        }

        public void Call(string methodName, params object[] args) => Print(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default;
        }

        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        void Print(string methodName, object[] args) =>
            Console.WriteLine("[Java] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    /// <summary>Routes sign-in and scores to the active social platform.</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) =>
            Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
