/*
 * Quest definitions read from the quests XML. The string GetTemplate collects every quest whose
 * objective type equals the string, while the int GetTemplate and GetReward find a single quest by
 * id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Survival.Interface.Game.Quests;

[XmlRoot("quests")]
public class ParseQuests
{
    [XmlElement("quest")]
    public QuestsTemplate[] QuestsTemplate;

    public List<QuestsTemplate> GetTemplate(string thing)
    {
        return new List<QuestsTemplate>(Array.FindAll(QuestsTemplate, q => q.objective.type == thing));
    }

    public QuestsTemplate GetTemplate(int id)
    {
        return Array.Find(QuestsTemplate, q => q.id == id);
    }

    public int GetReward(int questId)
    {
        return GetTemplate(questId).reward;
    }
}
