// Stand-in for the app framework (Ixberex): DataClassHandler (JSON save of a data class) and DataDirtyRecorder.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>Base of saved data and its parts: SetDataDirty marks the saved data as changed.</summary>
    public class DataDirtyRecorder
    {
        private static bool s_IsDirty;

        internal static bool isAnyDirty
        {
            get { return s_IsDirty; }
            set { s_IsDirty = value; }
        }

        public void SetDataDirty()
        {
            s_IsDirty = true;
        }
    }

    /// <summary>
    /// The data class T as JSON in &lt;persistentDataPath&gt;/&lt;T&gt;.json: read on first access of
    /// data (a new T when there is no file), written by Save. EnableAutoSave saves changed data
    /// every few seconds, on quit and when the application pauses.
    /// </summary>
    public class DataClassHandler<T> where T : class, new()
    {
        protected static T m_Data;
        private static bool s_AutoSave;

        static DataClassHandler()
        {
            DataSaveHelper.InitJson();
        }

        public static T data
        {
            get
            {
                if (m_Data == null)
                {
                    Load();
                }
                return m_Data;
            }
        }

        public static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        public static void Load()
        {
            m_Data = null;
            if (File.Exists(filePath))
            {
                m_Data = JsonMapper.ToObject<T>(File.ReadAllText(filePath));
            }
            if (m_Data == null)
            {
                m_Data = new T();
            }
        }

        /// <summary>Writes the data now (the flag is not used: every call writes).</summary>
        public static void Save(bool onlyIfDirty = false)
        {
            if (m_Data == null)
            {
                return;
            }
            File.WriteAllText(filePath, JsonMapper.ToJson(m_Data));
            DataDirtyRecorder.isAnyDirty = false;
        }

        public static void EnableAutoSave()
        {
            if (s_AutoSave)
            {
                return;
            }
            s_AutoSave = true;
            DataSaveHelper.S.AddSaver(() =>
            {
                if (DataDirtyRecorder.isAnyDirty)
                {
                    Save();
                }
            });
        }
    }

    /// <summary>Runs the autosaves: every few seconds of real time, on quit and on pause.</summary>
    public class DataSaveHelper : TMonoSingleton<DataSaveHelper>
    {
        private const float SAVE_INTERVAL = 5f;
        private static bool s_JsonInited;
        private readonly List<Action> m_Savers = new List<Action>();
        private float m_Elapsed;

        internal void AddSaver(Action saver)
        {
            m_Savers.Add(saver);
        }

        private void SaveAll()
        {
            foreach (Action saver in m_Savers)
            {
                saver();
            }
        }

        private void Update()
        {
            m_Elapsed += Time.unscaledDeltaTime;
            if (m_Elapsed >= SAVE_INTERVAL)
            {
                m_Elapsed = 0;
                SaveAll();
            }
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                SaveAll();
            }
        }

        /// <summary>Quitting writes the data whether or not it was marked changed.</summary>
        private void OnApplicationQuit()
        {
            DataDirtyRecorder.isAnyDirty = true;
            SaveAll();
        }

        /// <summary>Lets LitJson write and read float, long and double values.</summary>
        internal static void InitJson()
        {
            if (s_JsonInited)
            {
                return;
            }
            s_JsonInited = true;
            JsonMapper.RegisterExporter<float>((v, w) => w.Write((double)v));
            JsonMapper.RegisterImporter<double, float>(v => (float)v);
            JsonMapper.RegisterImporter<int, float>(v => v);
            JsonMapper.RegisterImporter<int, long>(v => v);
            JsonMapper.RegisterImporter<int, double>(v => v);
            JsonMapper.RegisterImporter<long, float>(v => v);
            JsonMapper.RegisterImporter<long, int>(v => (int)v);
        }
    }
}
