/*
 * Shows the shop's gold packs as a row of pooled slots and credits gold when a purchase event
 * arrives. OnEnable reloads the GOLD templates, widens the content panel to fit them and fills one
 * slot per template, hiding leftovers. BuyItem only starts the store purchase; the gold is added
 * in BuyItemListener when an EventBuyItem comes back. Init must be called to subscribe both
 * listeners, which OnDestroy removes; a rewarded video can also add 50 gold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace Survival.Interface.Game.Shop
{
    public class PanelShopGold : MonoBehaviour
    {
        const float TemplateWidth = 268;

        public RectTransform panelContentRectTransform;
        public RectTransform panelTemplateRectTransform;
        public RectTransform panelOfferRectTransform;
        public Text textCountGold;

        /// <summary>
        /// Pool of slot instances cloned from the template; it only grows, and slots past the
        /// current item count are hidden, not destroyed.
        /// </summary>
        List<PanelShopSlotTemplate> childObject = new List<PanelShopSlotTemplate>();
        List<ShopTemplate> selectItems = new List<ShopTemplate>();

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Init()
        {
            Events.instance.AddListener<EventUpdateBalance>(UpdateBalanceListener);
            Events.instance.AddListener<EventBuyItem>(BuyItemListener);
        }
        void OnEnable()
        {
            SetChild();
            UpdateCount();
            MApplication.instance.iap.UpdateHistoryUI();
        }
        void OnDestroy()
        {
            Events.instance.RemoveListener<EventUpdateBalance>(UpdateBalanceListener);
            Events.instance.RemoveListener<EventBuyItem>(BuyItemListener);
        }
        private void UpdateBalanceListener(EventUpdateBalance arg)
        {
            // Any balance change plays the purchase sound and refreshes the gold label.
            PlayerSound.BuyItem();
            UpdateCount();
        }
        private void BuyItemListener(EventBuyItem arg)
        {
            // An event whose name has no shop template is ignored, so nothing is credited.
            ShopTemplate template = ParseObjects.instance.shop.GetTemplate(arg.name);
            if (null == template)
            {
                return;
            }

            if (template.isNoAds)
            {
                MyPlayer.instance.balance.noAds = true;
            }

            ProductMetadata productMetadata = MApplication.instance.iap.GetInfo(arg.name);
            Analytics.ResourceEvent(productMetadata, template);
            // Only the first money entry of the template is added to the balance.
            MyPlayer.instance.balance.golds += template.money[0].amount;

        }
        public void UpdateContent()
        {
            int itemCount = selectItems.Count;

            // Width is one template width per item plus the offer panel when it is shown: three
            // items 200 wide and an offer 300 wide give 900; height is kept.
            float w = panelTemplateRectTransform.sizeDelta.x * itemCount;
            float h = panelContentRectTransform.sizeDelta.y;

            if (panelOfferRectTransform.gameObject.activeSelf)
            {
                w += panelOfferRectTransform.sizeDelta.x;
            }

            panelContentRectTransform.sizeDelta = new Vector2(w, h);
        }
        void SetChild()
        {
            // Templates are reloaded on every enable, so the list follows the current shop data.
            selectItems = ParseObjects.instance.shop.GetTemplatesType(ShopItemType.GOLD);
            int rowCount = selectItems.Count;

            UpdateContent();

            for (int i = 0; i < rowCount; i++)
            {
                PanelShopSlotTemplate child = GetChild(i);
                child.SetTemplate(selectItems[i]);
            }

            for (int i = rowCount; i < childObject.Count; i++)
            {
                PanelShopSlotTemplate child = GetChild(i);
                child.Hide();
            }
        }

        public void BuyItem(ShopTemplate template)
        {
            MApplication.instance.iap.Buy(template.name);
        }
        public void GetFree()
        {
            int reward = 50;
            bool show = MyAppodeal.showRewardedVideo(reward, "Get gold in shop");
            // Gold is added only when the video call reports true; otherwise a not-loaded event is
            // raised instead.
            if (show)
            {
                MyPlayer.instance.balance.golds += reward;
                UpdateCount();
            }
            else
            {
                WorldEvents.VideoNotLoad();
            }
        }

        private void UpdateCount()
        {
            textCountGold.text = MyPlayer.instance.balance.golds.ToString();
        }

        private PanelShopSlotTemplate GetChild(int i)
        {
            // Clones the template until index i exists, so a request for slot 4 with two pooled
            // slots creates Item_2, Item_3 and Item_4.
            while (i >= childObject.Count)
            {
                GameObject obj = Instantiate(panelTemplateRectTransform.gameObject);
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                obj.SetActive(true);
                obj.name = "Item_" + i;
                // SetParent keeps world scale by default, so the local scale is reset to one after
                // parenting.
                rectTransform.SetParent(panelContentRectTransform);
                obj.transform.localScale = Vector3.one;
                PanelShopSlotTemplate child = obj.GetComponent<PanelShopSlotTemplate>();
                childObject.Add(child);
            }
            return childObject[i];
        }
    }
}
