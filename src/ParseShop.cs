/*
 * Shop products read from the shop XML. GetTemplatesType filters by type, and also by group only
 * when a group is given.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("shop")]
public class ParseShop
{
    [XmlElement("product")]
    public List<ShopTemplate> Templates = new List<ShopTemplate>();

    public ShopTemplate GetTemplate(string name)
    {
        return Templates.Find(t => t.name == name);
    }

    public List<ShopTemplate> GetTemplatesType(ShopItemType type, string group = null)
    {
        return Templates.FindAll(t => t.type == type && (group == null || t.group == group));
    }
}
