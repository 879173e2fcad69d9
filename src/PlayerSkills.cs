/*
 * Stores the player's three skills in a fixed array, indexed by casting SkillsEnum to int, so each
 * enum value passed here must fall within the array. The constructor gives every skill the
 * PlayerSkill defaults, then overrides energy for Speed, Heal and Fireboll and power for Fireboll.
 * Load swaps in a saved array wholesale, and the getters and setters read and write its elements
 * in place.
 */
using System;
using UnityEngine;

public class PlayerSkills
{
    private const int SKILL_COUNT = 3;
    
    public PlayerSkill[] skills = new PlayerSkill[SKILL_COUNT];

    public PlayerSkills()
    {
        skills = new PlayerSkill[SKILL_COUNT];
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i] = new PlayerSkill();
        }

        SetSkillEnergy(SkillsEnum.Speed, 50);
        SetSkillEnergy(SkillsEnum.Heal, 100);
        SetSkillEnergy(SkillsEnum.Fireboll, 150);
        SetSkillPower(SkillsEnum.Fireboll, 100);
    }


    public void Load(PlayerSkill[] loadSkills)
    {
        // Replaces the array reference, so after loading, GetSkillAll reports the length of the
        // saved array.
        skills = loadSkills;
    }

	public PlayerSkill GetSkill(SkillsEnum skill)
	{
	    // An enum value whose number falls outside the array throws IndexOutOfRangeException.
	    return skills[(int)skill];
	}

    #region Get/Set

    public bool GetSkillActive(SkillsEnum skill)
	{
	    return GetSkill(skill).active;
	}

    public void SetSkillActive(SkillsEnum skill, bool value)
	{
	    GetSkill(skill).active = value;
	}

    public bool GetSkillEnabled(SkillsEnum skill)
	{
	    return GetSkill(skill).enabled;
	}

    public void SetSkillEnabled(SkillsEnum skill, bool value)
	{
	    GetSkill(skill).enabled = value;
	}

    public float GetSkillPower(SkillsEnum skill)
	{
	    return GetSkill(skill).power;
	}

    public void SetSkillPower(SkillsEnum skill, float value)
	{
	    GetSkill(skill).power = value;
	}

    public float GetSkillEnergy(SkillsEnum skill)
	{
	    return GetSkill(skill).energy;
	}

    public void SetSkillEnergy(SkillsEnum skill, float value)
	{
	    GetSkill(skill).energy = value;
	}

    public float GetSkillCoolDown(SkillsEnum skill)
	{
	    return GetSkill(skill).coolDown;
	}

    public float GetSkillTime(SkillsEnum skill)
	{
	    return GetSkill(skill).time;
	}

    public void SetSkillTime(SkillsEnum skill, float value)
	{
	    GetSkill(skill).time = value;
	}

    #endregion

    public int GetSkillAll()
    {
        return skills.Length;
    }

    /// <summary>
    /// Counts skills whose active flag is set; if two of the three are active, the result is 2.
    /// </summary>
    public int GetSkillActive()
    {
        var c = 0;
        foreach (PlayerSkill skill in skills)
        {
            if (skill.active)
            {
                c += 1;
            }
        }

        return c;
    }
}

/// <summary>
/// Every numeric field starts at 20 until a setter or loaded data overrides it.
/// </summary>
[Serializable]
public class PlayerSkill
{
    public bool active;
    public bool enabled;

    public float power = 20;

    public float energy = 20;
    public float coolDown = 20;
    public float time = 20;
}
