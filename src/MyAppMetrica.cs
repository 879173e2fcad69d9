using System.Collections.Generic;
using UnityEngine;

// OnGame events are sent once a run, FirstLaunch events once ever (kept in PlayerPrefs).
public class MyAppMetrica
{
    private static readonly HashSet<string> sentThisRun = new HashSet<string>();

    public static void LogEvent(string category, string action, string label, EnumAppMetricaType type)
    {
        string key = "AppMetrica_" + category + "_" + action + "_" + label;
        if (type == EnumAppMetricaType.OnGame && !sentThisRun.Add(key))
        {
            return;
        }
        if (type == EnumAppMetricaType.FirstLaunch)
        {
            if (PlayerPrefs.HasKey(key))
            {
                return;
            }
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
        AppMetrica.Instance.ReportEvent(category, new Dictionary<string, object> { { action, label } });
    }
}
