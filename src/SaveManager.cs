/*
 * Coordinates save, load, new game and death handling by calling into the player singleton, the
 * user control singleton, the spawn controllers and the UI panels in a fixed order. Saving copies
 * the controller's position, rotation and camera mode into the player, saves the player and the
 * map, and then captures a screenshot at the end of the frame to store next to the save path. Load
 * and new game first unequip everything and re-show despawned objects, then apply fresh state, and
 * refresh world cells last. TakeScreanShot uses a flag so that only one capture runs at a time.
 */
using BelnoFen.Game.Controllers;
using Survival.Interface.Game.AfterResurrect;
using Survival.Interface.Game.Die;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.PlayerChest;
using Survival.Interface.Game.Quests;
using Survival.Interface.Game.Shop;
using Survival.Interface.Game.Tutorial;
using System;
using System.Collections;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public BelnoFen.Game.Utility.WorldCell.WorldToCellLoad cellLoader;

    public SpawnResourceController spawnResourceController;
    public SpawnAnimalController spawnAnimalController;
    public SpawnChestController spawnChestController;
    public SpawnBuildingController spawnBuildingController;
    public PanelLoot panelLoot;
    public PanelSavePosition panelSave;
    public PanelPlayerChest panelPlayerChest;
    public PanelShopGold panelShopGold;
    public PanelRateUs panelRateUs;
    public PanelInventoryFast panelInventoryFast;
    public SkillsController skillsController;
    public PanelAfterResurrect panelAfterResurrect;
    public PanelDie panelDie;
    public DropItems dropItem;
    public AutoSave autoSave;
    public PanelShare panelShare;
    public TutorialController tutorialController;
    public PanelMap map;
    public PanelQuests quests;

    private bool isSaveScreanShot = false;

    public void Start()
    {
        panelLoot.Init();
        panelSave.Init();
        panelPlayerChest.Init();
        panelShopGold.Init();
        panelRateUs.Init();
        spawnResourceController.Init();
        spawnAnimalController.Init();
        spawnChestController.Init();
        spawnBuildingController.Init();
        panelDie.Init();
        panelShare.Init();
        quests.Init();
    }

    public void SaveGame()
    {
        // Copies the controller's current transform and camera mode into the player before Save,
        // so the saved data holds them.
        MyPlayer.instance.savePosition = UserControlPerson.instance.position;
        MyPlayer.instance.saveRotation = UserControlPerson.instance.rotation;
        MyPlayer.instance.isFirst = UserControlPerson.instance.isFirst;

        MyPlayer.instance.Save();
        map.Save();

        // The capture runs in a coroutine and finishes after the frame ends, so it completes after
        // SaveGame has returned.
        StartCoroutine(TakeScreanShot(SaveScreanShot));

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void LoadGame()
    {    
        // Resets the current session's equipment and despawned objects before Load applies the
        // saved state on top.
        MyPlayer.instance.UnEquipAll();
        spawnResourceController.ShowDespawed();
        spawnAnimalController.ShowDespawed();
        spawnChestController.ShowDespawed();

        MyPlayer.instance.Load();
        // The saved transform is read only after Load, which is what fills these player fields.
        UserControlPerson.instance.position = MyPlayer.instance.savePosition;
        UserControlPerson.instance.rotation = MyPlayer.instance.saveRotation;
        UserControlPerson.instance.SetCamera(MyPlayer.instance.isFirst);
        skillsController.Load();
        panelInventoryFast.Load();
        spawnResourceController.Load();
        spawnAnimalController.Load();
        spawnChestController.Load();
        quests.Load();

        autoSave.Load();
        map.Load();

        // Altars are found in the scene on every load, and each one reloads its own state.
        var altars = FindObjectsOfType<AltarController>();
        foreach (AltarController altar in altars)
        {
            altar.Load();
        }


        // Cells are refreshed after the player has been placed at the loaded position.
        cellLoader.UpdateCells();
    }

    public void BtnResurrectClick()
    {
        // The player is revived only when the rewarded video call reports success; otherwise a
        // video-not-loaded event is raised.
        if (MyAppodeal.showRewardedVideo(0, "Resurrect"))
        {
            MyPlayer.instance.Resurrect();
            skillsController.Load();
            panelDie.Hide();
        }
        else
        {
            WorldEvents.VideoNotLoad();
        }
    }

    public void BtnMoveToBedClick()
    {
        // Unequipped items are dropped and then deleted from the inventory, leaving only equipped
        // items.
        MyPlayer.instance.DropNotEqip();
        MyPlayer.instance.DeleteNotEqip();

        // The death position is recorded before the player is moved.
        MyPlayer.instance.diePosition = UserControlPerson.instance.position;
        
        UserControlPerson.instance.SetCamera(MyPlayer.instance.isFirst);

        // A bed position of exactly Vector3.zero counts as no bed, so the player goes to the spawn
        // point instead.
        if (MyPlayer.instance.bedPosition == Vector3.zero)
        {
            UserControlPerson.instance.position = GetSpawnPoint.GetPoint();
            UserControlPerson.instance.rotation = Quaternion.Euler(GetSpawnPoint.GetRotation());
        }
        else
        {
            UserControlPerson.instance.position = MyPlayer.instance.bedPosition; 
            UserControlPerson.instance.rotation = Quaternion.Euler(Vector3.zero);
        }

        MyPlayer.instance.Resurrect();
        skillsController.Load();
        panelInventoryFast.Load();
        panelDie.Hide();
        cellLoader.UpdateCells();
        panelAfterResurrect.Show();
    }

    public void SetThirdPerson()
    {
        UserControlPerson.instance.SetCamera(false);
    }

    public void SetPlayerCamera()
    {
        UserControlPerson.instance.SetCamera(MyPlayer.instance.isFirst);
    }

    public void NewGame()
    {
        // The player is cleared and unequipped, and despawned objects are shown again, before the
        // new-game state is created.
        MyPlayer.instance.Clear();
        MyPlayer.instance.UnEquipAll();
        spawnResourceController.ShowDespawed();
        spawnAnimalController.ShowDespawed();
        spawnChestController.ShowDespawed();

        MyPlayer.instance.NewGame();
        UserControlPerson.instance.position = GetSpawnPoint.GetPoint();
        UserControlPerson.instance.rotation = Quaternion.Euler(GetSpawnPoint.GetRotation());
        skillsController.Load();
        panelInventoryFast.Load();
        spawnResourceController.Load();
        spawnAnimalController.Load();
        spawnChestController.Load();
        quests.Load();

        // Map fog is deleted before map.Load, so the map loads without the earlier fog.
        SaveLoad.DeleteMapFog();

        map.Load();

        var altars = FindObjectsOfType<AltarController>();
        foreach (AltarController altar in altars)
        {
            altar.Load();
        }

        tutorialController.ResetStep();
        // The sky cycle is reset to fresh parameters, and the weather is initialized again.
        TOD_Sky.Instance.Cycle = new TOD_CycleParameters();
        var weather = FindObjectOfType<TOD_Weather>();
        weather.Init();

        // The fresh state is written at once through SaveGame, which also takes a screenshot, and
        // cells are refreshed afterwards.
        SaveGame();
        cellLoader.UpdateCells();
    }

    private void SaveScreanShot(Texture2D tex)
    {
        var path = SaveLoad.GetCurrentPath() + "_Screen.png";
        SaveLoad.SaveTexture2D(tex, path);

        // The texture is destroyed once written, which frees it.
        Destroy(tex);
    }

    /// <summary>
    /// Take a shot at the end of the current frame
    /// </summary>
    public IEnumerator TakeScreanShot(Action<Texture2D> callback, int resize = 2)
    {
        // A capture already in progress makes later calls exit without invoking their callback.
        if (isSaveScreanShot)
        {
            yield break;
        }

        isSaveScreanShot = true;

        // Waiting for the end of the frame lets ReadPixels read the fully rendered screen.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        tex.Apply();

        // With resize 1, the full-size texture goes to the callback unchanged.
        if (resize == 1)
        {
            isSaveScreanShot = false;
            callback(tex);
            yield break;
        }

        // With the default resize of 2, GetPixels(2) reads mip level 2, which is a quarter of each
        // side and matches the division by 4: a 1920x1080 screen gives 480x270.
        var adjustedHeight = tex.height / (resize * resize);
        var adjustedWidth = tex.width / (resize * resize);

        var tempTexture = new Texture2D(adjustedWidth, adjustedHeight, TextureFormat.RGB24, false);
        tempTexture.SetPixels(tex.GetPixels(resize));
        tempTexture.Apply();
        Destroy(tex);

        // The flag is cleared before the callback runs, so the callback itself can start a new
        // capture.
        isSaveScreanShot = false;
        callback(tempTexture);
    }
}
