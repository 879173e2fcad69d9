/*
 * Keeps the player's storage boxes by id; Get creates an empty box the first time an id is asked
 * for.
 */
using System.Collections.Generic;

public class PlayerChestManager
{
    public Dictionary<int, DropBox> boxs = new Dictionary<int, DropBox>();

    public DropBox Get(int id)
    {
        if (!boxs.ContainsKey(id))
            boxs.Add(id, new DropBox { id = id, items = new List<SavePlayerItems>() });
        return boxs[id];
    }
}
