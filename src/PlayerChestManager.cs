using System.Collections.Generic;

public class PlayerChestManager
{
    public Dictionary<int, DropBox> boxs = new Dictionary<int, DropBox>();
}
