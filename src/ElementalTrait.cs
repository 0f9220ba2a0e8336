/*
 * Represents one of eight elemental types as an integer code from 1 to 8. It maps that code to a
 * display colour, an icon sprite, a name and a damage multiplier against another element. Each
 * instance holds only the code, every lookup switches on it, and codes outside the eight constants
 * get a neutral fallback: white, null, 1 or an empty string.
 */
using System;
using UnityEngine;

public class ElementalTrait {
	public const int NORMAL = 1;
	public const int MAGIC = 2;
	public const int SPIRIT = 3;
	public const int TECH = 4;
	public const int LIGHT = 5;
	public const int DARK = 6;
	public const int NATURE = 7;
	public const int VOID = 8;
	/// <summary>
	/// Public and settable to any int; a value other than the eight constants makes every lookup
	/// below return its fallback.
	/// </summary>
	public int trait;
	private static Sprite normalImage;
	private static Sprite magicImage;
	private static Sprite spiritImage;
	private static Sprite techImage;
	private static Sprite lightImage;
	private static Sprite darkImage;
	private static Sprite natureImage;
	private static Sprite voidImage;
	public ElementalTrait (int t) {
		trait = t;
	}
	/// <summary>
	/// Draws 0–7 and maps each draw to one element, so the eight are equally likely under a uniform
	/// draw; draw 6 gives VOID and draw 7 gives NATURE, out of constant order. The trailing return
	/// covers any draw outside 0–7.
	/// </summary>
	public static ElementalTrait RandomElement() {
		switch (PrimaryData.Rand.Next (8)) {
		case 0:
			return new ElementalTrait (NORMAL);
		case 1:
			return new ElementalTrait (MAGIC);
		case 2:
			return new ElementalTrait (SPIRIT);
		case 3:
			return new ElementalTrait (TECH);
		case 4:
			return new ElementalTrait (LIGHT);
		case 5:
			return new ElementalTrait (DARK);
		case 6:
			return new ElementalTrait (VOID);
		case 7:
			return new ElementalTrait (NATURE);
		}
		return new ElementalTrait (NORMAL);
	}
	/// <summary>
	/// Components are byte values scaled into the 0–1 range Unity colours use, and alpha keeps its
	/// default of 1.
	/// </summary>
	public Color color() {
		switch (trait) {
		case NORMAL:
			return new Color (236f / 256f, 181f / 255f, 82f / 255f);    //ECB552
		case MAGIC:
			return new Color (173f / 256f, 55f / 255f, 234f / 255f);   //AD37EA
		case SPIRIT:
			return new Color (57f / 256f, 184f / 255f, 236f / 255f);    //39B8EC
		case TECH:
			return new Color (165f / 256f, 173f / 255f, 176f / 255f);   //A5ADB0
		case LIGHT:
			return new Color (215f / 256f, 238f / 255f, 74f / 255f);    //D7EE4A
		case DARK:
			return new Color (33f / 256f, 38f / 255f, 144f / 255f);    //212690
		case NATURE:
			return new Color (70f / 256f, 201f / 255f, 46f / 255f);    //46C92E
		case VOID:
			return new Color (114f / 256f,  0f / 255f, 214f / 255f);    //7200D6
		}
		return new Color (1f, 1f, 1f, 1f);
	}
	/// <summary>
	/// Loads the icon from Resources on every call without caching it; a missing asset or an
	/// unknown code yields null.
	/// </summary>
	public Sprite Image() {
		switch (trait) {
		case NORMAL:
			return Resources.Load<Sprite>("Icons/Elements/Normal");
		case MAGIC:
			return Resources.Load<Sprite>("Icons/Elements/Magic");
		case SPIRIT:
			return Resources.Load<Sprite>("Icons/Elements/Spirit");
		case TECH:
			return Resources.Load<Sprite>("Icons/Elements/Tech");
		case LIGHT:
			return Resources.Load<Sprite>("Icons/Elements/Light");
		case DARK:
			return Resources.Load<Sprite>("Icons/Elements/Dark");
		case NATURE:
			return Resources.Load<Sprite>("Icons/Elements/Nature");
		case VOID:
			return Resources.Load<Sprite>("Icons/Elements/Void");
		}
		return null;
	}
	/// <summary>
	/// Multiplier for this element attacking the opposing one, read from a per-attacker table; for
	/// example MAGIC against SPIRIT gives 2 and NORMAL against SPIRIT gives 0.25. The table is not
	/// symmetric: SPIRIT against MAGIC is 1. A VOID attacker gets 1 against everything, and an
	/// unknown code on either side falls through to 1.
	/// </summary>
	public float AttackModifierAgainst(ElementalTrait opposing) {
		if (trait == NORMAL) {
			switch (opposing.trait) {
			case NORMAL:
				return 1f;
			case MAGIC:
				return 1f;
			case SPIRIT:
				return 0.25f;
			case TECH:
				return 0.5f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 1f;
			case VOID:
				return 0.5f;
			}
		} else if (trait == MAGIC) {
			switch (opposing.trait) {
			case NORMAL:
				return 1.25f;
			case MAGIC:
				return 1f;
			case SPIRIT:
				return 2f;
			case TECH:
				return 0.5f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 1f;
			case VOID:
				return 1.5f;
			}
		} else if (trait == TECH) {
			switch (opposing.trait) {
			case NORMAL:
				return 1.50f;
			case MAGIC:
				return 0.25f;
			case SPIRIT:
				return 0.50f;
			case TECH:
				return 1f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 2f;
			case VOID:
				return 0.5f;
			}
		} else if (trait == SPIRIT) {
			switch (opposing.trait) {
			case NORMAL:
				return 1.5f;
			case MAGIC:
				return 1f;
			case SPIRIT:
				return 2f;
			case TECH:
				return 0.5f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 1.5f;
			case VOID:
				return 0.5f;
			}
		} else if (trait == LIGHT) {
			switch (opposing.trait) {
			case NORMAL:
				return 1f;
			case MAGIC:
				return 1.5f;
			case SPIRIT:
				return 2f;
			case TECH:
				return 0.5f;
			case LIGHT:
				return 1f;
			case DARK:
				return 2f;
			case NATURE:
				return 1f;
			case VOID:
				return 1f;
			}
		} else if (trait == DARK) {
			switch (opposing.trait) {
			case NORMAL:
				return 1f;
			case MAGIC:
				return 2f;
			case SPIRIT:
				return 1.5f;
			case TECH:
				return 0.5f;
			case LIGHT:
				return 2f;
			case DARK:
				return 1f;
			case NATURE:
				return 1f;
			case VOID:
				return 1f;
			}
		} else if (trait == NATURE) {
			switch (opposing.trait) {
			case NORMAL:
				return 1.50f;
			case MAGIC:
				return 1f;
			case SPIRIT:
				return 1f;
			case TECH:
				return 0.25f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 1f;
			case VOID:
				return 0.5f;
			}
		} else if (trait == VOID) {
			switch (opposing.trait) {
			case NORMAL:
				return 1f;
			case MAGIC:
				return 1f;
			case SPIRIT:
				return 1f;
			case TECH:
				return 1f;
			case LIGHT:
				return 1f;
			case DARK:
				return 1f;
			case NATURE:
				return 1f;
			case VOID:
				return 1f;
			}
		}
		return 1f;
	}
	/// <summary>
	/// Static so a raw code can be named without an instance.
	/// </summary>
	public static string elementName(int t) {
		switch (t) {
		case NORMAL:
			return "Normal";
		case MAGIC:
			return "Magic";
		case SPIRIT:
			return "Spirit";
		case TECH:
			return "Tech";
		case LIGHT:
			return "Light";
		case DARK:
			return "Dark";
		case NATURE:
			return "Nature";
		case VOID:
			return "Void";
		}
		return string.Empty;
	}
}
