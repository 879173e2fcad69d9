/*
 * An options panel with tab groups and their buttons. ShowGroup opens the panel in menu mode with
 * only the given group active, so an index outside the array leaves every group hidden. Hide
 * leaves menu mode, and Close also hides every group first. SetEnable switches all the tab
 * buttons, or leaves only one usable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game
{
    public class PanelOption : MonoBehaviour
    {
        public GameObject[] groups;
        public Button[] buttons;

        public void ShowGroup(int group)
        {
            MyPlayer.instance.inMenu = true;
            gameObject.SetActive(true);
            for (int i = 0; i < groups.Length; i++)
                groups[i].SetActive(i == group);
        }

        public void Hide()
        {
            MyPlayer.instance.inMenu = false;
            gameObject.SetActive(false);
        }

        public void Close()
        {
            foreach (GameObject g in groups)
                g.SetActive(false);
            Hide();
        }

        public void SetEnable(bool enable)
        {
            foreach (Button b in buttons)
                b.interactable = enable;
        }

        // The tutorial leaves only the tab it points at usable.
        public void SetEnable(int index)
        {
            for (int i = 0; i < buttons.Length; i++)
                buttons[i].interactable = i == index;
        }
    }
}
