/*
 * Builds a headless run of the game. It points the engine's persistent data path at a temp folder
 * and maps the market server and a remote API base onto local folders under the program directory.
 * It then registers the code-built scenes and, unless asked to write the island, loads Splash,
 * runs the engine and prints the active scene, whether a PanelMenu exists and the error count.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        string root = AppContext.BaseDirectory;
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "survival-example");
        EngineHost.MapUrl(MarketSettings.ServerURL, Path.Combine(root, "promo-server"));
        EngineHost.MapUrl("https://api.vk.com/method/", Path.Combine(root, "promo-server", "vk"));
        Scenes.Register();
        if (args.Length > 0 && args[0] == "--write-island")
        {
            Scenes.WriteIsland();
            return;
        }
        SceneManager.LoadScene("Splash");
        // Any first argument other than the island switch is parsed with the invariant culture and
        // passed to Run, and without one 5 is used. A non-numeric argument makes float.Parse throw
        // before the engine runs.
        EngineHost.Run(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f);
        var menu = UnityEngine.Object.FindObjectOfType<Survival.Interface.Menu.PanelMenu>();
        EngineHost.Quit();
        Console.WriteLine("Scene " + Scenes.Active + ", menu shown " + (menu != null) + ", errors " + EngineHost.ErrorCount);
    }
}
