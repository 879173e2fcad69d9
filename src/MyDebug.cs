/*
 * Logs only in debug builds, and queues each message onto DoOnMainThread so it can be called from
 * any thread and prints at the next drain, in call order.
 */
using UnityEngine;

public class MyDebug{

    public static void Log(string str) {
        if (BuildSettings.isDebug) {
            DoOnMainThread.AddAction(
                () => {
                    Debug.Log(str);
                }
            );

        }
    }

    public static void LogError(string str) {
        if (BuildSettings.isDebug) {
            DoOnMainThread.AddAction(
                () => {
                    Debug.LogError(str);
                }
            );
        }

    }
}
