/*
 * Base save-slot button for the menus. On enable, it reads the slot's save time and shows either
 * the save's time and screenshot or an empty-slot text. An empty string from SaveLoad means no
 * save. Subclasses override HideSlot to decide whether an empty slot stays clickable, and override
 * ClickSlot to act on id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
	public class PanelMenuSlot : MonoBehaviour
	{
		public int id;
		public GameObject panelLine;
		public Image iconSave;
		public Text textSaveTime;
		public Text textNotEnable;

		private Button _thisBtn;
		private string timeSave;

		void OnEnable()
		{
			// Checked on every enable, so the slot reflects saves made since it was last shown.
			timeSave = SaveLoad.GetSaveTimeSlot(id);

			if (timeSave != string.Empty)
			{
				SetSlot();
			}
			else
			{
				HideSlot();
			}
		}

		public virtual void SetSlot()
		{
			SetBtn(true);
			SetLine(true);
			textNotEnable.enabled = false;
			textSaveTime.enabled = true;
			textSaveTime.text = timeSave;
			SetSprite(SaveLoad.LoadScreanShot(id));
		}

		public virtual void HideSlot()
		{
			// The button state is left to the overriding class.
			SetLine(false);
			textNotEnable.enabled = true;
			textSaveTime.enabled = false;
			iconSave.enabled = false;
		}

		public virtual void SetSprite(Sprite sp)
		{
			// A null screenshot hides the image and keeps the old sprite.
			iconSave.enabled = sp != null;
			if (sp != null)
			{
				iconSave.sprite = sp;
			}
		}

		public virtual void SetBtn(bool value)
		{
			// The Button is looked up on first use and cached. A slot without one just skips the
			// change.
			if (_thisBtn == null)
			{
				_thisBtn = this.GetComponent<Button>();
			}
			if (_thisBtn != null)
			{
				_thisBtn.interactable = value;
			}
		}

		public virtual void SetLine(bool value)
		{
			if (panelLine != null)
			{
				panelLine.SetActive(value);
			}
		}

		public virtual void ClickSlot()
		{
		}
	}
}
