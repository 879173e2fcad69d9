/*
 * Keeps the player's dropped-item boxes by id and announces them through WorldEvents. Add stores a
 * new box under the lowest free id and raises a drop; CheckDestroy removes a box once its items
 * are gone; Load re-announces every stored box; Clear announces the removal of all of them and
 * empties the store.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropBoxManager
{
    public Dictionary<int, DropBox> boxs = new Dictionary<int, DropBox>();

    public DropBoxManager()
    {
        // A static handler is added once and always fills the current player's boxes.
        Events.instance.AddListener<EventPlayerDropItem>(PlayerDropItemListener);
    }

    static void PlayerDropItemListener(EventPlayerDropItem arg)
    {
        // The box is placed at the player's position at the time of the drop.
        MyPlayer.instance.dropBox.Add(arg.items, UserControlPerson.instance.position);
    }

    public void Add(List<SavePlayerItems> items, Vector3 pos)
    {
        // An empty item list creates no box.
        if (items.Count <= 0)
            return;

        DropBox box = new DropBox();
        // Takes the lowest unused id from 1: with ids 1, 2 and 4 taken, the new box gets 3.
        box.id = 1;
        while (boxs.ContainsKey(box.id))
            box.id++;
        box.pos = pos;
        // The list is stored as passed, not copied.
        box.items = items;

        boxs.Add(box.id, box);
        WorldEvents.DropItem(box);
    }

    public DropBox Get(int id)
    {
        // Throws KeyNotFoundException for an unknown id.
        return boxs[id];
    }

    public void CheckDestroy(DropBox box)
    {
        // A box stays while it still holds items.
        if (box.items.Count > 0)
            return;

        boxs.Remove(box.id);
        WorldEvents.DropItemDestroy(box.id);
    }

    public void Load()
    {
        foreach (DropBox box in boxs.Values)
            WorldEvents.DropItem(box);
    }

    public void Clear()
    {
        // Handlers must not change boxs here, since it is being enumerated.
        foreach (int id in boxs.Keys)
            WorldEvents.DropItemDestroy(id);

        boxs.Clear();
    }
}
