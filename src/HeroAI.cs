/*
 * Holds a hero's battle behaviour as integer option codes and turns them into action chances and
 * enemy choices. Guest heroes get fixed or random chances regardless of the codes. Targeting picks
 * from the enemy list by current health, or at random through PrimaryData.Rand. AIString and
 * SetFromAIString convert the settings to and from a '#'-separated string in one fixed field
 * order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HeroAI
{

	public string Personality;
	public int potionFrequency;
	public int skillFrequency;
	public int skillTarget;
	public int targetPriority;
	public int defendFrequency;
	public bool isGuest = true;

	/// <summary>
	/// Defaults are a 25% potion chance, always using skills, skills aimed at the highest-health
	/// enemy, attacks at the lowest-health enemy, and a 25% defend chance. They only take effect
	/// once isGuest is false.
	/// </summary>
	public HeroAI()
	{	
		potionFrequency = 2;
		skillFrequency = 14;
		skillTarget = 22;
		targetPriority = 31;
		defendFrequency = 41;
	}

	public float PotionPercent()
	{
		if (isGuest) {
			return 0.4f;
		}
		if (potionFrequency == 2) {
			return 0.25f;
		} else if (potionFrequency == 3) {
			return 0.5f;
		} else if (potionFrequency == 4) {
			return 0.75f;
		} else {
			return 0f;
		}
	}

	/// <summary>
	/// Code 32 picks the highest current health, 31 the lowest, and any other code a random enemy.
	/// First throws on an empty list.
	/// </summary>
	public EnemyScript DefaultTarget(List<EnemyScript> enemies)
	{
		if (targetPriority == 32) {
			return enemies.OrderByDescending (x => x.currentHealth.toDouble ()).First ();
		} else if (targetPriority == 31) {
			return enemies.OrderBy (x => x.currentHealth.toDouble ()).First ();
		} else {
			return enemies[PrimaryData.Rand.Next(enemies.Count)];
		}
	}

	public EnemyScript SkillTarget(List<EnemyScript> enemies)
	{
		if (skillTarget == 22) {
			return enemies.OrderByDescending (x => x.currentHealth.toDouble ()).First ();
		} else if (skillTarget == 21) {
			return enemies.OrderBy (x => x.currentHealth.toDouble ()).First ();
		} else {
			return enemies[PrimaryData.Rand.Next(enemies.Count)];
		}
	}

	/// <summary>
	/// Returns false when the skill's condition is not met: 26 needs the first enemy to be a major
	/// boss, 25 a major or mini boss, 23 at least two enemies, 24 at least three. Other codes
	/// always allow the skill.
	/// </summary>
	public bool NormalSkillHasTarget(List<EnemyScript> enemies)
	{
		if (skillTarget == 26 && !enemies [0].isMajorBoss) {
			return false;
		}
		if (skillTarget == 25 && !enemies [0].isMajorBoss && !enemies [0].isMiniBoss) {
			return false;
		}
		if (skillTarget == 23 && enemies.Count < 2) {
			return false;
		}
		if (skillTarget == 24 && enemies.Count < 3) {
			return false;
		}
		return true;
	}

	public float DefendPercent()
	{
		if (isGuest) {
			// Guests get a fresh random chance below 0.2 on each call.
			return (float)PrimaryData.Rand.NextDouble()*0.2f;
		}

		if (defendFrequency == 41) {
			return 0.25f;
		} else if (defendFrequency == 42) {
			return 0.5f;
		} else if (defendFrequency == 44) {
			return 0f;
		} else {
			return 0f;
		}
	}

	public float SkillPercent()
	{
		if (isGuest) {
			return 0.5f;
		}

		if (skillFrequency == 14) {
			return 1f;
		} else if (skillFrequency == 12) {
			return 0.18f;
		} else if (skillFrequency == 13) {
			return 0.5f;
		} else {
			return 0f;
		}
	}

	public string AIString()
	{
		string s = string.Empty;
		s +=Personality+"#"+potionFrequency+"#"+skillFrequency+"#"+skillTarget+"#"+targetPriority+"#"+defendFrequency;
		return s;
	}

	public void SetFromAIString(string s)
	{
		try
		{
			// Fields are read by position. If a value fails to parse or is missing, the fields
			// assigned before it keep their new values and the rest stay unchanged.
			string[] vals = s.Split ('#');
			Personality = vals[0];
			potionFrequency = Int32.Parse(vals[1]);
			skillFrequency = Int32.Parse(vals[2]);
			skillTarget = Int32.Parse(vals[3]);
			targetPriority = Int32.Parse(vals[4]);
			defendFrequency = Int32.Parse(vals[5]);
		}
		catch(Exception ex)
		{
			Debug.Log("Error parsing AI: "+ex);
		}
	}
}
