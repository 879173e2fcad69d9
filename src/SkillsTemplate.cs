/*
 * Holds a skill id and its level as plain data.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SkillsTemplate
{
	public byte skillId;
	public float skillLevel;
	
	public SkillsTemplate(byte id, float level)
	{
		this.skillId = id;
		this.skillLevel = level;
	}
}
