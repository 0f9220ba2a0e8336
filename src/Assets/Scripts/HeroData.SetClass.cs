/*
 * Builds a hero's whole class profile from one numeric class id by writing many fields of this
 * HeroData in a single call. SetClass first replaces or keeps the AI, stores the id, fills in a
 * name only when none exists, and recomputes the class label. A large switch then runs one block
 * for that id. Each block sets the sprite sheet, active and passive skills, seven base stats,
 * tier, seven growth rates, three rank stats with bonuses, equipment permission flags, starting
 * items and sometimes an element. A block writes only what it lists, so any field it leaves out
 * keeps the value this object already held.
 */
using System;
using UnityEngine;

public partial class HeroData 
{
	/// <summary>
	/// This is the single entry point that reshapes this hero for a class id. keepAI defaults to
	/// false, so a plain call swaps in a new AI object, and passing true keeps the current one
	/// across the change. Nothing is returned and nothing here throws for an unknown id. The switch
	/// has no default branch, so an unlisted number still updates ai, classNum, characterName and
	/// characterClass, but every per-class field stays as it was.
	/// </summary>
	public void SetClass(int classNum, bool keepAI=false){
		// With keepAI true the existing ai reference is left exactly as it is, whatever it
		// currently holds; only the false path allocates a new HeroAI.
		if (!keepAI) {
			ai = new HeroAI ();
		}
		// Inside this method the name classNum means the parameter, which hides the field, so
		// this.classNum is needed to store it. RandomName and ClassName below are also given the
		// parameter, so they get the same value whether or not this line runs first.
		this.classNum = classNum;

		// This is the same test as string.IsNullOrEmpty. Only a null or zero-length name is
		// replaced, so a name set earlier survives any later class change, and a name made only of
		// spaces counts as present.
		if (characterName == null || characterName == string.Empty) {
			// The generated name is chosen from the class id passed in. Once it is set, the check
			// above finds it on later calls, so changing class again does not rename the hero.
			characterName = RandomName(classNum);
		}

		// Unlike the name, characterClass is recomputed on every call, so it always follows the
		// most recent id, even an id that has no block below.
		characterClass = ClassName (classNum);

		// The case labels are not in numeric order (18 first, then 0, 1, 2, 4, 3 and so on). A C#
		// switch on an int matches by value, so block order has no effect and a new id can go
		// anywhere. Each block ends in break and C# forbids fall-through, so exactly one block
		// runs for a listed id and none runs for any other.
		switch (classNum){
		// Every block follows the same recipe in roughly the same order: sprite sheet, active and
		// passive skill by name, seven base stats, heroTier, seven growth rates, three rank stats
		// with bonuses, equipment flags, starting items and an optional element. For class 18 the
		// base stats sum to 2 + 5 + 5 + 11 + 7 + 7 + 5 = 42.
		case 18:
			// Sprite sheet names, skill names and item names are plain string literals passed
			// straight through. Nothing in this method checks them, so a typo only shows up
			// wherever they are looked up.
			setSpriteSheet ("Sheet0");
			SetActiveSkill ("Rift");
			SetPassiveSkill ("Dimensional Manipulation");

			// Each base stat gets its own newly constructed IdleNumber, so no two stat fields
			// share an object, even when two stats hold the same value, as Agility and Luck both
			// do here at 5.
			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (5);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (11);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (5);

			// heroTier is set inside the block. An id with no block therefore keeps the tier of
			// whatever class this hero had before.
			heroTier = 5;

			// The growth rates are plain floats, one per stat, written directly by most blocks.
			// For class 18, Intelligence grows fastest at 3.1 and Strength slowest at 1.33,
			// mirroring its base stats, where Intelligence 11 is the highest and Strength 2 the
			// lowest.
			strRate = 1.33f;
			vitRate = 2.25f;
			intRate = 3.1f;
			agiRate = 2.5f;
			chaRate = 2.9f;
			spiRate = 2.9f;
			lucRate = 2.75f;

			// The rank stats are plain strings taken from the same seven names as the base stats:
			// Strength, Vitality, Agility, Intelligence, Charm, Spirit and Luck. In most blocks
			// the bonuses are .5 for Rank1 and Rank2 and 1 for Rank3.
			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;

			// Permissions are only switched off here; no flag is set back to true. Any flag this
			// block does not mention, such as canEquipStaves or canEquipWands, keeps the value it
			// had on this object before the call. This is true of every block in the switch.
			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;
			canEquipBows = false;

			// Starting items are new Item objects. Throughout this switch the fifth argument is 1
			// for every weapon, 2 for every armour and 4 for the one shield, and the sixth is
			// always 0. A new item should keep the value that goes with the field it is assigned
			// to.
			weapon = new Item("Wooden Wand", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);

			// Only some blocks assign element; the others leave the field as it was. The number is
			// handed to the ElementalTrait constructor unchanged.
			element = new ElementalTrait (8);
			


			break;
		// For class 0 the base stats total 36, with Charm highest at 7. Its Charm growth rate of
		// 3.5 is also its fastest rate, and Charm is its Rank1 stat.
		case 0:
			setSpriteSheet ("Sheet1");

			SetActiveSkill ("Call to Arms");
			SetPassiveSkill ("Tactics");

			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (5);

			// Here heroTier is set between the base stats and the rates. Because these are plain
			// field writes, their order inside the block does not change the values stored.
			heroTier = 2;
			strRate = 2.3f;
			vitRate = 2.8f;
			intRate = 2f;
			agiRate = 2.2f;
			chaRate = 3.5f;
			spiRate = 2.1f;
			lucRate = 2.15f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;

			// Class 0 revokes only staves and wands. Every armour, shield, helmet, boot and other
			// weapon flag is left as it was before the call.
			canEquipStaves = false;
			canEquipWands = false;



			// A Shortsword and a Fur Coat replace the current weapon and armour. No shield or
			// element is assigned, so any shield or element object already on the hero stays.
			weapon = new Item ("Shortsword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// For class 1 the base stats sum to 6 + 6 + 3 + 4 + 4 + 4 + 4 = 31, the tier is 1, and
		// Vitality 2.9 and Strength 2.7 are its two fastest growth rates.
		case 1:
			setSpriteSheet ("Sheet2");

			SetActiveSkill ("Bash");
			SetPassiveSkill ("Willpower");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (3);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			heroTier = 1;

			strRate = 2.7f;
			vitRate = 2.9f;
			intRate = 1.81f;
			agiRate = 2.05f;
			chaRate = 2.2f;
			spiRate = 2.25f;
			lucRate = 2.26f;

			// Rank1 and Rank3 both name Strength. Blocks may repeat a stat across ranks; classes
			// 11, 19, 203 and 300 go further and repeat one stat in two or all three ranks.
			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 2 clears heavy gear, long swords, axes and spears. It leaves canEquipMediumArmour,
		// canEquipShortSwords and canEquipMaces untouched, and it starts with an Oak Staff.
		case 2:
			setSpriteSheet ("Sheet3");

			SetActiveSkill ("Heal");
			SetPassiveSkill ("Quick Hands");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (4);
			baseAgility = new IdleNumber (6);
			baseIntelligence = new IdleNumber (8);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (4);

			heroTier = 1;

			strRate = 1.55f;
			vitRate = 1.95f;
			intRate = 2.85f;
			agiRate = 2.67f;
			chaRate = 2.5f;
			spiRate = 2.62f;
			lucRate = 2.4f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipLongSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;

			// Oak Staff is also the starting weapon of classes 6, 12, 17, 204, 205, 304, 607 and
			// 605, and each of those leaves canEquipStaves alone.
			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;

		// Case 4 comes before case 3 in the source, which has no effect on matching. Class 4 puts
		// its strongest numbers in Agility: a base of 8 and a rate of 3.2.
		case 4:
			setSpriteSheet ("Sheet12");

			SetActiveSkill ("Pickpocket");
			SetPassiveSkill ("Nimble Training");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (5);
			baseAgility = new IdleNumber (8);
			baseIntelligence = new IdleNumber (5);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (6);

			heroTier = 1;

			strRate = 1.75f;
			vitRate = 2.1f;
			intRate = 2.25f;
			agiRate = 3.2f;
			chaRate = 2.9f;
			spiRate = 2f;
			lucRate = 2.85f;

			// Charm and Luck take ranks 1 and 2 and Agility takes rank 3, so the stat with the
			// highest base value and rate here is the one that gets the 1 bonus.
			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipLongSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 3 starts with the same Wooden Wand and Apprentice's Robe as class 18. It clears
		// the same flags as class 18 except canEquipBows, which class 18 clears and this block
		// leaves alone.
		case 3:
			setSpriteSheet ("Sheet11");

			SetActiveSkill ("Soul Cyclone");
			SetPassiveSkill ("Dark Meditation");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (3);
			baseAgility = new IdleNumber (4);
			baseIntelligence = new IdleNumber (9);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (5);

			heroTier = 3;
			strRate = 1.33f;
			vitRate = 1.72f;
			intRate = 3.1f;
			agiRate = 2.5f;
			chaRate = 2.4f;
			spiRate = 2.85f;
			lucRate = 2.5f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			weapon = new Item ("Wooden Wand", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			// The element is assigned after the items. It is an independent field, so moving it
			// within the block would store the same values.
			element = new ElementalTrait (6);
			break;
		// Class 5 favours Charm: a base of 9, a rate of 3.25, and Charm as both Rank1 and Rank3,
		// while Rank2 goes to Luck.
		case 5:
			setSpriteSheet ("Sheet13");

			SetActiveSkill ("Charm");
			SetPassiveSkill ("Attraction");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (4);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (6);
			baseCharm = new IdleNumber (9);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (6);

			heroTier = 3;

			strRate = 1.55f;
			vitRate = 2.05f;
			intRate = 2.4f;
			agiRate = 2.7f;
			chaRate = 3.25f;
			spiRate = 2.15f;
			lucRate = 2.8f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Charm";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipLongSwords = false;
			canEquipAxes = false;
			canEquipMaces = false;

			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;

		// Class 7 clears heavy and medium armour, heavy shields, helmets and boots, maces and
		// axes. Unlike classes 18 and 3, it leaves swords, spears and bows available.
		case 7:
			heroTier = 3;
			setSpriteSheet ("Sheet6");

			SetActiveSkill ("Flame Toss");
			SetPassiveSkill ("Artful Dodger");
		
			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (4);
			baseAgility = new IdleNumber (7);
			baseIntelligence = new IdleNumber (6);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (6);

			// Agility at 3.09 is class 7's fastest rate, matching its highest base stat of 7.
			strRate = 1.55f;
			vitRate = 2.05f;
			intRate = 2.4f;
			agiRate = 3.09f;
			chaRate = 2.75f;
			spiRate = 2.55f;
			lucRate = 2.8f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;

			canEquipMaces = false;
			canEquipAxes = false;




			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);




			break;

		// Class 8 does the opposite of most blocks: it clears light armour, medium armour, light
		// boots, light helmets and light shields, and leaves every heavy flag alone. It also
		// clears staves, wands and bows. Its base stats sum to 8 + 9 + 2 + 2 + 2 + 3 + 3 = 29.
		case 8:
			heroTier = 1;
			setSpriteSheet ("Sheet14");

			SetActiveSkill ("Body Blow");
			SetPassiveSkill ("Fortification");
			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (9);
			baseIntelligence = new IdleNumber (2);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (3);

			strRate = 3.2f;
			vitRate = 3.55f;
			intRate = 1.41f;
			agiRate = 1.35f;
			chaRate = 1.7f;
			spiRate = 2f;
			lucRate = 2f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			canEquipLightArmour = false;
			canEquipMediumArmour = false;

			canEquipLightBoots = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;

			canEquipBows = false;

			// Mace and Half Platemail fit the heavy and mace flags this block leaves untouched.
			weapon = new Item ("Mace", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 6 has Intelligence and Spirit both at base 9. Spirit grows fastest at 3.3 and
		// takes two of the three ranks.
		case 6:
			heroTier = 2;
			setSpriteSheet ("Sheet5");

			SetActiveSkill ("Multi-Heal");
			SetPassiveSkill ("Spiritual Resonance");
			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (3);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (9);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (9);
			baseLuck = new IdleNumber (4);

			strRate = 1.45f;
			vitRate = 1.95f;
			intRate = 3f;
			agiRate = 2.47f;
			chaRate = 2.7f;
			spiRate = 3.3f;
			lucRate = 2.4f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			// Medium armour is cleared in addition to heavy armour, but short swords, staves,
			// wands and bows are left as they were.
			canEquipHeavyArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyBoots = false;
			canEquipMediumArmour = false;

			canEquipLongSwords = false;

			canEquipMaces = false;

			canEquipAxes = false;
			canEquipSpears = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 10 is the only block in this switch that assigns shield. For every other id the
		// shield field keeps whatever it held before the call.
		case 10:
			heroTier = 4;
			setSpriteSheet ("Sheet16");

			SetActiveSkill ("Shield Bash");
			SetPassiveSkill ("Spear Expert");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (4);

			strRate = 2.7f;
			vitRate = 2.95f;
			intRate = 2f;
			agiRate = 2.4f;
			chaRate = 2.9f;
			spiRate = 2.35f;
			lucRate = 2.15f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Spear", string.Empty, string.Empty, Color.white, 1, 0);
			// The shield uses 4 as its fifth argument, as described for the weapon and armour
			// above.
			shield = new Item ("Iron Shield", string.Empty, string.Empty, Color.white, 4, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 9 has Strength and Agility both at base 7, with rates of 2.7 and 2.65; Strength
		// takes Rank3 and its bonus of 1.
		case 9:
			heroTier = 2;
			setSpriteSheet ("Sheet15");

			SetActiveSkill ("Sweeping Strike");
			SetPassiveSkill ("Sword Expert");
			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (7);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (3);

			strRate = 2.7f;
			vitRate = 2.6f;
			intRate = 2f;
			agiRate = 2.65f;
			chaRate = 2.25f;
			spiRate = 2.49f;
			lucRate = 2f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;
		// Class 13 clears only canEquipWands, so staves and all heavy gear keep whatever
		// permission they already had. It starts with Bone Crusher and Half Platemail.
		case 13:
			heroTier = 3;
			setSpriteSheet ("Sheet19");

			SetActiveSkill ("Draining Blow");
			SetPassiveSkill ("Spirit Aura");
			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (3);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (3);

			// 3.0f and 3f are the same float value; the different spellings have no effect.
			strRate = 3.0f;
			vitRate = 3f;
			intRate = 2.25f;
			agiRate = 1.75f;
			chaRate = 1.35f;
			spiRate = 2.65f;
			lucRate = 2f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;


			canEquipWands = false;

			weapon = new Item ("Bone Crusher", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (2);

			break;
		// Class 12 leans on Spirit: base 7, rate 3.05, and both Rank1 and Rank3. It clears swords,
		// heavy gear, axes, spears and maces.
		case 12:
			heroTier = 4;
			setSpriteSheet ("Sheet18");

			SetActiveSkill ("Natural Morph");
			SetPassiveSkill ("Nature's Blessing");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (5);

			strRate = 1.75f;
			vitRate = 2.5f;
			intRate = 2.7f;
			agiRate = 2.5f;
			chaRate = 2.75f;
			spiRate = 3.05f;
			lucRate = 2.48f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;

			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);


			break;
		// Class 17 clears medium armour and bows as well as the class 12 list, yet it is tier 1
		// where class 12 is tier 4.
		case 17:
			heroTier = 1;
			setSpriteSheet ("Sheet27");

			SetActiveSkill ("Storm");
			SetPassiveSkill ("Wind Shield");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (7);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (4);

			strRate = 1.5f;
			vitRate = 2.25f;
			intRate = 2.95f;
			agiRate = 2.75f;
			chaRate = 2.75f;
			spiRate = 3f;
			lucRate = 2.25f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;

			canEquipMediumArmour = false;

			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;
			canEquipBows = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (2);
			break;



		// Class 11 gives every stat except Luck a base of 4 and a rate of 2.25, while Luck starts
		// at 10 and grows at 4. All three rank stats are Luck, so Luck receives .5 + .5 + 1 across
		// the ranks.
		case 11:
			heroTier = 4;
			setSpriteSheet ("Sheet17");

			SetActiveSkill ("Roulette");
			SetPassiveSkill ("Lucky Looter");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (10);

			strRate = 2.25f;
			vitRate = 2.25f;
			intRate = 2.25f;
			agiRate = 2.25f;
			chaRate = 2.25f;
			spiRate = 2.25f;
			lucRate = 4f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;

			// Dirk and Leather Pauldrons replace the current weapon and armour; no element is
			// assigned for this class.
			weapon = new Item ("Dirk", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Leather Pauldrons", string.Empty, string.Empty, Color.white, 2, 0);

			break;
		// Class 14 clears only wands, heavy armour, heavy helmets, heavy shields and light
		// helmets. It leaves canEquipHeavyBoots untouched, unlike most blocks that clear heavy
		// gear.
		case 14:
			heroTier = 3;
			setSpriteSheet ("Sheet22");

			SetActiveSkill ("Roundhouse");
			SetPassiveSkill ("Chi");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (2);

			strRate = 3f;
			vitRate = 2.5f;
			intRate = 2.25f;
			agiRate = 2.25f;
			chaRate = 1.55f;
			spiRate = 3.05f;
			lucRate = 1.75f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipWands = false;
			canEquipHeavyArmour = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipLightHelmets = false;

			// Class 14 assigns armour but no weapon, so the weapon field keeps the item it held
			// before the call. For a newly built hero that is whatever value weapon already had.
			armor = new Item ("Leather Pauldrons", string.Empty, string.Empty, Color.white, 2, 0);

			break;
		// Class 16 is tier 5. Its Spirit rate of 1.25 is its lowest and Luck at 3.2 its highest,
		// and it clears wands and heavy gear but not staves.
		case 16:
			heroTier = 5;
			setSpriteSheet ("Sheet21");

			SetActiveSkill ("Greedy Gouge");
			SetPassiveSkill ("Eyes on the Prize");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (3);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (2);
			baseLuck = new IdleNumber (7);

			strRate = 2.25f;
			vitRate = 2.15f;
			intRate = 2.75f;
			agiRate = 2.5f;
			chaRate = 3.1f;
			spiRate = 1.25f;
			lucRate = 3.2f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Charm";
			Rank2Bonus = .5f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;

			canEquipWands = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;

			weapon = new Item ("Dragon Tooth", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Enchanted Tunic", string.Empty, string.Empty, Color.white, 2, 0);
			break;
		// Class 15 clears wands, staves, short swords and bows. Long swords, axes, spears, maces
		// and every armour flag are left untouched, which leaves room for the War Axe it starts
		// with.
		case 15:
			heroTier = 4;
			setSpriteSheet ("Sheet20");

			SetActiveSkill ("Rage");
			SetPassiveSkill ("Axe Expert");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (2);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			strRate = 3.1f;
			vitRate = 2.5f;
			intRate = 1.25f;
			agiRate = 2.8f;
			chaRate = 1.28f;
			spiRate = 2f;
			lucRate = 2f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			canEquipWands = false;
			canEquipStaves = false;
			canEquipShortSwords = false;
			canEquipBows = false;

			weapon = new Item ("War Axe", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Leather Pauldrons", string.Empty, string.Empty, Color.white, 2, 0);

			break;

		// Class 19 names Strength in all three ranks and has the highest Strength rate among ids
		// below 100, at 3.25.
		case 19:

			setSpriteSheet ("Sheet28");

			SetActiveSkill ("Display of Strength");
			SetPassiveSkill ("Pump Up");


			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (3);
			baseAgility = new IdleNumber (3);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (3);

			// heroTier is set after the base stats in this block, while other blocks set it first.
			// These are independent fields, so the placement does not change the result.
			heroTier = 5;
			strRate = 3.25f;
			vitRate = 2.9f;
			intRate = 1.81f;
			agiRate = 1.89f;
			chaRate = 2.0f; 
			spiRate = 2f;
			lucRate = 2f;



			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;
			canEquipBows = false;

			weapon = new Item ("Hammer", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);



			break;




		// Class 100 opens the pattern shared by most ids from 100 to 112 and 500 to 507. Every
		// armour, shield, helmet, boot and weapon flag is cleared except canEquipLightArmour,
		// canEquipClaws is set to true, only a Fur Coat is given, and ApplyBeastStatModifiers runs
		// last.
		case 100:
			setSpriteSheet ("Wolf1");

			SetActiveSkill ("Bite");
			SetPassiveSkill ("Pack Animal");
		
			baseStrength = new IdleNumber (9);
			baseVitality = new IdleNumber (8);
			baseAgility = new IdleNumber (8);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (5);

			heroTier = 1;

			strRate = 3.8f;
			vitRate = 3.6f;
			intRate = 1.6f;
			agiRate = 3.0f;
			chaRate = 2.1f;
			spiRate = 2.5f;
			lucRate = 2.5f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			// These fifteen flags are cleared the same way in every block of this pattern.
			// Reordering them inside the block does not change the result.
			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			// canEquipClaws is only ever assigned true in this method; no block writes false to
			// it.
			canEquipClaws = true;
			canEquipBows = false;

			// This block assigns armour but never a weapon, so the weapon field keeps its previous
			// item.
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			// ApplyBeastStatModifiers is the last call in the block, after the base stats, rates,
			// flags and element have been written. Whatever it changes is therefore not
			// overwritten by this block's own assignments.
			ApplyBeastStatModifiers ();

			break;

		// Class 101 spreads its ranks across Spirit, Strength and Vitality. Its base stats sum to
		// 8 + 7 + 7 + 6 + 5 + 7 + 5 = 45.
		case 101:
			setSpriteSheet ("Wolf2");

			SetActiveSkill ("Howl");
			SetPassiveSkill ("Thick Coat");

			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (7);
			baseAgility = new IdleNumber (7);
			baseIntelligence = new IdleNumber (6);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (5);

			heroTier = 1;

			strRate = 3.45f;
			vitRate = 3.23f;
			intRate = 2.4f;
			agiRate = 2.9f;
			chaRate = 2.5f;
			spiRate = 2.9f;
			lucRate = 2.5f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();
			break;

		// At base 11 with a rate of 4.15, class 102 has the highest Strength among ids 100 to 112.
		case 102:
			setSpriteSheet ("Boar");

			SetActiveSkill ("Tusks");
			SetPassiveSkill ("Intimidating");

			baseStrength = new IdleNumber (11);
			baseVitality = new IdleNumber (9);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (3);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (5);

			heroTier = 1;

			strRate = 4.15f;
			vitRate = 3.8f;
			intRate = 1.4f;
			agiRate = 2.5f;
			chaRate = 1.5f;
			spiRate = 2.4f;
			lucRate = 2.55f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;




			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;

		// Class 103 favours Agility: base 10, rate 3.8, and both Rank1 and Rank3. Vitality 3.6 is
		// its second-fastest rate.
		case 103:
			setSpriteSheet ("Spider");

			SetActiveSkill ("Web");
			SetPassiveSkill ("Poisoned Fangs");

			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (8);
			baseAgility = new IdleNumber (10);
			baseIntelligence = new IdleNumber (2);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (5);

			heroTier = 1;

			strRate = 2.75f;
			vitRate = 3.6f;
			intRate = 1.25f;
			agiRate = 3.8f;
			chaRate = 1.25f;
			spiRate = 2.33f;
			lucRate = 2.5f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;

		// Class 107 appears before 104 in the source, which has no effect on matching. Strength
		// and Vitality both start at 10 and grow at 4.1, and the tier is 2.
		case 107:
			setSpriteSheet ("Bear1");

			SetActiveSkill ("Maul");
			SetPassiveSkill ("Insulation");

			baseStrength = new IdleNumber (10);
			baseVitality = new IdleNumber (10);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			heroTier = 2;

			strRate = 4.1f;
			vitRate = 4.1f; 
			intRate = 1.6f;
			agiRate = 2.4f;
			chaRate = 2.5f;
			spiRate = 2.1f;
			lucRate = 2.1f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;

		// Class 104 gives Strength, Vitality and Agility a base of 9 and a rate of 3.8 each. Luck
		// is lowest, with a base of 3 and a rate of 1.4.
		case 104:
			setSpriteSheet ("Lion"); 

			SetActiveSkill ("Roar"); 
			SetPassiveSkill ("Courage");

			baseStrength = new IdleNumber (9);
			baseVitality = new IdleNumber (9);
			baseAgility = new IdleNumber (9);
			baseIntelligence = new IdleNumber (5);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (3);

			heroTier = 2;

			strRate = 3.8f;
			vitRate = 3.8f;
			intRate = 2.5f;
			agiRate = 3.8f;
			chaRate = 2.5f;
			spiRate = 1.8f;
			lucRate = 1.4f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;

			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;

		// Class 105 is built around Luck: base 10 and rate 4.1. Like class 3000-series-free id
		// 1000, it also uses the active skill name "Mating Call".
		case 105:
			setSpriteSheet ("Frog");

			SetActiveSkill ("Mating Call");
			SetPassiveSkill ("Leaper");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (4);
			baseAgility = new IdleNumber (9);
			baseIntelligence = new IdleNumber (5);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (10);

			heroTier = 2;

			strRate = 1.8f;
			vitRate = 2.2f;
			intRate = 2.5f;
			agiRate = 3.8f;
			chaRate = 2.1f;
			spiRate = 3.3f;
			lucRate = 4.1f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;


		// Class 106 departs from the pattern: it also clears canEquipLightArmour, assigns neither
		// weapon nor armour, and never sets canEquipClaws. Both item fields and the claws flag
		// keep their previous values. Its Agility of 15 base and 7 rate are extremes, and its base
		// stats sum to 1 + 1 + 15 + 7 + 5 + 10 + 5 = 44.
		case 106:
			setSpriteSheet ("Butterfly");

			SetActiveSkill ("Calming Breeze");
			SetPassiveSkill ("Wind Dancer");

			baseStrength = new IdleNumber (1);
			baseVitality = new IdleNumber (1);
			baseAgility = new IdleNumber (15);
			baseIntelligence = new IdleNumber (7);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (10);
			baseLuck = new IdleNumber (5);

			heroTier = 1;

			strRate = 1.25f;
			vitRate = 1.05f;
			intRate = 3.33f;
			agiRate = 7f;
			chaRate = 2.5f;
			spiRate = 4.1f;
			lucRate = 2.5f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false; 
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLightArmour = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipBows = false; 




			// The element is assigned before ApplyBeastStatModifiers, as in the other beast
			// blocks, so the trait is already set when that call runs.
			element = new ElementalTrait (2);
			ApplyBeastStatModifiers ();

			break;




		 


		// Class 112 has Vitality at base 11 with a rate of 4.75, and Luck as both Rank1 and Rank3.
		// Case 610 near the end repeats these numbers.
		case 112:
			setSpriteSheet ("Mushroom");

			SetActiveSkill ("Spores");
			SetPassiveSkill ("Natural Growth");

			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (11);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (9);
			baseLuck = new IdleNumber (8);

			heroTier = 3;

			strRate = 2.25f;
			vitRate = 4.75f;
			intRate = 2.25f;
			agiRate = 2.45f;
			chaRate = 3f;
			spiRate = 3.75f;
			lucRate = 3.5f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		// Class 109 also clears canEquipLightArmour and assigns no armour, so with every armour
		// flag cleared here the armour field keeps its previous item.
		case 109:
			setSpriteSheet ("Cobra");

			SetActiveSkill ("Venemous Bite");
			SetPassiveSkill ("Molting Skin");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (8);
			baseAgility = new IdleNumber (9);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			heroTier = 3;

			strRate = 3.6f;
			vitRate = 3.7f;
			intRate = 2.25f;
			agiRate = 3.75f;
			chaRate = 2.75f;
			spiRate = 2.25f;
			lucRate = 2.25f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Charm";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;
			canEquipLightArmour = false;
			canEquipBows = false;


			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		// Class 111 gives Strength, Vitality, Agility and Intelligence all a base of 9 and a rate
		// of 3.8; Spirit and Luck share the low end at 3 and 1.9.
		case 111:
			setSpriteSheet ("Cockatrice");

			SetActiveSkill ("Deadly Stare");
			SetPassiveSkill ("Firey Breath");

			baseStrength = new IdleNumber (9);
			baseVitality = new IdleNumber (9);
			baseAgility = new IdleNumber (9);
			baseIntelligence = new IdleNumber (9);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (3);

			heroTier = 3;

			strRate = 3.8f;
			vitRate = 3.8f;
			intRate = 3.8f;
			agiRate = 3.8f;
			chaRate = 2.45f;
			spiRate = 1.9f;
			lucRate = 1.9f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;

			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		// Class 110 is tier 4, the highest among ids 100 to 112. Spirit leads with a base of 10
		// and a rate of 4.1.
		case 110:
			setSpriteSheet ("Unicorn");

			SetActiveSkill ("Horn's Enchantment");
			SetPassiveSkill ("Galloping");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (7);
			baseAgility = new IdleNumber (7);
			baseIntelligence = new IdleNumber (8);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (10);
			baseLuck = new IdleNumber (8);


			heroTier = 4;

			strRate = 2.75f;
			vitRate = 3f;
			intRate = 3.3f;
			agiRate = 3.1f;
			chaRate = 2.79f;
			spiRate = 4.1f;
			lucRate = 3.25f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		// Class 108 differs from its neighbours. It sets canEquipClaws but clears only heavy gear,
		// wands and staves, starts with a Handaxe and Fur Coat, and does not call
		// ApplyBeastStatModifiers.
		case 108:
			setSpriteSheet ("Sheet26");

			SetActiveSkill ("Lycanthropy");
			SetPassiveSkill ("Night Vision");

			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (5);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (3);

			heroTier = 4;

			strRate = 2.5f;
			vitRate = 2.5f;
			intRate = 2.5f;
			agiRate = 2.25f;
			chaRate = 2.25f;
			spiRate = 2.5f;
			lucRate = 1.9f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			canEquipClaws = true;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipWands = false;
			canEquipStaves = false;


			weapon = new Item ("Handaxe", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (7);

			break;

		// Every block from 200 to 207 passes 3 as the element and uses a passive skill name that
		// begins with "Undead, ". The whole string, comma included, goes to SetPassiveSkill as one
		// name.
		case 200:
			setSpriteSheet ("Skeleton1");

			SetActiveSkill ("Bone Throw");
			SetPassiveSkill ("Undead, Skeletal Dodging");


			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (3);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (5);

			heroTier = 1;
			strRate = 2.6f;
			vitRate = 3.15f;
			intRate = 1.6f;
			agiRate = 2.05f;
			chaRate = 2.05f; 
			spiRate = 2.1f;
			lucRate = 2.45f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			// Class 200 keeps the common humanoid pattern of clearing only staves and wands, and
			// starts with an Iron Sword and Fur Coat.
			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);

			break;
		// Class 202 clears bows as well as staves and wands. Its base stats sum to 7 + 7 + 2 + 2 +
		// 3 + 4 + 5 = 30.
		case 202:
			setSpriteSheet ("Zombie1");

			SetActiveSkill ("Frenzy");
			SetPassiveSkill ("Undead, Brain Hungry");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (2);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (5);
			heroTier = 1;

			strRate = 2.9f;
			vitRate = 3.05f;
			intRate = 1.3f;
			agiRate = 1.3f;
			chaRate = 1.8f;
			spiRate = 2.35f;
			lucRate = 2.5f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;
			canEquipBows = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);



			break;
		// Class 203 names Spirit in all three ranks. It assigns armour but no weapon, so the
		// weapon field keeps its previous item.
		case 203:

			setSpriteSheet ("Ghost");

			SetActiveSkill ("Ghostly Wail");
			SetPassiveSkill ("Undead, Ethereal Touch");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (3);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (4);
			heroTier = 1;

			strRate = 1.95f;
			vitRate = 2.05f;
			intRate = 2.75f;
			agiRate = 2.65f;
			chaRate = 2.5f;
			spiRate = 2.95f;
			lucRate = 2.3f;
			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false; 
			canEquipHeavyShields = false;
			canEquipAxes = false;
			canEquipLongSwords = false;
			canEquipMaces = false;
			canEquipSpears = false;

			canEquipBows = false;


			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);
			break;
		// Class 204 has Intelligence and Luck both at base 7 and starts with an Oak Staff, since
		// it leaves canEquipStaves untouched.
		case 204:
			setSpriteSheet ("Mummy");

			SetActiveSkill ("Spider Swarm");
			SetPassiveSkill ("Undead, Mummy's Curse");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (7);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (7);

			heroTier = 1;

			strRate = 2.3f;
			vitRate = 2.5f;
			intRate = 2.65F;
			agiRate = 1.7f;
			chaRate = 1.65f;
			spiRate = 2.65f;
			lucRate = 2.75f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;

			canEquipBows = false;


			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);
			break;

		// Class 206 calls ApplyBeastStatModifiers without setting canEquipClaws. It clears nearly
		// every equipment flag and assigns no items, so weapon and armour stay as they were.
		case 206:
			heroTier = 2;
			setSpriteSheet ("beholder");

			SetActiveSkill ("Gaze");
			SetPassiveSkill ("Undead, Eye of the Beholder");

			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (9);
			baseAgility = new IdleNumber (7);
			baseIntelligence = new IdleNumber (9);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (8);
			baseLuck = new IdleNumber (8);

			strRate = 3.45f;
			vitRate = 3.7f;
			intRate = 3.7f;
			agiRate = 3.25f;
			chaRate = 2.5f;
			spiRate = 3.35f;
			lucRate = 3.35f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;


			// canEquipHeavyBoots is written false twice in this block; the second write changes
			// nothing.
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyShields = false;

			canEquipAxes = false;
			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipStaves = false;
			canEquipWands = false;
			canEquipLightBoots = false;
			canEquipHeavyBoots = false;
			canEquipLightShields = false;
			canEquipLightArmour = false;
			canEquipMediumArmour = false;
			canEquipMaces = false;
			canEquipSpears = false;

			canEquipBows = false;


			element = new ElementalTrait (3);
			ApplyBeastStatModifiers ();

			break;
		// Class 207 writes no equipment flags at all, so every permission stays exactly as it was
		// before the call. Only its items and element are replaced.
		case 207:
			heroTier = 2;

			setSpriteSheet ("Sheet23");

			SetActiveSkill ("Blood Drain");
			SetPassiveSkill ("Undead, Bat Form");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (7);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (4);


			strRate = 2.3f;
			vitRate = 2.4f;
			intRate = 3.0f;
			agiRate = 2.75f;
			chaRate = 3.0f;
			spiRate = 2.5f;
			lucRate = 2.25f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			weapon = new Item ("Dirk", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);

			break;
		// Class 205 has an Intelligence rate of 3.8, with Intelligence as both Rank1 and Rank3 and
		// Spirit as Rank2.
		case 205:
			heroTier = 2;
			setSpriteSheet ("Lich");

			SetActiveSkill ("Raise the Dead");
			SetPassiveSkill ("Undead, Ancient Knowledge");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (3);
			baseIntelligence = new IdleNumber (9);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (8);
			baseLuck = new IdleNumber (4);

			strRate = 2.15f;
			vitRate = 2.35f;
			intRate = 3.8f;
			agiRate = 1.7f;
			chaRate = 2.5f;
			spiRate = 3.5f;
			lucRate = 2.25f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipAxes = false;
			canEquipMaces = false;
			canEquipSpears = false;

			canEquipBows = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);

			break;
		// Class 2000 has exactly the same base stats as class 205 (2, 3, 9, 2, 5, 8, 4), but a
		// Strength rate of 1.9 instead of 2.15 and a Spirit rate of 3.75 instead of 3.5. It also
		// clears staves while leaving wands alone, and gives no items.
		case 2000:
			heroTier = 3;
			setSpriteSheet ("JackOLantern");

			SetActiveSkill ("Pumpkin Bomb");
			SetPassiveSkill ("Undead, Halloween Spirit");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (3);
			baseIntelligence = new IdleNumber (9);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (8);
			baseLuck = new IdleNumber (4);

			strRate = 1.9f;
			vitRate = 2.35f;
			intRate = 3.8f;
			agiRate = 1.7f;
			chaRate = 2.5f;
			spiRate = 3.75f;
			lucRate = 2.25f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipAxes = false;
			canEquipMaces = false;
			canEquipSpears = false;
			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipStaves = false;
			canEquipBows = false;

			element = new ElementalTrait (3);

			break;

		// Class 2001 shares class 200's rank stats, cleared flags and starting items. Its rates
		// differ only for Strength (2.9 against 2.6), Agility (2.25 against 2.05) and Luck (2.15
		// against 2.45).
		case 2001:
			setSpriteSheet ("PumpkinHead");

			SetActiveSkill ("Pumpkin Smash");
			SetPassiveSkill ("Undead, Spooky");


			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (3);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (4);

			heroTier = 1;
			strRate = 2.9f;
			vitRate = 3.15f;
			intRate = 1.6f;
			agiRate = 2.25f;
			chaRate = 2.05f; 
			spiRate = 2.1f;
			lucRate = 2.15f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);

			break;
		// Class 2002 clears only the two helmet flags and gives armour with no weapon. Charm and
		// Luck both grow at 3.5.
		case 2002:
			heroTier = 3;
			setSpriteSheet ("Teddy");

			SetActiveSkill ("Cuddle");
			SetPassiveSkill ("Spirit of the Season");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (8);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (8);

			strRate = 1.95f;
			vitRate = 2f;
			intRate = 2f;
			agiRate = 2.25f;
			chaRate = 3.5f;
			spiRate = 3.25f;
			lucRate = 3.5f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;


			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);
			break;
		// Class 2003 also clears only helmets, and starts with the Staff of Divinity while leaving
		// canEquipStaves untouched.
		case 2003:
			setSpriteSheet ("Santa");

			SetActiveSkill ("Holiday Cheer");
			SetPassiveSkill ("He Knows");

			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (8);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (7);
			baseLuck = new IdleNumber (4);

			heroTier = 1;
			strRate = 3.4f;
			vitRate = 3.4f;
			intRate = 2.6f;
			agiRate = 1.25f;
			chaRate = 2.9f;
			spiRate = 2.9f;
			lucRate = 2.1f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;

			canEquipLightHelmets = false;
			canEquipHeavyHelmets = false;

			weapon = new Item ("Staff of Divinity", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (3);
			break;

		// Every block from 300 to 308 passes 4 as the element, and most of their passive names
		// begin with "Machine, ". Class 300 has Strength 9 and a rate of 3.75, and names Strength
		// in two ranks.
		case 300:
			setSpriteSheet ("Mech1");

			SetActiveSkill ("Rapid Fire");
			SetPassiveSkill ("Machine, Self-Repairing");

			baseStrength = new IdleNumber (9);
			baseVitality = new IdleNumber (8);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (3);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (4);
			heroTier = 1;

			strRate = 3.75f;
			vitRate = 3.45f;
			intRate = 1.6f;
			agiRate = 2.05f;
			chaRate = 2.05f; 
			spiRate = 2.1f;
			lucRate = 2.45f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (4);

			break;
		// Class 301 writes no equipment flags, so all permissions carry over unchanged. It still
		// replaces weapon and armour.
		case 301:
			setSpriteSheet ("Mech2");

			SetActiveSkill ("Advanced Medicine");
			SetPassiveSkill ("Machine, Recharger");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (9);
			baseIntelligence = new IdleNumber (5);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (6);
			heroTier = 1;

			strRate = 2.25f;
			vitRate = 3.75f;
			intRate = 2.5f;
			agiRate = 2.6f;
			chaRate = 2.95f;
			spiRate = 2.5f;
			lucRate = 2.85f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (4);

			break;
		// Class 302 clears both light and heavy boots along with most weapons, and assigns no
		// items, so weapon and armour keep their previous values.
		case 302:
			setSpriteSheet ("Mech3");

			SetActiveSkill ("Pulse Cannon");
			SetPassiveSkill ("Machine, Advanced Scouting");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (8);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);
			heroTier = 1;

			strRate = 2.85f;
			vitRate = 2.5f;
			intRate = 2.3f;
			agiRate = 3.0f;
			chaRate = 2.33f;
			spiRate = 2.33f;
			lucRate = 2.33f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipStaves = false;
			canEquipWands = false;
			canEquipAxes = false;
			canEquipShortSwords = false;
			canEquipSpears = false;
			canEquipLongSwords = false;
			canEquipMaces = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;

			element = new ElementalTrait (4);

			break;
		// Class 303 is the first of four blocks (303, 304, 305, 306) that use .75 for the Rank1
		// and Rank2 bonuses instead of .5; Rank3 stays at 1. For this class that gives
		// Intelligence .75 + 1 = 1.75 across its two ranks.
		case 303:
			setSpriteSheet ("Mech4");

			SetActiveSkill ("Superior Intellect");
			SetPassiveSkill ("Machine, Superior Intellect");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (9);
			baseAgility = new IdleNumber (3);
			baseCharm = new IdleNumber (9);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (3);
			heroTier = 1;

			strRate = 2.8f;
			vitRate = 2.8f;
			intRate = 3.8f;
			agiRate = 1.8f;
			chaRate = 3.8f;
			spiRate = 1.8f;
			lucRate = 1.8f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .75f;

			Rank2Stat = "Strength";
			Rank2Bonus = .75f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;

			// Only armour is assigned here, so the weapon field keeps its previous item.
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (4);

			break;

		// Class 307 appears before 308 and 304 in the source, which has no effect on matching.
		// Spirit at base 8 with a rate of 3.25 is its strongest stat.
		case 307:
			setSpriteSheet ("Mech6");

			SetActiveSkill ("Electric Field");
			SetPassiveSkill ("Machine, Molecular Runes");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (3);
			baseIntelligence = new IdleNumber (7);
			baseAgility = new IdleNumber (7);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (8);
			baseLuck = new IdleNumber (4);

			heroTier = 3;

			strRate = 1.85f;
			vitRate = 2f;
			intRate = 3f; 
			agiRate = 3f;
			chaRate = 2.25f;
			spiRate = 3.25f;
			lucRate = 2.25f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;
		
			canEquipStaves = false;
			canEquipWands = false;
			canEquipAxes = false;
			canEquipShortSwords = false;
			canEquipSpears = false;
			canEquipLongSwords = false;
			canEquipMaces = false;

			element = new ElementalTrait (4);

			break;

		// Class 308 has the lowest Intelligence and Charm of the machine blocks, both at a base of
		// 1 with a rate of 1.25.
		case 308:
			setSpriteSheet ("Golem1");


			SetActiveSkill ("Iron Wall");
			SetPassiveSkill ("Machine, Iron Will");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (1);
			baseAgility = new IdleNumber (2);
			baseCharm = new IdleNumber (1);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);
			heroTier = 3;

			strRate = 3f;
			vitRate = 3f;
			intRate = 1.25f;
			agiRate = 2.25f;
			chaRate = 1.25f; 
			spiRate = 2.5f;
			lucRate = 2.5f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipStaves = false;
			canEquipWands = false;

			element = new ElementalTrait (4);

			break;

		// Class 304 pairs the .75 rank bonuses with an Intelligence rate of 3.7, and starts with
		// an Oak Staff and Apprentice's Robe.
		case 304:
			setSpriteSheet ("Sheet24");

			SetActiveSkill ("Mechanical Repair");
			SetPassiveSkill ("Mechanical Tweaking");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (8);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			heroTier = 2;
			strRate = 2.25f;
			vitRate = 2.5f;
			intRate = 3.7f;
			agiRate = 2.25f;
			chaRate = 2.25f;
			spiRate = 2.25f;
			lucRate = 2.25f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .75f;

			Rank2Stat = "Agility";
			Rank2Bonus = .75f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;


			canEquipAxes = false;
			canEquipSpears = false;
			canEquipLongSwords = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (4);


			break;
		// Class 305 gives Strength, Vitality, Intelligence and Agility all a base of 7; Charm,
		// Spirit and Luck share a base of 2 and a rate of 1.5.
		case 305:
			setSpriteSheet ("Sheet25");

			SetActiveSkill ("Robotic Precision");
			SetPassiveSkill ("Robotic Armor");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (7);
			baseAgility = new IdleNumber (7);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (2);
			baseLuck = new IdleNumber (2);

			heroTier = 2;
			strRate = 3.25f;
			vitRate = 3.5f;
			intRate = 3.25f;
			agiRate = 2.5f;
			chaRate = 1.5f;
			spiRate = 1.5f;
			lucRate = 1.5f;

			Rank1Stat = "Strength";
			Rank1Bonus = .75f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .75f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;


			canEquipWands = false;
			canEquipStaves = false;

			weapon = new Item ("Iron Sword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (4);


			break;
		// Class 306 starts with Strength and Vitality at 9 and rates of 3.8. Its Rank1 and Rank2
		// bonuses are .75 each.
		case 306:
			setSpriteSheet ("Tank");

			SetActiveSkill ("Mark Target");
			SetPassiveSkill ("Machine, Heavy Plating");

			baseStrength = new IdleNumber (9);
			baseVitality = new IdleNumber (9);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (3);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (2);
			baseLuck = new IdleNumber (2);

			heroTier = 2;
			strRate = 3.8f;
			vitRate = 3.8f;
			intRate = 2.25f;
			agiRate = 2.00f;
			chaRate = 1.5f;
			spiRate = 1.5f;
			lucRate = 1.5f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .75f;

			Rank2Stat = "Strength";
			Rank2Bonus = .75f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			canEquipStaves = false;
			canEquipWands = false;
			canEquipAxes = false;
			canEquipShortSwords = false;
			canEquipSpears = false;
			canEquipLongSwords = false;
			canEquipMaces = false;

			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);

			element = new ElementalTrait (4);


			break;
		// Ids 500 to 507 use base stats from 9 to 21 and rates from 3.9 to 8.4, both far above the
		// other blocks. They follow the beast pattern with no items assigned. For class 500 the
		// base stats sum to 17 + 16 + 19 + 14 + 10 + 17 + 10 = 103.
		case 500:
			setSpriteSheet ("Dragon1");

			SetActiveSkill ("Incinerate");
			SetPassiveSkill ("Unnatural Haste");

			baseStrength = new IdleNumber (17);
			baseVitality = new IdleNumber (16);
			baseAgility = new IdleNumber (19);
			baseIntelligence = new IdleNumber (14);
			baseCharm = new IdleNumber (10);
			baseSpirit = new IdleNumber (17);
			baseLuck = new IdleNumber (10);
			heroTier = 15;
			strRate = 7f;
			vitRate = 6.3f;
			intRate = 5.3f;
			agiRate = 7.3f;
			chaRate = 4.8f;
			spiRate = 5.05f;
			lucRate = 4.8f;

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;

			element = new ElementalTrait (2);
			ApplyBeastStatModifiers ();


			break;
		// Class 501 has the highest base Strength of these blocks at 19, with an 8.3 rate.
		case 501:
			setSpriteSheet ("Dragon2");

			SetActiveSkill ("Toxic Breath");
			SetPassiveSkill ("Poison Immunity");


			baseStrength = new IdleNumber (19);
			baseVitality = new IdleNumber (16);
			baseAgility = new IdleNumber (17);
			baseIntelligence = new IdleNumber (14);
			baseCharm = new IdleNumber (10);
			baseSpirit = new IdleNumber (17);
			baseLuck = new IdleNumber (10);
			heroTier = 15;
			strRate = 8.3f;
			vitRate = 6.3f;
			intRate = 5.3f;
			agiRate = 6.3f;
			chaRate = 4.8f;
			spiRate = 5.05f;
			lucRate = 4.8f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;

			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		// Class 502 has Vitality at 18, and Strength in both Rank1 and Rank3.
		case 502:
			setSpriteSheet ("Dragon6");

			SetActiveSkill ("Acidic Spray");
			SetPassiveSkill ("Multi-Headed");

			baseStrength = new IdleNumber (17);
			baseVitality = new IdleNumber (18);
			baseAgility = new IdleNumber (17);
			baseIntelligence = new IdleNumber (14);
			baseCharm = new IdleNumber (10);
			baseSpirit = new IdleNumber (17);
			baseLuck = new IdleNumber (10);
			heroTier = 15;
			strRate = 6.5f;
			vitRate = 6.4f;
			intRate = 5.3f;
			agiRate = 7f;
			chaRate = 4.8f;
			spiRate = 5.05f;
			lucRate = 4.8f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;


			element = new ElementalTrait (1);
			ApplyBeastStatModifiers ();

			break;
		// Class 503 puts its weight on Spirit: base 18, rate 7.0, and Rank1.
		case 503:
			setSpriteSheet ("Dragon8");

			SetActiveSkill ("Soul to Flesh");
			SetPassiveSkill ("Ghostly Energy");

			baseStrength = new IdleNumber (15);
			baseVitality = new IdleNumber (14);
			baseAgility = new IdleNumber (17);
			baseIntelligence = new IdleNumber (16);
			baseCharm = new IdleNumber (10);
			baseSpirit = new IdleNumber (18);
			baseLuck = new IdleNumber (14);

			heroTier = 15;
			strRate = 4.8f;
			vitRate = 5.2f;
			intRate = 5.5f;
			agiRate = 5.8f;
			chaRate = 4.8f;
			spiRate = 7.0f;
			lucRate = 5.2f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;


			element = new ElementalTrait (3);
			ApplyBeastStatModifiers ();

			break;
		// Vitality 21 and a rate of 8.4 in class 504 are the largest base value and the largest
		// rate anywhere in this switch.
		case 504:
			setSpriteSheet ("Dragon7");

			SetActiveSkill ("Protect");
			SetPassiveSkill ("Reflective Scales");

			baseStrength = new IdleNumber (16);
			baseVitality = new IdleNumber (21);
			baseAgility = new IdleNumber (14);
			baseIntelligence = new IdleNumber (14); 
			baseCharm = new IdleNumber (11);
			baseSpirit = new IdleNumber (15);
			baseLuck = new IdleNumber (16);

			heroTier = 15;
			strRate = 6.1f;
			vitRate = 8.4f;
			intRate = 5.1f;
			agiRate = 4.8f;
			chaRate = 4.9f;
			spiRate = 4.9f;
			lucRate = 5.5f;

			Rank1Stat = "Vitality";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;

			element = new ElementalTrait (4);
			ApplyBeastStatModifiers ();

			break;

		// Case 506 appears before 505 in the source, which has no effect on matching. Strength and
		// Spirit both start at 19.
		case 506:
			setSpriteSheet ("Dragon3");

			SetActiveSkill ("Sacred Light");
			SetPassiveSkill ("Illumination");

			baseStrength = new IdleNumber (19);
			baseVitality = new IdleNumber (13);
			baseAgility = new IdleNumber (14);
			baseIntelligence = new IdleNumber (13);
			baseCharm = new IdleNumber (13);
			baseSpirit = new IdleNumber (19);
			baseLuck = new IdleNumber (13);
			heroTier = 15;
			strRate = 6.5f;
			vitRate = 5.3f;
			intRate = 5f;
			agiRate = 5.2f;
			chaRate = 6f;
			spiRate = 6.9f;
			lucRate = 5f;

			Rank1Stat = "Spirit";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;

			element = new ElementalTrait (5);
			ApplyBeastStatModifiers ();

			break;

		// Class 505 is Charm-centred: base 20, rate 7.5, and both Rank1 and Rank3.
		case 505:
			setSpriteSheet ("Dragon4");

			SetActiveSkill ("Sever");
			SetPassiveSkill ("Shroud of Darkness");

			baseStrength = new IdleNumber (15);
			baseVitality = new IdleNumber (14);
			baseAgility = new IdleNumber (16);
			baseIntelligence = new IdleNumber (17);
			baseCharm = new IdleNumber (20);
			baseSpirit = new IdleNumber (18);
			baseLuck = new IdleNumber (10);
			heroTier = 15;
			strRate = 5.4f;
			vitRate = 5.1f;
			intRate = 5.7f;
			agiRate = 6f;
			chaRate = 7.5f;
			spiRate = 6.5f;
			lucRate = 4.8f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Charm";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;

			element = new ElementalTrait (6);
			ApplyBeastStatModifiers ();

			break;
		// Class 507 is the only block with heroTier 18; every other dragon block uses 15.
		case 507:
			setSpriteSheet ("Dragon9");

			SetActiveSkill ("Wall of Thorns");
			SetPassiveSkill ("Adamant Spikes");

			baseStrength = new IdleNumber (18);
			baseVitality = new IdleNumber (18);
			baseAgility = new IdleNumber (9);
			baseIntelligence = new IdleNumber (14);
			baseCharm = new IdleNumber (14);
			baseSpirit = new IdleNumber (9);
			baseLuck = new IdleNumber (14);
			heroTier = 18;
			strRate = 6.3f;
			vitRate = 6.3f;
			intRate = 5.3f;
			agiRate = 3.9f;
			chaRate = 5.3f;
			spiRate = 3.9f;
			lucRate = 5.4f;

			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;



			element = new ElementalTrait (4);
			ApplyBeastStatModifiers ();

			break;
		// Class 1000 has the lowest numbers of any block: every rate is 1.5 or less, with
		// Intelligence at 0.5, and its base stats sum to 3 + 3 + 4 + 1 + 3 + 2 + 5 = 21.
		case 1000:
			setSpriteSheet ("Chicken");

			SetActiveSkill ("Mating Call");
			SetPassiveSkill ("Willpower");

			baseStrength = new IdleNumber (3);
			baseVitality = new IdleNumber (3);
			baseAgility = new IdleNumber (4);
			baseIntelligence = new IdleNumber (1);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (2);
			baseLuck = new IdleNumber (5);
			heroTier = 1;

			strRate = 1.0f;
			vitRate = 1.0f;
			intRate = 0.5f;
			agiRate = 1.1f;
			chaRate = 1.1f;
			spiRate = 0.9f;
			lucRate = 1.5f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Charm";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			canEquipClaws = true;
			canEquipBows = false;


			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;


		// Of the 600-range blocks, 604, 608, 603, 601, 606, 609 and 602 call SetDefaultStatRates
		// instead of writing the seven rates; 607, 605 and 610 write them directly.
		case 604:
			heroTier = 2;
			setSpriteSheet ("Hunter");

			SetActiveSkill ("Sharpshot");
			SetPassiveSkill ("Camping");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (6);

			// The call comes after the base stats and before the rank, flag and item assignments,
			// in the place where other blocks write strRate through lucRate.
			this.SetDefaultStatRates ();

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Intelligence";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (1);

			break;

		// Class 608 shares class 604's flags, items and element. It differs in Vitality 5 against
		// 6, Luck 7 against 6, tier 3 against 2, and in the order of its first two rank stats.
		case 608:
			heroTier = 3;
			setSpriteSheet ("Scout");

			SetActiveSkill ("Terrain Advantage");
			SetPassiveSkill ("Lookout");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (7);

			this.SetDefaultStatRates ();

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Luck";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (1);
			break;

		// Class 603 clears only canEquipWands, so spears and heavy gear keep their earlier
		// permission. That leaves room for its Spear and Half Platemail.
		case 603:
			heroTier = 1;
			setSpriteSheet ("Dragoon");

			SetActiveSkill ("Thrust");
			SetPassiveSkill ("Dragon Mastery");

			baseStrength = new IdleNumber (7);
			baseVitality = new IdleNumber (7);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (7);
			baseCharm = new IdleNumber (4);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (4);

			this.SetDefaultStatRates ();
			Rank1Stat = "Strength";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Vitality";
			Rank3Bonus = 1;

			canEquipWands = false;

			weapon = new Item ("Spear", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Half Platemail", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (1);
			break;

		// Class 601 is tier 5 with Agility 9 as its highest base stat. Agility fills both Rank1
		// and Rank3.
		case 601:
			heroTier = 5;
			setSpriteSheet ("Assassin");

			SetActiveSkill ("Toxic Blade");
			SetPassiveSkill ("Stealth");
			baseStrength = new IdleNumber (8);
			baseVitality = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseAgility = new IdleNumber (9);
			baseCharm = new IdleNumber (2);
			baseSpirit = new IdleNumber (3);
			baseLuck = new IdleNumber (6);

			this.SetDefaultStatRates ();

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Strength";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (6);

			break;

		// Class 606 has its first four base stats at 6 and the rest at 5, and uses element 7 where
		// most of the 600 range use 1, 2 or 6.
		case 606:
			heroTier = 1;
			setSpriteSheet ("Ranger");
			SetActiveSkill ("Scavenge");
			SetPassiveSkill ("Friend of the Forest");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (5);
			baseSpirit = new IdleNumber (5);
			baseLuck = new IdleNumber (5);

			this.SetDefaultStatRates ();
			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Charm";
			Rank2Bonus = .5f;

			Rank3Stat = "Agility";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (7);

			break;
		// Class 609 has Agility 8 as its highest stat. Its items and cleared flags match classes
		// 604, 608, 601 and 606.
		case 609:
			heroTier = 2;
			setSpriteSheet ("Shadow");

			SetActiveSkill ("Blinding Blade");
			SetPassiveSkill ("Night Mastery");

			baseStrength = new IdleNumber (6);
			baseVitality = new IdleNumber (6);
			baseIntelligence = new IdleNumber (5);
			baseAgility = new IdleNumber (8);
			baseCharm = new IdleNumber (3);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (5);

			this.SetDefaultStatRates ();

			Rank1Stat = "Agility";
			Rank1Bonus = .5f;

			Rank2Stat = "Vitality";
			Rank2Bonus = .5f;

			Rank3Stat = "Strength";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			weapon = new Item ("Broad Dagger", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (6);
			break;
		// Class 607 writes its rates directly rather than calling SetDefaultStatRates. Spirit 2.85
		// is its fastest rate and base Spirit 8 its highest stat.
		case 607:
			heroTier = 2;
			setSpriteSheet ("RuneMage");

			SetActiveSkill ("Elemental Fury");
			SetPassiveSkill ("Arcane Diviner");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (6);
			baseAgility = new IdleNumber (4);
			baseCharm = new IdleNumber (6);
			baseSpirit = new IdleNumber (8);
			baseLuck = new IdleNumber (5);

			strRate = 1.5f;
			vitRate = 2.25f;
			intRate = 2.75f;
			agiRate = 2.5f;
			chaRate = 2.75f;
			spiRate = 2.85f;
			lucRate = 2.5f;

			Rank1Stat = "Intelligence";
			Rank1Bonus = .5f;

			Rank2Stat = "Charm";
			Rank2Bonus = .5f;

			Rank3Stat = "Spirit";
			Rank3Bonus = 1;

			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipMediumArmour = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;
			canEquipBows = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (2);
			break;
		// Class 605 matches class 607's item and element choices but does not clear canEquipBows,
		// and has an Intelligence rate of 3.1.
		case 605:
			heroTier = 1;
			setSpriteSheet ("Illusionist");

			SetActiveSkill ("Phantom Images");
			SetPassiveSkill ("Doppelganger");

			baseStrength = new IdleNumber (2);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (8);
			baseAgility = new IdleNumber (5);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (6);
			baseLuck = new IdleNumber (5);

			strRate = 1.5f;
			vitRate = 2.25f;
			intRate = 3.1f;
			agiRate = 2.75f;
			chaRate = 2.85f;
			spiRate = 2.66f;
			lucRate = 2.5f;

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Intelligence";
			Rank3Bonus = 1;

			canEquipShortSwords = false;
			canEquipLongSwords = false;
			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipMediumArmour = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;

			weapon = new Item ("Oak Staff", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (2);
			break;

		// Class 602 uses default rates like the other bard-range blocks, puts Charm in Rank1 and
		// Rank3, and starts with a Shortsword.
		case 602:
			heroTier = 2;
			setSpriteSheet ("Bard");

			SetActiveSkill ("Song of Heroes");
			SetPassiveSkill ("Time Spinner");

			baseStrength = new IdleNumber (4);
			baseVitality = new IdleNumber (4);
			baseIntelligence = new IdleNumber (5);
			baseAgility = new IdleNumber (6);
			baseCharm = new IdleNumber (8);
			baseSpirit = new IdleNumber (4);
			baseLuck = new IdleNumber (5);

			this.SetDefaultStatRates ();

			Rank1Stat = "Charm";
			Rank1Bonus = .5f;

			Rank2Stat = "Agility";
			Rank2Bonus = .5f;

			Rank3Stat = "Charm";
			Rank3Bonus = 1;

			canEquipHeavyArmour = false;
			canEquipHeavyBoots = false;
			canEquipHeavyHelmets = false;
			canEquipHeavyShields = false;
			canEquipMediumArmour = false;
			canEquipAxes = false;
			canEquipMaces = false;

			weapon = new Item ("Shortsword", string.Empty, string.Empty, Color.white, 1, 0);
			armor = new Item ("Apprentice's Robe", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (2);
			break;

		// Class 610 repeats class 112's skills, base stats, tier, rates, rank stats, flags,
		// armour, element and closing ApplyBeastStatModifiers call exactly. Only the sprite sheet
		// name differs, so a change to one block has to be copied to the other if the two are
		// meant to stay alike.
		case 610:
			setSpriteSheet ("Slime");

			SetActiveSkill ("Spores");
			SetPassiveSkill ("Natural Growth");

			baseStrength = new IdleNumber (5);
			baseVitality = new IdleNumber (11);
			baseAgility = new IdleNumber (5);
			baseIntelligence = new IdleNumber (4);
			baseCharm = new IdleNumber (7);
			baseSpirit = new IdleNumber (9);
			baseLuck = new IdleNumber (8);

			heroTier = 3;

			strRate = 2.25f;
			vitRate = 4.75f;
			intRate = 2.25f;
			agiRate = 2.45f;
			chaRate = 3f;
			spiRate = 3.75f;
			lucRate = 3.5f;

			Rank1Stat = "Luck";
			Rank1Bonus = .5f;

			Rank2Stat = "Spirit";
			Rank2Bonus = .5f;

			Rank3Stat = "Luck";
			Rank3Bonus = 1;


			canEquipHeavyArmour = false;
			canEquipMediumArmour = false;
			canEquipHeavyShields = false;
			canEquipHeavyHelmets = false;
			canEquipLightHelmets = false;
			canEquipLightShields = false;
			canEquipWands = false;
			canEquipStaves = false;
			canEquipHeavyBoots = false;
			canEquipLightBoots = false;
			canEquipLongSwords = false;
			canEquipShortSwords = false;
			canEquipAxes = false;
			canEquipSpears = false;
			canEquipMaces = false;


			canEquipClaws = true;
			canEquipBows = false;



			armor = new Item ("Fur Coat", string.Empty, string.Empty, Color.white, 2, 0);
			element = new ElementalTrait (7);
			ApplyBeastStatModifiers ();

			break;
		}

	}


}
