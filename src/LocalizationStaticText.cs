/*
 * Treats a Text's authored content as a localization key, shows its translation at Start and
 * translates it again on each EventSetLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationStaticText : MonoBehaviour {
    Text thisText;
    string key = string.Empty;

    void Start() {
        thisText = GetComponent<Text>();

        // The key must be read before the text is overwritten, or it would hold the translation
        // instead of the key.
        key = thisText.text;
        thisText.text = Localization.GetText(key);

        Events.instance.AddListener<EventSetLang>(UpdateLang);
    }

    void OnDestroy() {
        Events.instance.RemoveListener<EventSetLang>(UpdateLang);
    }

    void UpdateLang(EventSetLang res) {
        thisText.text = Localization.GetText(key);
    }

}
