// Stand-in for the AppMetrica SDK's AppMetrica.Instance: reported events are printed.
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica
{
    public static readonly AppMetrica Instance = new AppMetrica();

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Debug.Log("AppMetrica.ReportEvent " + message + " " + string.Join(", ", parameters));
    }
}
