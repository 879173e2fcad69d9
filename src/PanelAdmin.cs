/*
 * Debug admin panel that lets a tester edit the live player: add items, switch skills on or off,
 * reset their cooldowns, and set HP, food, energy, gold, bag size and the IK flag. Each time the
 * panel is enabled it reads the current values from MyPlayer and MyGameManager into its controls.
 * Each control's change handler or button then writes the edited value straight back. The item
 * dropdown is filled once in Start from ParseObjects, and its selected index is later used to look
 * up the same list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelAdmin:MonoBehaviour
{
	public Dropdown itemDropDown=null;
	public InputField itemInputField=null;

	public Toggle ToggleSkillFireboll=null;
	public Toggle ToggleSkillHeal=null;
	public Toggle ToggleSkillSpeed=null;

	public Slider sliderHP=null;
	public Slider sliderFood=null;
	public Slider sliderEnergy=null;

	public InputField goldInputField=null;
	public InputField bagSizeInputField=null;

	public Toggle ToggleUseIK=null;
	/// <summary>
	/// Opens the panel only when BuildSettings.isDebug is set; otherwise the call does nothing.
	/// Hide works in every build.
	/// </summary>
	public void Show()
	{
		if (BuildSettings.isDebug)
		{
			gameObject.SetActive(true);
		}
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	private void Start()
	{
		FillItemDropDown();
	}
	/// <summary>
	/// Runs on every activation, so the controls show the player's state at the moment the panel
	/// opens, not when it was created.
	/// </summary>
	private void OnEnable()
	{
		UpdateToggleSkill();
		UpdateSliderStat();
		UpdateGold();
		UpdateBag();
		UpdateToggleUseIK();
	}
//add item tab============================================
	private void FillItemDropDown()
	{
		itemDropDown.ClearOptions();
		// Options are added in the same order as ParseObjects' item list, so a dropdown index is
		// also an index into that list, which BtnAddItem relies on.
		foreach (var i in ParseObjects.instance.items.Items)
		{
			Dropdown.OptionData data=new Dropdown.OptionData();
			data.text=i.itemId+" "+i.GetNameLocalization();
			data.image=i.GetIcon();
			itemDropDown.options.Add(data);
		}

		// Setting value to 0 when it is already 0 does not refresh the caption, so the caption
		// text and image are copied from the first option by hand. This needs at least one item in
		// the list.
		itemDropDown.value=0;
        itemDropDown.captionText.text    = itemDropDown.options[itemDropDown.value].text;
        itemDropDown.captionImage.sprite = itemDropDown.options[itemDropDown.value].image;
	}
	public void ItemDropDownOnValueChanged()
	{
		// Resets the amount to 1 whenever a different item is picked.
		itemInputField.text=1.ToString();
	}
	public void BtnAddItem()
	{
		int item=ParseObjects.instance.items.Items[itemDropDown.value].itemId;
		// Int32.Parse throws on empty or non-numeric text, and then no item is added.
		int count=Int32.Parse(itemInputField.text);

		MyPlayer.instance.AddItem(PlayerItemsColection.ItemFoSave(item,count),false);
	}
//skill tab==============================================	
	private void UpdateToggleSkill()
	{
		ToggleSkillFireboll.isOn=MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Fireboll);
		ToggleSkillHeal.isOn    =MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Heal);
		ToggleSkillSpeed.isOn   =MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Speed);
	}
	public void ToggleSkillFirebollOnValueChanged()
	{
		MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Fireboll,ToggleSkillFireboll.isOn);
		WorldEvents.NewSkill(SkillsEnum.Fireboll);
	}
	public void ToggleSkillHealOnValueChanged()
	{
		MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Heal,ToggleSkillHeal.isOn);
		WorldEvents.NewSkill(SkillsEnum.Heal);
	}
	public void ToggleSkillSpeedOnValueChanged()
	{
		MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Speed,ToggleSkillSpeed.isOn);
		WorldEvents.NewSkill(SkillsEnum.Speed);
	}
	public void ResetSkillCD()
	{
		// Each of the three skills has its timer set to its own cooldown value, read fresh for
		// that skill.
		float cd=0;
		SkillsEnum skill=SkillsEnum.Fireboll;
		cd=MyPlayer.instance.skills.GetSkillCoolDown(skill);		
		MyPlayer.instance.skills.SetSkillTime(skill,cd);

		skill=SkillsEnum.Heal;
		cd=MyPlayer.instance.skills.GetSkillCoolDown(skill);		
		MyPlayer.instance.skills.SetSkillTime(skill,cd);

		skill=SkillsEnum.Speed;
		cd=MyPlayer.instance.skills.GetSkillCoolDown(skill);		
		MyPlayer.instance.skills.SetSkillTime(skill,cd);
	}
//stat tab================================================
	private void UpdateSliderStat()
	{
		// Sliders hold a fraction of the stat's maximum, so HP 50 with a max of 100 shows as 0.5.
		float value=0f;

		value=MyPlayer.instance.stats.GetStatValue(StatEnum.HP) / MyPlayer.instance.stats.GetMaxValue(StatEnum.HP);
		sliderHP.value=value;

		value=MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) / MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD);
		sliderFood.value=value;

		value=MyPlayer.instance.stats.GetStatValue(StatEnum.ENERGY) / MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY);
		sliderEnergy.value=value;
	}
	public void SliderHPOnValueChanged()
	{
		// Reverses the fraction: a slider at 0.25 with a max HP of 200 sets HP to 50.
		float value=sliderHP.value*MyPlayer.instance.stats.GetMaxValue(StatEnum.HP);
		MyPlayer.instance.stats.SetStatValue(StatEnum.HP,value);
	}
	public void SliderFoodOnValueChanged()
	{
		float value=sliderFood.value*MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD);
		MyPlayer.instance.stats.SetStatValue(StatEnum.FOOD,value);
	}
	public void SliderEnergyOnValueChanged()
	{
		float value=sliderEnergy.value*MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY);
		MyPlayer.instance.stats.SetStatValue(StatEnum.ENERGY,value);
	}
//gold tab-------------------------------------------
	private void UpdateGold()
	{
		goldInputField.text=MyPlayer.instance.balance.golds.ToString();
	}
	public void BtnSetGold()
	{
		// As with the other input fields, non-numeric text makes Int32.Parse throw before anything
		// is changed.
		int value=Int32.Parse(goldInputField.text);
		MyPlayer.instance.balance.golds=value;
	}
//bag tab--------------------------------------------
	private void UpdateBag()
	{
		bagSizeInputField.text=MyPlayer.instance.bag.size.ToString();
	}
	public void BtnBagSize()
	{
		int value=Int32.Parse(bagSizeInputField.text);
		MyPlayer.instance.bag.size=value;
	}
//fps tab------------------------------------------
	private void UpdateToggleUseIK()
	{
		ToggleUseIK.isOn=MyGameManager.useIK;
	}
	public void ToggleUseIKOnValueChanged()
	{
		// The flag is stored before UpdateUseIK is raised, so handlers of that event see the new
		// value.
		MyGameManager.useIK=ToggleUseIK.isOn;
		WorldEvents.UpdateUseIK();
	}
}
