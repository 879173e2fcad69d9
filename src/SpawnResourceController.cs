/*
 * Binds SpawnController to world resources, with despawn records and respawn checks kept in
 * MyPlayer.instance.resources. Resource spawn and despawn events are forwarded by object id. Load
 * hides each recorded despawn and ShowDespawed reveals them again. With LoadPart, each loaded
 * cell's ResourceObject children, inactive ones included, join the list.
 */
using UnityEngine;
public class SpawnResourceController : SpawnController
{
    public override void AddListener()
    {
        base.AddListener();
        Events.instance.AddListener<EventResourceSpawn>(ActionSpawnStatickObject);
        Events.instance.AddListener<EventResourceDespawn>(ActionDespawnStatickObject);
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
        Events.instance.RemoveListener<EventResourceSpawn>(ActionSpawnStatickObject);
        Events.instance.RemoveListener<EventResourceDespawn>(ActionDespawnStatickObject);
    }

    public override void FillObjects()
    {
        base.FillObjects();
        // Scene-wide search used only when LoadPart is off; inactive resources are not found this
        // way.
        ResourceObject[] resources = FindObjectsOfType<ResourceObject>();
        for (int i = 0; i < resources.Length; i++)
        {
            objects.Add(resources[i]);
        }
    }

    public override void CheckSpawn()
    {
        base.CheckSpawn();
        // Unlike the animal and chest controllers this calls CheckResources; it runs on every base
        // tick with the player's current time.
        MyPlayer.instance.resources.CheckResources(MyPlayer.instance.time);
    }

    public override void Load()
    {
        base.Load();
        var despawn = MyPlayer.instance.resources.GetDespawed();
        for (int i = 0; i < despawn.Count; i++)
        {
            // A recorded id whose resource is not yet listed is skipped; with LoadPart such a
            // resource is despawned later, when its cell loads.
            HideStatickObject(despawn[i].id);
        }
    }

    public override void ShowDespawed()
    {
        var despawn = MyPlayer.instance.resources.GetDespawed();
        for (int i = 0; i < despawn.Count; i++)
        {
            // Show calls the overridden Show, which resets _SliceAmount to 0 so a revealed
            // resource appears whole.
            ShowStatickObject(despawn[i].id);
        }
    }

    public override bool isDespawned(int objectUniqueId)
    {
        return !MyPlayer.instance.resources.isNotDespawned(objectUniqueId);
    }

    public override UniqueObject[] GetChildren(Transform Parent)
    {
        return Parent.GetComponentsInChildren<ResourceObject>(true);
    }

    void ActionSpawnStatickObject(EventResourceSpawn res)
    {
        SpawnStatickObject(res.objectUniqueId);
    }

    void ActionDespawnStatickObject(EventResourceDespawn res)
    {
        DespawnStatickObject(res.objectUniqueId);
    }
}
