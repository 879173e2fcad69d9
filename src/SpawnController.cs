/*
 * Base for controllers that track a set of unique world objects and spawn, despawn, hide or show
 * them by id. Init starts a coroutine that calls CheckSpawn at once and then every WAIT_TIME
 * seconds, runs the AddListener hook, and fills the list. The list is filled either once from the
 * whole scene or, with LoadPart, as world cells load and unload. Subclasses supply the object
 * type, event wiring and despawn records through the virtual hooks. The by-id helpers look only in
 * objects, so an object not yet in the list is skipped without error.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SpawnController : MonoBehaviour
{
    const float WAIT_TIME = 5;

    public bool LoadPart;

    public List<UniqueObject> objects = new List<UniqueObject>();

    public void Init()
    {
        StartCoroutine(CheckTimeSpawn());
        AddListener();
        if (LoadPart)
        {
            Events.instance.AddListener<EventUpdateWorldCell>(ActionUpdateObjectsList);
        }
        else
        {
            FillObjects();
        }
    }

    void OnDestroy()
    {
        if (LoadPart)
        {
            Events.instance.RemoveListener<EventUpdateWorldCell>(ActionUpdateObjectsList);
        }
        RemoveListener();
    }

    void ActionUpdateObjectsList(EventUpdateWorldCell res)
    {
        if (res.isLoad)
        {
            AddObjects(res.WorldCell);
        }
        else
        {
            RemoveObjects(res.WorldCell);
        }
    }


    public virtual void AddListener()
    {

    }

    public virtual void RemoveListener()
    {

    }

    public virtual void FillObjects()
    {

    }

    /// <summary>
    /// Subclasses hide recorded despawns here, which reaches only objects already listed; with
    /// LoadPart, objects in cells loaded later are handled by AddObjects instead.
    /// </summary>
    public virtual void Load()
    {

    }

    public virtual void ShowDespawed()
    {

    }

    protected void HideStatickObject(int id)
    {
        UniqueObject obj = GetObjectById(id);
        if (obj)
        {
            obj.Hide();
        }
    }

    protected void ShowStatickObject(int id)
    {
        UniqueObject obj = GetObjectById(id);
        if (obj)
        {
            obj.Show();
        }
    }

    protected void DespawnStatickObject(int id)
    {
        UniqueObject obj = GetObjectById(id);
        if (obj)
        {
            obj.DespawnObject();
        }
    }

    protected void SpawnStatickObject(int id)
    {
        UniqueObject obj = GetObjectById(id);
        if (obj)
        {
            obj.SpawnObject();
        }
    }

    IEnumerator CheckTimeSpawn()
    {
        while (true)
        {
            CheckSpawn();
            yield return new WaitForSeconds(WAIT_TIME);
        }
    }

    public virtual void CheckSpawn() { }

    protected UniqueObject GetObjectById(int objectUniqueId)
    {
        // Skips destroyed entries and returns the first match, or null for an unknown id, which
        // the helpers above treat as nothing to do.
        return objects.Find(r => r != null && r.uniqueId == objectUniqueId);
    }

    void AddObjects(Transform Parent)
    {
        // Each loaded child is added even if already listed, and any child the subclass reports as
        // despawned is despawned at once, so a reloaded cell restores its earlier state.
        UniqueObject[] Items = GetChildren(Parent);
        if (Items == null)
            return;

        for (int i = 0; i < Items.Length; i++)
        {
            objects.Add(Items[i]);
            if (isDespawned(Items[i].uniqueId))
            {
                DespawnStatickObject(Items[i].uniqueId);
            }
        }
    }

    public virtual UniqueObject[] GetChildren(Transform Parent)
    {
        return null;
    }

    public virtual bool isDespawned(int objectUniqueId)
    {
        return false;
    }

    void RemoveObjects(Transform Parent)
    {
        UniqueObject[] Items = GetChildren(Parent);
        if (Items == null)
            return;

        for (int i = 0; i < Items.Length; i++)
        {
            // Removes every entry with the child's id, so duplicates left by repeated loads go as
            // well.
            objects.RemoveAll(r => r != null && r.uniqueId == Items[i].uniqueId);
        }
    }

    public List<Vector3> GetObjectPositions(string tag)
    {
        List<Vector3> positions = new List<Vector3>();
        for (int i = 0; i < objects.Count; i++)
        {
            // Collects positions only of listed objects whose tag equals the given one.
            if (objects[i].tag.CompareTo(tag) == 0)
            {
                positions.Add(objects[i].transform.position);
            }
        }
        return positions;
    }
}
