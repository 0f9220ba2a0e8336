/*
 * Runs the town's construction menu: buttons buy buildings with gold, each purchase raises a
 * shared static level, and the menu, the map and the gold text are then refreshed. A build spends
 * gold through BuildCost, and startBuilding plays an animation, records the pending building and
 * starts a countdown that Update advances, scaled by BuildingSkipScript.multiplier. When the
 * countdown ends, setTownMap shows map buttons for every building whose level is above zero, and
 * clicks are accepted again. The menu is paged into three tiers, and SetButtons must run after any
 * level or tier change so that built entries read MAX and only the current tier's frame is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuilderScript : MonoBehaviour
{
	/// <summary>
	/// Blocks a second purchase while a build is animating. ClickBuild and ClickBuildAll set it,
	/// and it is cleared by Update when the countdown ends, or by ClickBuildAll when it bought
	/// nothing.
	/// </summary>
	bool clicked;
	/// <summary>
	/// Seconds left before Update removes the animation object, counted down at the skip
	/// multiplier's rate; zero or less means no removal is pending.
	/// </summary>
	float secondsuntilanimationdestroy;
	/// <summary>
	/// The levels are static so the static setTownMap can read them; a level above zero counts as
	/// built, and the menu marks that entry MAX.
	/// </summary>
	public static int WeaponShopLevel = 0;
	public static int ArmorShopLevel = 0;
	public static int PotionShopLevel = 0;
	public static int AccessoryShopLevel = 0;
	public static int StableLevel = 0;
	public static int BlacksmithLevel = 0;
	public static int EnchanterLevel = 0;
	public static int JewelerLevel = 0;
	public static int ManasmithLevel = 0;
	public static int TrainingLevel = 0;
	public static int AlchemistLevel = 0;

	/// <summary>
	/// Countdown to the end of a build, set to 14 by startBuilding; it only ticks while
	/// currentlyBuilding is non-empty, so the starting -1 is never acted on.
	/// </summary>
	private float secondsUntliModeChange = -1;
	/// <summary>
	/// Name of the building under construction, or empty when idle; Update uses it to decide
	/// whether the build countdown runs.
	/// </summary>
	private string currentlyBuilding = string.Empty;
	/// <summary>
	/// Menu page, meant to stay between 1 and 3, choosing which SubFrame is shown.
	/// </summary>
	private int currentTier = 1;

	public void ClickRight()
	{
		// There is no clamp here; the range holds only because SetTierButtons hides any arrow that
		// would leave it.
		currentTier++;
		SetButtons();
	}

	public void ClickLeft()
	{
		currentTier--;
		SetButtons();
	}

	private void SetTierButtons()
	{
		// The left arrow is hidden first so tier 1 ends with it hidden; later blocks turn it back
		// on for tiers 2 and 3.
		transform.Find("LeftButton").gameObject.SetActive(false);
		// The right arrow out of tier 1 appears only once the weapon, armor and potion shops all
		// have a level above zero.
		if (currentTier == 1 && 
			WeaponShopLevel > 0 && 
			ArmorShopLevel > 0 && 
			PotionShopLevel > 0)
		{
			transform.Find("RightButton").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("RightButton").gameObject.SetActive(false);
		}

		// Tier 2 always offers the way back, and offers tier 3 only when the stable, accessory
		// shop and blacksmith are all built.
		if (currentTier == 2)
		{
			transform.Find("LeftButton").gameObject.SetActive(true);
			if (StableLevel > 0 && AccessoryShopLevel > 0 && BlacksmithLevel > 0)
			{
				transform.Find("RightButton").gameObject.SetActive(true);
			}
			else
			{
				transform.Find("RightButton").gameObject.SetActive(false);
			}
		}
		else
		{
			// This branch also hides the left arrow on tier 3, which is why the tier 3 block below
			// must run after it to show the arrow again.
			transform.Find("LeftButton").gameObject.SetActive(false);
		}

		if (currentTier == 3)
		{
			transform.Find("RightButton").gameObject.SetActive(false);
			transform.Find("LeftButton").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Maps a building name, the same strings the menu buttons pass, to its gold price; a name
	/// matching no case costs 500.
	/// </summary>
	private IdleNumber BuildCost(string name)
	{
		switch (name)
		{
			case "WeaponShop":
				return new IdleNumber(250);
			case "ArmorShop":
				return new IdleNumber(250);
			case "PotionShop":
				return new IdleNumber(200);
			case "AccessoryShop":
				return new IdleNumber(3000d);
			case "Stables":
				return new IdleNumber(5000d);
			case "Blacksmith":
				return new IdleNumber(10000d);
			case "EnchanterShop":
				return new IdleNumber(75000d);
			case "JewelerShop":
				return new IdleNumber(75000d);
			case "Manasmith":
				return new IdleNumber(1000000d);
			case "Training":
				return new IdleNumber(10000d);
			case "Alchemist":
				return new IdleNumber(1000000d);
		}

		return new IdleNumber(500);
	}


	/// <summary>
	/// Gold is checked before the clicked guard, so a click without funds during a build still
	/// shows the warning. The cost is looked up twice, once to compare and once to subtract.
	/// </summary>
	public void ClickBuild(string name)
	{
		if (!PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost(name)))
		{
			TextScript.ShowTempLabel("Not enough gold!", 1.25f);
			return;
		}

		if (clicked) return;
		clicked = true;
		// Gold is taken before startBuilding raises the level, and both text refreshes follow so
		// the town view and this menu show the new balance.
		PrimaryData._gold.SubtractNumber(BuildCost(name));
		TownScript.SetResourceTextGlobal();
		SetGoldText();
		startBuilding(name);
		SoundEffectScript.PlayMusic("Builder");
		// Rerun so the new building's button reads MAX and the Build All price leaves it out.
		SetButtons();
	}

	/// <summary>
	/// Sprite shown inside the construction animation; names outside the switch fall back to
	/// MapItems/Shop1.
	/// </summary>
	private Sprite buildingImage(string name)
	{
		switch (name)
		{
			case "WeaponShop":
				return Resources.Load<Sprite>("MapItems/WeaponShop");
			case "ArmorShop":
				return Resources.Load<Sprite>("MapItems/ArmorShop");
			case "PotionShop":
				return Resources.Load<Sprite>("MapItems/PotionShop");
			case "AccessoryShop":
				return Resources.Load<Sprite>("MapItems/AccessoryShop");
			case "Stables":
				return Resources.Load<Sprite>("MapItems/Stable");
			case "Blacksmith":
				return Resources.Load<Sprite>("MapItems/Blacksmith");
			case "EnchanterShop":
				return Resources.Load<Sprite>("MapItems/Enchanter");
			case "JewelerShop":
				return Resources.Load<Sprite>("MapItems/Shop5");
			case "Manasmith":
				return Resources.Load<Sprite>("MapItems/Manasmith");
			case "Training":
				return Resources.Load<Sprite>("MapItems/TrainingGrounds");
			case "Alchemist":
				return Resources.Load<Sprite>("MapItems/Shop6");

		}

		return Resources.Load<Sprite>("MapItems/Shop1");
	}

	private void startBuilding(string name)
	{
		// Parented under Canvas with worldPositionStays false, so the prefab keeps its own local
		// layout relative to the canvas.
		GameObject go = (GameObject)Instantiate(Resources.Load("BuildingAnimationPrefab"));
		go.transform.SetParent(GameObject.Find("Canvas").transform, false);

		go.transform.Find("Building").transform.gameObject.GetComponent<Image>().sprite = buildingImage(name);
		// Two removals race: Unity's own timed Destroy after 17 seconds, and Update's countdown
		// from the same 17 at the skip multiplier's rate, which ends sooner when the multiplier
		// exceeds 1. Update looks the object up and checks for null, so whichever fires second
		// does nothing.
		Destroy(go, 17.0f);
		secondsuntilanimationdestroy = 17.0f;
		currentlyBuilding = name;
		// The map refresh comes 14 scaled seconds after the start, 3 before the animation ends;
		// with a multiplier of 2 it fires after 7.
		secondsUntliModeChange = 14.0f;

		// The level rises now, at the start of the animation, so menu buttons read MAX at once
		// while the map button only appears when setTownMap runs at the end of the countdown. A
		// name matching none of these changes no level.
		if (name == "WeaponShop")
		{
			WeaponShopLevel++;
		}

		if (name == "ArmorShop")
		{
			ArmorShopLevel++;
		}
		if (name == "PotionShop")
		{
			PotionShopLevel++;
		}
		if (name == "AccessoryShop")
		{
			AccessoryShopLevel++;
		}
		if (name == "Stables")
		{
			StableLevel++;
		}
		if (name == "Blacksmith")
		{
			BlacksmithLevel++;
		}
		if (name == "EnchanterShop")
		{
			EnchanterLevel++;
		}
		if (name == "JewelerShop")
		{
			JewelerLevel++;
		}
		if (name == "Manasmith")
		{
			ManasmithLevel++;
		}
		if (name == "Training")
		{
			TrainingLevel++;
		}
		if (name == "Alchemist")
		{
			AlchemistLevel++;
		}
	}

	/// <summary>
	/// Static so it needs no menu instance. It only activates objects and never hides them, so a
	/// later call repeats the same reveals.
	/// </summary>
	public static void setTownMap()
	{
		// Recruitment areas are revealed from RecruitmentBuildingScript flags, each showing its
		// button under Canvas/ScrollRect/Background.
		if (RecruitmentBuildingScript.ForestUnlocked)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("ForestButton").gameObject.SetActive(true);
		}

		if (RecruitmentBuildingScript.GraveyardUnlocked)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("GraveyardButton").gameObject.SetActive(true);
		}

		if (RecruitmentBuildingScript.FactoryUnlocked)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("FactoryButton").gameObject.SetActive(true);
		}

		if (RecruitmentBuildingScript.MagicUnlocked)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("MagicButton").gameObject.SetActive(true);
		}

		if (RecruitmentBuildingScript.NestUnlocked)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("NestButton").gameObject.SetActive(true);
		}

		// Each building with a level above zero reveals its map button; the potion shop's button
		// is named ApothecaryButton and the stable's StableButton.
		if (WeaponShopLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("WeaponShopButton").gameObject.SetActive(true);
		}

		if (ArmorShopLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("ArmorShopButton").gameObject.SetActive(true);
		}

		if (PotionShopLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("ApothecaryButton").gameObject.SetActive(true);
		}
		if (AccessoryShopLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("AccessoryShopButton").gameObject.SetActive(true);
		}
		if (StableLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("StableButton").gameObject.SetActive(true);
		}
		if (BlacksmithLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("BlacksmithButton").gameObject.SetActive(true);
		}
		if (EnchanterLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("EnchanterButton").gameObject.SetActive(true);
		}
		if (JewelerLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("JewelerButton").gameObject.SetActive(true);
		}
		if (ManasmithLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("ManasmithButton").gameObject.SetActive(true);
		}
		if (AlchemistLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("AlchemistButton").gameObject.SetActive(true);
		}
		if (TrainingLevel > 0)
		{
			GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("TrainingGroundsButton").gameObject.SetActive(true);
			// Init runs on every setTownMap call while the training ground exists, not only the
			// first time.
			TrainingScript.Init();
		}

		// Statues on TowerIsland appear once their PrimaryData level is above zero;
		// StatueLevelHeroKeeper maps to StatueHeroes and StatueLevelTimelinePicker to
		// StatueTimelines.
		if (PrimaryData.StatueLevelGold > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueGold").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelXP > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueXP").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelStartingGold > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueStartingGold").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelDefense > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueDefense").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelStrength > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueStrength").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelAgility > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueAgility").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelVitality > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueVitality").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelIntelligence > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueIntelligence").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelSpirit > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueSpirit").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelCharm > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueCharm").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelLuck > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueLuck").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelGPM > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueGPM").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelConstruction > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueConstruction").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelHeroKeeper > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueHeroes").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelSkip > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueSkip").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelTimelinePicker > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueTimelines").gameObject.SetActive(true);
		}
		if (PrimaryData.StatueLevelTreasureFind > 0)
		{
			GameObject.Find("TowerIsland").transform.Find("StatueTreasureFind").gameObject.SetActive(true);
		}

		// DTower appears if the player has warped at least once, has one or more ascension tokens
		// pending, or has reached a dimension above 1; it is found through Background directly
		// rather than through Canvas.
		if (PrimaryData.timesDimensionWarped > 0 || (PrimaryData._ascensionTokensPending >= 1 || PrimaryData.highestDimension > 1))
		{
			GameObject.Find("Background").transform.Find("DTower").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Buys every affordable unbuilt building in one press, walking a fixed order and spending as
	/// it goes, so an earlier pick can leave too little for later ones. The alchemist is not in
	/// this walk.
	/// </summary>
	public void ClickBuildAll()
	{
		if (clicked) return;
		clicked = true;

		// Only the first purchase gets startBuilding with its animation and countdown; later ones
		// just raise their level, since there is a single currentlyBuilding slot and a single
		// countdown.
		bool doneWithAnimation = false;
		// Example with 700 gold: the weapon shop at 250 leaves 450, the armor shop at 250 leaves
		// 200, the potion shop at 200 leaves 0, and every later check fails.
		if (WeaponShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("WeaponShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("WeaponShop"));
			doneWithAnimation = true;
			startBuilding("WeaponShop");
		}

		if (ArmorShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("ArmorShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("ArmorShop"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("ArmorShop");
			}
			else
			{
				ArmorShopLevel++;
			}
		}

		if (PotionShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("PotionShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("PotionShop"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("PotionShop");
			}
			else
			{
				PotionShopLevel++;
			}
		}

		if (AccessoryShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("AccessoryShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("AccessoryShop"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("AccessoryShop");
			}
			else
			{
				AccessoryShopLevel++;
			}
		}

		if (StableLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("Stables")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("Stables"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("Stables");
			}
			else
			{
				StableLevel++;
			}
		}

		if (BlacksmithLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("Blacksmith")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("Blacksmith"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("Blacksmith");
			}
			else
			{
				BlacksmithLevel++;
			}
		}

		if (TrainingLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("Training")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("Training"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("Training");
			}
			else
			{
				TrainingLevel++;
			}
		}

		if (EnchanterLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("EnchanterShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("EnchanterShop"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("EnchanterShop");
			}
			else
			{
				EnchanterLevel++;
			}
		}

		if (JewelerLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("JewelerShop")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("JewelerShop"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("JewelerShop");
			}
			else
			{
				JewelerLevel++;
			}
		}

		if (ManasmithLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(BuildCost("Manasmith")))
		{
			PrimaryData._gold.SubtractNumber(BuildCost("Manasmith"));
			if (!doneWithAnimation)
			{
				doneWithAnimation = true;
				startBuilding("Manasmith");
			}
			else
			{
				ManasmithLevel++;
			}
		}		

		// If nothing was affordable, no countdown started, so the guard is released here or the
		// menu would stay locked; otherwise Update releases it.
		if (!doneWithAnimation) clicked = false;
		TownScript.SetResourceTextGlobal();
		SetGoldText();
		// The builder music and refreshes run even when nothing was bought.
		SoundEffectScript.PlayMusic("Builder");
		SetButtons();
	}

	/// <summary>
	/// Predicts the Build All price by running the same order and unbuilt checks as ClickBuildAll,
	/// but comparing gold against a running total plus the next cost instead of spending.
	/// </summary>
	private IdleNumber costAllAffordable()
	{
		IdleNumber total = new IdleNumber(0);
		// With 700 gold: 0+250 fits, 250+250 fits, 500+200 equals 700 and fits, and 700+3000
		// fails, giving 700 for the same three shops ClickBuildAll would buy.
		if (WeaponShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("WeaponShop").toDouble())))
		{
			total.AddNumber(BuildCost("WeaponShop"));
		}

		if (ArmorShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("ArmorShop").toDouble())))
		{
			total.AddNumber(BuildCost("ArmorShop"));
		}

		if (PotionShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("PotionShop").toDouble())))
		{
			total.AddNumber(BuildCost("PotionShop"));
		}

		if (AccessoryShopLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("AccessoryShop").toDouble())))
		{
			total.AddNumber(BuildCost("AccessoryShop"));
		}

		if (StableLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("Stables").toDouble())))
		{
			total.AddNumber(BuildCost("Stables"));
		}

		if (BlacksmithLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("Blacksmith").toDouble())))
		{
			total.AddNumber(BuildCost("Blacksmith"));
		}

		if (TrainingLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("Training").toDouble())))
		{
			total.AddNumber(BuildCost("Training"));
		}

		if (EnchanterLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("EnchanterShop").toDouble())))
		{
			total.AddNumber(BuildCost("EnchanterShop"));
		}

		if (JewelerLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("JewelerShop").toDouble())))
		{
			total.AddNumber(BuildCost("JewelerShop"));
		}

		if (ManasmithLevel < 1 && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(total.toDouble() + BuildCost("Manasmith").toDouble())))
		{
			total.AddNumber(BuildCost("Manasmith"));
		}

		return total;
	}

	/// <summary>
	/// Refreshes the whole menu from the static levels and currentTier; it needs to run after any
	/// purchase or tier change.
	/// </summary>
	private void SetButtons()
	{
		if (currentTier == 1)
		{
			if (EnchanterLevel > 0 && JewelerLevel > 0)
			{

				// Build All is hidden once the enchanter and jeweler both exist, even if other
				// buildings remain unbuilt.
				transform.Find("SubFrame").Find("BuildAllButton").gameObject.SetActive(false);
			}
			else if (!costAllAffordable().IsGreaterThanOrEqualTo(1d))
			{
				// A total below 1 means nothing is affordable, since every price in the walk is at
				// least 200.
				transform.Find("SubFrame").Find("BuildAllButton").gameObject.SetActive(false);
			}
			else
			{
				transform.Find("SubFrame").Find("BuildAllButton").gameObject.SetActive(true);
				// costAllAffordable runs a second time to build the label, which is only updated
				// while tier 1 is showing.
				transform.Find("SubFrame").Find("BuildAllButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = costAllAffordable().StringVersionC()+" GP";
			}
		}

		if (WeaponShopLevel > 0)
		{
			// Disabling the Button component stops clicks while leaving the button visible, and
			// its text becomes MAX as soon as the level is above zero.
			gameObject.transform.Find("SubFrame").Find("WeaponShopButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame").Find("WeaponShopButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (ArmorShopLevel > 0)
		{
			gameObject.transform.Find("SubFrame").Find("ArmorShopButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame").Find("ArmorShopButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (PotionShopLevel > 0)
		{
			gameObject.transform.Find("SubFrame").Find("PotionShopButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame").Find("PotionShopButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (AccessoryShopLevel > 0)
		{
			gameObject.transform.Find("SubFrame2").Find("AccessoryShopButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame2").Find("AccessoryShopButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (StableLevel > 0)
		{
			gameObject.transform.Find("SubFrame2").Find("StableButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame2").Find("StableButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (BlacksmithLevel > 0)
		{
			gameObject.transform.Find("SubFrame2").Find("BlacksmithButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame2").Find("BlacksmithButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (EnchanterLevel > 0)
		{
			gameObject.transform.Find("SubFrame3").Find("EnchanterButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame3").Find("EnchanterButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (JewelerLevel > 0)
		{
			gameObject.transform.Find("SubFrame3").Find("JewelerButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame3").Find("JewelerButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (ManasmithLevel > 0)
		{
			gameObject.transform.Find("SubFrame3").Find("ManasmithButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame3").Find("ManasmithButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}

		if (TrainingLevel > 0)
		{
			gameObject.transform.Find("SubFrame2").Find("TrainingButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame2").Find("TrainingButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}
		if (AlchemistLevel > 0)
		{
			gameObject.transform.Find("SubFrame3").Find("AlchemistButton").transform.GetComponent<Button>().enabled = false;
			gameObject.transform.Find("SubFrame3").Find("AlchemistButton").transform.Find("Text").transform.gameObject.GetComponent<Text>().text = "MAX";
		}		


		// Arrows are set before frames so both follow the same currentTier; for tiers 1 to 3
		// exactly one of the three SubFrames ends up active.
		SetTierButtons();
		if (currentTier != 1)
		{
			transform.Find("SubFrame").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("SubFrame").gameObject.SetActive(true);
		}

		if (currentTier != 2)
		{
			transform.Find("SubFrame2").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("SubFrame2").gameObject.SetActive(true);
		}

		if (currentTier != 3)
		{
			transform.Find("SubFrame3").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("SubFrame3").gameObject.SetActive(true);
		}
	}

	public void SetGoldText()
	{
		// The path form searches for the Text child under GoldText.
		transform.Find("GoldText/Text").GetComponent<Text>().text = PrimaryData._gold.StringVersionC();
	}

	// Use this for initialization
	void Start ()
	{
		// Each start of the menu begins on the first page.
		currentTier = 1;
		SetButtons();
		SetGoldText();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (currentlyBuilding != string.Empty)
		{
			// The skip multiplier scales elapsed time, so a multiplier of 2 finishes the 14-second
			// countdown in 7.
			secondsUntliModeChange -= Time.deltaTime * BuildingSkipScript.multiplier;
			if (secondsUntliModeChange <= 0)
			{
				// Ending the build reveals the new map buttons, clears the pending name, returns
				// the music to the town track and accepts purchases again.
				setTownMap();
				currentlyBuilding = string.Empty;
				SoundEffectScript.PlayMusic("8BI Town 1");
				clicked = false;
			}
		}

		if (secondsuntilanimationdestroy > 0)
		{
			// This countdown starts from the same 17 as the timed Destroy but shrinks faster when
			// the multiplier exceeds 1.
			secondsuntilanimationdestroy -= Time.deltaTime * BuildingSkipScript.multiplier; 
			if (secondsuntilanimationdestroy <= 0)
			{
				// The object is looked up by the clone's default name, so the first such object
				// found is removed, and it may already be gone after Unity's own timed Destroy.
				if (GameObject.Find("BuildingAnimationPrefab(Clone)") != null)
				{
					Destroy(GameObject.Find("BuildingAnimationPrefab(Clone)").gameObject);
				}
			}
		}
	}
}
