using UnityEngine;

/// <summary>
/// The gift at the end of the tutorial: its panel shows, and taking the gift credits its gold.
/// </summary>
public class GiftManager : MonoBehaviour
{
    private const int GIFT_GOLD = 500;

    public void PanelShow()
    {
        gameObject.SetActive(true);
    }

    public void TakeGift()
    {
        MyPlayer.instance.balance.golds += GIFT_GOLD;
        WorldEvents.RewardGold(GIFT_GOLD);
        gameObject.SetActive(false);
    }
}
