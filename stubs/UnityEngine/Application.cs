// Stand-in for UnityEngine.Application: data folders, device language from LANG, and OpenURL recorded by EngineHost.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        private const string Codes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi";

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                return EngineHost.PersistentDataPath;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                lang = lang.Length < 2 ? "en" : lang.Substring(0, 2);
                lang = lang == "nb" || lang == "nn" ? "no" : lang == "sr" || lang == "hr" || lang == "bs" ? "sh" : lang;
                int index = Array.IndexOf(Codes.Split(' '), lang);
                // An unlisted or unset language gives English here, never Unknown, which Unity
                // reports when it cannot tell; LANG=pt_BR.UTF-8 gives pt, Portuguese.
                return index < 0 ? SystemLanguage.English : (SystemLanguage)index;
            }
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
