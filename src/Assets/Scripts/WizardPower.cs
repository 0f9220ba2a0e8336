/*
 * Models one castable wizard power: a numeric type and a level decide its strength, cooldown,
 * timed duration, XP price, description and icon, mostly through switches keyed on the type
 * constant or on the display name that Name returns. A player press goes through Click, which
 * checks readiness, starts the cooldown and calls Process to apply the effect to the living
 * enemies or heroes of the current battle. UpdateTimer must be fed elapsed seconds to count down
 * both the cooldown and any timed effect, updating the button label as it goes. Other code asks
 * about running effects through the static PowerIsActive and PowerPercent, which look only at
 * equipped powers in the shared PrimaryData.WizardPowers list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class WizardPower {
	
	public Button GameButton;
	public Text GameButtonText;
	public Sprite image;
	/// <summary>
	/// Only equipped powers count for the static queries at the bottom of this class; the panel
	/// toggles this flag.
	/// </summary>
	public bool Equipped;
	/// <summary>
	/// Seconds left until the power can be cast again; 0 means ready. UpdateTimer counts it down
	/// and clamps it at 0, and Click adds MaxCooldown to it.
	/// </summary>
	public double SecondsUntilReady = 30;
	public double MaxCooldown = 30;
	
	/// <summary>
	/// Numeric type ids. Name and NameToNum map between these and the display names, which
	/// Cooldown, BaseXPCost, Description and SetImage switch on, so a new power needs a case in
	/// each of them.
	/// </summary>
	public const int TYPE_FIREBALL = 1;
	public const int TYPE_SAP = 2;
	public const int TYPE_RESTORATION = 3;
	public const int TYPE_POISON_RAIN = 4;
	public const int TYPE_STEALTH = 5;
	public const int TYPE_DIVINE_SHIELD = 6;
	public const int TYPE_VIVIFY = 7;
	public const int TYPE_BOLSTER = 8;
	public const int TYPE_GREED = 9;
	public const int TYPE_MASTERY = 10;
	public const int TYPE_TREASURE_HUNT = 11;
	public const int TYPE_ACCELERATION = 12;
	

	public int powerType = WizardPower.TYPE_FIREBALL;
	public int PowerLevel = 1;
	/// <summary>
	/// Seconds left of a timed effect. A value above 0 is what PowerIsActive and the static
	/// PowerPercent treat as active; powers with no duration never set it.
	/// </summary>
	public double secondsActiveRemaining = 0;
	
	public WizardPower(int type, int level)
	{
		this.powerType = type;
		this.PowerLevel = level;
		
		// The sprite and cooldown are looked up by display name, so an unknown type yields "???",
		// no sprite and the default 120 s cooldown.
		this.SetImage(this.Name());
		this.MaxCooldown = WizardPower.Cooldown(this.Name(), level);
		this.SecondsUntilReady = this.MaxCooldown;
		// The cooldown length is kept in MaxCooldown, but the counter is left at 0, so a newly
		// built power can be cast at once.
		this.SecondsUntilReady = 0;
	}

	public string Name()
	{
		switch(this.powerType)
		{
		case WizardPower.TYPE_FIREBALL: return "Fireball";
		case WizardPower.TYPE_SAP: return "Sap";
		case WizardPower.TYPE_RESTORATION: return "Restoration";
		case WizardPower.TYPE_POISON_RAIN: return "Poison Rain";
		case WizardPower.TYPE_STEALTH: return "Stealth";
		case WizardPower.TYPE_DIVINE_SHIELD: return "Divine Shield";
		case WizardPower.TYPE_VIVIFY: return "Vivify";
		case WizardPower.TYPE_BOLSTER: return "Bolster";
		case WizardPower.TYPE_GREED: return "Greed";
		case WizardPower.TYPE_MASTERY: return "Mastery";
		case WizardPower.TYPE_TREASURE_HUNT: return "Treasure Hunt";
		case WizardPower.TYPE_ACCELERATION: return "Acceleration";
		default: return "???";
		}
	}
	
	/// <summary>
	/// Expects the seconds elapsed since the last call. The cooldown and the active time count down
	/// independently, and the active block runs second, so while both are running its "Active"
	/// label overwrites the cooldown label.
	/// </summary>
	public void UpdateTimer(double seconds)
	{
			if (this.SecondsUntilReady > 0) 
			{
				this.SecondsUntilReady -= seconds;
				
				if (this.SecondsUntilReady <= 0)
				{
					this.SecondsUntilReady = 0;
					// Back to opaque white, undoing the half-transparent tint that Click applies.
					this.GameButton.GetComponent<Image>().color = Color.white;
					this.GameButtonText.GetComponent<Text>().text = string.Empty;
					
					// One-time tutorial message: the flag is cleared right after showing it, so it
					// appears only on the first cooldown to finish.
					if (PrimaryData.firstBattle)
					{
						TextScript.ShowText("Wizard Power Ready!", "Your first Wizard Power, Fireball, is now ready to use!  \n\nTap the icon in the lower right in order to blast your enemies with your magic.");
						PrimaryData.firstBattle = false;
					}
				}
				else
				{
					this.GameButtonText.text = IdleNumber.FormatTime(this.SecondsUntilReady);
				}
			}
			
			//Active
			if (this.secondsActiveRemaining > 0)
			{
				this.secondsActiveRemaining -= seconds;
				this.GameButtonText.text = "Active\n" + IdleNumber.FormatTime(this.secondsActiveRemaining);
				
				if (this.secondsActiveRemaining <= 0)
				{
					this.secondsActiveRemaining = 0;
					// When Bolster runs out, party stats are recomputed; at that point
					// secondsActiveRemaining is already 0, so PowerIsActive reports Bolster as
					// inactive during the recalculation.
					if (this.powerType == WizardPower.TYPE_BOLSTER)
					{
						PrimaryData.CalculateAllPartyStats();
					}
					if (this.powerType == WizardPower.TYPE_ACCELERATION && PrimaryData.instance != null)
					{
						PrimaryData.instance.SetBoost();
					}
				}
			}

	}
	
	/// <summary>
	/// Casting while the cooldown runs only shows a label. Otherwise the button is dimmed to half
	/// alpha, the cooldown starts and the effect is applied. Because UpdateTimer clamps the counter
	/// at 0, adding MaxCooldown here sets it to exactly the full cooldown.
	/// </summary>
	public void Click(PrimaryData sceneObject)
	{
		if (this.SecondsUntilReady > 0)
		{
			TextScript.ShowTempLabel("Wizard Power is not yet ready!", 1.0f);
			return;
		}
		
		this.GameButton.GetComponent<Image>().color = new Color(1,1,1,0.5f);
		this.SecondsUntilReady += this.MaxCooldown;
		this.Process(sceneObject);
		
	}
	
	/// <summary>
	/// Flat amount for the damage and heal powers; every other type gets 1. Fireball and Poison
	/// Rain use 10^(1 + (level-1)·0.8778): level 1 gives 10, level 2 about 75.5. Restoration uses
	/// 10^((1+level)/2): level 1 gives 10, level 3 gives 100.
	/// </summary>
	public IdleNumber Power()
	{
		
		switch(this.powerType)
		{
		case WizardPower.TYPE_FIREBALL:
			return new IdleNumber(Math.Pow(10, 1 + ((PowerLevel-1) * 1.33 * 0.66)));
		case WizardPower.TYPE_RESTORATION:
			return new IdleNumber(Math.Pow(10, (1+PowerLevel) / 2.0));
		case WizardPower.TYPE_POISON_RAIN:
			return new IdleNumber(Math.Pow(10, 1 + ((PowerLevel-1) * 1.33 * 0.66)));
		}
		
		return new IdleNumber(1);
	}
	
	/// <summary>
	/// Fraction-based strength. Sap: L/(L+1) − 0.25, so level 1 gives 0.25 and level 3 gives 0.5.
	/// Stealth and Divine Shield: L/(L+2), with level 2 giving 0.5. Vivify: L/(L+4), with level 1
	/// giving 0.2. Bolster and Mastery: √L·0.15, so level 4 gives 0.3. Unlisted types give 0.
	/// </summary>
	public double PowerPercent()
	{
		
		switch(this.powerType)
		{
		case WizardPower.TYPE_SAP:
			return (PowerLevel / (PowerLevel+1.0)) - 0.25;
		case WizardPower.TYPE_STEALTH:
			return PowerLevel / (PowerLevel+2.0);
		case WizardPower.TYPE_DIVINE_SHIELD:
			return PowerLevel / (PowerLevel+2.0);
		case WizardPower.TYPE_VIVIFY:
			return PowerLevel / (PowerLevel+4.0);
		case WizardPower.TYPE_BOLSTER:
			return Math.Pow(PowerLevel, 0.5) * 0.15;
		case WizardPower.TYPE_GREED:
			return Math.Pow(PowerLevel, 0.66) * 0.15;
		case WizardPower.TYPE_MASTERY:
			return Math.Pow(PowerLevel, 0.5) * 0.15;
		case WizardPower.TYPE_TREASURE_HUNT:
			return Math.Pow(PowerLevel, 0.5) * 0.1;
		case WizardPower.TYPE_ACCELERATION:
			return Math.Pow(PowerLevel, 0.5) * 0.1;
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Length in seconds of timed effects, capped at 90. Sap grows 5 s per level: level 1 gives 34
	/// and level 13 reaches the cap (94 → 90). The other growing ones add 1 s per level, from 30 at
	/// level 1. Fireball, Restoration and Vivify get 0.
	/// </summary>
	private double Duration()
	{
		
		switch(this.powerType)
		{
		case WizardPower.TYPE_SAP:
			return Math.Min(29 + PowerLevel*5, 90);
		case WizardPower.TYPE_POISON_RAIN:
			return 45;
		case WizardPower.TYPE_STEALTH:
			return 45;
		case WizardPower.TYPE_DIVINE_SHIELD:
			return 45;
		case WizardPower.TYPE_BOLSTER:
			return Math.Min(29 + PowerLevel, 90);
		case WizardPower.TYPE_GREED:
			return Math.Min(29 + PowerLevel, 90);
		case WizardPower.TYPE_MASTERY:
			return Math.Min(29 + PowerLevel, 90);
		case WizardPower.TYPE_TREASURE_HUNT:
			return Math.Min(29 + PowerLevel, 90);
		case WizardPower.TYPE_ACCELERATION:
			return Math.Min(29 + PowerLevel, 90);
		}
		
		return 0.0f;
	}
	
	public void Process(PrimaryData sceneObject)
	{
		switch(this.powerType)
		{
		case WizardPower.TYPE_FIREBALL:
		{
			// Each living enemy takes Power() damage with the same elemental trait, so the damage
			// does not fall off with the number of enemies.
			foreach (EnemyScript enemy in Battle.livingEnemies())
			{
				GraphicFunctions.ShowDamageAnimation4(enemy.transform, new Color(1,0.5f,0.5f), new Vector2(330,330));
				enemy.DamageEnemy(this.Power(), new ElementalTrait(2), null);
			}
			break;
		}
		case WizardPower.TYPE_SAP:
		{
			foreach (EnemyScript enemy in Battle.livingEnemies())
			{
				GraphicFunctions.ShowDamageAnimation4(enemy.transform, new Color(0,0.5f,1), new Vector2(330,330));
				TextScript.ShowExclamText("Sapped!", Color.blue, enemy.gameObject.transform, null, enemy);
				// The Sap fraction is written both onto each enemy hit and onto the global
				// PrimaryData.SapPercent.
				enemy.SapPercent = this.PowerPercent();
			}
			this.secondsActiveRemaining = this.Duration();
			PrimaryData.SapPercent = this.PowerPercent();
			break;
		}
		case WizardPower.TYPE_RESTORATION:
		{
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.HealHero(new IdleNumber(this.Power()), true);
			}
			break;
		}
		case WizardPower.TYPE_POISON_RAIN:
		{
			this.ProcessPoison();
			this.secondsActiveRemaining = this.Duration();
			break;
		}
		
		case WizardPower.TYPE_STEALTH:
		{
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Stealth!", Color.blue);
			}
			break;
		}
		case WizardPower.TYPE_DIVINE_SHIELD:
		{
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Divine Shield!", Color.cyan);
			}
			break;
		}
		case WizardPower.TYPE_VIVIFY:
		{
			this.ReviveRandom();
			break;
		}
		
		case WizardPower.TYPE_BOLSTER:
		{
			
			// The active time is set before the loop, so PowerIsActive already reports Bolster
			// while each hero's stats are recalculated.
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Bolster!", Color.cyan);
				hero.heroData.CalculateStats();
			}
			break;
		}
		
		case WizardPower.TYPE_GREED:
		{
			
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Greed!", Color.yellow);
			}
			break;
		}
		
		case WizardPower.TYPE_TREASURE_HUNT:
		{
			
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Treasure Hunt!", Color.yellow);
			}
			break;
		}
		
		case WizardPower.TYPE_MASTERY:
		{
			
			this.secondsActiveRemaining = this.Duration();
			foreach (HeroScript hero in Battle.livingHeroes())
			{
				hero.ShowExclamText("Mastery!", Color.cyan);
			}
			break;
		}
		
		case WizardPower.TYPE_ACCELERATION:
		{
			
			this.secondsActiveRemaining = this.Duration();
			TextScript.ShowTempLabel("Accelerate!", 1);
			if (PrimaryData.instance != null)
			{
				PrimaryData.instance.SetBoost();
			}
			break;
		}
		}
	}
	
	public void ReviveRandom()
	{
		// Draws from all battle heroes, not the living list, filtering to the dead ones.
		List<HeroScript> deadHeroes = Battle.heroes.Where(x => !x.heroData.IsAlive()).ToList();
		if (deadHeroes.Count < 1)
		{
			TextScript.ShowTempLabel("Your Heroes are all living!", 1.5f);
		}
		else
		{
			// Random.Next(Count) gives an index from 0 to Count−1, so every fallen hero is equally
			// likely.
			HeroScript hero = deadHeroes[PrimaryData.Rand.Next(deadHeroes.Count)];
			// Health becomes MaxHealth × PowerPercent + 1: for max health 1000 at level 1 (0.2)
			// that is 201. The animator trigger and the health bar and text are then refreshed to
			// match.
			hero.heroData.currentHealth = new IdleNumber(hero.heroData.MaxHealth().toDouble() * this.PowerPercent() + 1);
			hero.transform.GetComponent<Animator>().SetTrigger("Revive");
			hero.transform.Find("HealthImage").GetComponent<Image>().color = Color.white;
			hero.transform.Find("HealthText").GetComponent<Text>().text = hero.heroData.currentHealth.StringVersionC();
		}
	}
	
	public void ProcessPoison()
	{
		// Passed as the second argument of each resistance check: level 1 gives 0.76 and level 4
		// gives 0.86.
		float resistance = 0.66f + ((float)Math.Sqrt(this.PowerLevel) * 0.1f);
		foreach (EnemyScript enemy in Battle.livingEnemies())
		{
			GraphicFunctions.ShowDamageAnimation4(enemy.transform, new Color(0,1,0), new Vector2(330,330));
			// One resistance roll per level and per enemy, so at level 3 each enemy can receive
			// the status effect up to three times.
			for (int i = 0; i < this.PowerLevel; i += 1)
			{
				//If not resisted  
				if (!enemy.StatusEffectResisted(2, resistance))
				{
					TextScript.ShowExclamText("Poisoned!", Color.green, enemy.gameObject.transform, null, enemy);
					enemy.AddStatusEffect(2);
				}
				else
				{
					TextScript.ShowExclamText("Resisted!", Color.green, enemy.gameObject.transform, null, enemy);
				}
			}
		}
	}
	
	/// <summary>
	/// Keyed by display name, so the panel can show a cooldown for a power that is not unlocked
	/// yet. Each cooldown drops 1 s per level above 1 down to a floor: Fireball goes from 90 at
	/// level 1 to 60 from level 31, and Vivify bottoms out at 60. Unknown names get 120.
	/// </summary>
	public static double Cooldown(string name, int level)
	{
		switch(name)
		{
		case "Fireball":
			return 90 - Math.Min(30, level-1);
		case "Sap":
			return 150 - Math.Min(30, level-1);
		case "Restoration":
			return 90 - Math.Min(80, level-1);
		case "Poison Rain":
			return 180 - Math.Min(level-1, 60);
		case "Stealth":
			return 150 - Math.Min(30, level-1);
		case "Divine Shield":
			return 150 - Math.Min(60, level-1);
		case "Vivify":
			return 240 - Math.Min(level-1, 180);
		case "Bolster":
			return 150 - Math.Min(30, level-1);
		case "Mastery":
			return 150 - Math.Min(30, level-1);
		case "Treasure Hunt":
			return 150 - Math.Min(30, level-1);
		case "Greed":
			return 150 - Math.Min(30, level-1);
		case "Acceleration":
			return 150 - Math.Min(30, level-1);
		}
		return 120;
	}
	
	/// <summary>
	/// XP price at level 1, which LevelUpCost in the panel scales by level^1.5. Unknown names cost
	/// 100.
	/// </summary>
	public static double BaseXPCost(string name)
	{
		switch(name)
		{
		case "Fireball":
			return 100;
		case "Sap":
			return 100;
		case "Restoration":
			return 100;
		case "Poison Rain":
			return 200;
		case "Divine Shield":
			return 200;
		case "Stealth":
			return 200;
		case "Vivify":
			return 500;
		case "Bolster":
			return 500;
		case "Greed":
			return 1000;
		case "Treasure Hunt":
			return 1000;
		case "Mastery":
			return 1000;
		case "Acceleration":
			return 10000;
		}
		return 100;
	}
	
	public static string Description(string name, int level)
	{
		// A temporary power is built only to reuse its formulas; this also loads its sprite
		// through the constructor. A name outside the switch still gets built as Fireball but
		// returns "???".
		var wizPower = new WizardPower(NameToNum(name), level);
		switch(name)
		{
		case "Fireball":
			return "Hurls a fireball onto the battlefield, causing " + new IdleNumber(wizPower.Power()).StringVersionC() + " <MAGIC> damage to all enemies.";
		case "Sap":
			return "Weakens foes, causing " + Math.Round(wizPower.PowerPercent() * 100) + "% reduction to their defenses for "+ wizPower.Duration() +" seconds.";
		case "Restoration":
			return "A healing wind restores " + new IdleNumber(wizPower.Power()).StringVersionC() + " HP to each Hero.";
		case "Poison Rain":
			// Picks the singular word "level" when the level is 1 or lower.
			if (level < 2)
			{
				return "Inflicts up to " + wizPower.Power().StringVersionC() + " level of poison affliction on all enemies for " + wizPower.Duration() + " seconds.";
			}
			return "Inflicts up to " + wizPower.Power().StringVersionC() + " levels of poison affliction on all enemies for " + wizPower.Duration() + " seconds.";
		case "Divine Shield":
			return "Reduces attack damage against Heroes by " + Math.Round(wizPower.PowerPercent() * 100) + "% for "+ wizPower.Duration() +" seconds.";
		case "Stealth":
			return "Grants an independent " + Math.Round(wizPower.PowerPercent() * 100) + "% chance for each Hero to dodge attacks for "+ wizPower.Duration() +" seconds.";
		case "Vivify":
			return "Resurrects 1 random Hero which has fallen, with " + Math.Round(wizPower.PowerPercent() * 100) + "% of Max HP.  Has a " + Math.Round(wizPower.PowerPercent() * 100) + "% chance to activate if ready upon party death.";
		case "Bolster":
			return "Grants +" + Math.Round(wizPower.PowerPercent() * 100) + "% to all Heroes' stats for "+ wizPower.Duration() +" seconds.";
		case "Greed":
			return "Grants +" + Math.Round(wizPower.PowerPercent() * 100) + "% to all Gold found for "+ wizPower.Duration() +" seconds.";
		case "Treasure Hunt":
			return "Grants +" + Math.Round(wizPower.PowerPercent() * 100) + "% increased Rarity and Quality of loot for "+ wizPower.Duration() +" seconds.";
		case "Mastery":
			return "Grants +" + Math.Round(wizPower.PowerPercent() * 100) + "% to all XP gained by Heroes for "+ wizPower.Duration() +" seconds.";
		case "Acceleration":
			return "Grants +" + Math.Round(wizPower.PowerPercent() * 100) + "% speed boost for "+ wizPower.Duration() +" seconds.";
		}
		return "???";
	}
	
	/// <summary>
	/// Names without a case leave image unchanged, which is null on a new power.
	/// </summary>
	public void SetImage(string name)
	{
		switch(name)
		{
		case "Fireball":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Fireball");
			break;
		case "Sap":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Sap");
			break;
		case "Restoration":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/REstoration");
			break;
		case "Poison Rain":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Poison Rain");
			break;
		case "Divine Shield":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Divine Shield");
			break;
		case "Stealth":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Stealth");
			break;
		case "Vivify":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Vivify");
			break;
		case "Bolster":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Bolster");
			break;
		case "Greed":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Greed");
			break;
		case "Treasure Hunt":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Treasure Hunt");
			break;
		case "Mastery":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Mastery");
			break;
		case "Acceleration":
			this.image = Resources.Load<Sprite>("Icons/WizardPowers/Acceleration");
			break;
		}
	}
	
	/// <summary>
	/// Builds a new filtered list from the global collection on every call.
	/// </summary>
	public static List<WizardPower> EquippedPowers()
	{
		return PrimaryData.WizardPowers.Where(x => x.Equipped).ToList();
	}
	
	public static int NameToNum(string name)
	{
		switch(name)
		{
		case "Fireball":
			return WizardPower.TYPE_FIREBALL;
		case "Sap":
			return WizardPower.TYPE_SAP;
		case "Restoration":
			return WizardPower.TYPE_RESTORATION;
		case "Poison Rain":
			return WizardPower.TYPE_POISON_RAIN;
		case "Divine Shield":
			return WizardPower.TYPE_DIVINE_SHIELD;
		case "Stealth":
			return WizardPower.TYPE_STEALTH;
		case "Vivify":
			return WizardPower.TYPE_VIVIFY;
		case "Bolster":
			return WizardPower.TYPE_BOLSTER;
		case "Greed":
			return WizardPower.TYPE_GREED;
		case "Treasure Hunt":
			return WizardPower.TYPE_TREASURE_HUNT;
		case "Mastery":
			return WizardPower.TYPE_MASTERY;
		case "Acceleration":
			return WizardPower.TYPE_ACCELERATION;
		}
		// Unknown names fall back to Fireball.
		return WizardPower.TYPE_FIREBALL;
	}
	
	//Querying
	
	public static bool PowerIsActive(int powerType)
	{
		// Only equipped powers are checked, so a timed effect whose power was unequipped
		// mid-effect no longer counts as active.
		foreach (var power in WizardPower.EquippedPowers())
		{
			if (power.powerType == powerType && power.secondsActiveRemaining > 0)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first equipped, running power's fraction, narrowed to float precision, or 0 when
	/// none is running.
	/// </summary>
	public static double PowerPercent(int powerType)
	{
		foreach (var power in WizardPower.EquippedPowers())
		{
			if (power.powerType == powerType && power.secondsActiveRemaining > 0)
			{
				return (float)power.PowerPercent();
			}
		}
		return 0;
	}
	
}
