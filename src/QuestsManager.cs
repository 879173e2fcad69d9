/*
 * Tracks progress for every quest template loaded by ParseObjects, with one QuestProgress per
 * template that starts at zero and targets its objective count. AddProgress matches the templates
 * for an objective kind and adds to their counters. It announces a quest once its counter reaches
 * the target while the quest is not marked completed; SetProgressCompleted sets that flag.
 * GetNotCompletedCount counts quests whose target is met but whose flag is not set.
 */
using System.Collections.Generic;
using Survival.Interface.Game.Quests;

public class QuestsManager
{
    public List<QuestProgress> progress;
    private static Dictionary<string, int> ex;

    public QuestsManager()
    {
        this.progress = new List<QuestProgress>();
        for (int i = 0; i < ParseObjects.instance.quest.QuestsTemplate.Length; i++)
        {
            QuestsTemplate q = ParseObjects.instance.quest.QuestsTemplate[i];
            QuestProgress p = new QuestProgress();
            p.id = q.id;
            p.progress = 0;
            p.full = q.objective.count;
            p.completed = false;
            this.progress.Add(p);
        }
    }

    public void AddProgress(string thing, int id = 0, int count = 1)
    {
        var templates = ParseObjects.instance.quest.GetTemplate(thing);
        
        foreach (QuestsTemplate q in templates)
        {
            QuestProgress p = null;
            switch (thing)
            {
                case "item":
                    // Item and npc templates count only when their item_id or npc_id equals id,
                    // while survive and altar count any call. Any other value of thing leaves p
                    // null, so nothing changes.
                    p = this.progress.Find(x => x.id == q.id && q.objective.item_id == id);
                    if (p != null)
                        p.progress += count;
                    break;
                case "npc":
                    p = progress.Find(x => x.id == q.id && q.objective.npc_id == id);
                    if (p != null)
                        p.progress += count;
                    break;
                case "survive":
                    p = progress.Find(x => x.id == q.id);
                    if (p != null)
                        p.progress += count;
                    break;
                case "altar":
                    p = progress.Find(x => x.id == q.id);
                    if (p != null)
                        p.progress += count;
                    break;
            }
            
            // Announces on each call that finds progress at or above full while completed is still
            // false; completed is set only through SetProgressCompleted.
            if (p != null)
                if (!p.completed)
                    if (p.progress >= p.full)
                    {
                        WorldEvents.QuestComplete(p.id);
                        var template = ParseObjects.instance.quest.GetTemplate(p.id);
                        WorldEvents.SystemMsg(Localization.GetText("#QuestComplited") + " \"" + Localization.GetText(template.text) + "\"");
                    }
        }
    }
    
    public QuestProgress GetProgress(int id) {
        return this.progress.Find(x => x.id == id);
    }

    public void SetProgressCompleted(int id, bool value) {
        var quest = GetProgress(id);
        if (quest == null) return;
        quest.completed = value;
    }

    /// <summary>
    /// Counts quests that are finished but not yet flagged completed, for example progress 5 of
    /// full 5 with completed false.
    /// </summary>
    public int  GetNotCompletedCount()
    {
        int n = 0;
        foreach (QuestProgress p in this.progress)
        {
            if (!p.completed)
                if(p.progress >= p.full)
                    n++;
        }
        return n;
    }

    public bool GetNotCompleted()
    {
        return (this.GetNotCompletedCount() > 0);
    }
}
