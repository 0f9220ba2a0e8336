/*
 * Shows and edits a hero's battle A.I. settings in a Unity UI panel. SetHero writes a label for
 * each of the hero's five ai settings into named children under "Frame". When editing is off, it
 * hides the option panels and shows a not-configurable title instead. Each Toggle method moves one
 * setting to the next constant in its group, wrapping back to the first, then calls SetHero again
 * to redraw the labels. The toggles act on the hero stored by the last editable SetHero call, so
 * that call must come first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AIScript : MonoBehaviour {
	/// <summary>
	/// Hero whose ai values the toggles change in place; it is stored only on the editable path of
	/// SetHero.
	/// </summary>
	HeroData hero;
	
	/// <summary>
	/// Each setting uses its own block of tens (1–4, 11–14, 21–26, 31–33, 41–45). The toggles rely
	/// on the values inside a group being consecutive.
	/// </summary>
	public const int POTION_FREQ_NEVER = 1;
	public const int POTION_FREQ_25 = 2;
	public const int POTION_FREQ_50 = 3;
	public const int POTION_FREQ_75 = 4;
	
	/// <summary>
	/// The cycle order follows these values: Never, Rarely, Sometimes, then OFTEN, which is
	/// labelled "Always".
	/// </summary>
	public const int SKILL_FREQ_NEVER = 11;
	public const int SKILL_FREQ_RARELY = 12;
	public const int SKILL_FREQ_SOMETIMES = 13;
	public const int SKILL_FREQ_OFTEN = 14;

	public const int SKILL_TARGET_WEAKEST = 21;
	public const int SKILL_TARGET_STRONGEST = 22;
	public const int SKILL_TARGET_MORE_THAN_ONE = 23;
	public const int SKILL_TARGET_MORE_THAN_TWO = 24;
	public const int SKILL_TARGET_MINI_BOSS = 25;
	public const int SKILL_TARGET_BIG_BOSS = 26;

	public const int TARGET_WEAKEST = 31;
	public const int TARGET_STRONGEST = 32;
	public const int TARGET_RANDOM = 33;

	public const int DEFEND_HP_25 = 41;
	public const int DEFEND_HP_50 = 42;
	public const int DEFEND_NOT_SKILL = 43;
	public const int DEFEND_NEVER = 44;
	public const int DEFEND_MP_UNDER_SKILL = 45;
	
	/// <summary>
	/// Read only by the toggles when they redraw; no shown code assigns it, so it stays true.
	/// </summary>
	bool canEdit = true;
	
	/// <summary>
	/// The canEdit parameter is not copied to the field of the same name; it only chooses between
	/// hiding the panel and filling in its labels.
	/// </summary>
	public void SetHero(HeroData h, bool canEdit) {
		// Returns before h is stored, so a read-only call leaves hero as it was.
		if (!canEdit) {
			transform.Find("Frame").transform.Find("TargetOption").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("SkillOption").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("PotionOption").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("DefendOption").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("TextTitle (1)").transform.GetComponent<Text>().text = "Guest A.I. Not Configurable";
			return;
		}
		
		hero = h;
		
		// The skill row counts as unusable only when the main skill has type 0 and the gem skill
		// is missing or also has type 0.
		bool noSkillForAutoSet = false;
		if (h.Skill.skillType == 0) {
			if (h.GemSkill == null || h.GemSkill.skillType == 0)
				noSkillForAutoSet = true;
		}
		
		// Each switch leaves its label's current text in place if the value matches none of the
		// cases.
		switch (h.ai.potionFrequency) {
		case POTION_FREQ_NEVER:
			transform.Find("Frame").transform.Find("PotionOption").transform.Find("PotionSetting").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Never";
			break;
		case POTION_FREQ_25:
			transform.Find("Frame").transform.Find("PotionOption").transform.Find("PotionSetting").transform.Find("TextLevel").transform.GetComponent<Text>().text = "HP < 25%";
			break;
		case POTION_FREQ_50:
			transform.Find("Frame").transform.Find("PotionOption").transform.Find("PotionSetting").transform.Find("TextLevel").transform.GetComponent<Text>().text = "HP < 50%";
			break;
		case POTION_FREQ_75:
			transform.Find("Frame").transform.Find("PotionOption").transform.Find("PotionSetting").transform.Find("TextLevel").transform.GetComponent<Text>().text = "HP < 75%";
			break;
		}
		
		switch (h.ai.skillFrequency) {
		case SKILL_FREQ_NEVER:
			// "TextLevel (1)" holds the skill frequency, while "TextLevel" under the same node
			// holds the skill target.
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel (1)").transform.GetComponent<Text>().text = "Never";
			break;
		case SKILL_FREQ_OFTEN:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel (1)").transform.GetComponent<Text>().text = "Always";
			break;
		case SKILL_FREQ_RARELY:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel (1)").transform.GetComponent<Text>().text = "Rarely";
			break;
		case SKILL_FREQ_SOMETIMES:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel (1)").transform.GetComponent<Text>().text = "Sometimes";
			break;
		}
		
		switch (h.ai.skillTarget) {
		case SKILL_TARGET_BIG_BOSS:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Major Boss Only";
			break;
		case SKILL_TARGET_MORE_THAN_TWO:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "> 2 Enemies";
			break;
		case SKILL_TARGET_MORE_THAN_ONE:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "> 1 Enemy";
			break;
		case SKILL_TARGET_STRONGEST:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Strongest";
			break;
		case SKILL_TARGET_WEAKEST:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Weakest";
			break;
		case SKILL_TARGET_MINI_BOSS:
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Bosses and Mini-Bosses";
			break;
		}
		
		switch (h.ai.targetPriority) {
		case TARGET_WEAKEST:
			transform.Find("Frame").transform.Find("TargetOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Weakest";
			break;
		case TARGET_STRONGEST:
			transform.Find("Frame").transform.Find("TargetOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Strongest";
			break;
		case TARGET_RANDOM:
			transform.Find("Frame").transform.Find("TargetOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Random";
			break;
		}
		
		switch (h.ai.defendFrequency) {
		case DEFEND_HP_25:
			transform.Find("Frame").transform.Find("DefendOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "HP < 25%";
			break;
		case DEFEND_HP_50:
			transform.Find("Frame").transform.Find("DefendOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "HP < 50%";
			break;
		case DEFEND_NOT_SKILL:
			transform.Find("Frame").transform.Find("DefendOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "When Skill Not Used";
			break;
		case DEFEND_NEVER:
			transform.Find("Frame").transform.Find("DefendOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "Never";
			break;
		case DEFEND_MP_UNDER_SKILL:
			transform.Find("Frame").transform.Find("DefendOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "MP < Skill Cost";
			break;
		}
		
		
		// This runs after the switches, so it overwrites the skill-target label just set. The
		// frequency label in "TextLevel (1)" stays visible.
		if (noSkillForAutoSet) {
			// Here the Text component is read from the AutoSellLevel node itself, not from one of
			// its children.
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.GetComponent<Text>().text = "";
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("TextLevel").transform.GetComponent<Text>().text = "";
			transform.Find("Frame").transform.Find("SkillOption").transform.Find("AutoSellLevel").transform.Find("UpArrow").gameObject.SetActive(false);
		}
	}
	
	public void TogglePotion() {
		// Example: 4 (HP < 75%) becomes 5, which is above POTION_FREQ_75, so it wraps to 1
		// (Never).
		hero.ai.potionFrequency++;
		if (hero.ai.potionFrequency > POTION_FREQ_75)
			hero.ai.potionFrequency = POTION_FREQ_NEVER;
		// Passes the field, which is true, so the redraw always takes the editable path.
		SetHero(hero, canEdit);
	}
	
	public void ToggleSkillFreq() {
		hero.ai.skillFrequency++;
		if (hero.ai.skillFrequency > SKILL_FREQ_OFTEN)
			hero.ai.skillFrequency = SKILL_FREQ_NEVER;
		SetHero(hero, canEdit);
	}
	
	public void ToggleSkillTarget() {
		// Example: 26 (Major Boss Only) becomes 27 and wraps to 21 (Weakest).
		hero.ai.skillTarget++;
		if (hero.ai.skillTarget > SKILL_TARGET_BIG_BOSS)
			hero.ai.skillTarget = SKILL_TARGET_WEAKEST;
		SetHero(hero, canEdit);
	}
	
	public void ToggleTarget() {
		// Cycles Weakest (31), Strongest (32), Random (33), then back to 31.
		hero.ai.targetPriority++;
		if (hero.ai.targetPriority > TARGET_RANDOM)
			hero.ai.targetPriority = TARGET_WEAKEST;
		SetHero(hero, canEdit);
	}
	
	public void ToggleDefend() {
		// Example: 45 (MP < Skill Cost) becomes 46 and wraps to 41 (HP < 25%).
		hero.ai.defendFrequency++;
		if (hero.ai.defendFrequency > DEFEND_MP_UNDER_SKILL)
			hero.ai.defendFrequency = DEFEND_HP_25;
		SetHero(hero, canEdit);
	}
	
	void Start() {
	}
	
	/// <summary>
	/// Empty, so the panel changes only through SetHero and the toggle methods.
	/// </summary>
	void Update() {
		
	}
}
