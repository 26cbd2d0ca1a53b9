// Stand-in for the Unity engine's Application: platform, language, frame rate, URLs, quitting and log events.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        public static event LogCallback logMessageReceived;
        public static event LowMemoryCallback lowMemory;

        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get { return Engine.PersistentDataPath; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        // The language of the host's culture; English for any language not listed.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                // Any language not listed here, French and Dutch included, comes back as English.
                // Unity reports each system language it knows, such as SystemLanguage.French.
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh":
                        string n = culture.Name;
                        bool traditional = n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO");
                        return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "pt": return SystemLanguage.Portuguese;
                    case "it": return SystemLanguage.Italian;
                    case "ru": return SystemLanguage.Russian;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    case "ar": return SystemLanguage.Arabic;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void OpenURL(string url)
        {
            // Nothing is opened here: the URL is only logged and recorded. Unity hands it to the
            // system browser.
            Debug.Log("OpenURL: " + url);
            Engine.OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            // This only sets Engine.QuitRequested. In a Unity player, Quit closes the application.
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a log handler: " + e);
            }
        }

        internal static void Reset()
        {
            targetFrameRate = -1;
            logMessageReceived = null;
            lowMemory = null;
        }
    }
}
