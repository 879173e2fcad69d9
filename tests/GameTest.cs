using System;
using System.IO;
using System.Reflection;
using Survival.Building;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh game singletons and its own persistent data folder.
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        foreach (var (type, field) in new[] { (typeof(MyPlayer), "_instance"), (typeof(MApplication), "_instance"), (typeof(Events), "instanceInternal") })
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "survival-tests", Guid.NewGuid().ToString("N"));
        Scenes.Register();
    }

    protected static void LoadGame()
    {
        SceneManager.LoadScene("Game");
        EngineHost.Step(5);
    }

    protected static Survival.Interface.Menu.PanelMenu NewGame(Survival.Interface.Menu.PanelMenu menu, int slot)
    {
        menu.NewGame(slot);
        EngineHost.Run(menu.time + 0.5f);
        return menu;
    }

    protected static Survival.Interface.Menu.PanelMenu StartNewGame()
    {
        LoadGame();
        return NewGame(UnityEngine.Object.FindObjectOfType<Survival.Interface.Menu.PanelMenu>(), 0);
    }

    // Holds an axis of the input device (the stick's "Vertical") at full for the given seconds.
    protected static void Hold(string axis, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 50); i++)
        {
            EngineHost.SetAxis(axis, 1f);
            EngineHost.Step();
        }
    }

    // Drags a finger from the given screen point 100 pixels to the right over half a second, then lifts it.
    protected static void Drag(float x, float y)
    {
        var touch = new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(x, y) };
        for (int i = 0; i <= 26; i++)
        {
            EngineHost.AddTouch(touch);
            EngineHost.Step();
            touch.phase = i < 25 ? TouchPhase.Moved : TouchPhase.Ended;
            touch.position += new Vector2(i < 25 ? 4f : 0f, 0f);
        }
    }

    protected static Vector3 Ground(float x, float z)
    {
        return GetSpawnPoint.GetPoint() + new Vector3(x, 0f, z);
    }

    // Turns the camera to look at p over a few frames, as it moves while it turns, so the ghost follows; returns the ghost.
    protected static BuildBlock Aim(Vector3 p)
    {
        Transform cam = Camera.main.transform;
        var controller = cam.GetComponent<RootMotion.CameraController>();
        for (int i = 0; i < 5; i++)
        {
            Vector3 look = Quaternion.LookRotation(p - cam.position).eulerAngles;
            (controller.x, controller.y) = (look.y, look.x);
            EngineHost.Step();
        }
        BuildBlockMoving moving = UnityEngine.Object.FindObjectOfType<BuildBlockMoving>();
        return moving == null ? null : moving.buildBlock;
    }
}
