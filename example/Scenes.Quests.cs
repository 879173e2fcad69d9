using Survival.Interface.Game.Quests;
using Survival.Interface.Game.Tutorial;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// PanelMap keeps clearing the fog while its tab (MapOpener) is closed; the tutorial's quest row; rate-us's store page.
    /// </summary>
    static void Quests()
    {
        var map = Add<PanelMap>(new GameObject("Map"));
        map.RealPlayer = Get<UserControlPerson>().transform;
        Place(map, Get<MapOpener>().transform, "Fog");
        Place(map, map.Fog.transform, "MapPlayer", "Bed", "Grave");
        var quests = Get<PanelQuests>();
        Place(quests, quests.transform, "Content");
        Get<TutorialController>().TutorialQuest = Slot<QuestTemplate>("QuestTutorial", quests.Content, false).gameObject;
        Get<PanelRateUs>().AppId = "com.example.survival";
    }
}
