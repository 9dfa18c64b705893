// Stand-in for the Unity engine's Application, Screen, Time, Input, Debug, Resources and
// WaitForSeconds (not the engine). The host sets the screen size, the input and, where it wants,
// the network state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Russian,
        Turkish,
        Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Application
    {
        private static NetworkReachability? reachability;

        public static int targetFrameRate { get; set; }

        /// <summary>
        /// From the process's UI culture, which follows LANG.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only English, Russian and Turkish are recognised, and any other culture gives
                // Unknown, whereas Unity reports the device's language.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en":
                        return SystemLanguage.English;
                    case "ru":
                        return SystemLanguage.Russian;
                    case "tr":
                        return SystemLanguage.Turkish;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// The machine's network state, unless the host has set one.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachability.HasValue)
                    return reachability.Value;
                return NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork
                    : NetworkReachability.NotReachable;
            }
            // Unity's property has no setter. Here a set value overrides the machine's network
            // state until it is set again.
            internal set { reachability = value; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only raises the flag that Program's loop checks; unlike Unity, nothing stops at
            // once.
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }

        public static int height { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// The frame's real length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool mouseButtonHeld;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can be held here, while Unity also reports buttons 1 and 2.
            return button == 0 && mouseButtonHeld;
        }

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Every live component of that type, on inactive objects too.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.Components(typeof(T)).Cast<T>().ToArray();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
