/*
 * Plays a chest's open and close animations and, one second after opening, reports the chest's
 * build-block id through WorldEvents. Opening subscribes to the loot-close event, so closing the
 * loot view plays the close animation and drops that subscription.
 */
using Survival.Building;
using UnityEngine;

public class PlayerChest : MonoBehaviour {

    private Animator _anim;
    private BuildBlock _buildBlock;

    /// <summary>
    /// Looks up the Animator on first use and caches it, as buildBlock does for BuildBlock.
    /// </summary>
    private Animator anim
    {
        get
        {
            if (this._anim == null)
            {
                this._anim = GetComponent<Animator>();
            }
            return this._anim;
        }
    }
    private BuildBlock buildBlock
    {
        get
        {
            if (this._buildBlock == null)
            {
                this._buildBlock = GetComponent<BuildBlock>();
            }
            return this._buildBlock;
        }
    }
    
    public void Open()
    {
        Invoke("InvokeOpen", 1f);
        anim.Play("Open");
        
        Events.instance.AddListener<EventLootClose>(ListenerLootClose);
    }

    void InvokeOpen()
    {
        WorldEvents.PlayerChestOpen(buildBlock.uniqueId);
    }
    
    public void Close()
    {
        anim.Play("Close");
        Events.instance.RemoveListener<EventLootClose>(ListenerLootClose);
    }

    void ListenerLootClose(EventLootClose arg)
    {
        Close();
    }
}
