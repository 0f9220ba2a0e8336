/*
 * Plain data class for a socketed gem, holding a Family of 1 to 8 and a Quality tier of 1 to 12.
 * Family decides which stat gets a bonus and which ElementalTrait the damage uses, and Quality
 * picks the amount from fixed tables. Voidstone boosts every stat but uses a smaller table. Static
 * helpers build the display name and load the sprite from the same two numbers.
 */
using UnityEngine;

public class Gemstone {

	public const int AMETHYST = 1;
	public const int EMERALD = 2;
	public const int FIRESTONE = 3;
	public const int JADE = 4;
	public const int OPAL = 5;
	public const int RUBY = 6;
	public const int TOURMALINE = 7;
	public const int VOIDSTONE = 8;

	public int Family;
	public int Quality;

	public Gemstone (int family, int quality) {
		this.Family = family;
		this.Quality = quality;
	}

	/// <summary>
	/// Maps each family to an ElementalTrait code; an unknown family gets the same code as Jade.
	/// </summary>
	public ElementalTrait DamageType () {
		switch (Family) {
		case AMETHYST:
			return new ElementalTrait(4);
		case EMERALD:
			return new ElementalTrait(7);
		case FIRESTONE:
			return new ElementalTrait(6);
		case RUBY:
			return new ElementalTrait(5);
		case JADE:
			return new ElementalTrait(1);
		case OPAL:
			return new ElementalTrait(3);
		case TOURMALINE:
			return new ElementalTrait(2);
		case VOIDSTONE:
			return new ElementalTrait(8);

		default:
			return new ElementalTrait(1);
		}
	}

	/// <summary>
	/// Weapon damage bonus by tier, for example 50 at tier 3 and 1000 at tier 12; a quality outside
	/// 1 to 12 gives 1.
	/// </summary>
	public double DamagePercent () {
		switch (Quality) {
		case 1:
			return 10;
		case 2:
			return 25;
		case 3:
			return 50;
		case 4:
			return 80;
		case 5:
			return 120;
		case 6:
			return 175;
		case 7:
			return 250;
		case 8:
			return 340;
		case 9:
			return 450;
		case 10:
			return 580;
		case 11:
			return 725;
		case 12:
			return 1000;
		default:
			return 1;
		}
	}

	/// <summary>
	/// Each Bonus method returns StatAmount only for its own family or for Voidstone, and 0
	/// otherwise. For example, a tier 3 Jade gives 50 Strength, while a tier 3 Voidstone gives 17
	/// to every stat.
	/// </summary>
	public double StrengthBonus () {
		if (Family == JADE || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double VitalityBonus () {
		if (Family == EMERALD || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double IntelligenceBonus () {
		if (Family == TOURMALINE || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double WisdomBonus () {
		if (Family == OPAL || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double CharmBonus () {
		if (Family == AMETHYST || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double LuckBonus () {
		if (Family == FIRESTONE || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	public double AgilityBonus () {
		if (Family == RUBY || Family == VOIDSTONE) {
			return StatAmount ();
		}
		return 0;
	}

	/// <summary>
	/// A Voidstone with quality outside 1 to 12 falls through to the general table and gets its
	/// default of 1.
	/// </summary>
	public double StatAmount () {
		if (Family == VOIDSTONE) {
			switch (Quality) {
			case 1:
				return 3;
			case 2:
				return 9;
			case 3:
				return 17;
			case 4:
				return 27;
			case 5:
				return 40;
			case 6:
				return 55;
			case 7:
				return 84;
			case 8:
				return 114;
			case 9:
				return 150;
			case 10:
				return 195;
			case 11:
				return 245;
			case 12:
				return 350;
			}
		}
		switch (Quality) {
		case 1:
			return 10;
		case 2:
			return 25;
		case 3:
			return 50;
		case 4:
			return 80;
		case 5:
			return 120;
		case 6:
			return 175;
		case 7:
			return 250;
		case 8:
			return 340;
		case 9:
			return 450;
		case 10:
			return 580;
		case 11:
			return 725;
		case 12:
			return 1000;
		default:
			return 1;
		}
	}

	/// <summary>
	/// An unknown family number is named "Amethyst".
	/// </summary>
	public static string familyNumToName (int family) {
		switch (family) {
		case 1:
			return "Amethyst";
		case 2:
			return "Emerald";
		case 3:
			return "Firestone";
		case 4:
			return "Jade";
		case 5:
			return "Opal";
		case 6:
			return "Ruby";
		case 7:
			return "Tourmaline";
		case 8:
			return "Voidstone";
		default:
			return "Amethyst";
		}
	}

	/// <summary>
	/// An unknown quality gives an empty string, so Name then starts with a space.
	/// </summary>
	static string qualityNumToName (int quality) {
		switch (quality) {
		case 1:
			return "Tier I";
		case 2:
			return "Tier II";
		case 3:
			return "Tier III";
		case 4:
			return "Tier IV";
		case 5:
			return "Tier V";
		case 6:
			return "Tier VI";
		case 7:
			return "Tier VII";
		case 8:
			return "Tier VIII";
		case 9:
			return "Tier IX";
		case 10:
			return "Tier X";
		case 11:
			return "Tier XI";
		case 12:
			return "Tier XII";
		default:
			return "";
		}
	}

	/// <summary>
	/// Starts with the stat line. onWeapon adds a plain damage line and takes priority over
	/// notEquipped, which adds an "On Weapons:" line. With both false, only the stat line remains.
	/// </summary>
	public string Description (bool notEquipped, bool onWeapon) {
		string description = "";

		switch (Family) {
		case VOIDSTONE:
			description += "~ Bonus to All Stats: " + StatAmount () + "%";
			break;
		case RUBY:
			description += "~ Agility Bonus: " + StatAmount () + "%";
			break;
		case AMETHYST:
			description += "~ Charm Bonus: " + StatAmount () + "%";
			break;
		case OPAL:
			description += "~ Wisdom Bonus: " + StatAmount () + "%";
			break;
		case JADE:
			description += "~ Strength Bonus: " + StatAmount () + "%";
			break;
		case FIRESTONE:
			description += "~ Luck Bonus :" + StatAmount () + "%";
			break;
		case EMERALD:
			description += "~ Vitality Bonus :" + StatAmount () + "%";
			break;
		case TOURMALINE:
			description += "~ Intelligence Bonus: " + StatAmount () + "%";
			break;
		}

		if (onWeapon) {
			description += "\n~ + " + DamagePercent () + "% <" + ElementalTrait.elementName (DamageType ().trait)+"> Damage";
		} else if (notEquipped) {
			description += "\n~ On Weapons: + " + DamagePercent () + "% <" + ElementalTrait.elementName (DamageType ().trait)+"> Damage";
		}

		return description;
	}

	/// <summary>
	/// The sheet is found by family name and indexed by quality - 1, so tier 1 is sprite 0 and
	/// quality must be within the sheet's length.
	/// </summary>
	public static Sprite Image (int family, int quality) {
		Sprite[] sprs = Resources.LoadAll<Sprite> ("Equipment/Gems/Gems" + familyNumToName (family));
		return sprs [quality - 1];
	}

	/// <summary>
	/// For example, family 4 with quality 3 gives "Tier III Jade".
	/// </summary>
	public static string Name (int family, int quality) {
		return qualityNumToName (quality) + " " + familyNumToName (family);
	}

	void Start () {
	}

	void Update () {
	}

}
