/*
 * A prompt that EventSaveBedPosition opens, once Init subscribes, with the player in menu mode.
 * Confirming copies the controlled character's current position into MyPlayer's bedPosition and
 * then closes the prompt.
 */
using UnityEngine;

public class PanelSavePosition : MonoBehaviour
{
    public void Init()
    {
        Events.instance.AddListener<EventSaveBedPosition>(SaveBedPositionListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventSaveBedPosition>(SaveBedPositionListener);
    }

    void SaveBedPositionListener(EventSaveBedPosition arg)
    {
        Show();
    }

    public void Show()
    {
        MyPlayer.instance.inMenu = true;
        gameObject.SetActive(true);
    }

    public void SaveBedPosition()
    {
        MyPlayer.instance.bedPosition = UserControlPerson.instance.position;
        Hide();
    }

    public void Hide()
    {
        MyPlayer.instance.inMenu = false;
        gameObject.SetActive(false);
    }
}
