/*
 * Defines the game's world events and WorldEvents, whose static helpers each build a new event
 * from their arguments and pass it to Events.instance.Raise. A call reaches only listeners
 * registered for that exact class and does nothing if there are none. Every event class here
 * derives from WorldEvents except EventUpdateWorldCell, which derives from GameEvent directly;
 * this matters only to listeners, because dispatch ignores base classes. Events carry their data
 * in public fields set by constructors, and the helpers check none of their arguments.
 */
using System.Collections.Generic;
using DG.Tweening;
using Survival.Building;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A listener registered for WorldEvents catches none of the events below, because Raise matches
/// the exact runtime type.
/// </summary>
public class WorldEvents : GameEvent {

    #region System
    public static void SystemMsg(string msg) {
        // msg goes into the event unchanged; null is accepted and passed on.
        Events.instance.Raise(new EventSystemMsg(msg));
    }

    public static void UpdateUseIK() {
        Events.instance.Raise(new EventUpdateUseIK());
    }

    #endregion

    #region Objects
    public static void UpdateWorldCell(Transform WorldCell, bool isLoad) {
        // Raises EventUpdateWorldCell, the one event here whose base is GameEvent; isLoad is
        // passed through as given.
        Events.instance.Raise(new EventUpdateWorldCell(WorldCell, isLoad));
    }
    #endregion


    #region Player

    #region Items
    /// <summary>
    /// The four item helpers pass on the same PlayerItemsTemplate reference they receive; nothing
    /// is copied.
    /// </summary>
    public static void ItemEqip(PlayerItemsTemplate item) {
        Events.instance.Raise(new EventItemEqip(item));
    }
    public static void ItemUpdateCount(PlayerItemsTemplate item, int delta) {
        // delta is passed through as given, with no range or sign check.
        Events.instance.Raise(new EventItemUpdateCount(item, delta));
    }
    public static void ItemUpdateDurability(PlayerItemsTemplate item) {
        Events.instance.Raise(new EventItemUpdateDurability(item));
    }
    public static void ItemDelete(PlayerItemsTemplate item) {
        Events.instance.Raise(new EventItemDelete(item));
    }
    #endregion

    #region Balance
    public static void UpdateBalance() {
        Events.instance.Raise(new EventUpdateBalance());
    }

    public static void RewardGold(int count) {
        // count reaches EventRewardGold.count unchanged; zero and negative values are not filtered
        // out.
        Events.instance.Raise(new EventRewardGold(count));
    }
    #endregion

    #region Events for camera
    public static void PlayerDie() {
        // PlayerDie and PlayerAttacked raise events without fields, so each is only a signal.
        Events.instance.Raise(new EventPlayerDie());
    }

    public static void PlayerAttacked() {
        Events.instance.Raise(new EventPlayerAttacked());
    }
    #endregion

    #region DropItem
    public static void DropItem(DropBox box) {
        // DropItem and LootOpenBox both carry a DropBox but use separate classes, so each reaches
        // only its own listeners.
        Events.instance.Raise(new EventDropItem(box));
    }

    public static void PlayerDropItem(List<SavePlayerItems> items) {
        // The event stores the list reference itself, not a copy, so listeners and the caller
        // share one list.
        Events.instance.Raise(new EventPlayerDropItem(items));
    }
    #endregion

    #region LootBox
    public static void LootOpenBox(DropBox box) {
        Events.instance.Raise(new EventLootOpenBox(box));
    }

    public static void LootOpenChest(ChestInteract chest) {
        Events.instance.Raise(new EventLootOpenChest(chest));
    }

    public static void PlayerChestOpen(int id) {
        // Raises EventPlayerChestOpen carrying only the id; EventLootOpenChest is the event that
        // carries the ChestInteract.
        Events.instance.Raise(new EventPlayerChestOpen(id));
    }

    public static void LootClose() {
        Events.instance.Raise(new EventLootClose());
    }

    public static void DropItemDestroy(int id) {
        Events.instance.Raise(new EventDropItemDestroy(id));
    }
    #endregion


   

    #region Skills
    public static void NewSkill(SkillsEnum skill) {
        Events.instance.Raise(new EventNewSkill(skill));
    }


    public static void UseSkill(SkillsEnum skill) {
        Events.instance.Raise(new EventUseSkill(skill));
    }


    public static void AttackObject(string name, float curValue, float maxValue) {
        // Nothing checks that curValue lies within 0..maxValue; listeners get the three values as
        // passed.
        Events.instance.Raise(new EventAttackObject(name, curValue, maxValue));
    }
    #endregion

    public static void PlayerRotate(bool isRotating) {
        // Each call raises an event, so calling this every frame notifies listeners every frame
        // even when isRotating stays the same.
        Events.instance.Raise(new EventPlayerRotate(isRotating));
    }

    #endregion

