/*
 * Keeps per-chest loot state and chest respawns. GetChest builds a ChestInteract from the chest
 * type's template the first time an object id is touched, then caches it. Once its item list is
 * empty, CheckDestroy raises a despawn event and records the despawn moment. CheckSpawn raises a
 * spawn event once more than DESPAWN_TIMEOUT time units have passed. Both collections can be read
 * and replaced for saving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChestManager
{
    /// <summary>
    /// Compared against the difference between the current time and the recorded despawn time in
    /// CheckSpawn.
    /// </summary>
    const long DESPAWN_TIMEOUT = 300;

    private List<ResourceDespawed> despawnObject = new List<ResourceDespawed>();
    private Dictionary<int, ChestInteract> interactObject = new Dictionary<int, ChestInteract>();

    public ChestInteract GetChest(int type, int objectUniqueId)
    {
        if (interactObject.ContainsKey(objectUniqueId))
        {
            return interactObject[objectUniqueId];
        }

        // Returns null while the chest sits in the despawn list.
        if (isNotDespawned(objectUniqueId))
        {
            ChestInteract chest = new ChestInteract();
            chest.type = type;
            chest.objectUniqueId = objectUniqueId;
            chest.items = ParseObjects.instance.chest.GetItemSave(type);
            chest.money = ParseObjects.instance.chest.GetMoney(type);

            interactObject.Add(objectUniqueId, chest);
            return chest;
        }

        return null;
    }

    public bool isNotDespawned(int objectUniqueId)
    {
        return despawnObject.Find(r => r.id == objectUniqueId) == null;
    }

    public void CheckDestroy(ChestInteract chest)
    {
        // Only the item count decides here; remaining money does not keep the chest alive.
        if (chest.items.Count <= 0)
        {
            EventDespawn(chest.objectUniqueId);

            interactObject.Remove(chest.objectUniqueId);
            // This stores the despawn moment itself; the timeout is added only when CheckSpawn
            // compares.
            despawnObject.Add(new ResourceDespawed(chest.objectUniqueId, MyPlayer.instance.time));
        }
    }

    private void EventDespawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventChestDespawn(objectUniqueId));
    }

    public void CheckSpawn(long time)
    {
        // Backwards so RemoveAt does not skip entries.
        for (int i = despawnObject.Count - 1; i >= 0; i--)
        {
            long diff = time - despawnObject[i].time;
            // Strictly greater: a chest despawned at 1000 returns at the first check with time
            // 1301 or later.
            if (diff > DESPAWN_TIMEOUT)
            {
                EventSpawn(despawnObject[i].id);
                despawnObject.RemoveAt(i);
            }
        }
    }

    private void EventSpawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventChestSpawn(objectUniqueId));
    }

    public List<ResourceDespawed> GetDespawed()
    {
        return despawnObject;
    }

    public void SetDespawed(List<ResourceDespawed> despawed)
    {
        despawnObject = despawed;
    }

    public Dictionary<int, ChestInteract> GetInteractObject()
    {
        // Returns the live dictionary, not a copy.
        return interactObject;
    }

    public void SetInteractObject(Dictionary<int, ChestInteract> dict)
    {
        interactObject = dict;
    }
}

[System.Serializable]
public class ChestInteract
{
    public int type;
    public int objectUniqueId;
    public bool isOpen;

    public List<SavePlayerItems> items;
    public ChestTemplateMoney money;
}
