/*
 * Switches the shop between its gold and item sub-panels using a set of toggles. Index 0 means
 * gold and index 1 means items, and SetChild shows the matching panel and hides the other. On
 * enable, the selection is read back from the first toggle that is on, falling back to 0 when none
 * is. The typed overload clears every toggle, turns on the matching one and then shows its panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    public class PanelShop : MonoBehaviour
    {
        // Элементы игрового окна
        public PanelShopGold shopGold;
        public PanelShopItem shopItem;
        public Toggle[] toggleGroup;


        // Источник преметов
        public ShopItemType selectType = ShopItemType.GOLD;

        void OnEnable()
        {
            SetSelectType();
        }

        public void SetSelectType()
        {
            int el = GetActiveToggle();
            // Any index other than 0 or 1 leaves selectType as it was.
            switch (el)
            {
                case 0: selectType = ShopItemType.GOLD; break;
                case 1: selectType = ShopItemType.ITEM; break;
            }
            SetChild();
        }
        public void SetSelectType(ShopItemType type)
        {
            foreach (Toggle t in toggleGroup) t.isOn = false;

            // A type matching neither case falls back to toggle 0.
            int el = 0;
            switch (type)
            {
                case ShopItemType.GOLD: el = 0; break;
                case ShopItemType.ITEM: el = 1; break;
            }
            toggleGroup[el].isOn = true;
            SetChild();
        }

        void SetChild()
        {
            if (selectType == ShopItemType.GOLD)
            {
                shopGold.Show();
                shopItem.Hide();
            }
            if (selectType == ShopItemType.ITEM)
            {
                shopItem.Show();
                shopGold.Hide();
            }
        }

        int GetActiveToggle()
        {
            for (int i = 0; i < toggleGroup.Length; i++)
                if (toggleGroup[i].isOn)
                    return i;
            return 0;
        }
    }
}
