/*
 * Shows the item side of the shop. A toggle index from 0 to 4 picks a category, and the item-type
 * shop templates in that category go to the item selector. While enabled, the panel shows the
 * player's gold and listens for balance updates, playing the buy sound and refreshing the count on
 * each one. AddCoin switches the parent shop to its gold panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    public class PanelShopItem : MonoBehaviour
    {
        //Родитель
        public PanelShop panelShop;
        public Text textCountGold;

        public Toggle[] toggleGroup;
        public PanelShopItemSelect panelSelectItem;
        //Выбранная группа
        string selectType = "Resources";

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        // Выбор источника предметов
        public void SetSelectType()
        {
            // With no toggle on, GetActiveToggle returns 0, so the default is Resources; an index
            // above 4 keeps the previous category.
            int el = GetActiveToggle();
            switch (el)
            {
                case 0: selectType = "Resources"; break;
                case 1: selectType = "Instruments"; break;
                case 2: selectType = "Weapon"; break;
                case 3: selectType = "Clother"; break;
                case 4: selectType = "Other"; break;
            }
            SetChild();
        }

        public void AddCoin()
        {
            panelShop.SetSelectType(ShopItemType.GOLD);
        }

        void OnEnable()
        {
            SetSelectType();
            UpdateCount();
            // Added here and removed in OnDisable, so balance updates are handled only while the
            // panel is enabled.
            Events.instance.AddListener<EventUpdateBalance>(UpdateBalanceListener);
        }
        void OnDisable()
        {
            Events.instance.RemoveListener<EventUpdateBalance>(UpdateBalanceListener);
        }

        private void UpdateBalanceListener(EventUpdateBalance arg)
        {
            PlayerSound.BuyItem();
            UpdateCount();
        }

        void SetChild()
        {
            // The list is rebuilt from the shop data every time the category changes or the panel
            // is enabled.
            var list = ParseObjects.instance.shop.GetTemplatesType(ShopItemType.ITEM, selectType);
            panelSelectItem.Set(list);
        }

        void UpdateCount()
        {
            textCountGold.text = MyPlayer.instance.balance.golds.ToString();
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