    #region Resources
    public static void BuildingSpawn(BuildingTemplate building) {
        // This region raises only building events; the resource, animal and chest events below
        // have no helper here.
        Events.instance.Raise(new EventBuildingSpawn(building));
    }

    public static void BuildingDespawn(int id) {
        Events.instance.Raise(new EventBuildingDespawn(id));
    }
    #endregion

    #region Quest
    public static void QuestComplete(int id) {
        // id reaches EventQuestComplete.id unchanged.
        Events.instance.Raise(new EventQuestComplete(id));
    }
    #endregion


    #region Settings
    public static void SetCameraSesitivity(int value) {
        // The spelling Sesitivity carries over into the event's field name, which listeners read.
        Events.instance.Raise(new EventCameraSesitivity(value));
    }
    #endregion

    #region UpdateInfo


    public static void UpdateHP() {
        // The HP, food and energy updates carry no data; a listener gets only the signal.
        Events.instance.Raise(new EventUpdateHP());
    }
    public static void UpdateFood() {
        Events.instance.Raise(new EventUpdateFood());
    }
    public static void UpdateEnergy() {
        Events.instance.Raise(new EventUpdateEnergy());
    }
    #endregion

    #region InAppPurchase
    public static void BuyItem(string name) {
        Events.instance.Raise(new EventBuyItem(name));
    }
    public static void BuyProduct(Product prod) {
        // Product comes from Unity IAP and is passed by reference.
        Events.instance.Raise(new EventBuyProduct(prod));
    }
    #endregion


    public static void SaveBedPosition() {
        // SaveBedPosition, ShowShare, ShowRateUs, TargetFind, TutorialNextStep and VideoNotLoad
        // all raise events without fields.
        Events.instance.Raise(new EventSaveBedPosition());
    }


    public static void ShowShare() {
        Events.instance.Raise(new EventShowShare());
    }
    public static void ShowRateUs() {
        Events.instance.Raise(new EventShowRateUs());
    }

    public static void TargetFind() {
        Events.instance.Raise(new EventTargetFind());
    }

    public static void TutorialNextStep() {
        Events.instance.Raise(new EventTutorialNextStep());
    }

    public static void VideoNotLoad() {
        Events.instance.Raise(new EventVideoNotLoad());
    }
}

#region System
public class EventSystemMsg : WorldEvents {
    public string msg;

    public EventSystemMsg(string msg) {
        this.msg = msg;
    }
}

public class EventRewardGold : WorldEvents {
    public int count;

    public EventRewardGold(int count) {
        this.count = count;
    }
}
public class EventBuyItem : WorldEvents {
    public string name;

    public EventBuyItem(string name) {
        this.name = name;
    }
}
public class EventBuyProduct : WorldEvents {
    public Product prod;

    public EventBuyProduct(Product prod) {
        this.prod = prod;
    }
}

/// <summary>
/// These events have no fields; listeners learn only that the event happened.
/// </summary>
public class EventVideoNotLoad : WorldEvents {
}

public class EventTutorialNextStep : WorldEvents {
}

public class EventTargetFind : WorldEvents {
}


public class EventShowShare : WorldEvents {
}
public class EventSaveBedPosition : WorldEvents {
}
public class EventShowRateUs : WorldEvents {
}

public class EventUpdateUseIK : WorldEvents {
}
#endregion

#region Worlds
/// <summary>
/// Derives from GameEvent, not WorldEvents like its neighbours; its fields hold the cell's
/// Transform and the load flag.
/// </summary>
public class EventUpdateWorldCell : GameEvent {
    public Transform WorldCell;
    public bool isLoad;


    public EventUpdateWorldCell(Transform WorldCell, bool isLoad) {
        this.WorldCell = WorldCell;
        this.isLoad = isLoad;
    }
}
#endregion


#region Player
#region Items
public class EventItemEqip : WorldEvents {
    public PlayerItemsTemplate item;
    
    public EventItemEqip (PlayerItemsTemplate item) {
        this.item = item;
    }
}

public class EventItemUpdateCount : WorldEvents {
    public PlayerItemsTemplate item;
    public int delta;
    
    public EventItemUpdateCount (PlayerItemsTemplate item, int delta) {
        this.item = item;
        this.delta = delta;
    }
}

public class EventItemUpdateDurability : WorldEvents {
    public PlayerItemsTemplate item;
    
    public EventItemUpdateDurability (PlayerItemsTemplate item) {
        this.item = item;
    }
}

public class EventItemDelete : WorldEvents {
    public PlayerItemsTemplate item;
    public EventItemDelete (PlayerItemsTemplate item) {
        this.item = item;
    }
}

#endregion

#region Balance

public class EventUpdateBalance : WorldEvents {
}
#endregion

#region Events for camera
public class EventPlayerDie : WorldEvents {
}

public class EventPlayerAttacked : WorldEvents {
}
#endregion

