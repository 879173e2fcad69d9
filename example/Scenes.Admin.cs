public static partial class Scenes
{
    /// <summary>
    /// PanelAdmin's toggles, sliders and dropdown call their handlers, as bound in the editor.
    /// </summary>
    static void Admin()
    {
        // Game() calls this after Wire(), so the dropdown, toggles and sliders read here are the
        // objects Wire() created for PanelAdmin's unassigned fields.
        var admin = Get<PanelAdmin>();
        // Each lambda drops the new value or index because the handlers take no arguments.
        // Registering the same listener twice would call the handler twice per change.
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
