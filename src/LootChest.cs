/*
 * Runs a loot chest's life cycle. Spawning activates it, and despawning deactivates it one second
 * after the base despawn. Opening plays the open animation and subscribes to the loot-close event.
 * A second later it fetches the chest by type and unique id and raises the loot-open event, and a
 * loot-close event plays the close animation and unsubscribes.
 */
using Survival;
using Survival.Interface.Game;
using UnityEngine;

public class LootChest : UniqueObject
{
    private Animator _anim;
    /// <summary>
    /// The Animator is looked up on first use and then cached.
    /// </summary>
    private Animator anim
    {
        get
        {
            if (_anim == null)
            {
                _anim = GetComponent<Animator>();
            }
            return _anim;
        }
    }

    public override void SpawnObject()
    {
        base.SpawnObject();
        gameObject.SetActive(true);
    }

    public override void DespawnObject()
    {
        base.DespawnObject();
        // Invoke finds the method by its name string, so renaming Despawn stops the delayed
        // deactivation.
        Invoke("Despawn", 1);
    }

    void Despawn()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        Invoke("InvokeOpen", 1);
        anim.Play("Open");
        Events.instance.AddListener<EventLootClose>(ListenerLootClose);
    }

    void InvokeOpen()
    {
        ChestInteract res = MyPlayer.instance.chests.GetChest(typeId, uniqueId);
        WorldEvents.LootOpenChest(res);
    }

    public void Close()
    {
        anim.Play("Close");
        Events.instance.RemoveListener<EventLootClose>(ListenerLootClose);
    }

    private void ListenerLootClose(EventLootClose arg)
    {
        Close();
    }
}
