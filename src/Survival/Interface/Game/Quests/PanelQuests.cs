/*
 * Shows one row for each entry of MyPlayer's quest progress that is not marked completed, and
 * sizes the scroll content to the active rows. Once Init subscribes, EventQuestComplete marks the
 * matching row finished. CloseQuest sets the entry to completed, so later calls to Load skip it,
 * and removes its row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Survival.Interface.Game.Quests
{
    public class PanelQuests : MonoBehaviour
    {
        const float ROW_HEIGHT = 100;

        public RectTransform Content;
        public QuestTemplate Template;

        private List<QuestTemplate> rows = new List<QuestTemplate>();

        public void Init()
        {
            Events.instance.AddListener<EventQuestComplete>(QuestCompleteListener);
        }

        void OnDestroy()
        {
            Events.instance.RemoveListener<EventQuestComplete>(QuestCompleteListener);
        }

        void QuestCompleteListener(EventQuestComplete arg)
        {
            QuestTemplate row = rows.Find(r => r.quest_id == arg.id);
            if (row != null)
                row.CompleteQuest();
        }

        // Lists the quests whose reward is not taken yet, one row cloned from Template each.
        public void Load()
        {
            // The old rows go first, so calling Load again rebuilds the list instead of adding to
            // it.
            foreach (QuestTemplate row in rows)
                RemoveRow(row);
            rows.Clear();

            foreach (QuestProgress p in MyPlayer.instance.quests.progress)
            {
                if (p.completed)
                    continue;

                QuestTemplate row = Instantiate(Template.gameObject).GetComponent<QuestTemplate>();
                row.transform.SetParent(Content);
                // SetParent keeps the world scale by default, so the local scale is set back to 1
                // under the content.
                row.transform.localScale = Vector3.one;
                // The last argument tells the row whether progress has reached full; for example,
                // 3 of 3 gives true.
                row.SetQuest(p.id, ParseObjects.instance.quest.GetTemplate(p.id).text, ParseObjects.instance.quest.GetReward(p.id), p.progress >= p.full);
                rows.Add(row);
            }
            UpdateContentSizeDelta();
        }

        public void CloseQuest(QuestTemplate quest)
        {
            MyPlayer.instance.quests.SetProgressCompleted(quest.quest_id, true);
            rows.Remove(quest);
            RemoveRow(quest);
            UpdateContentSizeDelta();
        }

        // Deactivated first, so the row no longer counts before Destroy takes effect.
        void RemoveRow(QuestTemplate row)
        {
            row.gameObject.SetActive(false);
            Destroy(row.gameObject);
        }

        public void UpdateContentSizeDelta()
        {
            int n = 0;
            for (int i = 0; i < Content.childCount; i++)
                if (Content.GetChild(i).gameObject.activeSelf)
                    n++;
            // Only the height changes: 4 active rows give 4 × 100 = 400, and the width stays as it
            // was.
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, n * ROW_HEIGHT);
        }
    }
}
