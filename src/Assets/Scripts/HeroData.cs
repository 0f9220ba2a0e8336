/*
 * Turns a hero's class, level and surroundings into the numbers used in play. LevelUp grows the
 * base stats, and the Random* factories pick a class from a tier-gated pool plus any matching
 * unlocked classes. calculateStrength and calculatedAgility fold together equipment, gemstones,
 * status effects, party passives, inventory tablets, timelines and global multipliers.
 * CalculateStats stores the seven results in cached fields that Strength(), Agility() and the
 * other accessors wrap. Those accessors, and anything built on them such as crit chance or max
 * health, keep returning old values until CalculateStats runs again after any input changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class HeroData {
	public void LevelUp(bool force, bool owned, bool skipCalculateStats) {
		// With force set, the || short-circuits, so no XP is spent and the level is granted
		// anyway. Otherwise the level-up depends on the bool returned by SubtractNumber against
		// XPToLevel().
		if (force || currentXP.SubtractNumber(XPToLevel()))  {
			Level++;

			//Base Stats
			baseStrength.AddNumber(new IdleNumber(strRate * Math.Pow(Level - 1, 1.2)));
			baseAgility.AddNumber(new IdleNumber(agiRate * Math.Pow(Level - 1, 1.2)));
			baseCharm.AddNumber(new IdleNumber(chaRate * Math.Pow(Level - 1, 1.2)));
			baseSpirit.AddNumber(new IdleNumber(spiRate * Math.Pow(Level - 1, 1.2)));
			baseIntelligence.AddNumber(new IdleNumber(intRate * Math.Pow(Level - 1, 1.2)));
			baseLuck.AddNumber(new IdleNumber(lucRate * Math.Pow(Level - 1, 1.2)));
			baseVitality.AddNumber(new IdleNumber(vitRate * Math.Pow(Level - 1, 1.2)));

			//Rank Stat bonuses
			if (owned) {
				// Rank bonuses are only checked for owned heroes.
				HighLevelCheck(this); 
			}
			//Calculate Stats...
			if (!skipCalculateStats) {
				CalculateStats(); 
			}

		}
	}

	/// <summary>
	/// Builds a beast by drawing uniformly from the pool. Under the chicken or butterfly timelines
	/// the pool is that single class, and unlocked classes are not added, so the draw is fixed.
	/// </summary>
	public static HeroData RandomBeast(int tier, bool includeUnlocked) {
		List<int> allowedClasses = beastsAtOrBelowTier(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				// The Contains check keeps an unlocked class that is already in the tier pool from
				// appearing twice and doubling its chance in the uniform draw.
				if (ClassType(i) == 2 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		// Rand.Next(Count) returns an index from 0 to Count-1, so every pool entry has equal
		// weight.
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU)) {
			// Under the kung fu timeline the weapon is removed before CalculateStats, so the
			// computed stats come from the remaining equipment.
			data.weapon = null;
		}
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Same flow as RandomBeast, using the undead pool and unlocked classes whose ClassType is 3.
	/// </summary>
	public static HeroData RandomUndead(int tier, bool includeUnlocked) {
		List<int> allowedClasses = undeadAtOrBelowTier(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				if (ClassType(i) == 3 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU)) {
			data.weapon = null;
		}
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Same flow as RandomBeast, using the machine pool and unlocked classes whose ClassType is 4.
	/// </summary>
	public static HeroData RandomMachine(int tier, bool includeUnlocked) {
		List<int> allowedClasses = machinesAtOrBelowTier(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				if (ClassType(i) == 4 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU)) {
			data.weapon = null;
		}
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Same flow, using the dragon pool and ClassType 5. The weapon is not cleared under the kung
	/// fu timeline here.
	/// </summary>
	public static HeroData RandomDragon(int tier, bool includeUnlocked) {
		List<int> allowedClasses = dragonsAtOrBelow(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				if (ClassType(i) == 5 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Same flow, using the magic pool and ClassType 6. The weapon is kept here as well.
	/// </summary>
	public static HeroData RandomMagic(int tier, bool includeUnlocked) {
		List<int> allowedClasses = magicAtOrBelow(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				if (ClassType(i) == 6 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Same flow, using the general pool and unlocked classes whose ClassType is 1.
	/// </summary>
	public static HeroData RandomHero(int tier, bool includeUnlocked) {
		List<int> allowedClasses = classesAtOrBelowTier(tier);

		if (includeUnlocked && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN) && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			foreach (int i in PrimaryData.unlockedHeroClasses) {
				if (ClassType(i) == 1 && !allowedClasses.Contains(i))
					allowedClasses.Add(i);
			}
		}

		HeroData data = new HeroData();
		data.SetClass (allowedClasses[PrimaryData.Rand.Next (allowedClasses.Count)], false);
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU)) {
			data.weapon = null;
		}
		data.CalculateStats ();
		return data;
	}

	/// <summary>
	/// Tiers are cumulative, so each tier keeps all lower entries. Tier 1 or below gives 5 classes,
	/// tier 2 gives 10, tier 3 gives 15, tier 4 gives 18, and tier 5 or above gives 21.
	/// </summary>
	public static List<int> classesAtOrBelowTier(int tier) {

		// When both timelines are active, chicken wins because it is tested first. Every pool
		// function below uses the same order.
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add (2);
		classes.Add (1);
		classes.Add (4);
		classes.Add (8);
		classes.Add (CLASS_WIND_MAGE);
		if (tier >= 2) {
			classes.Add (0);
			classes.Add (6);
			classes.Add (9);
			classes.Add (CLASS_BARD);
			classes.Add (CLASS_HUNTER);
		}
		if (tier >= 3) {
			classes.Add (7);
			classes.Add (CLASS_BLOOD_KNIGHT);
			classes.Add (CLASS_MONK);
			classes.Add (CLASS_SCOUT);
			classes.Add (5);
		}
		if (tier >= 4) {
			classes.Add (CLASS_LEGIONNAIRE);
			classes.Add (CLASS_JESTER);
			classes.Add (CLASS_BERSERKER);
		}
		if (tier >= 5) {
			classes.Add(CLASS_ASSASSIN);
			classes.Add(CLASS_TREASURE_HUNTER);
			classes.Add(CLASS_BODYBUILDER);
		}

		return classes;
	}

	/// <summary>
	/// Beast pool sizes are 4 at tier 1 or below, 8 at tier 2, 11 at tier 3, and 13 from tier 4 up.
	/// </summary>
	public static List<int> beastsAtOrBelowTier(int tier) {
		
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add (CLASS_NATURE_WOLF);
		classes.Add (CLASS_RANGER);
		classes.Add (CLASS_NATURE_BOAR);
		classes.Add (CLASS_GIANT_SPIDER);

		if (tier >= 2) {
			classes.Add (CLASS_LION);
			classes.Add (CLASS_TOAD);
			classes.Add (CLASS_BEAR);
			classes.Add (CLASS_NATURE_ARCTIC_WOLF);
		}
		if (tier >= 3) {
			classes.Add (CLASS_WEREWOLF);
			classes.Add (CLASS_MUSHROOM);
			classes.Add (CLASS_COBRA);
		}
		if (tier >= 4) {
			classes.Add (CLASS_DRUIDESS);
			classes.Add (CLASS_UNICORN);
		}
		return classes;
	}

	/// <summary>
	/// Undead pool sizes are 4 below tier 2 and 7 from tier 2 up.
	/// </summary>
	public static List<int> undeadAtOrBelowTier(int tier) {
		
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add (CLASS_SKELETON_FOOT_SOLDIER);
		classes.Add (CLASS_GHOST);
		classes.Add (CLASS_MUMMY);
		classes.Add (CLASS_ZOMBIE);

		if (tier >= 2) {
			classes.Add (CLASS_LICH);
			classes.Add (CLASS_VAMPIRE);
			classes.Add (CLASS_BEHOLDER);
		}
		return classes;
	}

	/// <summary>
	/// Machine pool sizes are 3, then 6 at tier 2, then 9 from tier 3 up.
	/// </summary>
	public static List<int> machinesAtOrBelowTier(int tier) {
		
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add (CLASS_LASER_DRONE);
		classes.Add (CLASS_BATTLE_WALKER);
		classes.Add (CLASS_SUPPLY_BOT);

		if (tier >= 2) {
			classes.Add (CLASS_GADGETEER);
			classes.Add (CLASS_TANK);
			classes.Add (CLASS_SEEKER);
		}
		if (tier >= 3) {
			classes.Add (CLASS_CYBORG);
			classes.Add (CLASS_OVERMIND);
			classes.Add (CLASS_GOLEM);
		}

		return classes;
	}

	/// <summary>
	/// Magic pool sizes are 3, then 6 from tier 2. The butterfly class is part of the normal pool
	/// here too.
	/// </summary>
	public static List<int> magicAtOrBelow(int tier) {
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add(CLASS_BUTTERFLY);
		classes.Add(CLASS_ILLUSIONIST);
		classes.Add(3);

		if (tier >= 2) {
			classes.Add(CLASS_RUNE_MAGE);
			classes.Add(CLASS_COCKATRICE);
			classes.Add(CLASS_SHADOW);
		}
		if (tier >= 3) {
			// From tier 3 the dimension wizard joins only once it is in the unlocked list. A null
			// list leaves it out instead of throwing.
			if (PrimaryData.unlockedHeroClasses != null && PrimaryData.unlockedHeroClasses.Contains(CLASS_DIMENSION_WIZARD))
			classes.Add(CLASS_DIMENSION_WIZARD);
		}
		return classes;
	}

	/// <summary>
	/// The dragon pool starts at 2 and gains one class per tier up to tier 8, where it holds 9.
	/// </summary>
	public static List<int> dragonsAtOrBelow(int tier) {
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN)) {
			return new List<int>(){CLASS_CHICKEN};
		} else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY)) {
			return new List<int>(){CLASS_BUTTERFLY};
		}

		List<int> classes = new List<int>();
		classes.Add(CLASS_RED_DRAGON);
		classes.Add(CLASS_DRAGOON);

		if (tier >= 2) {
			classes.Add (CLASS_HYDRA);
		}
		if (tier >= 3) {
			classes.Add (CLASS_GHOST_DRAGON);
		}
		if (tier >= 4) {
			classes.Add (CLASS_GREEN_DRAGON);
		}
		if (tier >= 5) {
			classes.Add (CLASS_LIGHT_DRAGON);
		}
		if (tier >= 6) {
			classes.Add (CLASS_DARK_DRAGON);
		}
		if (tier >= 7) {
			classes.Add (CLASS_METAL_DRAGON);
		}
		if (tier >= 8) {
			classes.Add (CLASS_BARBED_DRAKE);
		}
		return classes;
	}

	public float CriticalHitChance() {
		if (usingSharpshot) {
			return 100f;
		}
		// Example: at Level 2 with agility 105, the term is (105-5) / (2*2*25) = 1.0. The luck
		// term below is built the same way, and the two are averaged.
		float criticalHitChance = (float)((Agility().toDouble() - 5) / (Level * Level * 25d));
		float luckBonus = (float)((Luck().toDouble() - 5) / (Level * Level * 25d));
		float extraCritChance = 0f;
		foreach(Item item in AllEquipment()) {
			extraCritChance += item.PrefixCriticalHitChanceBonus();
		}
		// The average is raised to at least 0.04 and capped at 0.25 plus the equipment bonus.
		// Equipment therefore raises the cap as well as the value. In the example above, 0.5 is
		// cut to 0.25 with no equipment bonus.
		float finalCrit = Math.Min(Math.Max(0.04f, (criticalHitChance + luckBonus) / 2 + extraCritChance), 0.25f + extraCritChance);
		return finalCrit;
	}

	/// <summary>
	/// Item bonuses add onto 1, so two items giving 0.1 each yield 1.2.
	/// </summary>
	public float WizardPowerModifier() {
		float modifier = 1f;

		foreach(Item item in AllEquipment()) {
			modifier += item.SuffixWizardPowerBonus();
		}

		return modifier;
	}

	public float LootChanceModifier() {
		// Each part is capped at 2 but not floored. At Level 10, charm 205 gives 200/200 = 1, and
		// luck 405 gives 2 (capped at 2).
		float charmPart = Math.Min(2f, (float)(((Charm().toDouble() - 5) / (Level * 20d))));
		float luckPart = Math.Min(2f, (float)(((Luck().toDouble() - 5) / (Level * 20d))));

		float extraMod = 1f;

		foreach(Item item in AllEquipment()) {
			extraMod += item.PrefixTreasureFindBonus();
		}

		// Continuing the example with no item bonus, (1 + 2) * 1 / 100 = 0.03, which sits inside
		// the 0 to 0.04 clamp.
		float final = Math.Min(Math.Max(0f, (charmPart + luckPart) * extraMod / 100f), 0.04f);


		return final;
	}

	/// <summary>
	/// Unlike the additive modifiers, item multipliers are multiplied together, so an empty loadout
	/// yields 1.
	/// </summary>
	public float HealingSkillMultiplier() {
		float modifier = 1f;

		foreach(Item item in AllEquipment()) {
			modifier *= item.SuffixHealingSkillMultiplier();
		}

		return modifier;
	}

	public float DefenseModifier(ElementalTrait attackingElement) {
		float def = 1f;
		// Only trait 7 is handled, and every other element returns 1.
		switch(attackingElement.trait) {
		case 7:
			//nature
			foreach(Item item in AllEquipment()) {
				def *= item.SuffixNatureDefenseMultiplier();
			}
			break;
		}
			
		return def;
	}

	public double SpikePercentage() {
		double spikes = 0d;
		
		foreach(Item item in AllEquipment()) {
			spikes += item.PrefixSpikeBonus().toDouble();
		}

		// The passive adds a flat 20 on top of the summed item percentages.
		if (HasPassive("Adamant Spikes")) {
			spikes += 20;
		}

		return spikes;
	}

	public IdleNumber Spikes() {

		IdleNumber spikes = new IdleNumber(0);


		// Total spirit of the living heroes is divided by 3 + Level^1.25, with a minimum of 1. At
		// Level 1 the divisor is 4, so a total of 20 gives 5.
		if (HasPassive("Spirit Aura")) {
			double spiritTotal = 0;
				
			foreach(HeroScript p in Battle.livingHeroes()) {
				spiritTotal += p.heroData.Spirit().toDouble();
			}
			spiritTotal /= 3 + Math.Pow(Level,1.25);
			if (spiritTotal < 1) {
				spiritTotal = 1;
			}
			spikes.AddNumber(new IdleNumber(spiritTotal));
		}
			
		return spikes;
	}
	public IdleNumber MaxHealth() {

		// At Level 16, 16^1.25 = 32, so vitality 10 gives 3 + 32 + 10 = 45.
		return new IdleNumber(3 + Math.Pow(Level,1.25) + Vitality().toDouble());
	}

	public float HealthPercentage() {
		// Compares current health with the value MaxHealth derives from the cached vitality.
		return (float)(currentHealth.toDouble() / MaxHealth().toDouble());
	}

	public IdleNumber MPCostReduction() {

		IdleNumber mpCostReduction = new IdleNumber(0);

		foreach(Item item in AllEquipment()) {
			mpCostReduction.AddNumber(item.SuffixManaCostReduction());
		}
		return mpCostReduction;
	}

	public IdleNumber MaxMana() {

		// Same curve as MaxHealth, with intelligence in place of vitality.
		return new IdleNumber(3 + Math.Pow(Level,1.25) + Intelligence().toDouble());
	}
		
	private float TPBonusMultiplier() {
		float total = 1f;
		foreach(Item item in AllEquipment())
			total += (float)item.SuffixTPPercentBonus();
		// Item TP percentages scale the TP share. With TP 50 and item total 0.2, the result is 1 +
		// 0.5 * 1.2 = 1.6.
		return 1f + (TP / 100f) * total;
	}

	/// <summary>
	/// Must be rerun after equipment, status effects, party, inventory or timelines change, because
	/// the accessors below only wrap these cached doubles.
	/// </summary>
	public void CalculateStats() {

		_calculatedStrength = calculateStrength().toDouble();
		_calculatedAgility = calculatedAgility().toDouble();
		_calculatedVitality = calculatedVitality().toDouble();
		_calculatedIntelligence = calculatedIntelligence().toDouble();
		_calculatedSpirit = calculatedSpirit().toDouble();
		_calculatedCharm = calculatedCharm().toDouble();
		_calculatedLuck = calculatedLuck().toDouble();
	}



	public IdleNumber Strength() {
		return new IdleNumber(_calculatedStrength);
	}

	public IdleNumber Luck() {
		return new IdleNumber(_calculatedLuck);
	}

	public IdleNumber Vitality() {
		return new IdleNumber(_calculatedVitality);
	}

	public IdleNumber Agility() {
		return new IdleNumber(_calculatedAgility);
	}
	public IdleNumber Intelligence() {
		return new IdleNumber(_calculatedIntelligence);
	}

	public IdleNumber Spirit() {
		return new IdleNumber(_calculatedSpirit);
	}

	public IdleNumber Charm() {
		return new IdleNumber(_calculatedCharm);
	}

	public IdleNumber calculateStrength() {

		// Equipment strength is used twice. It adds flat to the base, and strEquip/100 is also
		// added to the modifier. With base 100 and equipment 50, (100 + 50) * 1.5 = 225 before the
		// other multipliers.
		double strEquip = 0;
		double strEnhancement = 1;

		foreach(Item item in AllEquipment()) {
			strEquip += item.netStrength();

			if (item.gemstone != null) {
				// Gem bonuses are percentages added to 1, so two gems giving 10 each make the
				// enhancement 1.2.
				strEnhancement += item.gemstone.StrengthBonus() / 100d;
			}
		}

		// Each STR_UP effect adds one third to the modifier.
		var strModifier = 1f +
			((float)statusEffects.Where(x => x.effectNumber == StatusEffect.STR_UP).Count()) / 3f + 
			(float)(strEquip / 100);

		// One HOLIDAY_CHEER doubles the modifier, and two triple it.
		if (statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() > 0) {
			strModifier *= (float)statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() + 1;
		}

		if (statusEffects.Where(x => x.effectNumber == StatusEffect.SONG_OF_HEROES).Count() > 0) {
			strModifier *= 1f + (float)((float)statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() + 0.5f);
		}

		strModifier *= TPBonusMultiplier();

		// Strength-down effects divide by twice their count, so one halves the modifier and two
		// quarter it.
		if (statusEffects.Where(x => x.effectNumber == StatusEffect.STR_DOWN).Count() > 0) {
			strModifier /= (float)statusEffects.Where(x => x.effectNumber == StatusEffect.STR_DOWN).Count() * 2;
		}
			

		if (classNum == CLASS_BUTTERFLY && accessory != null && accessory._name == "Butterfly Wings") {
			strModifier *= 5;
		}

		// Every hero in the list counts, this one included. Two heroes with Pump Up give 1.15^2 ≈
		// 1.32, and one hero with both passives gives 1.15 * 1.30.
		foreach(HeroData data in PrimaryData.HeroList()) {
			if (data.HasPassive("Pump Up")) {
				strModifier *= 1.15f;
			}
			if (data.HasPassive("Pump Up II")) {
				strModifier *= 1.30f;
			}

		}

		// Only other heroes count, so each other wolf or werewolf in the list adds a ×1.15 factor.
		// A vampire in bat form is cut to a quarter.
		if (characterClass.Contains("Wolf")) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data != this) {
					if (data.characterClass.Contains("Wolf") || data.classNum == CLASS_WEREWOLF) {
				strModifier *= 1.15f;
			}
				}
			}
		}
		else if (characterClass.Contains("Vampire")) {
			if (spriteSheetName == "bat") {
				strModifier *= 0.25f;
			}
		}

		// ClassType 3 is the undead group used by RandomUndead. The bonus applies once per hero
		// holding the passive.
		if (ClassType(classNum) == 3) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data.HasPassive("Undead, Halloween Spirit")) {
					strModifier *= 1.2f;
				}
			}
		}

		// Night Vision here needs Skill to be set. The bonus applies only in area levels 7 to 9.
		if (Skill != null && HasPassive("Night Vision")) {
			if (PrimaryData.AreaLevel() == 7 || PrimaryData.AreaLevel() == 8|| PrimaryData.AreaLevel() == 9) {
				strModifier *= 2f;
			}
		}

		if (HasPassive("Night Mastery")) {
			if (PrimaryData.AreaLevel() == 7 || PrimaryData.AreaLevel() == 8|| PrimaryData.AreaLevel() == 9) {
				strModifier *= 1.5f;
			}
		}

		if (HasPassive("Friend of the Forest")) {
			if (PrimaryData.AreaLevel() == 1 || PrimaryData.AreaLevel() == 2|| PrimaryData.AreaLevel() == 3) {
				strModifier *= 1.5f;
			}
		}

		if (Skill != null) {
			if (spriteSheetName == "Werewolf") {
				strModifier *= 1.3f;
			}
		}
			
		// Machines, or heroes whose gem skill name contains "Machine", gain ×1.1 for each hero
		// holding Mechanical Tweaking.
		if (ClassType(classNum) == 4 || GemSkillName().Contains("Machine")) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data.HasPassive("Mechanical Tweaking")) {
					strModifier *= 1.1f;
				}
			}

		}

		// The thresholds are cumulative, so at HighLevel 50 all three rank bonuses whose stat is
		// Strength apply. A rank bonus of 0.1 gives ×1.1.
		if (HighLevel() >= 10) {
			if (Rank1Stat == "Strength") {
				strModifier *= 1 + Rank1Bonus;
			}
		}

		if (HighLevel() >= 25) {
			if (Rank2Stat == "Strength") {
				strModifier *= 1 + Rank2Bonus;
			}
		}

		if (HighLevel() >= 50) {
			if (Rank3Stat == "Strength") {
				strModifier *= 1 + Rank3Bonus;
			}
		}

		//tablets

		if (InventoryScript.inventory != null) {
			// Tablet values are summed into one multiplier before it is applied. A Brawn tablet
			// worth 0.5 plus an Ascension tablet worth 2 at highestDimension 3 gives 1 + 0.5 + 0.6
			// = 2.1.
			float tabletMultiplier = 1f;
			for (int i = 0; i < InventoryScript.inventory.Count; i++) {

				if (InventoryScript.inventory[i]._name == "Tablet of Brawn") {
					tabletMultiplier += (float)InventoryScript.inventory[i].tabletTierValue();
				}
				else if (InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum) {
					tabletMultiplier += (float)InventoryScript.inventory[i].tabletTierValue();
				}
				else if (InventoryScript.inventory[i]._name == "Tablet of Ascension") {
					tabletMultiplier += (float)(PrimaryData.highestDimension * ((double)InventoryScript.inventory[i].tabletTierValue() / 10));
				}
			}
			strModifier *= tabletMultiplier;
		}

		// The magi timeline scales strength to 1%.
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_MAGI)) {
			strModifier *= 0.01f;
		}

		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON)) {
			// Under the full moon, undead and the wolf and werewolf classes have strength doubled.
			if (ClassType(classNum) == 3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF) {
				strModifier *= 2f;
			}
		}

		if (WizardPower.PowerIsActive(8)) {
			strModifier *= (float)(WizardPower.PowerPercent(8) + 1);
		}

		// The base plus flat equipment is scaled by the gem enhancement, the combined modifier,
		// the achievement multiplier and the statue multiplier.
		return new IdleNumber((baseStrength.toDouble() + strEquip) * strEnhancement * strModifier * AchievementsScript.StrengthMultiplier * TempleTimeScript.StatueStrengthMultiplier(PrimaryData.StatueLevelStrength));
	}


	public IdleNumber calculatedAgility() {
		double agiEquip = 0;
		double agiEnhancement = 1;
		foreach(Item item in AllEquipment()) {
			agiEquip += item.netAgility();

			if (item.gemstone != null) {
				agiEnhancement += item.gemstone.AgilityBonus() / 100d;
			}
		}


		// Same structure as strength. Equipment adds flat to the base and also adds agiEquip/100
		// to the modifier, and each AGI_UP adds one third.
		var agiModifier = 1f + 
			((float)statusEffects.Where(x => x.effectNumber == StatusEffect.AGI_UP).Count()) / 3f + 
			(float)(agiEquip / 100);

		if (statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() > 0) {
			agiModifier *= (float)statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() + 1;
		}

		if (statusEffects.Where(x => x.effectNumber == StatusEffect.SONG_OF_HEROES).Count() > 0) {
			agiModifier *= 1f + (float)((float)statusEffects.Where(x => x.effectNumber == StatusEffect.HOLIDAY_CHEER).Count() + 0.5f);
		}

		agiModifier *= TPBonusMultiplier();

		// Nimble Training counts only other heroes, ×1.2 each. Unnatural Haste counts every hero
		// in the list, this one included, at ×1.15 each.
		foreach(HeroData data in PrimaryData.HeroList()) {
			if (data != this) {
				if (data.HasPassive("Nimble Training")) {
					agiModifier *= 1.2f;
				}
			}
			if (data.HasPassive("Unnatural Haste")) {
				agiModifier *= 1.15f;
			}
		}

		if (ClassType(classNum) == 3) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data.HasPassive("Undead, Halloween Spirit")) {
					agiModifier *= 1.2f;
				}
			}
		}

		// Wolves and werewolves gain ×1.15 for each other hero holding Pack Animal.
		if (characterClass.Contains("Wolf") || classNum == CLASS_WEREWOLF) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data != this) {
					if (data.HasPassive("Pack Animal")) {
						agiModifier *= 1.15f;
					}
				}
			}
		}
			
		// Machines gain ×1.1 for each gadgeteer in the list. Because of the else chain, the bat
		// and Robotic Armor branches are reached only when the machine test fails.
		if (ClassType(classNum) == 4 || GemSkillName().Contains("Machine")) {
			foreach(HeroData data in PrimaryData.HeroList()) {
				if (data.classNum == CLASS_GADGETEER) {
					agiModifier *= 1.1f;
				}
			}

		} else if (characterClass.Contains("Vampire") && spriteSheetName == "bat") {
			agiModifier *= 2.5f;
		} else if (SkillB != null) {
			if (SkillB.skillname.Contains("Robotic Armor") || GemSkillName().Contains("Robotic Armor")) {
				agiModifier *= 1.1f;
			}
		}

		// When Molecular Runes applies, the werewolf-sprite ×1.3 is not added, since it sits in
		// the else branch.
		if (SkillB != null && (SkillB.skillname.Contains("Molecular Runes") || GemSkillName().Contains("Molecular Runes"))) {
			agiModifier *= 1.1f;
		} else {
			if (Skill != null) {
				if (spriteSheetName == "Werewolf") {
					agiModifier *= 1.3f;
				}
			}
		}
			

		// For agility, Night Vision depends on SkillB rather than Skill.
		if (SkillB != null) {
			if (HasPassive("Night Vision")) {
				if (PrimaryData.AreaLevel() == 7 || PrimaryData.AreaLevel() == 8|| PrimaryData.AreaLevel() == 9) {
					agiModifier *= 2f;
				}
			}
		}

		if (HasPassive("Night Mastery")) {
			if (PrimaryData.AreaLevel() == 7 || PrimaryData.AreaLevel() == 8|| PrimaryData.AreaLevel() == 9) {
				agiModifier *= 1.5f;
			}
		}

		if (HasPassive("Friend of the Forest")) {
			if (PrimaryData.AreaLevel() == 1 || PrimaryData.AreaLevel() == 2|| PrimaryData.AreaLevel() == 3) {
				agiModifier *= 1.5f;
			}
		}

		if (HighLevel() >= 10) {
			if (Rank1Stat == "Agility") {
				agiModifier *= 1 + Rank1Bonus;
			}
		}

		if (HighLevel() >= 25) {
			if (Rank2Stat == "Agility") {
				agiModifier *= 1 + Rank2Bonus;
			}
		}

		if (HighLevel() >= 50) {
			if (Rank3Stat == "Agility") {
				agiModifier *= 1 + Rank3Bonus;
			}
		}

		//tablets

		if (InventoryScript.inventory != null) {
			// Agility tablets count Ascension and matching Class Tablets only. No Brawn-style
			// tablet is scanned here.
			float tabletMultiplier = 1f;
			for (int i = 0; i < InventoryScript.inventory.Count; i++) {

				if (InventoryScript.inventory[i]._name == "Tablet of Ascension") {
					tabletMultiplier += (float)((double)PrimaryData.highestDimension * ((double)InventoryScript.inventory[i].tabletTierValue() / 10));
				}
				else if (InventoryScript.inventory[i]._name == "Class Tablet" && InventoryScript.inventory[i].bonusLevel == classNum) {
					tabletMultiplier += (float)InventoryScript.inventory[i].tabletTierValue();
				}
			}
			agiModifier *= tabletMultiplier;
		}

		if (WizardPower.PowerIsActive(8)) {
			agiModifier *= (float)(WizardPower.PowerPercent(8) + 1);
		}

		// The sloths timeline cuts agility to 10%.
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_SLOTHS)) {
			agiModifier *= 0.1f;
		}

		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON)) {
			if (ClassType(classNum) == 3 || classNum == CLASS_NATURE_WOLF || classNum == CLASS_NATURE_ARCTIC_WOLF || classNum == CLASS_WEREWOLF) {
				agiModifier *= 2f;
			}
		}
		IdleNumber temp = new IdleNumber(baseAgility.toDouble());

		// The test leaves out agiEnhancement and the statue multiplier. Base 0.5 with no equipment
		// and a modifier of 1 gives 0.5, so the result becomes 1.
		if ((temp.toDouble() + agiEquip) * agiModifier * AchievementsScript.AgilityMultiplier < 1d) {
			temp = new IdleNumber(1);
		} else {
			// Above the floor, the full product also applies the gem enhancement and the statue
			// multiplier.
			temp = new IdleNumber((temp.toDouble() + agiEquip) * agiModifier * agiEnhancement * AchievementsScript.AgilityMultiplier * TempleTimeScript.StatueAgilityMultiplier(PrimaryData.StatueLevelAgility));
		}
		return temp;
	}
}
