/// <summary>
/// Names the two resource kinds, gather and attack.
/// </summary>
public enum ResourceType
{
    GATHER_RESOURCE,
    ATTACK_RESOURCE
}
