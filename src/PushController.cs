/*
 * Runs a seven-day daily gold reward panel and schedules the matching local Android notifications.
 * Start reads the stored next-notification time and day counter from PlayerPrefs. Before that
 * time, the panel closes at once. On the first run, it stores day 1 and hides. Otherwise it fills
 * the seven day slots, shows the panel and advances the counter. TakeReward then starts the
 * AddGold count-up, which Update can cut short with a tap. Both paths end with the reward added to
 * the player's balance and the close button enabled.
 */
using System.Collections;
using System.Collections.Generic;
using BelnoFen.Utility;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class PushController : MonoBehaviour
{
    /// <summary>
    /// Gold for days 1 to 7, indexed by rewardDay - 1.
    /// </summary>
    private static readonly int[] rewardCount = new[] {100, 200, 300, 400, 500, 600, 1200};
    /// <summary>
    /// Delays added to MyUtils.getTimeSec() for the next scheduled notification: FIRST_PUSH on the
    /// first run and NEXT_PUSH after a shown reward. NOT_READ_PUSH spaces the follow-up
    /// notifications.
    /// </summary>
    private const int FIRST_PUSH = 3600;
    private const int NEXT_PUSH = 86400;
    private const int NOT_READ_PUSH = 3600;
    
    public GameObject Content;
    public Text[] RewardCount;
    public Text[] DayNumber;
    public GameObject[] Checkmark;
    public GameObject[] CurrentDay;
    public Text CurrentGold;
    public Button CollectButton;
    public Button CloseButton;
    private int currentGold;
    /// <summary>
    /// savedDay is the stored counter and is advanced after display; rewardDay keeps the day shown
    /// on this run.
    /// </summary>
    private int savedDay, rewardDay;
    private bool addingGold;

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    
    public void TakeReward()
    {
        CollectButton.interactable = false;
        StartCoroutine(AddGold());
        // rewardDay is the 1-based day being offered.
        Checkmark[rewardDay - 1].SetActive(true);
    }

    void Start()
    {
        var time = MyUtils.getTimeSec();
        var timeNext = PlayerPrefsX.GetLong("NextPushTime", 0);
        if (time < timeNext)
        {
            ClosePanel();
            return;
        }
        
        savedDay = PlayerPrefs.GetInt("RewardTime", 0);
        rewardDay = savedDay;

        if (savedDay > 0)
        {
            var delay = NEXT_PUSH;
            timeNext = time + delay;
            PlayerPrefsX.SetLong("NextPushTime", timeNext);
            
            DailyRewardNotification(delay);
            
            for (int j = 0; j < 7; j++)
            {
                Checkmark[j].SetActive(j < rewardDay - 1);
                DayNumber[j].text = Localization.GetText("#Day") + " " + (j + 1);
                RewardCount[j].text = rewardCount[j].ToString();
            }
            
            CurrentDay[rewardDay - 1].SetActive(true);
            currentGold = (int) MyPlayer.instance.balance.golds;
            CurrentGold.text = currentGold.ToString();

            // Wraps after day 7. For example, stored 3 shows day 3 with checkmarks on days 1 and 2
            // and saves 4, while stored 7 saves 1.
            savedDay = savedDay < 7 ? savedDay + 1 : 1;
            PlayerPrefs.SetInt("RewardTime", savedDay);
            PlayerPrefs.Save();
            CollectButton.interactable = true;
            // The close button stays locked until the gold has been added, either by AddGold or by
            // a tap in Update.
            CloseButton.interactable = false;

            Content.SetActive(true);
        }
        else
        {
            var delay = FIRST_PUSH;
            timeNext = time + delay;
            PlayerPrefsX.SetLong("NextPushTime", timeNext);
            DailyRewardNotification(delay);
            
            PlayerPrefs.SetInt("RewardTime", 1);
            PlayerPrefs.Save();
            gameObject.SetActive(false);
        }
    }

    private void DailyRewardNotification(int time)
    {
        string title = Localization.GetText("#PushHeaderDailyReward");
        string text = Localization.GetText("#PushTextDailyReward");
        // Cancelling first stops earlier notifications from stacking on each start. It then
        // schedules the reward notification at the given delay, one NOT_READ_PUSH after start, and
        // one NOT_READ_PUSH after the reward notification.
        AndroidNotificationManager.Instance.CancelAllLocalNotifications();
        AndroidNotificationManager.Instance.ScheduleLocalNotification(title, text, time);
        StartGameNotification();
        AfterPushNotification(time);
    }

    private void StartGameNotification()
    {
        string title = Localization.GetText("#PushHeaderAfterStartGame");
        string text = Localization.GetText("#PushTextAfterStartGame");
        AndroidNotificationManager.Instance.ScheduleLocalNotification(title, text, NOT_READ_PUSH);
    }

    private void AfterPushNotification(int time)
    {
        string title = Localization.GetText("#PushHeaderAfterPush");
        string text = Localization.GetText("#PushTextAfterPush");

        for (int i = 1; i <= 1; i++)
        {
            AndroidNotificationManager.Instance.ScheduleLocalNotification(title, text, time + NOT_READ_PUSH*i);
        }
    }

    void Update()
    {
        // A tap during the count-up stops it and applies the same final state that the end of
        // AddGold sets.
        if (Input.GetMouseButtonDown(0) && addingGold)
        {
            this.StopAllCoroutines();
            CurrentGold.rectTransform.localScale = Vector3.one;
            CurrentGold.color = Color.white;
            MyPlayer.instance.balance.golds += rewardCount[rewardDay - 1];
            currentGold = (int)MyPlayer.instance.balance.golds;
            CurrentGold.text = currentGold.ToString();
            CloseButton.interactable = true;
            addingGold = false;
        }
    }

    IEnumerator AddGold()
    {
        this.addingGold = true;
        // Spreads the reward over 99 steps of reward / 100. For example, 300 gives 99 steps of 3
        // for a displayed +297. The real balance is set afterwards, so the shown figure then moves
        // to the exact total.
        var tempReward = rewardCount[rewardDay - 1] / 100;
        CurrentGold.rectTransform.localScale = Vector3.one*1.1f;
        CurrentGold.color = new Color(1, 1, 0.5f);
        for (int j = 0; j < 99; j++)
        {
            currentGold += tempReward;
            CurrentGold.text = currentGold.ToString();
            yield return new WaitForSeconds(0.005f);
        }   
        CurrentGold.rectTransform.localScale = Vector3.one;
        CurrentGold.color = Color.white;
        MyPlayer.instance.balance.golds += rewardCount[rewardDay - 1];
        currentGold = (int)MyPlayer.instance.balance.golds;
        CurrentGold.text = currentGold.ToString();
        CloseButton.interactable = true;
        this.addingGold = false;
    }
}
