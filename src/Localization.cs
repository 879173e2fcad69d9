/*
 * Holds the texts of one language, loaded from a key=value text file in Resources/Localization,
 * behind a lazily created singleton. SetLanguage must run before GetText returns anything but
 * keys; it replaces all texts, may store the choice in settings and raises EventSetLang.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    private const string DEFAULT_LANG = "EN";

    private static Localization _instance;
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    public string Lang = DEFAULT_LANG;

    public static Localization instance
    {
        get
        {
            // Created on first access.
            if (_instance == null)
            {
                _instance = new Localization();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The key itself stands for a text the current language lacks.
    /// </summary>
    public static string GetText(string key)
    {
        string text;
        return instance.texts.TryGetValue(key, out text) ? text : key;
    }

    /// <summary>
    /// A language without a text file falls back to English.
    /// </summary>
    public void SetLanguage(string lang, bool save)
    {
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + lang);
        if (asset == null)
        {
            lang = DEFAULT_LANG;
            // If the English file is absent too, asset stays null and the read below throws.
            asset = Resources.Load<TextAsset>("Localization/" + lang);
        }

        Lang = lang;
        // Texts of the previous language are dropped before the new file is parsed.
        texts.Clear();
        foreach (string line in asset.text.Split('\n'))
        {
            // Split at the first '=', so values may hold '=': "Hi=a=b" gives key "Hi", value
            // "a=b"; lines with no '=' or an empty key are skipped.
            int i = line.IndexOf('=');
            if (i > 0)
            {
                // A CRLF line's trailing '\r' is trimmed and each literal backslash-n becomes a
                // newline; a repeated key keeps its last value.
                texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }

        if (save)
        {
            // Saving goes through MyGameManager, which stores it in PlayerPrefs.
            MyGameManager.language = lang;
        }
        // Raised whether or not the choice was saved.
        Events.instance.Raise(new EventSetLang());
    }
}
