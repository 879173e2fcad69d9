using System.Collections.Generic;

public class MyAppMetrica
{
    /// <summary>
    /// Reports an AppMetrica event named by category, with action mapped to label as its only
    /// parameter.
    /// </summary>
    public static void LogEvent(string category, string action, string label, EnumAppMetricaType type)
    {
        AppMetrica.Instance.ReportEvent(category, new Dictionary<string, object> { { action, label } });
    }
}
