/*
 * Item definitions read by XML serialization, with helpers for localized name, description, icon
 * and stat lookup. An item carries flags, actions and stats, each action or stat pairing a
 * StatEnum with a float value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class ItemTemplate
{
    public int itemId;
    public string itemName;
    public string type = string.Empty;
    public string slot = string.Empty;
    public int max_stack = 1;
    public int durability;
    public ItemTemplateProperties properties = new ItemTemplateProperties();
    /// <summary>
    /// XmlElement on a list makes each entry a repeated element directly inside the item, with no
    /// wrapper element.
    /// </summary>
    [XmlElement]
    public List<ItemActions> actions = new List<ItemActions>();
    [XmlElement]
    public List<ItemStat> stats = new List<ItemStat>();

    public string GetName()
    {
        return itemName;
    }

    public string GetNameLocalization()
    {
        // The key is "#GameIcon" plus the item name; a missing text returns the key itself.
        return Localization.GetText("#GameIcon" + itemName);
    }

    public string GetDescriptionLocalization()
    {
        return Localization.GetText("#GameIcon" + itemName + "Info");
    }

    public Sprite GetIcon()
    {
        // Loads from Resources by item name; null when no such sprite exists.
        return MyLoad.sprite("UI/Icons/" + itemName);
    }

    public int getStatValue(StatEnum stat)
    {
        ItemStat res = stats.Find(s => s.name == stat);
        // The first stat of that name is used; a missing stat gives 0, and the cast truncates
        // toward zero, so 2.9 gives 2.
        return res == null ? 0 : (int)res.value;
    }
}

public class ItemTemplateProperties
{
    public bool is_for_equip;
    public bool is_for_use;
    public bool is_for_stone;
    public bool is_for_tree;
    public bool is_for_build;
}

public class ItemActions
{
    public StatEnum stat;
    public float value;
}

public class ItemStat
{
    public StatEnum name;
    public float value;
}
