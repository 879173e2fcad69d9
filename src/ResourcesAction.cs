/*
 * The settings for acting on a resource: flags, repeat and action counts, a despawn option, and
 * the items it may give along with their chances. Copy is shallow, so every copy shares add_item
 * and despawn.
 */
using System.Xml.Serialization;

public class ResourcesAction
{
    public byte id;
    public bool is_stone;
    public bool is_tree;
    public bool use_hp;
    public int repeat_count;
    public int repeat_max;
    public int action_count;
    public ResourcesActionDespawn despawn;
    [XmlElement]
    public ResourcesActionAddItem[] add_item;

    public ResourcesAction Copy()
    {
        return (ResourcesAction)MemberwiseClone();
    }
}

public class ResourcesActionAddItem
{
    public int item_id;
    public int min_count;
    public int max_count;
    public float chance;
    public float chance_other;
    public float chance_arm;
}

public class ResourcesActionDespawn
{
    public bool enable;
}
