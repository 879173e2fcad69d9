/*
 * Represents one quest row in the quest panel. SetQuest fills the text and reward and ties the
 * check mark to the reward button's interactable state. On Start, the row named QuestTutorial
 * hides itself if the tutorial quest flag is set; otherwise it sets itself up and grows the panel
 * content by 100 units. GetReward adds gold and hides the row. A zero count reads the reward from
 * quest data by id and has the panel close the quest, while any other count is added directly and
 * hides the option panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Quests
{
    public class QuestTemplate : MonoBehaviour
    {
        public GameObject CheckMark;
        [HideInInspector] public int quest_id;
        public Text QuestText;
        public Text RewardCount;
        public Button GetRewardButton;
        public PanelQuests Panel;
        public PanelOption option;

        public void SetQuest(int id, string questText, int reward, bool completed = false)
        {
            gameObject.SetActive(true);
            quest_id = id;
            QuestText.text = Localization.GetText(questText);
            RewardCount.text = reward.ToString();
            // The assignment yields completed, so the check mark is visible exactly when the
            // button is interactable.
            CheckMark.SetActive(GetRewardButton.interactable = completed);
        }

        void Start()
        {
            if (transform.name.CompareTo("QuestTutorial") == 0)
            {
                if (MyPlayer.instance.tutorial.tutorialQuest)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    SetQuest(0, "#QuestTutorial", 50, true);
                    Panel.Content.sizeDelta += new Vector2(0, 100);
                }
            }
        }

        public void CompleteQuest()
        {
            // Moving the row to first sibling puts completed quests at the top of the list.
            transform.SetAsFirstSibling();
            CheckMark.SetActive(GetRewardButton.interactable = true);
        }

        public void GetReward(int count)
        {
            if (count == 0)
            {
                MyPlayer.instance.balance.golds += ParseObjects.instance.quest.GetReward(quest_id);
                gameObject.SetActive(false);


                Panel.CloseQuest(this);
            }
            else
            {
                MyPlayer.instance.balance.golds += count;
                gameObject.SetActive(false);
                Panel.UpdateContentSizeDelta();
                option.Hide();
            }
        }
    }
}
