/*
 * Shows the player's HP, food and energy as bar fill and offers a refill button for each stat once
 * its fill drops below half. The bars refresh when the panel is enabled and on each matching
 * update event while it stays enabled; the listeners are removed on disable. A refill click uses a
 * matching inventory item if one exists. Otherwise it requests a rewarded video and, on success,
 * adds the stat's full maximum; on failure it raises VideoNotLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidersController : MonoBehaviour
{
    private const float CRITICAL_VALUE = 0.5f;
    private const float TIME_WAIT = 0.25f;

    public Image HPBar;
    public Image FoodBar;
    public Image EnergyBar;
    public GameObject HPAddButton;
    public GameObject FoodAddButton;
    public GameObject EnergyAddButton;

    /// <summary>
    /// Refreshing right after subscribing picks up changes made while the listeners were removed.
    /// </summary>
    void OnEnable()
    {
        Events.instance.AddListener<EventUpdateHP>(UpdateHPListener);
        Events.instance.AddListener<EventUpdateFood>(UpdateFoodListener);
        Events.instance.AddListener<EventUpdateEnergy>(UpdateEnergyListener);
        UpdateHP();
        UpdateFood();
        UpdateEnergy();
    }

    void OnDisable()
    {
        Events.instance.RemoveListener<EventUpdateHP>(UpdateHPListener);
        Events.instance.RemoveListener<EventUpdateFood>(UpdateFoodListener);
        Events.instance.RemoveListener<EventUpdateEnergy>(UpdateEnergyListener);
    }

    void UpdateHPListener(EventUpdateHP arg)
    {
        UpdateHP();
    }

    void UpdateFoodListener(EventUpdateFood arg)
    {
        UpdateFood();
    }

    void UpdateEnergyListener(EventUpdateEnergy arg)
    {
        UpdateEnergy();
    }

    void UpdateHP()
    {
        // Fill is current over maximum. For example, 30 of 100 gives 0.3, which is below
        // CRITICAL_VALUE, so the add button appears.
        var value = MyPlayer.instance.stats.GetStatValue(StatEnum.HP) / MyPlayer.instance.stats.GetMaxValue(StatEnum.HP);
        HPBar.fillAmount = value;
        HPAddButton.SetActive(value < CRITICAL_VALUE);
    }

    void UpdateFood()
    {
        var value = MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) / MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD);
        FoodBar.fillAmount = value;
        FoodAddButton.SetActive(value < CRITICAL_VALUE);
    }

    void UpdateEnergy()
    {
        var value = MyPlayer.instance.stats.GetStatValue(StatEnum.ENERGY) / MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY);
        EnergyBar.fillAmount = value;
        EnergyAddButton.SetActive(value < CRITICAL_VALUE);
    }

    public void AddHPButton()
    {
        // An item carrying the stat is used first, so a video is offered only when no such item is
        // held.
        var item = MyPlayer.instance.items.GetItemWithStat(StatEnum.HP);
        if (item != null)
        {
            MyPlayer.instance.UseItem(item);
            return;
        }
            
        // The refill follows directly on a true return from showRewardedVideo, and a false return
        // raises VideoNotLoad instead.
        var show = MyAppodeal.showRewardedVideo(0, "Add HP");
        if (show)
            MyPlayer.instance.AddHP(MyPlayer.instance.stats.GetMaxValue(StatEnum.HP));
        else
            WorldEvents.VideoNotLoad();
    }
    
    public void AddFoodButton()
    {
        var item = MyPlayer.instance.items.GetItemWithStat(StatEnum.FOOD);
        if (item != null)
        {
            MyPlayer.instance.UseItem(item);
            return;
        }
            
        var show = MyAppodeal.showRewardedVideo(0, "Add Food");
        if (show)
            MyPlayer.instance.AddFood(MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD));
        else
            WorldEvents.VideoNotLoad();
    }
    
    public void AddEnergyButton()
    {
        var item = MyPlayer.instance.items.GetItemWithStat(StatEnum.ENERGY);
        if (item != null)
        {
            MyPlayer.instance.UseItem(item);
            return;
        }
            
        var show = MyAppodeal.showRewardedVideo(0, "Add Energy");
        if (show)
            MyPlayer.instance.AddEnergy(MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY));
        else
            WorldEvents.VideoNotLoad();

    }
}
