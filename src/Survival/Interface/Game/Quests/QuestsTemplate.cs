/*
 * A quest as read from XML, with its text, reward and objective; ParseQuests filters on the
 * objective's type.
 */
namespace Survival.Interface.Game.Quests
{
    public class QuestsTemplate
    {
        public int id;
        public string text;
        public int reward;
        public QuestsTemplateObjective objective;
    }

    public class QuestsTemplateObjective
    {
        public string type;
        public int count;
        public int item_id;
        public int npc_id;
    }
}
