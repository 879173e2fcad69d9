/*
 * One shop product as read from XML, with its price, type, group, display properties, and money
 * and item entries. The [XmlElement] arrays are read from repeated elements that have no wrapper.
 */
using System.Xml.Serialization;

public class ShopTemplate
{
    public int id;
    public string name;
    public ShopItemType type;
    public string group;
    public float cost;
    public bool isNoAds;
    public ShopTemplateProperties properties;
    [XmlElement]
    public ShopTemplateMoney[] money;
    [XmlElement]
    public ShopTemplateItem[] items;
}

public class ShopTemplateProperties
{
    public string icon;
    public string name;
}

public class ShopTemplateMoney
{
    public int amount;
}

public class ShopTemplateItem
{
    public int id;
    public int amount;
}
