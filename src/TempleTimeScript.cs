/*
 * Runs the temple panel where the player spends Time Mana or Dimension Orbs on statues, and it
 * also offers the Time Warp or timeline-revert button. Start works out the static Tier from the
 * rebirth count, and Tier sets how many statue pages can be reached. SetPanel redraws the current
 * page from panelIndex and Multiplier, and every button handler calls it again after changing
 * either one. ClickBuy and ClickHelp map the four generic button names to a statue through the
 * page index. The buy path then charges through OrbCost or Cost, raises the matching PrimaryData
 * level, refreshes town and hero state, and saves.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TempleTimeScript : MonoBehaviour
{
	/// <summary>
	/// Static, so it lasts across panel instances, and Start only ever raises it. It caps the
	/// highest page index: the right arrow shows only while panelIndex &lt; Tier.
	/// </summary>
	public static int Tier = 1;

	/// <summary>
	/// Guard so that only the first Close call plays the animation and schedules the destroy; later
	/// clicks during the one-second fade do nothing.
	/// </summary>
	private bool clicked;

	/// <summary>
	/// Page shown: 0 is the orb-bought statues, 1 to 4 are the Time Mana pages. It starts at 1, and
	/// page 0 can be reached only once highestDimension is at least 2 (see SetPanel).
	/// </summary>
	private int panelIndex = 1;

	/// <summary>
	/// Number of levels bought per Time Mana purchase (1, 10 or 100). Cost sums that many
	/// consecutive level prices, and ClickBuy adds (int)Multiplier levels.
	/// </summary>
	private double Multiplier = 1.0;

	/// <summary>
	/// The button text follows the same condition ClickTimeWarp acts on (at least 50 pending Time
	/// Mana, or highestForestLevel above 10), so the label matches what a click will do.
	/// </summary>
	private void Start() {
		if (!PrimaryData._timeManaWaiting.IsGreaterThanOrEqualTo(50.0) && PrimaryData.highestForestLevel < 11) {
			if (AlternateTimeline.timelineA != null) {
				transform.Find("SubFrame").transform.Find("TimeWarpButton").transform.Find("Text").transform.GetComponent<Text>().text = "Revert to Normal Timeline!";
			} else {
				transform.Find("SubFrame").transform.Find("TimeWarpButton").transform.Find("Text").transform.GetComponent<Text>().text = "Time Warp Not Yet Available...";
			}
		} else {
			transform.Find("SubFrame").transform.Find("TimeWarpButton").transform.Find("Text").transform.GetComponent<Text>().text = "TIME WARP!  (" + PrimaryData._timeManaWaiting.StringVersionC() + " TM Pending)";
		}
		// Moves Tier up past every threshold already met. Example: timesRebirthed = 12 gives 3-12
		// <= 0 so Tier 2, then 10-12 <= 0 so Tier 3, then 25-12 = 13 stops the loop. The Tier < 4
		// bound stops it at 4.
		while (RebirthsToNextTier() <= 0.0 && Tier < 4) {
			Tier++;
		}
		// At Tier 4 no further page exists, so the hint text is cleared instead of showing a
		// remaining count.
		if (Tier < 4) {
			transform.Find("TextTMToNew").transform.GetComponent<Text>().text = "Time Warps to New Statues: " + RebirthsToNextTier();
		} else {
			transform.Find("TextTMToNew").transform.GetComponent<Text>().text = string.Empty;
		}
		// Every new panel opens on page 1, whatever page the last instance showed.
		panelIndex = 1;
		SetPanel();
	}

	private void Update() {
	}

	/// <summary>
	/// The three multiplier handlers only change Multiplier and redraw, so the prices shown and the
	/// next ClickBuy use the new batch size.
	/// </summary>
	public void Clickx1() {
		Multiplier = 1.0;
		SetPanel();
	}

	public void Clickx10() {
		Multiplier = 10.0;
		SetPanel();
	}

	public void Clickx100() {
		Multiplier = 100.0;
		SetPanel();
	}

	/// <summary>
	/// No bounds check here: the arrows are hidden by SetPanel at the page limits, and that is what
	/// keeps panelIndex within 0 to Tier.
	/// </summary>
	public void ClickRight() {
		panelIndex++;
		SetPanel();
	}

	public void ClickLeft() {
		panelIndex--;
		SetPanel();
	}

	/// <summary>
	/// Returns how many more rebirths are needed to reach the next tier; zero or negative means the
	/// threshold is met. Thresholds are 3, 10, 25, 100 and 500 rebirths, and any other Tier gives
	/// 0.
	/// </summary>
	private double RebirthsToNextTier() {
		switch (Tier) {
			case 1:
				return 3.0 - PrimaryData.timesRebirthed;
			case 2:
				return 10.0 - PrimaryData.timesRebirthed;
			case 3:
				return 25.0 - PrimaryData.timesRebirthed;
			case 4:
				return 100.0 - PrimaryData.timesRebirthed;
			case 5:
				return 500.0 - PrimaryData.timesRebirthed;
			default:
				return 0.0;
		}
	}

	/// <summary>
	/// Plays the "Close" animator trigger and destroys the object one second later so the animation
	/// can finish. It also clears TownScript.objectClicked, which frees the town for another click.
	/// </summary>
	public void Close() {
		if (!clicked) {
			clicked = true;
			transform.gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
			Destroy(gameObject, 1f);
			TownScript.objectClicked = false;
		}
	}

	/// <summary>
	/// Three outcomes. If a warp is possible, this panel closes and a RebirthConfirmPrefab is added
	/// under the scene's Canvas. Otherwise, if an alternate timeline is set, it is cleared.
	/// Otherwise a message says that 50 pending Time Mana is needed.
	/// </summary>
	public void ClickTimeWarp() {
		if (PrimaryData._timeManaWaiting.IsGreaterThanOrEqualTo(50.0) || PrimaryData.highestForestLevel > 10) {
			Close();
			GameObject confirm = (GameObject)Instantiate(Resources.Load("RebirthConfirmPrefab"));
			confirm.transform.SetParent(GameObject.Find("Canvas").transform, false);
		} else if (AlternateTimeline.timelineA != null) {
			// Clears both timeline slots and sets both current indices to -1.
			// TownScript.GlobalSetTimelineData then refreshes the town from these cleared values.
			AlternateTimeline.timelineA = null;
			AlternateTimeline.timelineB = null;
			AlternateTimeline.currentTimelineA = -1;
			AlternateTimeline.currentTimelineB = -1;
			TextScript.ShowTempLabel("Timeline reverted!", 2.5f);
			Close();
			TownScript.GlobalSetTimelineData();
		} else {
			TextScript.ShowTempLabel("You must have at least 50 Time Mana pending to execute a Time Warp!", 1.5f);
		}
	}

	/// <summary>
	/// OrbCost gives -1 once a statue is maxed, and anything below 1 shows as "MAX". It is only
	/// called with the four orb statue names, for which OrbCost never returns 0.
	/// </summary>
	private string OrbCostString(string name) {
		int cost = OrbCost(name);
		if (cost < 1) {
			return "MAX";
		}
		return cost + " Orbs";
	}

	/// <summary>
	/// Sums what OrbCost would have charged for every level bought, level by level. Example:
	/// HeroKeeper 3 gives 5 for the first level plus 2 and 3 for the next two, so 10. A
	/// TimelinePicker at level 2 adds 7 + 13, Treasure adds 1 per level, and Skip adds 1 + 2 + ...
	/// + level.
	/// </summary>
	public static int TotalOrbsSpent() {
		int orbs = 0;
		if (PrimaryData.StatueLevelHeroKeeper > 0) {
			orbs += 5;
		}
		// Starts at 2 because the first level's fixed price of 5 was added above. OrbCost charges
		// the current level + 1, so going from level 1 to 2 costs 2.
		for (int i = 2; i <= PrimaryData.StatueLevelHeroKeeper; i++) {
			orbs += i;
		}
		orbs += PrimaryData.StatueLevelTreasureFind;
		if (PrimaryData.StatueLevelTimelinePicker > 0) {
			orbs += 7;
		}
		if (PrimaryData.StatueLevelTimelinePicker > 1) {
			orbs += 13;
		}
		for (int j = 1; j <= PrimaryData.StatueLevelSkip; j++) {
			orbs += j;
		}
		return orbs;
	}

	/// <summary>
	/// Returns the Dimension Orb price of the next level of an orb statue. It returns -1 when the
	/// statue is at its cap (Reincarnation 10, Worlds 2, Preemption 5; Treasure has none). It
	/// returns 0 for any other name, and ClickBuy reads that 0 as "pay with Time Mana instead".
	/// </summary>
	public static int OrbCost(string name) {
		if (name != null) {
			if (name == "Reincarnation") {
				if (PrimaryData.StatueLevelHeroKeeper >= 10) {
					return -1;
				}
				if (PrimaryData.StatueLevelHeroKeeper < 1) {
					return 5;
				}
				return PrimaryData.StatueLevelHeroKeeper + 1;
			}
			if (name == "Treasure") {
				return 1;
			}
			if (name == "Worlds") {
				if (PrimaryData.StatueLevelTimelinePicker < 1) {
					return 7;
				}
				if (PrimaryData.StatueLevelTimelinePicker == 1) {
					return 13;
				}
				return -1;
			}
			if (name == "Preemption") {
				if (PrimaryData.StatueLevelSkip >= 5) {
					return -1;
				}
				return PrimaryData.StatueLevelSkip + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Price for buying Multiplier levels at once, summed one level at a time from the current
	/// level. Example: level 0 at x10 adds the per-level prices for levels 0 through 9.
	/// </summary>
	private double Cost(string name) {
		int level = Level(name);
		double total = 0.0;
		for (int i = 0; i < Multiplier; i++) {
			total += Cost(name, level + i);
		}
		return total;
	}

	/// <summary>
	/// Per-level price is (lvl+1)^1.4 * 50 * factor. Example: XPStatue at level 0 costs 50, and at
	/// level 1 costs about 2.64 * 50 = 132. The two 0.66 statues are a third cheaper.
	/// Construction's factor 10^(1+lvl/10) makes level 0 cost 500, and GPM's factor 1.5 +
	/// 3^(1+lvl/10) makes level 0 cost 225.
	/// </summary>
	private double Cost(string name, double lvl) {
		double factor = 1.0;
		if (name == "StartingGoldStatue") {
			factor = 0.66;
		}
		if (name == "DefenseStatue") {
			factor = 0.66;
		}
		if (name == "StatueConstruction") {
			factor = Math.Pow(10.0, 1.0 + lvl / 10.0);
		}
		if (name == "StatueGPM") {
			factor = 1.5 + Math.Pow(3.0, 1.0 + lvl / 10.0);
		}
		return Math.Pow(lvl + 1.0, 1.4) * 50.0 * factor;
	}

	/// <summary>
	/// Current level of a Time Mana statue. A null, orb-statue or unknown name gives 0, so Cost for
	/// such a name is priced as level 0.
	/// </summary>
	public static int Level(string name) {
		if (name != null) {
			switch (name) {
				case "XPStatue":
					return PrimaryData.StatueLevelXP;
				case "DefenseStatue":
					return PrimaryData.StatueLevelDefense;
				case "GoldStatue":
					return PrimaryData.StatueLevelGold;
				case "StartingGoldStatue":
					return PrimaryData.StatueLevelStartingGold;
				case "StrengthStatue":
					return PrimaryData.StatueLevelStrength;
				case "VitalityStatue":
					return PrimaryData.StatueLevelVitality;
				case "AgilityStatue":
					return PrimaryData.StatueLevelAgility;
				case "SpiritStatue":
					return PrimaryData.StatueLevelSpirit;
				case "IntelligenceStatue":
					return PrimaryData.StatueLevelIntelligence;
				case "CharmStatue":
					return PrimaryData.StatueLevelCharm;
				case "LuckStatue":
					return PrimaryData.StatueLevelLuck;
				case "StatueGPM":
					return PrimaryData.StatueLevelGPM;
				case "StatueConstruction":
					return PrimaryData.StatueLevelConstruction;
			}
		}
		return 0;
	}

	/// <summary>
	/// Page 1 uses the button names as they are; the other pages remap them to that page's statues.
	/// This table must stay in step with ClickHelp and with the labels SetPanel writes. Buttons
	/// hidden on pages 3 and 4 are not remapped.
	/// </summary>
	public void ClickBuy(string name) {
		string text = name;
		switch (panelIndex) {
			case 0:
				switch (name) {
					case "XPStatue":
						text = "Reincarnation";
						break;
					case "GoldStatue":
						text = "Worlds";
						break;
					case "StartingGoldStatue":
						text = "Treasure";
						break;
					case "DefenseStatue":
						text = "Preemption";
						break;
				}
				break;
			case 2:
				switch (name) {
					case "XPStatue":
						text = "VitalityStatue";
						break;
					case "GoldStatue":
						text = "IntelligenceStatue";
						break;
					case "StartingGoldStatue":
						text = "AgilityStatue";
						break;
					case "DefenseStatue":
						text = "CharmStatue";
						break;
				}
				break;
			case 3:
				switch (name) {
					case "XPStatue":
						text = "StrengthStatue";
						break;
					case "GoldStatue":
						text = "SpiritStatue";
						break;
					case "StartingGoldStatue":
						text = "LuckStatue";
						break;
				}
				break;
			case 4:
				switch (name) {
					case "XPStatue":
						text = "StatueGPM";
						break;
					case "GoldStatue":
						text = "StatueConstruction";
						break;
				}
				break;
		}
		// OrbCost of 0 marks a Time Mana statue. Cost is read three times, but all before any
		// level changes, so the check, the deduction and the spent total all use the same value.
		if (OrbCost(text) == 0) {
			if (!PrimaryData._timeMana.IsGreaterThanOrEqualTo(Cost(text))) {
				TextScript.ShowTempLabel("Not enough Time Mana available!", 1.5f);
				return;
			}
			PrimaryData._timeMana.SubtractNumber(new IdleNumber(Cost(text)));
			Stats.totalTimeManaSpent += Cost(text);
		} else {
			// Checked before the balance so that a maxed statue reports "Max Level" rather than a
			// lack of orbs.
			if (OrbCost(text) < 1) {
				TextScript.ShowTempLabel("Max Level Already Achieved!", 1f);
				return;
			}
			if (PrimaryData.DimensionOrbs < OrbCost(text)) {
				TextScript.ShowTempLabel("Not enough Dimension Orbs available!", 1.5f);
				return;
			}
			// Orb statues always rise by one level per purchase and ignore Multiplier. Only Time
			// Mana statues add (int)Multiplier levels.
			PrimaryData.DimensionOrbs -= OrbCost(text);
		}
		switch (text) {
			case "XPStatue":
				PrimaryData.StatueLevelXP += (int)Multiplier;
				break;
			case "DefenseStatue":
				PrimaryData.StatueLevelDefense += (int)Multiplier;
				break;
			case "GoldStatue":
				PrimaryData.StatueLevelGold += (int)Multiplier;
				break;
			case "StartingGoldStatue":
				PrimaryData.StatueLevelStartingGold += (int)Multiplier;
				// Pays out at once the gold gap between the new and old starting-gold values.
				// Example: going from level 2 to 3 at x1 adds 27000 - 8000 = 19000 gold. The old
				// level is rebuilt by subtracting Multiplier from the level that was just raised.
				PrimaryData._gold.AddNumber(new IdleNumber(StatueStartingGold(PrimaryData.StatueLevelStartingGold) - StatueStartingGold(PrimaryData.StatueLevelStartingGold - (int)Multiplier)));
				TownScript.SetResourceTextGlobal();
				break;
			case "StrengthStatue":
				PrimaryData.StatueLevelStrength += (int)Multiplier;
				break;
			case "VitalityStatue":
				PrimaryData.StatueLevelVitality += (int)Multiplier;
				break;
			case "AgilityStatue":
				PrimaryData.StatueLevelAgility += (int)Multiplier;
				break;
			case "SpiritStatue":
				PrimaryData.StatueLevelSpirit += (int)Multiplier;
				break;
			case "IntelligenceStatue":
				PrimaryData.StatueLevelIntelligence += (int)Multiplier;
				break;
			case "CharmStatue":
				PrimaryData.StatueLevelCharm += (int)Multiplier;
				break;
			case "LuckStatue":
				PrimaryData.StatueLevelLuck += (int)Multiplier;
				break;
			case "StatueGPM":
				PrimaryData.StatueLevelGPM += (int)Multiplier;
				break;
			case "StatueConstruction":
				PrimaryData.StatueLevelConstruction += (int)Multiplier;
				break;
			case "Reincarnation":
				PrimaryData.StatueLevelHeroKeeper++;
				break;
			case "Treasure":
				PrimaryData.StatueLevelTreasureFind++;
				break;
			case "Worlds":
				PrimaryData.StatueLevelTimelinePicker++;
				break;
			case "Preemption":
				PrimaryData.StatueLevelSkip++;
				break;
		}
		TextScript.ShowTempLabel("A statue to the gods has been built!!", 2f);
		// Construction sets a minimum level for each shop. Each building is raised to the statue
		// level only if it is currently lower, so higher levels are kept.
		if (text == "StatueConstruction") {
			if (PrimaryData.StatueLevelConstruction > BuilderScript.AccessoryShopLevel) {
				BuilderScript.AccessoryShopLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.WeaponShopLevel) {
				BuilderScript.WeaponShopLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.ArmorShopLevel) {
				BuilderScript.ArmorShopLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.PotionShopLevel) {
				BuilderScript.PotionShopLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.StableLevel) {
				BuilderScript.StableLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.BlacksmithLevel) {
				BuilderScript.BlacksmithLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.EnchanterLevel) {
				BuilderScript.EnchanterLevel = PrimaryData.StatueLevelConstruction;
			}
			if (PrimaryData.StatueLevelConstruction > BuilderScript.JewelerLevel) {
				BuilderScript.JewelerLevel = PrimaryData.StatueLevelConstruction;
			}
			// At a Construction level above 1, a Manasmith below that level is set to exactly 1.
			// Above 2, the Alchemist is set to 1. TrainingLevel below is always overwritten with
			// the statue level.
			if (PrimaryData.StatueLevelConstruction > 1) {
				if (PrimaryData.StatueLevelConstruction > BuilderScript.ManasmithLevel) {
					BuilderScript.ManasmithLevel = 1;
				}
				if (PrimaryData.StatueLevelConstruction > 2) {
					BuilderScript.AlchemistLevel = 1;
				}
			}
			BuilderScript.TrainingLevel = PrimaryData.StatueLevelConstruction;
		}
		// After any purchase, the town map, resource text and hero stats are refreshed and the
		// game is saved. SetPanel then redraws the prices and levels.
		BuilderScript.setTownMap();
		TownScript.SetResourceTextGlobal();
		PrimaryData.CalculateAllHeroStats();
		new SaveData().Save();
		SetPanel();
	}

	/// <summary>
	/// Uses the same page remap as ClickBuy, then shows the current and next-level effect of the
	/// chosen statue through TextScript.ShowText.
	/// </summary>
	public void ClickHelp(string name) {
		string text = name;
		switch (panelIndex) {
			case 0:
				switch (name) {
					case "XPStatue":
						text = "Reincarnation";
						break;
					case "GoldStatue":
						text = "Worlds";
						break;
					case "StartingGoldStatue":
						text = "Treasure";
						break;
					case "DefenseStatue":
						text = "Preemption";
						break;
				}
				break;
			case 2:
				switch (name) {
					case "XPStatue":
						text = "VitalityStatue";
						break;
					case "GoldStatue":
						text = "IntelligenceStatue";
						break;
					case "StartingGoldStatue":
						text = "AgilityStatue";
						break;
					case "DefenseStatue":
						text = "CharmStatue";
						break;
				}
				break;
			case 3:
				switch (name) {
					case "XPStatue":
						text = "StrengthStatue";
						break;
					case "GoldStatue":
						text = "SpiritStatue";
						break;
					case "StartingGoldStatue":
						text = "LuckStatue";
						break;
				}
				break;
			case 4:
				switch (name) {
					case "XPStatue":
						text = "StatueGPM";
						break;
					case "GoldStatue":
						text = "StatueConstruction";
						break;
				}
				break;
		}
		switch (text) {
			case "XPStatue":
				// Percentages are (multiplier - 1) * 100 cut to an int. Example: level 1 gives 1 +
				// 0.5 + 0.5 = 2.0, shown as 100%. Level 2 gives about 2.19, shown as 118%.
				TextScript.ShowText("Statue of Learning, LVL " + PrimaryData.StatueLevelXP, "Increases all experience earned by characters by " + (int)((StatueXPMultiplier(PrimaryData.StatueLevelXP) - 1.0) * 100.0) + "%.\n\n(Next level: Increase experience earned by " + (int)((StatueXPMultiplier(PrimaryData.StatueLevelXP + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "DefenseStatue":
				// The flat bonus is floored and the percent is cast to int. Example: level 3 shows
				// +18 defense and 2% (3^0.8 / 100 is about 0.024).
				TextScript.ShowText("Statue of Protection, LVL " + PrimaryData.StatueLevelDefense, "Increases all characters' defense by " + Math.Floor(StatueDefense(PrimaryData.StatueLevelDefense)) + ", and by " + (int)(StatueDefenseMultiplier(PrimaryData.StatueLevelDefense) * 100.0) + "%.\n\n(Next level:  Increase defense by " + (int)StatueDefense(PrimaryData.StatueLevelDefense + 1) + ", and " + (int)(StatueDefenseMultiplier(PrimaryData.StatueLevelDefense + 1) * 100.0) + "%.)");
				break;
			case "GoldStatue":
				TextScript.ShowText("Statue of Wealth, LVL " + PrimaryData.StatueLevelGold, "Increases all gold earned by " + (int)((StatueGoldMultiplier(PrimaryData.StatueLevelGold) - 1.0) * 100.0) + "%.\n\n(Next level: Increase gold earned by " + (int)((StatueGoldMultiplier(PrimaryData.StatueLevelGold + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "StartingGoldStatue":
				TextScript.ShowText("Statue of Inheritance, LVL " + PrimaryData.StatueLevelStartingGold, "Increases starting gold after a Time Warp by " + new IdleNumber(StatueStartingGold(PrimaryData.StatueLevelStartingGold)).StringVersionA() + ".\n\n(Next level: Increase to " + new IdleNumber(StatueStartingGold(PrimaryData.StatueLevelStartingGold + 1)).StringVersionA() + ".)");
				break;
			case "StrengthStatue":
				TextScript.ShowText("Statue of Strength, LVL " + PrimaryData.StatueLevelStrength, "Increases the Strength of all characters by " + (int)((StatueStrengthMultiplier(PrimaryData.StatueLevelStrength) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Strength by " + (int)((StatueStrengthMultiplier(PrimaryData.StatueLevelStrength + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "VitalityStatue":
				TextScript.ShowText("Statue of Vitality, LVL " + PrimaryData.StatueLevelVitality, "Increases the Vitality of all characters by " + (int)((StatueVitalityMultiplier(PrimaryData.StatueLevelVitality) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Vitality by " + (int)((StatueVitalityMultiplier(PrimaryData.StatueLevelVitality + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "AgilityStatue":
				TextScript.ShowText("Statue of Agility, LVL " + PrimaryData.StatueLevelAgility, "Increases the Agility of all characters by " + (int)((StatueAgilityMultiplier(PrimaryData.StatueLevelAgility) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Agility by " + (int)((StatueAgilityMultiplier(PrimaryData.StatueLevelAgility + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "SpiritStatue":
				TextScript.ShowText("Statue of Spirit, LVL " + PrimaryData.StatueLevelSpirit, "Increases the Spirit of all characters by " + (int)((StatueSpiritMultiplier(PrimaryData.StatueLevelSpirit) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Spirit by " + (int)((StatueSpiritMultiplier(PrimaryData.StatueLevelSpirit + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "IntelligenceStatue":
				TextScript.ShowText("Statue of Intelligence, LVL " + PrimaryData.StatueLevelIntelligence, "Increases the Intelligence of all characters by " + (int)((StatueIntelligenceMultiplier(PrimaryData.StatueLevelIntelligence) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Intelligence by " + (int)((StatueIntelligenceMultiplier(PrimaryData.StatueLevelIntelligence + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "CharmStatue":
				TextScript.ShowText("Statue of Charm, LVL " + PrimaryData.StatueLevelCharm, "Increases the Charm of all characters by " + (int)((StatueCharmMultiplier(PrimaryData.StatueLevelCharm) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Charm by " + (int)((StatueCharmMultiplier(PrimaryData.StatueLevelCharm + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "LuckStatue":
				TextScript.ShowText("Statue of Luck, LVL " + PrimaryData.StatueLevelLuck, "Increases the Luck of all characters by " + (int)((StatueLuckMultiplier(PrimaryData.StatueLevelLuck) - 1.0) * 100.0) + "%.\n\n(Next level: Increase Luck by " + (int)((StatueLuckMultiplier(PrimaryData.StatueLevelLuck + 1) - 1.0) * 100.0) + "%.)");
				break;
			case "Reincarnation":
				// The percent is 10% per HeroKeeper level, so 100% at its cap of 10.
				TextScript.ShowText("Statue of Reincarnation, LVL " + PrimaryData.StatueLevelHeroKeeper, "Preserves your current party between Timeline and Dimension warping, keeping " + (int)(StatueHeroPreservePercent() * 100f) + "% of previous Level and Training Point values.\n\nWARNING: If the selected Timeline restricts the Hero possibilities in any way, their attributes could be changed, or even LOST!  Time-warp with care!");
				break;
			case "Worlds":
				// Worlds has only two purchasable levels, so level 2 shows the final combination
				// text in place of a next-level preview.
				if (PrimaryData.StatueLevelTimelinePicker < 2) {
					TextScript.ShowText("Statue of Worlds, LVL " + PrimaryData.StatueLevelTimelinePicker, "Allows choosing one Timeline modifier when Time Warping.");
				} else {
					TextScript.ShowText("Statue of Worlds, LVL " + PrimaryData.StatueLevelTimelinePicker, "MAX LEVEL\nAllows choosing a Timeline combination when Time Warping.");
				}
				break;
			case "Treasure":
				TextScript.ShowText("Statue of Treasures, LVL " + PrimaryData.StatueLevelTreasureFind, "Grants +" + (int)(TreasureFind() * 100f) + "% bonus to chance to find Rare and Legendary items, as well as Tablets and Ore.");
				break;
			case "Preemption":
				TextScript.ShowText("Statue of Preemption, LVL " + PrimaryData.StatueLevelSkip, "Starts every new area Level off by skipping the first " + PrimaryData.StatueLevelSkip + " stages.  (Maximum: 5)");
				break;
			case "StatueGPM":
				// At level 0 the current multiplier would be 1.0, so only the level 1 value is
				// shown. The "#.000" format gives three decimals; a value below 1 would have no
				// leading digit.
				if (PrimaryData.StatueLevelGPM > 0) {
					TextScript.ShowText("Statue of Appreciation, LVL " + PrimaryData.StatueLevelGPM, "Grants " + TMMultiplier(PrimaryData.StatueLevelGPM).ToString("#.000") + "x Multiplier to TM Earned.  \n\n(Next level: Grant " + TMMultiplier(PrimaryData.StatueLevelGPM + 1).ToString("#.000") + "x Multiplier.)");
				} else {
					TextScript.ShowText("Statue of Appreciation, LVL " + PrimaryData.StatueLevelGPM, "Grants " + TMMultiplier(PrimaryData.StatueLevelGPM + 1).ToString("#.000") + "x Multiplier to TM Earned.");
				}
				break;
			case "StatueConstruction":
				TextScript.ShowText("Statue of Construction, LVL " + PrimaryData.StatueLevelConstruction, "Grants +" + PrimaryData.StatueLevelConstruction + " to the starting level of all buildings.  \n\n(Next level: Grants +" + (PrimaryData.StatueLevelConstruction + 1) + " to starting building levels.)");
				break;
		}
	}

	/// <summary>
	/// Fraction of hero progress kept per warp: 0.1 per HeroKeeper level.
	/// </summary>
	public static float StatueHeroPreservePercent() {
		return 0.1f * PrimaryData.StatueLevelHeroKeeper;
	}

	public static int StageSkipNumber() {
		return PrimaryData.StatueLevelSkip;
	}

	/// <summary>
	/// Bonus find chance: 0.05 per Treasure level, uncapped because Treasure's OrbCost never
	/// reaches -1.
	/// </summary>
	public static float TreasureFind() {
		return 0.05f * PrimaryData.StatueLevelTreasureFind;
	}

	/// <summary>
	/// 1 + 0.5 * level^1.25, plus a flat 0.5 once level is above 0, so level 0 gives exactly 1 (no
	/// bonus). The float bonus 0.5f converts to double exactly. StatueGoldMultiplier uses the same
	/// curve.
	/// </summary>
	public static double StatueXPMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.5f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.5 + bonus;
	}

	public static double StatueGoldMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.5f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.5 + bonus;
	}

	/// <summary>
	/// Cubic growth in gold: level 1 gives 1000, level 2 gives 8000, level 10 gives 1,000,000. The
	/// double cast comes first so the product cannot overflow int.
	/// </summary>
	public static double StatueStartingGold(int level) {
		return (double)level * level * level * 1000.0;
	}

	/// <summary>
	/// 2 * level² once level is above 0. Level 0 also gives 0, so the bonus check does not change
	/// the result.
	/// </summary>
	public static double StatueDefense(int level) {
		double bonus = 0.0;
		if (level > 0) {
			bonus = 2.0;
		}
		return bonus * level * level;
	}

	/// <summary>
	/// A fraction, not a multiplier above 1: level 10 gives 10^0.8 / 100, about 0.063.
	/// </summary>
	public static double StatueDefenseMultiplier(int level) {
		return Math.Pow(level, 0.8) / 100.0;
	}

	/// <summary>
	/// The six attribute statues share one curve, 1 + 0.25 * level^1.25 + 0.25 once level is above
	/// 0. Level 1 gives 1.5, shown as 50%, and level 0 gives exactly 1.
	/// </summary>
	public static double StatueStrengthMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueVitalityMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueAgilityMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueIntelligenceMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueSpiritMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueCharmMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	public static double StatueLuckMultiplier(int level) {
		float bonus = 0.0f;
		if (level > 0) {
			bonus = 0.25f;
		}
		return 1.0 + Math.Pow(level, 1.25) * 0.25 + bonus;
	}

	/// <summary>
	/// Example: level 1 gives 1.05 + 1/30, about 1.083. Level 4 gives 1.05 + 8/30, about 1.317.
	/// Level 0 gives exactly 1.0 with no 0.05 step.
	/// </summary>
	public static double TMMultiplier(int level) {
		if (level > 0) {
			return 1.05 + Math.Pow(level, 1.5) / 30.0;
		}
		return 1.0;
	}

	private void SetPanel() {
		SetTimeManaLabel();
		// Tier limits how far right the player can go: at Tier 2 pages 1 and 2 can be reached.
		if (panelIndex < Tier) {
			transform.Find("ButtonRight").gameObject.SetActive(true);
		} else {
			transform.Find("ButtonRight").gameObject.SetActive(false);
		}
		// Before dimension 2 the left arrow stops at page 1, which hides the orb page 0; after
		// that it goes down to 0.
		if (PrimaryData.highestDimension < 2.0) {
			if (panelIndex > 1) {
				transform.Find("ButtonLeft").gameObject.SetActive(true);
			} else {
				transform.Find("ButtonLeft").gameObject.SetActive(false);
			}
		} else if (panelIndex > 0) {
			transform.Find("ButtonLeft").gameObject.SetActive(true);
		} else {
			transform.Find("ButtonLeft").gameObject.SetActive(false);
		}
		// Every slot is switched back on first, because pages 3 and 4 hide some of them. Without
		// this reset, slots hidden there would stay hidden after moving back to a page that uses
		// them.
		transform.Find("SubFrame").transform.Find("XPStatueButton").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("StatueDefenseButton").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("GoldStatueButton").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("TextName").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("TextName2").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("TextName3").gameObject.SetActive(true);
		transform.Find("SubFrame").transform.Find("TextName4").gameObject.SetActive(true);
		switch (panelIndex) {
			case 1:
				transform.Find("SubFrame").transform.Find("XPStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("XPStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StatueDefenseButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("DefenseStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("GoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("GoldStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("StartingGoldStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("TextName").transform.GetComponent<Text>().text = "Statue of Learning (L" + new IdleNumber(PrimaryData.StatueLevelXP).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName2").transform.GetComponent<Text>().text = "Statue of Wealth (L" + new IdleNumber(PrimaryData.StatueLevelGold).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName3").transform.GetComponent<Text>().text = "Statue of Inheritance (L" + new IdleNumber(PrimaryData.StatueLevelStartingGold).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName4").transform.GetComponent<Text>().text = "Statue of Protection (L" + new IdleNumber(PrimaryData.StatueLevelDefense).StringVersionC() + ")";
				break;
			case 2:
				transform.Find("SubFrame").transform.Find("XPStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("VitalityStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("GoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("IntelligenceStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("AgilityStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StatueDefenseButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("CharmStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("TextName").transform.GetComponent<Text>().text = "Statue of Vitality (L" + new IdleNumber(PrimaryData.StatueLevelVitality).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName2").transform.GetComponent<Text>().text = "Statue of Intelligence (L" + new IdleNumber(PrimaryData.StatueLevelIntelligence).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName3").transform.GetComponent<Text>().text = "Statue of Agility (L" + new IdleNumber(PrimaryData.StatueLevelAgility).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName4").transform.GetComponent<Text>().text = "Statue of Charm (L" + new IdleNumber(PrimaryData.StatueLevelCharm).StringVersionC() + ")";
				break;
			case 3:
				transform.Find("SubFrame").transform.Find("XPStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("StrengthStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("GoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("SpiritStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("LuckStatue")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StatueDefenseButton").gameObject.SetActive(false);
				transform.Find("SubFrame").transform.Find("TextName").transform.GetComponent<Text>().text = "Statue of Strength (L" + new IdleNumber(PrimaryData.StatueLevelStrength).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName2").transform.GetComponent<Text>().text = "Statue of Spirit (L" + new IdleNumber(PrimaryData.StatueLevelSpirit).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName3").transform.GetComponent<Text>().text = "Statue of Luck (L" + new IdleNumber(PrimaryData.StatueLevelLuck).StringVersionC() + ")";
				// Page 3 has only three statues, so the fourth name label and its button are
				// hidden.
				transform.Find("SubFrame").transform.Find("TextName4").transform.GetComponent<Text>()
					.gameObject.SetActive(false);
				break;
			case 4:
				transform.Find("SubFrame").transform.Find("XPStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("StatueGPM")).StringVersionC();
				transform.Find("SubFrame").transform.Find("GoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(Cost("StatueConstruction")).StringVersionC();
				transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").gameObject.SetActive(false);
				transform.Find("SubFrame").transform.Find("StatueDefenseButton").gameObject.SetActive(false);
				transform.Find("SubFrame").transform.Find("TextName").transform.GetComponent<Text>().text = "Statue of Appreciation (L" + new IdleNumber(PrimaryData.StatueLevelGPM).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName2").transform.GetComponent<Text>().text = "Statue of Construction (L" + new IdleNumber(PrimaryData.StatueLevelConstruction).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName4").transform.GetComponent<Text>()
					.gameObject.SetActive(false);
				transform.Find("SubFrame").transform.Find("TextName3").transform.GetComponent<Text>()
					.gameObject.SetActive(false);
				break;
			// Orb page: buttons show orb prices or MAX instead of Time Mana costs. Multiplier has
			// no effect here, and the multiplier buttons are hidden below.
			case 0:
				transform.Find("SubFrame").transform.Find("XPStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = OrbCostString("Reincarnation");
				transform.Find("SubFrame").transform.Find("GoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = OrbCostString("Worlds");
				transform.Find("SubFrame").transform.Find("StartingGoldStatueButton").transform.Find("Text").transform.GetComponent<Text>().text = OrbCostString("Treasure");
				transform.Find("SubFrame").transform.Find("StatueDefenseButton").transform.Find("Text").transform.GetComponent<Text>().text = OrbCostString("Preemption");
				transform.Find("SubFrame").transform.Find("TextName").transform.GetComponent<Text>().text = "Statue of Reincarnation (L" + new IdleNumber(PrimaryData.StatueLevelHeroKeeper).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName2").transform.GetComponent<Text>().text = "Statue of Worlds (L" + new IdleNumber(PrimaryData.StatueLevelTimelinePicker).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName3").transform.GetComponent<Text>().text = "Statue of Treasure (L" + new IdleNumber(PrimaryData.StatueLevelTreasureFind).StringVersionC() + ")";
				transform.Find("SubFrame").transform.Find("TextName4").transform.GetComponent<Text>().text = "Statue of Preemption (L" + new IdleNumber(PrimaryData.StatueLevelSkip).StringVersionC() + ")";
				break;
		}
		// The batch buttons appear only with at least 5000 Time Mana and off the orb page. All are
		// reset to white, and then the active Multiplier's button is tinted green.
		if (PrimaryData._timeMana.IsGreaterThanOrEqualTo(5000.0) && panelIndex != 0) {
			transform.Find("SubFrame").transform.Find("Mult1Button").gameObject.SetActive(true);
			transform.Find("SubFrame").transform.Find("Mult10Button").gameObject.SetActive(true);
			transform.Find("SubFrame").transform.Find("Mult100Button").gameObject.SetActive(true);
			transform.Find("SubFrame").transform.Find("Mult1Button").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f);
			transform.Find("SubFrame").transform.Find("Mult10Button").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f);
			transform.Find("SubFrame").transform.Find("Mult100Button").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f);
			if (Multiplier == 1.0) {
				transform.Find("SubFrame").transform.Find("Mult1Button").transform.GetComponent<Image>().color = new Color(0.5f, 1f, 0.5f);
			} else if (Multiplier == 10.0) {
				transform.Find("SubFrame").transform.Find("Mult10Button").transform.GetComponent<Image>().color = new Color(0.5f, 1f, 0.5f);
			} else if (Multiplier == 100.0) {
				transform.Find("SubFrame").transform.Find("Mult100Button").transform.GetComponent<Image>().color = new Color(0.5f, 1f, 0.5f);
			}
		} else {
			transform.Find("SubFrame").transform.Find("Mult1Button").gameObject.SetActive(false);
			transform.Find("SubFrame").transform.Find("Mult10Button").gameObject.SetActive(false);
			transform.Find("SubFrame").transform.Find("Mult100Button").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the Time Mana balance; it is run at the start of every SetPanel so the balance updates
	/// after each purchase.
	/// </summary>
	private void SetTimeManaLabel() {
		transform.Find("Frame/TimeMana/Text").GetComponent<TextMeshProUGUI>().text = PrimaryData._timeMana.StringVersionC();
	}
}
