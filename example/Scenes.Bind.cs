using Survival.Interface.Game.Building;
using Survival.Interface.Game.Craft;

public static partial class Scenes
{
    /// <summary>
    /// The craft and building tabs and PanelAdmin's toggles, sliders and dropdown call their handlers, as bound in the editor.
    /// </summary>
    static void Bind()
    {
        var craft = Get<PanelCraft>();
        foreach (var t in craft.toggleGroup)
        {
            t.onValueChanged.AddListener(on => craft.ToogleOnValueChanged());
        }
        var build = Get<PanelBuilding>();
        foreach (var t in build.toggleGroup)
        {
            t.onValueChanged.AddListener(on => build.SetSelectType());
        }
        var admin = Get<PanelAdmin>();
        admin.itemDropDown.onValueChanged.AddListener(i => admin.ItemDropDownOnValueChanged());
        admin.ToggleSkillFireboll.onValueChanged.AddListener(on => admin.ToggleSkillFirebollOnValueChanged());
        admin.ToggleSkillHeal.onValueChanged.AddListener(on => admin.ToggleSkillHealOnValueChanged());
        admin.ToggleSkillSpeed.onValueChanged.AddListener(on => admin.ToggleSkillSpeedOnValueChanged());
        admin.ToggleUseIK.onValueChanged.AddListener(on => admin.ToggleUseIKOnValueChanged());
        admin.sliderHP.onValueChanged.AddListener(v => admin.SliderHPOnValueChanged());
        admin.sliderFood.onValueChanged.AddListener(v => admin.SliderFoodOnValueChanged());
        admin.sliderEnergy.onValueChanged.AddListener(v => admin.SliderEnergyOnValueChanged());
    }
}
