/*
 * Tracks resource objects that are being harvested and those that have despawned. On first hit, an
 * object id gets a ResourcesAction fetched by tag from ParseObjects and cached under that id,
 * unless the id is still in the despawned list. DoAction subtracts damage from repeat_count.
 * CheckDespawn then moves a depleted object into the despawned list, stamped with the player's
 * current time, and raises EventResourceDespawn. CheckResources later raises EventResourceSpawn
 * for entries older than the timeout and drops them. AddItem rolls loot for a hit, with odds that
 * change over repeated actions.
 */
using System.Collections.Generic;

/*
 * Ресурсы в процессе добычи или уничтоженные
 */

public class ResourceManager
{
    private const long DESPAWN_TIMEOUT = 300;
    private float[] repeatChance = {1, 0.9f, 0.7f, 1};

    
    private List<ResourceDespawed> despawnResource = new List<ResourceDespawed>();
    private Dictionary<int, ResourcesAction> resourceActions = new Dictionary<int, ResourcesAction>();
    
    public ResourceManager()
    {
    }

    /// <summary>
    /// Returns the cached action for this id, or fetches and caches a new one. Returns null while
    /// the id is still despawned.
    /// </summary>
    public ResourcesAction GetResourceActions(int objectUniqueId, string tag)
    {
        if (resourceActions.ContainsKey(objectUniqueId))
        {
            return resourceActions[objectUniqueId];
        }
        else if (isNotDespawned(objectUniqueId))
        {
            var ra = ParseObjects.instance.resources.GetResourceAction(tag);

            resourceActions.Add(objectUniqueId, ra);
            return ra;
        }

        return null;
    }

    public bool isNotDespawned(int objectUniqueId)
    {
        return despawnResource.Find(r => r.id == objectUniqueId) == null;
    }

    public bool DoAction(ResourcesAction action, string tag, byte selectAction, int damage)
    {
        if (action == null)
        {
            return false;
        }
        
        if (action.id != selectAction)
        {
            //Коса можент рубить траву, но нужен топор что бы рубить деревья
            return false;
        }

        // repeat_count may go below zero, and CheckDespawn treats any value at or below zero as
        // depleted.
        action.repeat_count -= damage;
        action.action_count += 1;

        WorldEvents.AttackObject(Localization.GetText("#" + tag), action.repeat_count, action.repeat_max);

        return true;
    }

    public void CheckDespawn(ResourcesAction action, int objectUniqueId)
    {
        // Despawn happens only when the template enables it; otherwise a depleted action stays
        // cached under its id.
        if (action.repeat_count <= 0 && action.despawn != null && action.despawn.enable)
        {
            GenEventResourceDespawn(objectUniqueId);
            resourceActions.Remove(objectUniqueId);
            despawnResource.Add(new ResourceDespawed(objectUniqueId, MyPlayer.instance.time));
        }
    }

    public List<ResourceAddItem> AddItem(ResourcesAction action, byte weapon)
    {
        var roll = UnityEngine.Random.Range(0, 100);
        // Assumes action_count is at least 1, as DoAction leaves it. The multiplier cycles through
        // repeatChance: hits 1 to 4 use 1, 0.9, 0.7 and 1, and hit 5 starts over at 1.
        var repeatCount = (action.action_count - 1) % repeatChance.Length;
        var repeatChanceWithCount = repeatChance[repeatCount];

        var resultList = new List<ResourceAddItem>();

        //Выбираем действие
        var addItems = action.add_item;
        var index = UnityEngine.Random.Range(0, addItems.Length);
        var actionAddItem = addItems[index];

        //Выбираем шанс
        var chance = 0f;
        // Weapon values 0, 1 and 2 pick the chance field; any other value leaves chance at 0.
        switch(weapon)
        {
            case 0:
                chance = actionAddItem.chance;
                break;
            case 1:
                chance = actionAddItem.chance_other;
                break;
            case 2:
                chance = actionAddItem.chance_arm;
                break;
        }

        //Уменьшаем в зависимости от количества
        chance *= repeatChanceWithCount;

        // The integer roll is 0 to 99. For example, a chance of 50 on the third hit becomes 35, so
        // rolls 0 through 35 succeed.
        bool canAddItem = chance >= roll;

        if (!canAddItem)
        {
            // A failed roll returns null rather than an empty list.
            return null;
        }

        int itemCount = 1;
        if (weapon == 0)
        {
            // The integer Range excludes its upper bound, so the +1 lets max_count be drawn. Other
            // weapon values always give exactly one item.
            itemCount = UnityEngine.Random.Range(actionAddItem.min_count, actionAddItem.max_count + 1);
        }

        resultList.Add(new ResourceAddItem(actionAddItem.item_id, itemCount));

        return resultList;
    }

    public bool ItemInAction(ResourcesAction action, int id)
    {
        var addItems = action.add_item;

        foreach (var item in addItems)
        {
            if (item.item_id == id)
            {
                return true;
            }
        }

        return false;
    }

    private void GenEventResourceDespawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventResourceDespawn(objectUniqueId));

    }

    public void CheckResources(long time)
    {
        // The loop walks backwards so that RemoveAt does not shift entries that have not been
        // checked yet.
        for (int i = despawnResource.Count - 1; i >= 0; i--)
        {
            var dif = time - despawnResource[i].time;

            // An entry despawned at time 1000 respawns at a check with time 1301 but not at 1300,
            // because the difference must exceed 300.
            if(dif > DESPAWN_TIMEOUT)
            {
                EventResourceSpawn(despawnResource[i].id);
                despawnResource.RemoveAt(i);
            }
        }
    }

    private void EventResourceSpawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventResourceSpawn(objectUniqueId));

    }


    /*
     * Save/Load
     */
    public List<ResourceDespawed> GetDespawed()
    {
        // Returns the live list itself, so changes made by the caller change despawn tracking.
        return despawnResource;
    }

    public void SetDespawed(List<ResourceDespawed> despawed)
    {
        // Adopts the given list as the despawn list, replacing the current one.
        despawnResource = despawed;
    }
}

[System.Serializable]
public class ResourceDespawed
{
    public int id;
    public long time;

    public ResourceDespawed(int id, long time)
    {
        this.id = id;
        this.time = time;
    }

}

public class ResourceAddItem
{
    public int id;
    public int count;

    public ResourceAddItem(int id, int count)
    {
        this.id = id;
        this.count = count;
    }
}
