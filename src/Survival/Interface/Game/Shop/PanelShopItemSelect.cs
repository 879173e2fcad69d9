/*
 * Pages through a list of shop templates one at a time, showing the selected entry's first item
 * and its cost and selling it for gold. Set resets the index to 0. The next and previous handlers
 * step the index, and UpdateBtn disables the arrow at either end of the list. Buy checks and
 * deducts the gold balance, adds the item, reports the purchase and then re-evaluates the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    public class PanelShopItemSelect : MonoBehaviour
    {
        public Button btnBuy;
        public Button btnNext;
        public Button btnPrev;
        public Image imgIcon;
        public Text textName;
        public Text textDesc;
        public Text textCost;

        public Image imgCount;
        public Text textCount;

        ShopTemplate selectTemplate;
        int selectIndex;
        List<ShopTemplate> selectItems = new List<ShopTemplate>();

        public void Set(List<ShopTemplate> list)
        {
            selectIndex = 0;
            selectItems = list;
            // Expects a non-empty list, since the entry at index 0 is read at once.
            SetItem(selectItems[selectIndex]);
            UpdateBtn();
        }

        public void btnNextClick()
        {
            selectIndex++;
            SetItem(selectItems[selectIndex]);
            UpdateBtn();
        }

        public void btnPrevClick()
        {
            selectIndex--;
            SetItem(selectItems[selectIndex]);
            UpdateBtn();
        }

        void UpdateBtn()
        {
            btnPrev.interactable = selectIndex == 0 ? false : true;
            btnNext.interactable = selectIndex == selectItems.Count - 1 ? false : true;
            // Buying is enabled only when a template is selected and the gold covers its cost; for
            // example, 40 gold against a cost of 50 disables it.
            btnBuy.interactable = selectTemplate == null ? false : (MyPlayer.instance.balance.golds >= selectTemplate.cost);
        }

        public void Buy()
        {
            // Only the first entry of the template's item list is bought, just as only that entry
            // is displayed.
            int itemId = selectTemplate.items[0].id;
            int amount = selectTemplate.items[0].amount;
            int cost = (int)selectTemplate.cost;
            // The balance is checked again here because it may have changed since the button state
            // was last set.
            if (MyPlayer.instance.balance.golds < cost) return;
            MyPlayer.instance.balance.golds -= cost;
            MyPlayer.instance.AddItem(PlayerItemsColection.ItemFoSave(itemId, amount), false);
            Analytics.ResourceEvent(selectTemplate);

            UpdateBtn();
        }

        public void SetItem(ShopTemplate template)
        {
            selectTemplate = template;

            textCost.text = selectTemplate.cost.ToString();
            //items
            int itemId = selectTemplate.items[0].id;
            ItemTemplate item = ParseObjects.instance.items.GetTemplateById(itemId);
            imgIcon.sprite = item.GetIcon();
            textName.text = item.GetNameLocalization();
            textDesc.text = item.GetDescriptionLocalization();

            int count = selectTemplate.items[0].amount;
            // An amount of 1 hides the count badge; 5 shows it as "x5".
            if (count == 1)
            {
                imgCount.gameObject.SetActive(false);
            }
            else
            {
                imgCount.gameObject.SetActive(true);
                textCount.text = "x" + count.ToString();
            }
        }
    }
}
