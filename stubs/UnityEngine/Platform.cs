// Stand-in for the Unity engine's Debug, Application, Screen, QualitySettings, WWW and Input.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>Log lines go to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    /// <summary>The device the game runs on: an Android phone.</summary>
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string productName { get { return "Game"; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public class WWW
    {
        /// <summary>Form-urlencodes UTF-8 text as Unity does: spaces as '+', lowercase %xx escapes.</summary>
        public static string EscapeURL(string s)
        {
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == ' ') sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
    }
            return sb.ToString();
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Keys; PressKey (non-Unity) makes a key down during the next frame only.</summary>
    public static class Input
    {
        static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        public static void PressKey(KeyCode key) { s_Pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        internal static void NextFrame()
        {
            HashSet<KeyCode> down = s_Down;
            s_Down = s_Pressed;
            s_Pressed = down;
            s_Pressed.Clear();
        }

        internal static void Clear() { s_Pressed.Clear(); s_Down.Clear(); }
    }
}
