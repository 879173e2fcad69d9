using UnityEngine;

public class PanelRateUs : MonoBehaviour
{
    public void Init()
    {
        Events.instance.AddListener<EventShowRateUs>(ShowRateUsListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventShowRateUs>(ShowRateUsListener);
    }

    void ShowRateUsListener(EventShowRateUs arg)
    {
        Show();
    }

    public void Show()
    {
        MApplication.instance.pause = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        MApplication.instance.pause = false;
        gameObject.SetActive(false);
    }
}
