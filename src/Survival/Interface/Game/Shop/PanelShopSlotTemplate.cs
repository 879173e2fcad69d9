/*
 * Fills one purchasable slot in the gold shop from a shop template: the currency sprite for its
 * type, an icon loaded from the shop UI folder, its name, and a no-ads marker. The price comes
 * from the in-app purchase info looked up by the template name. When no info is found, a localized
 * not-working text is shown and the slot's button is disabled. A click hands the template to the
 * gold panel's BuyItem when both are set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    public class PanelShopSlotTemplate : MonoBehaviour
    {
        public PanelShopGold panelShop;
        public Text textName;
        public Text textCurrencyAdd;
        public Image imgCurrencyName;
        public Text textCost;
        public Image imgCurrencyCost;
        public Image imgNoAds;
        public Image imgItem;

        ShopTemplate template;
        Button thisBtn;

        public void SetTemplate(ShopTemplate newTemplate)
        {
            template = newTemplate;

            gameObject.SetActive(true);
            //Цена
            imgCurrencyName.enabled = true;
            imgCurrencyCost.enabled = false;
            // Only the GOLD type has a sprite; any other type gets null.
            imgCurrencyName.sprite = GetSpriteByType(template.type);
            //Иконка
            imgItem.sprite = MyLoad.sprite("UI/Shop/" + template.properties.icon);
            //Называние
            textName.enabled = false;
            textCurrencyAdd.enabled = true;
            textCurrencyAdd.text = template.properties.name;

            // A null result here means no store price is available, which disables buying this
            // slot.
            var info = MApplication.instance.iap.GetInfo(template.name);
            if (info != null)
            {
                textCost.text = info.localizedPriceString;
                SetBtn(true);
            }
            else
            {
                textCost.text = Localization.GetText("#ShopNotWork");
                SetBtn(false);
            }
            //NoAds
            imgNoAds.enabled = template.isNoAds;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void ClickItem()
        {
            if (panelShop != null && template != null) panelShop.BuyItem(template);
        }

        public void SetBtn(bool value)
        {
            // The Button on the same object is found once and cached; a slot without one is left
            // unchanged.
            if (thisBtn == null) thisBtn = GetComponent<Button>();
            if (thisBtn != null) thisBtn.interactable = value;
        }

        Sprite GetSpriteByType(ShopItemType type)
        {
            if (type == ShopItemType.GOLD)
            {
                return MyLoad.sprite("UI/Shop/coin");
            }
            return null;
        }

        Sprite GetSpriteByCurrency(int currency)
        {
            if (currency == 0)
            {
                return MyLoad.sprite("UI/Shop/coin");
            }
            return null;
        }
    }
}
