/*
 * Runs each time the map is enabled: it refreshes the altars and turns the player marker to match
 * the player's current heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOpener : MonoBehaviour {
	public PanelMap panelMap;

	private void OnEnable ()
	{
		panelMap.AltarActivation();
		// The heading is mirrored onto the map's z axis, so a player yaw of 90 degrees gives 360 -
		// 90 = 270.
		panelMap.MapPlayer.localEulerAngles =  new Vector3(0,0, 360 - panelMap.RealPlayer.eulerAngles.y);
		
		// A zero vector counts as "no bed set", and the same holds for the grave below.
		if(MyPlayer.instance.bedPosition != Vector3.zero)
		{
			panelMap.SetBedOn (MyPlayer.instance.bedPosition);
		}else
		{
			panelMap.SetBedOff ();
		}
		
		if(MyPlayer.instance.diePosition != Vector3.zero)
		{
			panelMap.SetGraveOn (MyPlayer.instance.diePosition);
		}else
		{
			panelMap.SetGraveOff ();
		}
	}
}
