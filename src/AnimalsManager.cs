/*
 * Tracks wild animals the player fights and their respawn timers. GetAnimal lazily creates a
 * health record per object id unless that object is waiting to respawn. Attack lowers its hp and
 * reports a kill, and Remove moves a dead animal into the despawn list with a respawn deadline.
 * CheckSpawn later raises spawn events for deadlines that have passed, and AddItem rolls loot for
 * a template. The despawn list can be read and replaced for saving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimalsManager
{
    /// <summary>
    /// Each entry holds the absolute time at which that animal may come back.
    /// </summary>
    private List<ResourceDespawed> despawnResource = new List<ResourceDespawed>();
    private Dictionary<int, AttackAnimal> attackedAnimals = new Dictionary<int, AttackAnimal>();

    public AttackAnimal GetAnimal(int objectUniqueId, int templateId)
    {
        if (attackedAnimals.ContainsKey(objectUniqueId))
        {
            return attackedAnimals[objectUniqueId];
        }

        // Returns null for an animal that is waiting to respawn, so callers must check the result.
        if (isNotDespawned(objectUniqueId))
        {
            AttackAnimal animal = new AttackAnimal();
            animal.template = ParseObjects.instance.npcs.GetTemplateById(templateId);
            // A new record starts at the template's full max_hp.
            animal.hp = animal.template.stats.max_hp;

            attackedAnimals.Add(objectUniqueId, animal);
            return animal;
        }

        return null;
    }

    public bool isNotDespawned(int objectUniqueId)
    {
        return despawnResource.Find(r => r.id == objectUniqueId) == null;
    }

    public bool Attack(AttackAnimal animal, int damage)
    {
        if (animal == null) return false;

        animal.hp -= damage;
        WorldEvents.AttackObject(Localization.GetText("#" + animal.template.name), animal.hp, animal.template.stats.max_hp);

        // Example: hp 30 hit for 30 gives 0, which already counts as a kill.
        if (animal.hp <= 0)
            return true;

        return false;
    }

    public void Remove(int objectUniqueId)
    {
        // The id must be in attackedAnimals; the dictionary indexer throws otherwise.
        AttackAnimal animal = attackedAnimals[objectUniqueId];

        EventAnimalDespawn(objectUniqueId);
        attackedAnimals.Remove(objectUniqueId);

        // Stores now plus respawn_time, e.g. time 500 and respawn_time 120 give 620, the value
        // CheckSpawn compares against.
        despawnResource.Add(new ResourceDespawed(objectUniqueId, MyPlayer.instance.time + animal.template.properties.respawn_time));
    }

    public List<ResourceAddItem> AddItem(NPCTemplate template)
    {
        List<ResourceAddItem> items = new List<ResourceAddItem>();
        foreach (NPCTemplateDropItem item in template.drop_item)
        {
            // Integer Random.Range excludes its upper bound, hence the +1 so max_count itself can
            // be rolled.
            int count = UnityEngine.Random.Range(item.min_count, item.max_count + 1);
            // The roll is 0 to 99, so chance 100 always drops and 0 never does; the count is drawn
            // even when the roll fails.
            int chance = UnityEngine.Random.Range(0, 100);
            if (chance < item.chance)
            {
                items.Add(new ResourceAddItem(item.id, count));
            }
        }

        return items;
    }

    private void EventAnimalDespawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventAnimalDespawn(objectUniqueId));
    }

    public void CheckSpawn(long time)
    {
        // Walks backwards so RemoveAt does not shift entries that are still unvisited.
        for (int i = despawnResource.Count - 1; i >= 0; i--)
        {
            if (despawnResource[i].time <= time)
            {
                EventAnimalSpawn(despawnResource[i].id);
                despawnResource.RemoveAt(i);
            }
        }
    }

    private void EventAnimalSpawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventAnimalSpawn(objectUniqueId));
    }

    public List<ResourceDespawed> GetDespawed()
    {
        // Returns the live list, not a copy.
        return despawnResource;
    }

    public void SetDespawed(List<ResourceDespawed> despawed)
    {
        // Replaces the list reference, so later changes go into the passed list.
        despawnResource = despawed;
    }

}

public class AttackAnimal
{
    public int hp;
    public NPCTemplate template;
}
