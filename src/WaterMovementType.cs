/// <summary>
/// Four movement modes for water: directional, island, flowmap and still.
/// </summary>
public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still
}
