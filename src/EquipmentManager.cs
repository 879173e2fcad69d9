/*
 * Listens for item equip events and updates the visible equipment through EquipmentController. The
 * listener is added in Start and removed in OnDestroy. Each event is routed by the item's slot
 * string to one handler, which passes the item name when equipped or an empty name when not. The
 * same event thus both equips and unequips, and the hand slots also call UserControlPerson's
 * switch methods.
 */
using UnityEngine;

//Основной функционал одежды и вооружения
public class EquipmentManager : MonoBehaviour
{
    public EquipmentController controller;

    void Start()
    {
        // Paired with the removal in OnDestroy so the handler is not left registered after this
        // object is gone.
        Events.instance.AddListener<EventItemEqip>(ActionEqipItem);
    }

    private void OnDestroy()
    {
        Events.instance.RemoveListener<EventItemEqip>(ActionEqipItem);
    }

    private void ActionEqipItem(EventItemEqip obj)
    {
        EqipItem(obj.item);
    }

    void EqipItem(PlayerItemsTemplate item)
    {
        //Если получилось найти слот, то уже не ищем
        if (EqipRightArm(item)) return;

        if (EqipLeftArm(item)) return;

        if (EqipHead(item)) return;

        if (EqipBody(item)) return;

        if (EqipHightLeg(item)) return;

        if (EqipBottomLeg(item)) return;

        // Reached when the slot equals none of the six names; apart from this log the item is
        // ignored.
        Debug.Log("Not eqip " + item.itemInfo.GetName() + " to " + item.itemInfo.slot);
    }

    private bool EqipRightArm(PlayerItemsTemplate item)
    {
        // CompareTo returns 0 for an equal string, so any other slot falls through to the next
        // handler.
        if (item.itemInfo.slot.CompareTo("RightArm") != 0) return false;

        bool isEquipped = item.isEquipped;
        string itemName = item.itemInfo.GetName();
        // Both switch calls run on equip and on unequip, before the hand model changes.
        UserControlPerson.instance.SwitchMovementType();
        UserControlPerson.instance.SwitchWeaponType();
        if (isEquipped)
        {
            controller.SetRightHand(itemName);
        }
        else
        {
            controller.SetRightHand(string.Empty);
        }

        return true;
    }

    private bool EqipLeftArm(PlayerItemsTemplate item)
    {
        if (item.itemInfo.slot.CompareTo("LeftArm") != 0) return false;

        bool isEquipped = item.isEquipped;
        string itemName = item.itemInfo.GetName();
        UserControlPerson.instance.SwitchMovementType();
        UserControlPerson.instance.SwitchWeaponType();
        if (isEquipped)
        {
            controller.SetLeftHand(itemName);
        }
        else
        {
            controller.SetLeftHand(string.Empty);
        }

        return true;
    }

    private bool EqipHead(PlayerItemsTemplate item)
    {
        if (item.itemInfo.slot.CompareTo("Head") != 0) return false;

        // Unequipping passes an empty name, which hides every head model.
        string itemName = (item.isEquipped) ? item.itemInfo.GetName() : string.Empty;
        controller.SetHead(itemName);

        return true;
    }

    private bool EqipBody(PlayerItemsTemplate item)
    {
        if (item.itemInfo.slot.CompareTo("Body") != 0) return false;

        string itemName = (item.isEquipped) ? item.itemInfo.GetName() : string.Empty;
        controller.SetTorso(itemName);

        return true;
    }

    private bool EqipHightLeg(PlayerItemsTemplate item)
    {
        if (item.itemInfo.slot.CompareTo("HightLeg") != 0) return false;

        // HightLeg drives the pants models and BottomLeg the shoes.
        string itemName = (item.isEquipped) ? item.itemInfo.GetName() : string.Empty;
        controller.SetLegs(itemName);

        return true;
    }

    private bool EqipBottomLeg(PlayerItemsTemplate item)
    {
        if (item.itemInfo.slot.CompareTo("BottomLeg") != 0) return false;

        string itemName = (item.isEquipped) ? item.itemInfo.GetName() : string.Empty;
        controller.SetFoots(itemName);

        return true;
    }

}
