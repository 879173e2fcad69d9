/*
 * Shows one app's name, description, cost and icon in a list slot and opens its store link when
 * clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelOtherAppsSlotTemplate : MonoBehaviour {
    public Image ImageIcon;
    public Text TextName;
    public Text TextDescription;
    public Text TextCost;
    private OtherAppTemplate appTemplate;
    
    /// <summary>
    /// A null entry leaves the slot untouched. The icon comes from the entry's cached sprite if one
    /// exists, and is downloaded otherwise.
    /// </summary>
    public void Init(OtherAppTemplate template)
    {
        if (template == null)
        {
            return;
        }

        appTemplate = template;

        TextName.text = appTemplate.appName;
        TextDescription.text = appTemplate.appDescription;
        TextCost.text = appTemplate.appCost;

        if (template.sprite != null)
        {
            SetImage(template.sprite);
        }
        else
        {
            StartCoroutine(LoadImage(SetImage));
        }
    }

    public void BtnClick()
    {
        if (appTemplate != null)
        {
            UnityEngine.Application.OpenURL(appTemplate.appURl);
        }
    }

    private IEnumerator LoadImage(System.Action<Sprite> callback)
    {
        WWW imageURLWWW = new WWW(appTemplate.appIcon);
        yield return imageURLWWW;
        if (imageURLWWW.error != null)
        {
            // On a failed download the Image keeps whatever sprite it already had.
            Debug.LogError("BannerManager Load Image Error" + imageURLWWW.error);
        }
        else
        {
            if (imageURLWWW.texture != null)
            {
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                var newSprite = Sprite.Create(imageURLWWW.texture, new Rect(0, 0, imageURLWWW.texture.width, imageURLWWW.texture.height), Vector2.zero);

                callback(newSprite);
            }
        }
        imageURLWWW.Dispose();
    }

    private void SetImage(Sprite sprite)
    {
        // Storing the sprite on the shared entry lets later slots for the same app skip the
        // download.
        appTemplate.sprite = sprite;
        this.ImageIcon.sprite = sprite;
    }
}
