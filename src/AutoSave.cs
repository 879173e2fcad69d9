/*
 * Saves the game through SaveManager when inventory or balance events arrive and on a repeating
 * timer, keeping saves spaced by a minimum interval. Load must be called to start it: it resets
 * the last-save time and, on its first call only, subscribes to the item and balance events and
 * starts the timer coroutine. Every path goes through Save, which records the time, so both the
 * throttle and the timer measure from the latest save of any kind.
 */
using UnityEngine;
using System.Collections;
using BelnoFen.Utility;

public class AutoSave : MonoBehaviour
{
    const float MIN_TIME = 30.0f;
    const float MAX_TIME = 60f;

    public SaveManager saveManager;

    long lastSave;

    bool isInit = false;

    void Init()
    {
        if (isInit) { return; }
        isInit = true;

        Events.instance.AddListener<EventItemUpdateCount>(ActionItemUpdateCount);
        Events.instance.AddListener<EventItemUpdateDurability>(ActionItemUpdateDurability);
        Events.instance.AddListener<EventItemDelete>(ActionItemDelete);
        Events.instance.AddListener<EventItemEqip>(ActionItemEqip);
        Events.instance.AddListener<EventUpdateBalance>(ActionUpdateBalance);
        StartCoroutine(TimerSave());
    }
    
    void OnDisable()
    {
        Events.instance.RemoveListener<EventItemUpdateCount>(ActionItemUpdateCount);
        Events.instance.RemoveListener<EventItemUpdateDurability>(ActionItemUpdateDurability);
        Events.instance.RemoveListener<EventItemDelete>(ActionItemDelete);
        Events.instance.RemoveListener<EventItemEqip>(ActionItemEqip);
        Events.instance.RemoveListener<EventUpdateBalance>(ActionUpdateBalance);
    }

    void ActionItemUpdateCount(EventItemUpdateCount arg)
    {
        ActionSave();
    }

    void ActionItemUpdateDurability(EventItemUpdateDurability arg)
    {
        ActionSave();
    }

    void ActionItemDelete(EventItemDelete arg)
    {
        ActionSave();
    }
    
    void ActionItemEqip(EventItemEqip arg)
    {
        ActionSave();
    }

    /// <summary>
    /// Balance changes skip both the menu check and the MIN_TIME throttle and save at once.
    /// </summary>
    void ActionUpdateBalance(EventUpdateBalance arg)
    {
        Debug.Log("Balance Save");
        long time = MyUtils.getTimeSec();
        Save(time);
    }

    public void Load()
    {
        lastSave = MyUtils.getTimeSec();

        Init();
    }

    void Save(long time)
    {
        lastSave = time;
        saveManager.SaveGame();
    }

    void ActionSave()
    {
        // Item events are dropped while the player is in a menu or within MIN_TIME of the last
        // save: a last save at 100 and an event at 120 is skipped, while an event at 135 saves.
        if (MyPlayer.instance.inMenu)
        {
            return;
        }

        long time = MyUtils.getTimeSec();
        if (time - lastSave < MIN_TIME)
        {
            return;
        }
        Debug.Log("ActionSave");
        Save(time);
    }

    /// <summary>
    /// Checks every MIN_TIME and saves once MAX_TIME has passed, so the gap can approach MIN_TIME
    /// plus MAX_TIME: after a save at 100, checks at 159 and 189 save only at 189.
    /// </summary>
    IEnumerator TimerSave()
    {
        while (true)
        {
            if (!MyPlayer.instance.inMenu)
            {
                long time = MyUtils.getTimeSec();
                if (time - lastSave >= MAX_TIME)
                {
                    Debug.Log("TimerSave");
                    Save(time);
                }
            }

            yield return new WaitForSeconds(MIN_TIME);
        }
    }
}
