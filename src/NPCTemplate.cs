/*
 * NPC definitions read by XML serialization: properties, stats, AI flag and drop entries.
 */
using System.Xml.Serialization;

public class NPCTemplate
{
    public int npc_id;
    public string name;
    public NPCTemplateProperties properties;
    public NPCTemplateStats stats;
    public NPCTemplateAi ai;
    /// <summary>
    /// Each drop entry is a repeated element directly inside the NPC, with no wrapper.
    /// </summary>
    [XmlElement]
    public NPCTemplateDropItem[] drop_item;
}

public class NPCTemplateProperties
{
    public float stopping_distance;
    public float danger_distance;
    public float spawn_radius;
    public float despawn_delay;
    public int respawn_time;
}

public class NPCTemplateStats
{
    public int max_hp;
    public float run_speed;
    public float walk_speed;
    public float attack;
    public float attack_speed;
}

public class NPCTemplateAi
{
    public bool aggressive;
}

public class NPCTemplateDropItem
{
    public int id;
    public int min_count;
    public int max_count;
    public int chance;
}
