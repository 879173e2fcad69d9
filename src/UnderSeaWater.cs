/// <summary>
/// Entering sea water zeroes the day and night colour and ambient multipliers; OutWater restores
/// them.
/// </summary>
public class UnderSeaWater : UnderWater {

	public override void InWater () {
		TOD_Sky.Instance.Day.ColorMultiplier =0f;
		TOD_Sky.Instance.Day.AmbientMultiplier =0f;
		TOD_Sky.Instance.Night.ColorMultiplier =0f;
		TOD_Sky.Instance.Night.AmbientMultiplier =0f;
	}
}
