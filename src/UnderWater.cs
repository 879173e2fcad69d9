/*
 * Trigger volume that watches for a collider tagged MainCamera. On enter or stay it calls InWater
 * once for each new camera object, remembered in player. On exit it clears player and calls
 * OutWater, which sets the day and night sky multipliers back to 1. Subclasses override InWater.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour {

	public AverageFPS time;

	private GameObject player;

	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag == "MainCamera") {
			if (player == null || !c.gameObject.Equals(player)) {
				player = c.gameObject;
				InWater();
			}
		}
	}
	
	void OnTriggerExit (Collider c) {
		if (c.gameObject.tag == "MainCamera") {
			player = null;
			OutWater();
		}
	}
	
	void OnTriggerStay (Collider c) {
		if (c.gameObject.tag == "MainCamera") {
			if (player == null || !c.gameObject.Equals(player)) {
				player = c.gameObject;
				InWater();
			}
		}
	}
	
	public virtual void InWater () {

	}
		
	public virtual void OutWater () {

		TOD_Sky.Instance.Day.ColorMultiplier =1f;
		TOD_Sky.Instance.Day.AmbientMultiplier =1f;
		TOD_Sky.Instance.Night.ColorMultiplier =1f;
		TOD_Sky.Instance.Night.AmbientMultiplier =1f;
	}
}
