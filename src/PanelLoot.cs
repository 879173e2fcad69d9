using UnityEngine;

public class PanelLoot : MonoBehaviour
{
    public void Init()
    {
        Events.instance.AddListener<EventLootOpenBox>(LootOpenBoxListener);
        Events.instance.AddListener<EventLootOpenChest>(LootOpenChestListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventLootOpenBox>(LootOpenBoxListener);
        Events.instance.RemoveListener<EventLootOpenChest>(LootOpenChestListener);
    }

    void LootOpenBoxListener(EventLootOpenBox arg)
    {
        Show();
    }

    void LootOpenChestListener(EventLootOpenChest arg)
    {
        Show();
    }

    public void Show()
    {
        MyPlayer.instance.inMenu = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        MyPlayer.instance.inMenu = false;
        gameObject.SetActive(false);
        WorldEvents.LootClose();
    }

    public void CheckSlots(int position)
    {
    }
}
