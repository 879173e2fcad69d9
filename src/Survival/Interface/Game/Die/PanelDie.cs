/*
 * Death screen. After Init subscribes, a player-death event shows the panel and marks the player
 * as in a menu; Hide clears that flag. The listener is removed only in OnDestroy, so Init is meant
 * to be called once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Die {
	public class PanelDie : MonoBehaviour {
		
		public Button btnResurrect;
		public Button btnMoveToPoint;
		
		public void Init() {
			
			Events.instance.AddListener<EventPlayerDie> (ActionPlayerDie);
		}
		
		public void Hide () {
			
			MyPlayer.instance.inMenu = false;
			gameObject.SetActive (false);
		}
		
		public void Show () {
			
			MyPlayer.instance.inMenu = true;
			gameObject.SetActive (true);
		}
		
		void OnDestroy() {
			
			Events.instance.RemoveListener<EventPlayerDie> (ActionPlayerDie);
		}
		
		void ActionPlayerDie (EventPlayerDie res) {
			
			Show ();
		}
		
	}
}
