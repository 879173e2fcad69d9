/*
 * Recipe definitions read from the recipes XML. It can give the first recipe for a product item,
 * the first recipe with a given recipe id, or every recipe of a type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("recipes")]
public class ParseRecipes
{
    [XmlElement("recipe")]
    public List<RecipeTemplate> Recipes = new List<RecipeTemplate>();

    public RecipeTemplate FindRecipeByItemId(int itemId)
    {
        return Recipes.Find(r => r.product_item_id == itemId);
    }

    public RecipeTemplate GetRecipeById(int recipeId)
    {
        return Recipes.Find(r => r.recipe_id == recipeId);
    }

    public List<RecipeTemplate> GetRecipeTemplate(string type)
    {
        return Recipes.FindAll(r => r.type == type);
    }
}
