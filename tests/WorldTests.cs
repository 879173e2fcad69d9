/*
 * Tests for the in-game settings, the camera, the day count, weather saving, rain, the sea's sky
 * change, music by hour, the IK switch, the cave mesh and the torch. Each test starts a new game,
 * changes a value directly or through a panel, runs frames or seconds, and checks engine state and
 * the host's error count. OpenSettings opens group 6 of the option panel and steps one frame
 * before returning its PanelSettings, so the panel is active when the test sets its controls.
 */
using System.Linq;
using Survival.Interface.Game;
using Survival.Interface.Game.Settings;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    static PanelSettings OpenSettings(PanelMenu menu)
    {
        menu.panelOption.ShowGroup(6);
        EngineHost.Step();
        return menu.panelOption.groups[6].GetComponent<PanelSettings>();
    }

    [Fact]
    public void SettingsAreAppliedKeptAndLanguageSwitches()
    {
        var menu = StartNewGame();
        var s = OpenSettings(menu);
        int sensitivity = 0;
        // Records the last sensitivity sent through the event system. It should end at 10 after
        // the slider is set to 1.
        Events.instance.AddListener<EventCameraSesitivity>(e => sensitivity = e.sesitivity);
        s.sliderSound.value = 0.3f;
        s.SliderSound();
        s.sliderMusic.value = 0.2f;
        s.SliderMusic();
        // The same drag turns the camera ten times as far at sensitivity 10 as at 1.
        var camera = Object.FindObjectOfType<RootMotion.CameraController>();
        float[] turns = new float[2];
        // Slider values 0 and 1 each get the same centre drag. The turn in camera.x is measured
        // for each.
        for (int i = 0; i < 2; i++)
        {
            s.sliderSensitivity.value = i;
            s.SliderSensitivity();
            float x = camera.x;
            Drag(Screen.width / 2f, Screen.height / 2f);
            turns[i] = camera.x - x;
        }
        Assert.Equal(10f, turns[1] / turns[0], 3);
        s.toggleFog.isOn = false;
        s.ToggleFog();
        s.toggleAutoTarget.isOn = false;
        s.ToggleAutoTarget();
        s.toggleAutoDistance.isOn = true;
        s.ToggleAutoDistance();
        // With auto distance on and the slider at 0.5, the far clip plane is expected at 300.
        s.sliderAutoDistance.value = 0.5f;
        s.SliderAutoDistance();
        s.dropdownQuality.value = 4;
        s.DropdownQuality();
        var title = menu.transform.Find("Title").GetComponent<Text>();
        // The title reads English before SwitchLang and Russian after it. The two follow buttons
        // each open one URL.
        Assert.Equal("New game", title.text);
        s.SwitchLang();
        s.FollowVK();
        s.FollowFB();
        EngineHost.Run(2f);

        Assert.Equal(0.3f, MySound.volume);
        var music = Object.FindObjectOfType<MusicController>().musics.Select(m => m.clip.audio.volume).Max();
        // Music fades over the two seconds, so its loudest clip must be audible but no louder than
        // the 0.2 setting.
        Assert.InRange(music, 0.01f, 0.2f);
        Assert.Equal(10, sensitivity);
        Assert.False(RenderSettings.fog);
        Assert.True(s.sliderAutoDistance.interactable);
        Assert.Equal(300f, Camera.main.farClipPlane);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal("Новая игра", title.text);
        Assert.Equal("RU", s.imglang.sprite.name);
        Assert.Equal(2, EngineHost.OpenedUrls.Count);

        s.SaveAndExit();
        EngineHost.Step();
        Assert.True(menu.gameObject.activeSelf);
        // The menu shows the player from the front, at its start rotation.
        Transform cam = Camera.main.transform, player = UserControlPerson.instance.transform;
        // The expected view is the player's rotation turned by the menu's start rotation. The
        // camera must also sit over 3 units on the player's front side.
        Vector3 look = player.rotation * Quaternion.Euler(menu.cameraStartRotation) * Vector3.forward;
        Assert.True((cam.forward - look).magnitude < 0.001f && Vector3.Dot(cam.position - player.position, player.forward) > 3f);

        // A new run of the scene finds every setting kept.
        LoadGame();
        menu = Object.FindObjectOfType<PanelMenu>();
        s = OpenSettings(menu);
        Assert.Equal(0.2f, s.sliderMusic.value);
        Assert.False(s.toggleFog.isOn);
        Assert.False(s.toggleAutoTarget.isOn);
        Assert.True(s.toggleAutoDistance.isOn);
        Assert.Equal("RU", Localization.instance.Lang);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void AutoDistanceFollowsTheFrameRate()
    {
        StartNewGame();
        EngineHost.Run(2f);
        // With auto distance on by default, two seconds of frames raise the view distance above
        // 300, and the far clip plane follows it.
        Assert.True(MyGameManager.cameraDistance > 300);
        Assert.Equal(MyGameManager.cameraDistance, Camera.main.farClipPlane);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void ADayPassingCountsOnceAndLoadingAnotherDateDoesNot()
    {
        var menu = StartNewGame();
        // At 23.99 the two-second run crosses midnight once, giving one day and one unit of
        // progress on quest 3.
        TOD_Sky.Instance.Cycle.Hour = 23.99f;
        EngineHost.Run(2f);
        Assert.Equal(1, MyPlayer.instance.daysCount);
        Assert.Equal(1, MyPlayer.instance.quests.GetProgress(3).progress);
        menu.saveManager.SaveGame();

        // Neither a new game's earlier date nor a loaded later date counts as a day passing.
        menu.NewGame(1);
        // A new game resets the count to 0, and loading the saved game brings back 1 without
        // counting another day.
        EngineHost.Run(menu.time + 2f);
        Assert.Equal(0, MyPlayer.instance.daysCount);
        menu.Load(0);
        EngineHost.Run(2f);
        Assert.Equal(1, MyPlayer.instance.daysCount);
        Assert.Equal(1, MyPlayer.instance.quests.GetProgress(3).progress);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void WeatherIsSavedAndLoaded()
    {
        var menu = StartNewGame();
        var weather = Object.FindObjectOfType<TOD_Weather>();
        // A zero timer makes the weather change on the next frame. The change counts once and sets
        // the timer to at least 120.
        weather.timer = 0f;
        EngineHost.Step();
        var w = (weather.Clouds, weather.Weather, weather.isRainNow, weather.rainController.Intensity, weather.countWeather);
        Assert.Equal(1, weather.countWeather);
        Assert.True(weather.timer >= 120f);
        menu.saveManager.SaveGame();
        NewGame(menu, 1);
        // A new game resets the weather to few clouds, clear and no rain, with a count of 0.
        Assert.Equal((TOD_CloudType.Few, TOD_WeatherType.Clear, false, 0f, 0), (weather.Clouds, weather.Weather, weather.isRainNow, weather.rainController.Intensity, weather.countWeather));
        menu.Load(0);
        EngineHost.Step();
        Assert.Equal(w, (weather.Clouds, weather.Weather, weather.isRainNow, weather.rainController.Intensity, weather.countWeather));
        // Loading restores the saved tuple, and one frame later the timer is still at 119 or more.
        Assert.True(weather.timer >= 119f);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void PushedRainEasesInWithSoundAndStopsUnderARoof()
    {
        StartNewGame();
        var weather = Object.FindObjectOfType<TOD_Weather>();
        var updater = weather.GetComponent<WeatherUpdateer>();
        (updater.isRainNow, updater.Clouds, updater.Weather) = (true, TOD_CloudType.Overcast, TOD_WeatherType.Fog);
        // Enabling the updater pushes its rain, clouds and fog onto the weather. Rain targets 2000
        // but after three seconds is still easing in between 100 and 1500, with its sound playing.
        updater.enabled = true;
        EngineHost.Run(3f);
        var rain = weather.rainController;
        Assert.Equal(2000f, rain.Intensity);
        Assert.Equal(0.6f, rain.FogRange, 3);
        Assert.InRange(rain.intensity, 100f, 1500f);
        Assert.True(rain.sndRain.isPlaying);

        var roof = new GameObject("Roof");
        // A 4 × 4 box five units above the player acts as a roof. Within 1.1 s the rain there
        // drops to zero and its sound stops.
        roof.transform.position = rain.Player.position + Vector3.up * 5f;
        roof.AddComponent<BoxCollider>().size = new Vector3(4f, 0.2f, 4f);
        EngineHost.Run(1.1f);
        Assert.Equal(0f, rain.intensity);
        Assert.False(rain.sndRain.isPlaying);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void SeaDarkensTheSkyMusicFollowsTheHourAndIKFollowsItsSetting()
    {
        StartNewGame();
        var player = UserControlPerson.instance;
        var start = player.position;
        // 58 units below the start puts the player under the sea, where the day colour goes to 0.
        // Back at the start, the night ambient is 1.
        player.position = start + Vector3.down * 58f;
        EngineHost.Step(2);
        Assert.Equal(0f, TOD_Sky.Instance.Day.ColorMultiplier);
        player.position = start;
        EngineHost.Step(2);
        Assert.Equal(1f, TOD_Sky.Instance.Night.AmbientMultiplier);

        TOD_Sky.Instance.Cycle.Hour = 12f;
        EngineHost.Step();
        var music = Object.FindObjectOfType<MusicController>().musics;
        // At noon the first track plays at half the music volume, and the second is silent.
        Assert.Equal(MyMusic.volume * 0.5f, music[0].clip.audio.volume, 2);
        Assert.Equal(0f, music[1].clip.audio.volume);

        MyGameManager.useIK = false;
        // UpdateUseIK applies the flag, so with it off the grounder is disabled.
        WorldEvents.UpdateUseIK();
        Assert.False(player.GetComponent<RootMotion.FinalIK.Grounder>().enabled);

        // The cave's mesh is turned inside out, and its collider takes it.
        var cave = Object.FindObjectOfType<ReverseNormals>().GetComponent<MeshFilter>().mesh;
        // The first normal points down and the first triangle starts with indices 1, 0, the
        // reversed winding. The collider shares that same mesh object.
        Assert.Equal((Vector3.down, 1, 0), (cave.normals[0], cave.GetTriangles(0)[0], cave.GetTriangles(0)[1]));
        Assert.Same(cave, Object.FindObjectOfType<ReverseNormals>().GetComponent<MeshCollider>().sharedMesh);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void TorchFlickersAndWearsOut()
    {
        StartNewGame();
        var player = MyPlayer.instance;
        int torches = player.items.GetItemCountByTemplateId(1000012);
        var torch = player.items.GetItemsTemplateId(1000012)[0];
        player.EquipItem(torch, true);
        // Durability 2 lets the wear be seen: 1 after 2.1 s, and after 3.5 s more one torch is
        // gone and its light is off.
        player.items.UpdateItemDurability(torch, 2);
        var light = Object.FindObjectOfType<Torch>().GetComponent<Light>();
        var seen = new System.Collections.Generic.HashSet<float>();
        // Over 50 frames the light must take more than ten different intensities, which is the
        // flicker.
        for (int i = 0; i < 50; i++)
        {
            EngineHost.Step();
            seen.Add(light.intensity);
        }
        Assert.True(seen.Count > 10);
        EngineHost.Run(2.1f);
        Assert.Equal(1, torch.itemDurability);
        EngineHost.Run(3.5f);
        Assert.Equal(torches - 1, player.items.GetItemCountByTemplateId(1000012));
        Assert.False(light.gameObject.activeInHierarchy);
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