#region Skills
/// <summary>
/// EventNewSkill and EventUseSkill carry the same SkillsEnum field, and listeners tell them apart
/// only by class, since Raise matches the exact type.
/// </summary>
public class EventNewSkill : WorldEvents {
    public SkillsEnum skill;

    public EventNewSkill(SkillsEnum skill) {
        this.skill = skill;
    }
}

public class EventUseSkill : WorldEvents {
    public SkillsEnum skill;

    public EventUseSkill(SkillsEnum skill) {
        this.skill = skill;
    }
}


public class EventAttackObject : WorldEvents {
    public string name;
    public float curValue;
    public float maxValue;

    public EventAttackObject(string name, float curValue, float maxValue) {
        this.name = name;
        this.curValue = curValue;
        this.maxValue = maxValue;
    }
}
#endregion

#region Rotate
public class EventPlayerRotate : WorldEvents {
    public bool isRotating;

    public EventPlayerRotate(bool isRotating) {
        this.isRotating = isRotating;
    }
}
#endregion

#region DropItem
public class EventDropItem : WorldEvents {
    public DropBox box;

    public EventDropItem(DropBox box) {
        this.box = box;
    }
}

public class EventPlayerDropItem : WorldEvents {
    /// <summary>
    /// The caller's list is shared, and a null list stays null.
    /// </summary>
    public List<SavePlayerItems> items;

    public EventPlayerDropItem(List<SavePlayerItems> items) {
        this.items = items;
    }
}
#endregion

#region DropItemDestroy
public class EventDropItemDestroy : WorldEvents {
    public int id;

    public EventDropItemDestroy(int id) {
        this.id = id;
    }
}
public class EventPlayerChestOpen : WorldEvents {
    public int id;

    public EventPlayerChestOpen(int id) {
        this.id = id;
    }
}
#endregion

#region LootBox
public class EventLootOpenChest : WorldEvents {
    public ChestInteract chest;

    public EventLootOpenChest (ChestInteract chest) {
        this.chest = chest;
    }
}

public class EventLootOpenBox : WorldEvents {
    public DropBox box;

    public EventLootOpenBox(DropBox box) {
        this.box = box;
    }
}

/// <summary>
/// Closing loot carries no reference, so it doesn't say which box or chest was closed.
/// </summary>
public class EventLootClose : WorldEvents {
}
#endregion

#endregion

#region Resources

#region Resource
// Resources
public class EventResourceSpawn : WorldEvents {
    /// <summary>
    /// The resource, animal and chest spawn and despawn events have no helper in WorldEvents; raise
    /// them by passing a new instance to Events.instance.Raise.
    /// </summary>
    public int objectUniqueId;

    public EventResourceSpawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}

public class EventResourceDespawn : WorldEvents {
    public int objectUniqueId;

    public EventResourceDespawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}

public class EventResourcesDespawned : WorldEvents {
    /// <summary>
    /// No constructor sets this field, so it stays null until a caller assigns it after creating
    /// the event.
    /// </summary>
    public int[] objectsUniqueId;
}

#endregion

#region Animal
public class EventAnimalSpawn : WorldEvents {
    public int objectUniqueId;

    public EventAnimalSpawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}

public class EventAnimalDespawn : WorldEvents {
    public int objectUniqueId;

    public EventAnimalDespawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}
#endregion

#region Chest
public class EventChestSpawn : WorldEvents {
    public int objectUniqueId;

    public EventChestSpawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}

public class EventChestDespawn : WorldEvents {
    public int objectUniqueId;

    public EventChestDespawn(int objectUniqueId) {
        this.objectUniqueId = objectUniqueId;
    }
}

public class EventChestDespawned : WorldEvents {
    /// <summary>
    /// As in EventResourcesDespawned, this stays null until assigned.
    /// </summary>
    public int[] objectsUniqueId;
}
#endregion

#region Building System
public class EventBuildingSpawn : WorldEvents {
    /// <summary>
    /// Holds the BuildingTemplate reference itself, while BuildingDespawn identifies a building
    /// only by its int id.
    /// </summary>
    public BuildingTemplate building;

    public EventBuildingSpawn(BuildingTemplate building) {
        this.building = building;
    }
}

public class EventBuildingDespawn : WorldEvents {
    public int id;

    public EventBuildingDespawn(int id) {
        this.id = id;
    }
}
#endregion
#endregion


#region Quest
public class EventQuestComplete : WorldEvents {
    public int id;

    public EventQuestComplete(int id) {
        this.id = id;
    }
}
#endregion


#region Settings
public class EventCameraSesitivity : WorldEvents {
    public int sesitivity;

    public EventCameraSesitivity(int sesitivity) {
        this.sesitivity = sesitivity;
    }
}

#endregion


#region Info
/// <summary>
/// These three info events have no fields; each Update helper raises a new empty instance.
/// </summary>
public class EventUpdateHP : WorldEvents {
}
public class EventUpdateFood : WorldEvents {
}
public class EventUpdateEnergy : WorldEvents {
}
#endregion
