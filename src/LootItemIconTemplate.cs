/*
 * Shows one loot item in a selectable slot: its icon, a durability bar and a stack count. The slot
 * remembers its index, so a value change can be reported back to the loot panel. SetOn and SetOff
 * keep the Toggle, the IsOn flag and the highlight object in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootItemIconTemplate : MonoBehaviour {
	public bool IsOn;
	public GameObject Selected;
	public Image Icon;
	public Slider Durability;
	public Text Count;

	private int position;

	public PanelLoot panelLoot;

	/// <summary>
	/// Sends this slot's index, stored by SetItem, so the loot panel knows which slot's toggle
	/// changed.
	/// </summary>
	public void OnValueChange()
	{
		panelLoot.CheckSlots (position);
	}

	public void SetOn()
	{
		// A chained assignment sets the Toggle, IsOn and the highlight object to the same value in
		// one step.
		Selected.SetActive(IsOn = GetComponent<Toggle>().isOn = true);

	}

	public void SetOff()
	{
		Selected.SetActive(IsOn = GetComponent<Toggle>().isOn = false);
	}

	public void SetItem(Sprite icon, float durability, float maxDurability, int count, int pos)
	{
		position = pos;
		Icon.sprite = icon;
		// Zero or negative durability leaves the slider's active state untouched. Otherwise the
		// bar shows the current fraction, for example 30 of 120 gives 0.25.
		if(durability > 0)
		{
			Durability.gameObject.SetActive(true);
			Durability.value = durability / maxDurability;
		}

		Count.text = count.ToString();
	}

	void Start () {
	
	}
	

	void Update () {
	
	}
}
