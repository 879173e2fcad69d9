/// <summary>
/// Entering lake water changes nothing; leaving still resets sky multipliers through OutWater.
/// </summary>
public class UnderLakeWater : UnderWater {

	public override void InWater () {
	}
}
