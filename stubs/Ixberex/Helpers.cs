// Stand-in for the app framework (Ixberex): Log, Helper, RandomHelper, GameExtensions, DateFormatHelper, BigIntHelper and BigInteger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>Prints through Debug ("[Log] ...", "[Warning] ...", "[Error] ...").</summary>
    public static class Log
    {
        public static void i(object msg)
        {
            Debug.Log(msg);
        }

        public static void w(object msg)
        {
            Debug.LogWarning(msg);
        }

        public static void e(object msg)
        {
            Debug.LogError(msg);
        }
    }

    public static class Helper
    {
        public static List<string> String2ListString(string str, string separator)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(str))
            {
                return result;
            }
            foreach (string part in str.Split(new string[] { separator }, StringSplitOptions.None))
            {
                if (part.Length > 0)
                {
                    result.Add(part);
                }
            }
            return result;
        }

        public static List<int> String2ListInt(string str, string separator)
        {
            List<int> result = new List<int>();
            foreach (string part in String2ListString(str, separator))
            {
                result.Add(int.Parse(part.Trim(), CultureInfo.InvariantCulture));
            }
            return result;
        }

        public static List<float> String2ListFloat(string str, string separator)
        {
            List<float> result = new List<float>();
            foreach (string part in String2ListString(str, separator))
            {
                result.Add(part.String2Float());
            }
            return result;
        }

        /// <summary>"x|y" (with the separator given) to a Vector2.</summary>
        public static Vector2 String2Vector2(string str, char separator)
        {
            string[] parts = str.Split(separator);
            float x = parts.Length > 0 ? parts[0].String2Float() : 0f;
            float y = parts.Length > 1 ? parts[1].String2Float() : 0f;
            return new Vector2(x, y);
        }
    }

    /// <summary>Random numbers from a settable seed; Range(int, int) excludes max.</summary>
    public static class RandomHelper
    {
        private static System.Random s_Random = new System.Random();

        public static int seed
        {
            set { s_Random = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }

    public static class GameExtensions
    {
        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Milliseconds since 1970 (UTC) as a string.</summary>
        public static string GetTimeStamp()
        {
            return ((long)(DateTime.UtcNow - s_Epoch).TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
        }

        public static string GetTimeStampAfterSec(string timeStamp, double seconds)
        {
            return (ParseStamp(timeStamp) + (long)(seconds * 1000)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Whole seconds from now until the stamp (negative once passed).</summary>
        public static long GetLeftFromTimestamp(this string timeStamp)
        {
            return (ParseStamp(timeStamp) - ParseStamp(GetTimeStamp())) / 1000;
        }

        /// <summary>Whole seconds from the stamp until now.</summary>
        public static long GetSecFromTimestamps(this string timeStamp)
        {
            return (ParseStamp(GetTimeStamp()) - ParseStamp(timeStamp)) / 1000;
        }

        private static long ParseStamp(string timeStamp)
        {
            long value;
            long.TryParse(timeStamp, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static float String2Float(this string str)
        {
            float value;
            float.TryParse(str == null ? string.Empty : str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static Sprite FindSprite(ResLoader loader, string atlasName, string spriteName)
        {
            return loader != null ? loader.FindSprite(atlasName, spriteName) : BlankSprite(spriteName);
        }

        /// <summary>A blank placeholder sprite carrying the name asked for.</summary>
        internal static Sprite BlankSprite(string spriteName)
        {
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = spriteName;
            return sprite;
        }

        /// <summary>
        /// Places trs where a world point seen by the gameplay camera shows on the UI. Screen and UI
        /// world coordinates are the same here, so the point keeps its x and y.
        /// </summary>
        public static void ScreenPosition2UIPosition(Camera gameCamera, Camera uiCamera, Vector3 worldPos, Transform trs)
        {
            trs.position = new Vector3(worldPos.x, worldPos.y, trs.position.z);
        }

        public static void SetLocalX(this Transform trs, float x)
        {
            Vector3 pos = trs.localPosition;
            pos.x = x;
            trs.localPosition = pos;
        }

        public static List<Transform> GetChildTrsList(this Transform trs)
        {
            List<Transform> result = new List<Transform>();
            for (int i = 0; i < trs.childCount; i++)
            {
                result.Add(trs.GetChild(i));
            }
            return result;
        }

        public static RectTransform rectTransform(this Component com)
        {
            return com.transform as RectTransform;
        }

        public static T AddMissingComponent<T>(this GameObject go) where T : Component
        {
            T com = go.GetComponent<T>();
            if (com == null)
            {
                com = go.AddComponent<T>();
            }
            return com;
        }

        public static Coroutine CallWithDelay(this MonoBehaviour mono, Action action, float delay)
        {
            return mono.StartCoroutine(DelayCall(action, delay));
        }

        private static IEnumerator DelayCall(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
            {
                action();
            }
        }
    }

    public static class DateFormatHelper
    {
        /// <summary>Seconds as "mm:ss", or "hh:mm:ss" from one hour up.</summary>
        public static string FormatRemainTime(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long h = seconds / 3600;
            long m = seconds % 3600 / 60;
            long s = seconds % 60;
            if (h > 0)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
            }
            return string.Format("{0:D2}:{1:D2}", m, s);
        }

        /// <summary>Seconds in the two largest units, days the largest: "1d 02h", "03h 04m", "05m 06s".</summary>
        public static string FormatMaxUnitDayOutTwo(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long d = seconds / 86400;
            long h = seconds % 86400 / 3600;
            long m = seconds % 3600 / 60;
            long s = seconds % 60;
            if (d > 0)
            {
                return string.Format("{0}d {1:D2}h", d, h);
            }
            if (h > 0)
            {
                return string.Format("{0:D2}h {1:D2}m", h, m);
            }
            return string.Format("{0:D2}m {1:D2}s", m, s);
        }
    }

    public static class BigIntHelper
    {
        /// <summary>Groups the integer digits by groupLength with commas: "1234567.5" -> "1,234,567.5".</summary>
        public static string Convert2CurrencyFormat(this string number, int groupLength)
        {
            if (string.IsNullOrEmpty(number))
            {
                return number;
            }
            string sign = number.StartsWith("-") ? "-" : string.Empty;
            string digits = number.Substring(sign.Length);
            string fraction = string.Empty;
            int dot = digits.IndexOf('.');
            if (dot >= 0)
            {
                fraction = digits.Substring(dot);
                digits = digits.Substring(0, dot);
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % groupLength == 0)
                {
                    sb.Append(',');
                }
                sb.Append(digits[i]);
            }
            return sign + sb + fraction;
        }
    }

    /// <summary>An integer of any size, made from its decimal string and compared with ints.</summary>
    public struct BigInteger
    {
        private readonly System.Numerics.BigInteger m_Value;

        public BigInteger(string value)
        {
            m_Value = System.Numerics.BigInteger.Parse(value.Trim(), CultureInfo.InvariantCulture);
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_Value = value;
        }

        public static implicit operator BigInteger(long value)
        {
            return new BigInteger(new System.Numerics.BigInteger(value));
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.m_Value > b.m_Value;
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.m_Value < b.m_Value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.m_Value >= b.m_Value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.m_Value <= b.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
