/// <summary>
/// Shared game enums for skills, player stats, shop filters, analytics send timing and target
/// stores.
/// </summary>
public enum SkillsEnum {
    Fireboll,
    Heal,
    Speed,
    OpenMap
}

public enum StatEnum
{
    HP,
    FOOD,
    MAX_HP,
    MAX_FOOD,
    ATTACK,
    ATTACK_SPEED,
    ATTACK_RANGE,
    /// <summary>
    /// The explicit 8 skips 7: ATTACK_RANGE is 6, so DEFENSE becomes 9 and ATTACK_ALT 12.
    /// </summary>
    SPEED_WALK = 8,
    DEFENSE,
    ENERGY,
    MAX_ENERGY,
    ATTACK_ALT
}

public enum ShopItemType
{
    ALL,
    GOLD,
    GEMS,
    ITEM
}

public enum EnumAppMetricaType {
    Always,
    OnGame,
    FirstLaunch
}

public enum MarketName { google, ios, amazon }

public enum TargetMarket
{
    GOOGLE,
    AMAZON,
    IOS
}
