using Survival.Interface.Game.Tutorial;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The action button (the tutorial's BtnAction) shows PanelInteraction's icon; the stats heal slowly.
    /// </summary>
    static void Survival()
    {
        var action = Get<TutorialController>().BtnAction;
        Get<PanelInteraction>().btnAction = action.AddComponent<Button>();
        action.AddComponent<Image>();
        Get<StatsCounter>().HealthPerSec = 0.5f;
    }
}
