/*
 * The saved progress of one quest: the count done, the count needed and a completion flag.
 */
using System;

namespace Survival.Interface.Game.Quests
{
    [Serializable]
    public class QuestProgress
    {
        public int id;
        public int progress;
        public int full;
        public bool completed;
    }
}
