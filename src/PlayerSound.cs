/*
 * Central player sound bank reached through static methods. The instance is found in the scene on
 * first use and cached. Each method plays one assigned MySound or a random entry of an array.
 * PlayerResourcesAction picks a tree, stone or attack sound from the action's flags and the item
 * in the RightArm slot.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    private static PlayerSound _instance;
    public static PlayerSound instance
    {
        get
        {
            // Searches the scene only while nothing is cached; with no PlayerSound in the scene,
            // instance stays null and every static call throws.
            if (_instance == null) _instance = FindObjectOfType<PlayerSound>();
            return _instance;
        }
    }

    public MySound[] sndCraft;
    public MySound sndDropItem;
    public MySound sndTakeItem;
    public MySound sndResourcesTake;
    public MySound sndEquipItem;
    public MySound sndBreakitem;
    public MySound sndBuyItem;
    public MySound sndEatItem;
    public MySound sndPlayerDeath;
    public MySound[] sndAttacks;

    public MySound[] sndCutTree;
    public MySound sndAttackAxeToTree;
    public MySound sndAttackOtherToTree;
    public MySound sndAttackKirkToStone;
    public MySound sndAttackOtherToStone;

    public static void DropItems()
    {
        instance.sndDropItem.play();
    }

    public static void TakeItem()
    {
        instance.sndTakeItem.play();
    }

    public static void EquipItem()
    {
        instance.sndEquipItem.play();
    }

    public static void Breakitem()
    {
        instance.sndBreakitem.play();
    }

    public static void BuyItem()
    {
        instance.sndBuyItem.play();
    }

    public static void EatItem()
    {
        instance.sndEatItem.play();
    }

    public static void CraftItem()
    {
        // Integer Random.Range excludes the upper bound, so indx is a valid index; the array must
        // not be empty.
        int indx = Random.Range(0, instance.sndCraft.Length);
        instance.sndCraft[indx].play();
    }

    public static void PlayerDeath()
    {
        Debug.Log("PlayerDeath");
        instance.sndPlayerDeath.play();
    }

    public static void PlayerAttack()
    {
        int indx = Random.Range(0, instance.sndAttacks.Length);
        instance.sndAttacks[indx].play();
    }

    public static void CutTree()
    {
        int indx = Random.Range(0, instance.sndCutTree.Length);
        instance.sndCutTree[indx].play();
    }

    public static void PlayerResourcesTake()
    {
        instance.sndResourcesTake.play();
    }

    public static void PlayerResourcesAction(ResourcesAction action)
    {
        // Null when nothing is held in the right hand, which the checks below allow for.
        PlayerItemsTemplate item = MyPlayer.instance.items.GetItemInSlot("RightArm");
        // Tree is checked before stone, so an action flagged as both plays a tree sound.
        if (action.is_tree)
        {
            // A tree tool plays a random cut sound; any other item, or none, plays the generic
            // tree hit.
            if (item != null && item.itemInfo.properties.is_for_tree)
                CutTree();
            else
                instance.sndAttackOtherToTree.play();
        }
        else if (action.is_stone)
        {
            // Stone works the same way, with is_for_stone choosing the pick sound.
            if (item != null && item.itemInfo.properties.is_for_stone)
                instance.sndAttackKirkToStone.play();
            else
                instance.sndAttackOtherToStone.play();
        }
        else
        {
            // Actions that are neither tree nor stone use the random attack sounds.
            PlayerAttack();
        }
    }
}
