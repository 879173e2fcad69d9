/*
 * Checks that a rewarded video refills HP and is reported, that only the second return to the app
 * shows an interstitial, and that debug lines from a worker thread print only once main-thread
 * actions run.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ServicesTests : GameTest
{
    [Fact]
    public void RewardedVideoRefillsAndIsReportedTheReturnAfterItShowsNoInterstitialAndDebugLinesPrintOnTheMainThread()
    {
        StartNewGame();
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // A video bought from 400 HP restores 1000 and prints its report to the captured console.
        MyPlayer.instance.AddHP(-600f);
        Object.FindObjectOfType<SlidersController>().AddHPButton();
        Assert.Equal(1000f, MyPlayer.instance.stats.GetStatValue(StatEnum.HP));
        Assert.Contains("AppMetrica.ReportEvent Ads [RewardedVideo, Add HP]", output.ToString());

        // Unity sends the focus change to the scene's objects; DoOnMainThread hands it on.
        var services = Object.FindObjectOfType<DoOnMainThread>().gameObject;
        services.SendMessage("OnApplicationFocus", false);
        services.SendMessage("OnApplicationFocus", true);
        // The first return after the video shows no interstitial, and the next one does.
        Assert.DoesNotContain("Appodeal.show 1 ", output.ToString());
        services.SendMessage("OnApplicationFocus", false);
        services.SendMessage("OnApplicationFocus", true);
        Assert.Contains("Appodeal.show 1 ", output.ToString());

        BuildSettings.isDebug = true;
        var worker = new Thread(() => MyDebug.Log("from a worker"));
        worker.Start();
        worker.Join();
        BuildSettings.isDebug = false;
        // The worker's line is queued rather than printed until frames run.
        Assert.DoesNotContain("from a worker", output.ToString());
        // An action that throws is printed, and the queue goes on.
        DoOnMainThread.AddAction(() => throw new InvalidOperationException("broken"));
        DoOnMainThread.AddAction(() => Debug.Log("after the broken one"));
        EngineHost.Run(0.2f);
        Console.SetOut(console);
        Assert.Contains("from a worker", output.ToString());
        Assert.Contains("after the broken one", output.ToString());
        // The one error counted is the thrown exception.
        Assert.Equal(1, EngineHost.ErrorCount);
    }
}
