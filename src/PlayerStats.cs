/*
 * Keeps player stats in a float array of 13 entries, indexed by StatEnum cast to int. The
 * constructor loads the defaults first and then fills HP, food and energy to their maximums, which
 * relies on the maximums already being set. Reads of the attack and walk-speed stats are floored
 * at their defaults, so a stored value below a default never lowers the result.
 */
using System;
using UnityEngine;

public class PlayerStats
{
    private const int STAT_COUNT = 13;

    public float[] stats;
	
	public PlayerStats()
    {
        stats = new float[STAT_COUNT];
        SetDefault();

        SetStatValue(StatEnum.HP, GetStatValue(StatEnum.MAX_HP));
        SetStatValue(StatEnum.FOOD, GetStatValue(StatEnum.MAX_FOOD));
        SetStatValue(StatEnum.ENERGY, GetStatValue(StatEnum.MAX_ENERGY));
    }

    public static float STAT_DEFAULT = 1000;

    //Attack
    public static float DEFAULT_ATTACK_ALT = 1;

    public static float DEFAULT_ATTACK = 5;
    public static float DEFAULT_ATTACK_SPEED = 1300;
    public static float DEFAULT_ATTACK_RANGE = 30f;

    //Speed
    public static float DEFAULT_SPEED_WALK = 20f;

    /// <summary>
    /// Resets the maximums to 1000 and sets attack, walk speed and defense. Current HP, food and
    /// energy are left untouched.
    /// </summary>
    public void SetDefault()
    {
        SetStatValue(StatEnum.MAX_HP, STAT_DEFAULT);
        SetStatValue(StatEnum.MAX_FOOD, STAT_DEFAULT);
        SetStatValue(StatEnum.MAX_ENERGY, STAT_DEFAULT);

        //Attack
        SetStatValue(StatEnum.ATTACK, DEFAULT_ATTACK);
        SetStatValue(StatEnum.ATTACK_ALT, DEFAULT_ATTACK_ALT);
        SetStatValue(StatEnum.ATTACK_SPEED, DEFAULT_ATTACK_SPEED);
        SetStatValue(StatEnum.ATTACK_RANGE, DEFAULT_ATTACK_RANGE);

        //Speed
        SetStatValue(StatEnum.SPEED_WALK, DEFAULT_SPEED_WALK);

        //Defense
        SetStatValue(StatEnum.DEFENSE, 0);
    }

    /// <summary>
    /// HP, food and energy report their matching MAX stat. Any other stat reports STAT_DEFAULT
    /// (1000), whatever is stored for it.
    /// </summary>
    public float GetMaxValue(StatEnum stat)
    {
        switch(stat)
        {
            case StatEnum.HP:
                return GetStatValue(StatEnum.MAX_HP);
            case StatEnum.FOOD:
                return GetStatValue(StatEnum.MAX_FOOD);
            case StatEnum.ENERGY:
                return GetStatValue(StatEnum.MAX_ENERGY);
            default:
                return STAT_DEFAULT;
        }
    }

    public float GetStatValue(StatEnum stat)
    {
        var outValue = stats[(int)stat];

        // Storing 2 for ATTACK still reads as 5, the value of DEFAULT_ATTACK, while storing 8
        // reads as 8. Stats not listed here return the stored value unchanged.
        switch (stat)
        {
            case StatEnum.ATTACK:
                return Math.Max(DEFAULT_ATTACK, outValue);
            case StatEnum.ATTACK_ALT:
                return Math.Max(DEFAULT_ATTACK_ALT, outValue);
            case StatEnum.ATTACK_SPEED:
                return Math.Max(DEFAULT_ATTACK_SPEED, outValue);
            case StatEnum.ATTACK_RANGE:
                return Math.Max(DEFAULT_ATTACK_RANGE, outValue);
            case StatEnum.SPEED_WALK:
                return Math.Max(DEFAULT_SPEED_WALK, outValue);
            default:
                return outValue;
        }
    }

    public void SetStatValue(StatEnum stat, float value)
    {
        stats[(int)stat] = value;
    }
}
