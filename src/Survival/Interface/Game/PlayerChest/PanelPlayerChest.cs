using UnityEngine;

namespace Survival.Interface.Game.PlayerChest
{
    public class PanelPlayerChest : MonoBehaviour
    {
        public void Init()
        {
            Events.instance.AddListener<EventPlayerChestOpen>(PlayerChestOpenListener);
        }

        void OnDestroy()
        {
            Events.instance.RemoveListener<EventPlayerChestOpen>(PlayerChestOpenListener);
        }

        void PlayerChestOpenListener(EventPlayerChestOpen arg)
        {
            MyPlayer.instance.inMenu = true;
            gameObject.SetActive(true);
        }

        public void Close()
        {
            MyPlayer.instance.inMenu = false;
            gameObject.SetActive(false);
            WorldEvents.LootClose();
        }
    }
}
