/*
 * Fills a scroll list with one slot per app from OtherAppManager each time the panel is enabled.
 * The coroutine waits frame by frame until the manager has loaded, clears earlier slots, then
 * clones the template once per app and passes each clone its entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelOtherApps : MonoBehaviour
{
    OtherAppManager _otherAppManager;
    /// <summary>
    /// Looked up on first use and cached; it stays null when no manager exists, and the panel then
    /// shows nothing.
    /// </summary>
    OtherAppManager otherAppManager
    {
        get
        {
            if (this._otherAppManager == null)
            {
                this._otherAppManager = FindObjectOfType<OtherAppManager>();
            }
            return _otherAppManager;
        }
        set
        {
            _otherAppManager = value;
        }
    }
    public GameObject template;
    public GameObject scrollview;
    public RectTransform content;

    public float ItemHight = 160;

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        StartCoroutine(ShowOtherApp());
    }

    IEnumerator ShowOtherApp()
    {
        if (otherAppManager == null)
        {
            yield break;
        }
        while (otherAppManager.isInit == false)
        {
            yield return null;
        }

        ClearContentList();

        int itemCount = otherAppManager.OtherApps.Count;

        // Content height grows with the count, so 5 apps at 160 gives 800.
        content.sizeDelta = new Vector2(0, ItemHight * itemCount);
        for (int i = 0; i < itemCount; i++)
        {
            var go = Instantiate<GameObject>(template);
            go.transform.SetParent(content);
            go.SetActive(true);
            go.name = this.name;
            // SetParent keeps world scale by default, so the template's local scale is restored
            // afterwards.
            go.transform.localScale = template.transform.localScale;
            go.transform.localPosition = Vector3.zero;

            var slot = go.GetComponent<PanelOtherAppsSlotTemplate>();

            slot.Init(otherAppManager.OtherApps[i]);
        }
    }
    
    private void ClearContentList()
    {
        var count = this.content.childCount;
        for (int i = count - 1; i >= 0; i--)
        {
            var go = this.content.transform.GetChild(i).gameObject;
            // The template can sit inside content and must survive so that later refreshes can
            // still clone it.
            if (go.Equals(template)) { continue; }
            Destroy(go);
        }
    }
}
