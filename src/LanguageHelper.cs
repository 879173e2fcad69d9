/*
 * Maps the device's system language to an uppercase two-letter code, returning EN for Unknown and
 * for any language without a case.
 */
using UnityEngine;

public class LanguageHelper {

    public static string Get2LetterISOCodeFrobelnoFenLanguage() {
        // Nothing is cached: each call reads Application.systemLanguage and walks the switch
        // again.
        var lang = Application.systemLanguage;

        // Each case returns directly, so no case falls through into another.
        switch (lang) {
            case SystemLanguage.Afrikaans:
                return "AF";

            case SystemLanguage.Arabic:
                return "AR";

            // Codes don't always follow the English name: Basque gives EU, German gives DE and
            // Greek gives EL.
            case SystemLanguage.Basque:
                return "EU";

            case SystemLanguage.Belarusian:
                // Belarusian returns BY, and below it Hebrew returns IW, Indonesian IN and
                // SerboCroatian SH; callers that match against another code table must use these
                // exact strings.
                return "BY";
            case SystemLanguage.Bulgarian:
                return "BG";
            case SystemLanguage.Catalan:
                return "CA";
            // Only the plain Chinese member has a case, so any other Chinese member the platform
            // reports falls to default and gets EN.
            case SystemLanguage.Chinese:
                return "ZH";
            case SystemLanguage.Czech:
                return "CS";
            case SystemLanguage.Danish:
                return "DA";
            case SystemLanguage.Dutch:
                return "NL";
            // English, Unknown and default all yield EN, so an EN result can't tell whether the
            // language was recognised.
            case SystemLanguage.English:
                return "EN";
            case SystemLanguage.Estonian:
                return "ET";
            case SystemLanguage.Faroese:
                return "FO";
            case SystemLanguage.Finnish:
                return "FI";
            case SystemLanguage.French:
                return "FR";
            case SystemLanguage.German:
                return "DE";
            case SystemLanguage.Greek:
                return "EL";
            case SystemLanguage.Hebrew:
                return "IW";
            case SystemLanguage.Hungarian:
                return "HU";
            case SystemLanguage.Icelandic:
                return "IS";
            case SystemLanguage.Indonesian:
                return "IN";
            case SystemLanguage.Italian:
                return "IT";
            case SystemLanguage.Japanese:
                return "JA";
            case SystemLanguage.Korean:
                return "KO";
            case SystemLanguage.Latvian:
                return "LV";
            case SystemLanguage.Lithuanian:
                return "LT";
            case SystemLanguage.Norwegian:
                return "NO";
            case SystemLanguage.Polish:
                return "PL";
            case SystemLanguage.Portuguese:
                return "PT";
            case SystemLanguage.Romanian:
                return "RO";
            case SystemLanguage.Russian:
                return "RU";
            case SystemLanguage.SerboCroatian:
                return "SH";
            case SystemLanguage.Slovak:
                return "SK";
            case SystemLanguage.Slovenian:
                return "SL";
            case SystemLanguage.Spanish:
                return "ES";
            case SystemLanguage.Swedish:
                return "SV";
            case SystemLanguage.Thai:
                return "TH";
            case SystemLanguage.Turkish:
                return "TR";
            case SystemLanguage.Ukrainian:
                return "UK";
            // Unknown has its own case but returns the same value as default.
            case SystemLanguage.Unknown:
                return "EN";
            case SystemLanguage.Vietnamese:
                return "VI";
            // Every SystemLanguage member without its own case lands here.
            default:
                return "EN";
        }
    }
}
