/*
 * Item definitions read from the items XML; GetTemplateById returns the first item with a matching
 * itemId.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("items")]
public class ParseItems
{
    [XmlElement("item")]
    public List<ItemTemplate> Items = new List<ItemTemplate>();

    public ItemTemplate GetTemplateById(int id)
    {
        return Items.Find(i => i.itemId == id);
    }
}
