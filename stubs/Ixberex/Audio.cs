// Stand-in for the app framework (Ixberex): AudioMgr, SoundButton and FloatMessage.
using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>Nothing is heard; the music and sound switches are kept in PlayerPrefs.</summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string MUSIC_KEY = "AudioMgr_MusicEnable";
        private const string SOUND_KEY = "AudioMgr_SoundEnable";

        public bool isMusicEnable
        {
            get { return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(SOUND_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public void PlaySound(string soundName)
        {
        }

        public void PlayBg(string bgName, bool loop = true)
        {
        }
    }

    /// <summary>A button that plays a click sound; the default sound name is shared.</summary>
    public class SoundButton : MonoBehaviour
    {
        public static string defaultClickSound = string.Empty;
    }

    /// <summary>Floating messages are printed: "[FloatMessage] text".</summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Console.WriteLine("[FloatMessage] " + msg);
        }
    }
}
