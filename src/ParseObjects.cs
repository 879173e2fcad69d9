/*
 * A lazily created singleton that deserializes seven XML text assets from Resources into one field
 * each. The field initializers all run on the first access to instance, so every file is parsed
 * then.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class ParseObjects
{
    public ParseItems items = Load<ParseItems>("data/items");
    public ParseRecipes recipes = Load<ParseRecipes>("data/recipes");
    public ParseNpcs npcs = Load<ParseNpcs>("data/npcs");
    public ParseResources resources = Load<ParseResources>("data/resources");
    public ParseChests chest = Load<ParseChests>("data/chests");
    public ParseQuests quest = Load<ParseQuests>("data/quests");
    public ParseShop shop = Load<ParseShop>("data/shop");

    private static ParseObjects _instance;

    public static ParseObjects instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ParseObjects();
            }
            return _instance;
        }
    }

    private static T Load<T>(string path)
    {
        // Resources paths leave out the file extension, so "data/items" finds a text asset such as
        // data/items.xml inside a Resources folder.
        TextAsset asset = Resources.Load<TextAsset>(path);
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
