// Stand-in for Unity's engine (UnityEngine): Debug, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("[Error] " + exception); }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        /// <summary>Env PERSISTENT_DATA_PATH, else ./PersistentData (created if missing).</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Always reports a local-network connection, unlike Unity, which reports the device's
        /// current reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// A fixed string here, unlike Unity, which returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }

        public static bool runInBackground { get; set; }

        /// <summary>Logged; the host sees EngineHost.quitRequested and ends.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineLoop.s_QuitRequested = true;
        }
    }

    /// <summary>Kept in &lt;persistentDataPath&gt;/PlayerPrefs.json, loaded at first use, written by Save().</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in a JSON file under persistentDataPath, unlike Unity, which keeps
        /// PlayerPrefs in the platform's own store, such as the registry on Windows or a plist on
        /// macOS.
        /// </summary>
        private static Dictionary<string, object> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        JsonData d = JsonMapper.ToObject(File.ReadAllText(FilePath));
                        foreach (string k in d.Keys)
                        {
                            JsonData v = d[k];
                            s_Values[k] = v.IsInt ? (object)(int)v : (string)v;
                        }
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void Save()
        {
            if (s_Values == null) return;
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                if (kv.Value is int i) d[kv.Key] = i;
                else d[kv.Key] = (string)kv.Value;
            }
            File.WriteAllText(FilePath, d.ToJson());
        }
    }
}
