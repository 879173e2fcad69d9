/*
 * Stores gold, gems and the no-ads flag in PlayerPrefs, saving on every write. Each getter first
 * writes a zero default when its key is absent, so even a read creates the key.
 */
using UnityEngine;

public class Balance
{
    public float golds
    {
        get
        {
            if (!PlayerPrefs.HasKey("BalanceGold"))
            {
                PlayerPrefs.SetFloat("BalanceGold", 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetFloat("BalanceGold");
        }
        set
        {
            // Only the gold setter raises UpdateBalance; gem and no-ads changes announce nothing.
            PlayerPrefs.SetFloat("BalanceGold", value);
            PlayerPrefs.Save();
            WorldEvents.UpdateBalance();
        }
    }

    public float gems
    {
        get
        {
            if (!PlayerPrefs.HasKey("BalanceGems"))
            {
                PlayerPrefs.SetFloat("BalanceGems", 0);
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetFloat("BalanceGems");
        }
        set
        {
            PlayerPrefs.SetFloat("BalanceGems", value);
            PlayerPrefs.Save();
        }
    }

    public bool noAds
    {
        get
        {
            if (!PlayerPrefs.HasKey("BalanceNoAds"))
            {
                PlayerPrefs.SetInt("BalanceNoAds", 0);
                PlayerPrefs.Save();
            }
            // Stored as an int; any stored value other than 1 reads as false.
            return PlayerPrefs.GetInt("BalanceNoAds") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("BalanceNoAds", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

}
