/*
 * Holds the chest definitions read from the chests XML and builds a chest's random contents and
 * money from its type. Both public methods look the chest up by its type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("chests")]
public class ParseChests
{
    [XmlElement("chest")]
    public List<ChestTemplate> Chests = new List<ChestTemplate>();

    public List<SavePlayerItems> GetItemSave(int type)
    {
        List<ResourceAddItem> items = new List<ResourceAddItem>();
        foreach (NPCTemplateDropItem item in GetTemplate(type).drop_item)
        {
            // Chance is a percent: the roll runs from 0 to 99, so a chance of 25 passes 25 rolls
            // in 100. The + 1 makes max_count reachable, because the int form of Random.Range
            // excludes its top.
            if (UnityEngine.Random.Range(0, 100) < item.chance)
            {
                items.Add(new ResourceAddItem(item.id, UnityEngine.Random.Range(item.min_count, item.max_count + 1)));
            }
        }
        return PlayerItemsColection.ItemFoSave(items);
    }

    public ChestTemplateMoney GetMoney(int type)
    {
        ChestTemplateMoney money = new ChestTemplateMoney();
        money.amount = GetTemplate(type).money.amount;
        return money;
    }

    private ChestTemplate GetTemplate(int type)
    {
        return Chests.Find(c => c.type == type);
    }
}

public class ChestTemplate
{
    public int type;
    public ChestTemplateMoney money;
    [XmlElement]
    public NPCTemplateDropItem[] drop_item;
}
