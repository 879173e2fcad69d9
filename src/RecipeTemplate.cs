/*
 * One recipe as read from XML, with the item and count it makes and the ingredients it takes.
 * GetIcon returns the product item's icon.
 */
using System.Xml.Serialization;
using UnityEngine;

public class RecipeTemplate
{
    public int recipe_id;
    public string type;
    public int product_item_id;
    public int product_item_count = 1;
    [XmlElement]
    public Ingredients[] ingredient;

    public Sprite GetIcon()
    {
        return ParseObjects.instance.items.GetTemplateById(product_item_id).GetIcon();
    }
}

public class Ingredients
{
    public int item_id;
    public int item_count;
}
