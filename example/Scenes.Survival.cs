using Survival.Interface.Game.Tutorial;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The action button (the tutorial's BtnAction) shows PanelInteraction's icon; the stats heal slowly;
    /// the bed dialog's yes and no buttons.
    /// </summary>
    static void Survival()
    {
        var bed = Get<PanelSavePosition>();
        Ui("Yes", bed.transform).AddComponent<Button>().onClick.AddListener(bed.SaveBedPosition);
        Ui("No", bed.transform).AddComponent<Button>().onClick.AddListener(bed.Hide);
        var action = Get<TutorialController>().BtnAction;
        Get<PanelInteraction>().btnAction = action.AddComponent<Button>();
        action.AddComponent<Image>();
        Get<StatsCounter>().HealthPerSec = 0.5f;
    }
}
