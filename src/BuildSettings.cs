/*
 * Build configuration for each store: the static Market and isFree fields decide which product
 * name, bundle id, ad network app key and license key the game uses. The getters that switch on
 * Market return an empty string for any market other than Google, Amazon or iOS. Google alone has
 * a free and a pro variant, and the Google-specific getters ignore Market. Both flags are static,
 * so they must be set before any getter is read.
 */
using UnityEngine;

public class BuildSettings
{
    public static bool isDebug = false;
    public static bool isFree = true;

    private static string nameGoogleFree = "Survival Island Savage 2";
    private static string bundleGoogleFree = "com.tordarix.survivalsavage2";
    private static string AppodealAppKeyGoogleFree = "YOUR_APPODEAL_APP_KEY_GOOGLE";    
    private static string publicKeyGoogleFree = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

    private static string nameGooglePro = string.Empty;
    private static string bundleGooglePro = string.Empty;
    private static string AppodealAppKeyGooglePro = string.Empty;   
    private static string publicKeyGooglePro = string.Empty;

    private static string nameAmazonFree = "Survival Island Savage 2";
    private static string bundleAmazonFree = "com.tordarix.survivalsavage2";    
    private static string AppodealAppKeyAmazonFree = "YOUR_APPODEAL_APP_KEY_AMAZON";

    private static string nameIOSFree = "Survival Island Savage 2";
    private static string bundleIOSFree = "com.tordarix.survivalsavage2";
    private static string AppodealAppKeyIOSFree = string.Empty;

    /// <summary>
    /// Holds the enum's zero value until something assigns it.
    /// </summary>
    public static TargetMarket Market;

    public static string AppodealAppKey
    {
        get 
        {
            switch (Market)
            {
                // Case order does not matter in C#: a switch matches by value, so default is used
                // only when no other label matches.
                default:
                    return string.Empty;
                case TargetMarket.GOOGLE:
                    // isFree chooses the entry, so Market GOOGLE with isFree false returns the pro
                    // key.
                    return isFree ? AppodealAppKeyGoogleFree : AppodealAppKeyGooglePro;
                case TargetMarket.AMAZON:
                    // Amazon and iOS have only free entries, so isFree is not checked for them.
                    return AppodealAppKeyAmazonFree;
                case TargetMarket.IOS:
                    return AppodealAppKeyIOSFree;
            }
        }
    }

    public static string bundle
    {
        get
        {
            switch (Market)
            {
                default:
                    return string.Empty;
                case TargetMarket.GOOGLE:
                    return isFree ? bundleGoogleFree : bundleGooglePro;
                case TargetMarket.AMAZON:
                    return bundleAmazonFree;
                case TargetMarket.IOS:
                    return bundleIOSFree;
            }
        }
    }

    public static string productName
    {
        get
        {
            switch (Market)
            {
                default:
                    return string.Empty;
                case TargetMarket.GOOGLE:
                    return isFree ? nameGoogleFree : nameGooglePro;
                case TargetMarket.AMAZON:
                    return nameAmazonFree;
                case TargetMarket.IOS:
                    return nameIOSFree;
            }
        }
    }

    public static string bundleGoogle
    {
        // Reads the Google values whatever Market is, so it still returns a Google bundle while
        // Market is IOS.
        get
        {
            return isFree ? bundleGoogleFree : bundleGooglePro;
        }
    }

    public static string publicKeyGoogle
    {
        get
        {
            return isFree ? publicKeyGoogleFree : publicKeyGooglePro;
        }
    }

    public static string bundleAmazon
    {
        get
        {
            return bundleAmazonFree;
        }
    }

    public static string bundleIOS
    {
        get
        {
            return bundleIOSFree;
        }
    }
}
