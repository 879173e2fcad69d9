/*
 * Forwards game events to two analytics back ends: most calls log a categorized event through
 * MyAppMetrica and send a matching GameAnalytics design, business or resource event. Session start
 * and end go to GameAnalytics only, and AdsEvent goes to MyAppMetrica only. The class keeps no
 * state, so the calls can come in any order.
 */
using UnityEngine.Purchasing;
using GameAnalyticsSDK;

public class Analytics
{
    public static void StartSession()
    {
        GameAnalytics.StartSession();
    }

    public static void EndSession()
    {
        GameAnalytics.EndSession();
    }

    public static void StartTutorialStep(int step)
    {
        MyAppMetrica.LogEvent("Tutorial", "Step_" + step, "Start", EnumAppMetricaType.Always);
        GameAnalytics.NewDesignEvent("Tutorial", step);
    }

    public static void RateUs(int star)
    {        
        MyAppMetrica.LogEvent("RateUs", "Star " + star, star.ToString(), EnumAppMetricaType.Always);
        GameAnalytics.NewDesignEvent("RateUs", star);
    }

    /// <summary>
    /// Real-money purchase: nothing is logged if either argument is null, the cost is cast to int,
    /// and the first money entry's amount is sent as text, so template.money needs at least one
    /// element.
    /// </summary>
    public static void ResourceEvent(ProductMetadata metadata, ShopTemplate template)
    {
        if (metadata == null || template == null)
        {
            return;
        }
        MyAppMetrica.LogEvent("Purchases", "Inapp ", (template.name), EnumAppMetricaType.Always);
        GameAnalytics.NewBusinessEvent(metadata.isoCurrencyCode, (int)template.cost, template.name, template.money[0].amount.ToString(), template.type.ToString());
    }

    public static void ResourceEvent(ShopTemplate template)
    {
        if (template == null)
        {
            return;
        }
        // The label joins name and id with no separator, so name "Axe" with id 3 gives "Axe3".
        MyAppMetrica.LogEvent("Purchases", "For Gold ", (template.name + template.id), EnumAppMetricaType.Always);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, template.cost.ToString(), 1, template.type.ToString(), template.name);
    }

    public static void AdsEvent(string type, string name)
    {
        MyAppMetrica.LogEvent("Ads", type, name, EnumAppMetricaType.Always);
    }
}
