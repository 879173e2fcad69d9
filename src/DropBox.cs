/*
 * Serializable dropped box: its id, position and remaining items.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DropBox
{
    public int id;
    public SerializableVector3 pos;
    public List<SavePlayerItems> items;
}
