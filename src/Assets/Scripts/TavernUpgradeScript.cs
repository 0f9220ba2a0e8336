/*
 * Drives the upgrade panel for one recruitment building, picked by the in* flags: the tavern when
 * none is set, otherwise forest, graveyard, factory, nest or magic. Each Upgrade* button handler
 * checks PrimaryData gold against upgradeCost for the next level of one stat, held as a static
 * field on RecruitmentBuildingScript, then pays, raises the level and runs OverallTavernCheck and
 * SetValues in that order. This order lets a rise in building level be compared with previousLevel
 * before previousLevel is refreshed. SetData (for the five non-tavern buildings) and SetValues
 * (for the tavern) write cost, level and effect text into fixed child paths under Frame/Panel, and
 * they hide a button once its stat reaches its cap. ClickClose removes the panel and reopens
 * TavernPrefab with the building's numeric code, 1 for the tavern through 6 for magic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel needs an Animator on the same object and children under Frame/Panel named
/// UpgradeBedsButton, UpgradeStoolsButton, UpgradeFoodButton and UpgradeDrinksButton, each with
/// TextCost, TextTitle, TextDescription and Text children. Transform.Find returns null for a
/// missing path, and the chained calls after it would then throw.
/// </summary>
public class TavernUpgradeScript : MonoBehaviour
{

	/// <summary>
	/// Static, so every instance of this panel shares it. Start sets it true and ClickClose clears
	/// it, so a second close click during the one-second close animation does nothing.
	/// </summary>
	public static bool open = false;

	/// <summary>
	/// A SetData call sets one of these flags, and all false selects the tavern. The if/else chains
	/// elsewhere test them in the order forest, graveyard, factory, nest, magic and take the first
	/// true one. upgradeCost uses separate ifs instead, so if several flags were true it would use
	/// the multiplier of the last one.
	/// </summary>
	public bool inForest = false;
	public bool inGraveyard = false;
	public bool inFactory = false;
	public bool inNest = false;
	public bool inMagic = false;

	/// <summary>
	/// Building level stored by the last SetValues call. It starts at 0 and is first filled in by
	/// Start. OverallTavernCheck compares the newly computed max level with it to decide whether to
	/// announce new recruits, so it must be updated only after that check.
	/// </summary>
	int previousLevel = 0;

	/// <summary>
	/// Button handler that closes this panel and reopens the matching building screen. The new
	/// TavernPrefab is created at once while this panel plays its Close animation, so both exist
	/// for about one second.
	/// </summary>
	public void ClickClose()
	{
		// open is cleared on the first call, so repeated clicks during the close animation do not
		// create extra TavernPrefab copies.
		if (!open)
		{
			return;
		}
		open = false;

		// The Close trigger starts the Animator's closing state, and the one-second delay on
		// Destroy gives it time to play; the object and this script stay active until then.
		transform.GetComponent<Animator>().SetTrigger("Close");
		Destroy(gameObject, 1f);

		// The building codes passed to RecruitmentBuildingScript.SetData match the codes this file
		// passes to MaxBeds and SecondsPerNewHeroUpdate: 2 forest, 3 graveyard, 4 factory, 5 nest,
		// 6 magic, and 1 for the tavern in the final else.
		if (inForest)
		{
			// Resources.Load finds the prefab by name in a Resources folder. If the asset is
			// missing, Load returns null and Instantiate throws.
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			// The object is parented to the one named Canvas with worldPositionStays false, so the
			// prefab keeps its own layout relative to the canvas instead of being moved to keep
			// its world position.
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			// The code tells the reopened building screen which building to show, matching the
			// branch that was open here.
			temp.GetComponent<RecruitmentBuildingScript>().SetData(2);
		}
		else if (inGraveyard)
		{
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			temp.GetComponent<RecruitmentBuildingScript>().SetData(3);
		}
		else if (inFactory)
		{
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			temp.GetComponent<RecruitmentBuildingScript>().SetData(4);
		}
		else if (inNest)
		{
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			temp.GetComponent<RecruitmentBuildingScript>().SetData(5);
		}
		else if (inMagic)
		{
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			temp.GetComponent<RecruitmentBuildingScript>().SetData(6);
		}
		else
		{
			// No flag is set, so this is the tavern, code 1.
			GameObject temp = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			temp.transform.SetParent(GameObject.Find("Canvas").transform, false);
			temp.GetComponent<RecruitmentBuildingScript>().SetData(1);
		}

    }

	/// <summary>
	/// Returns the gold price of raising a stat to targetLevel. Levels 2 to 10 come from a fixed
	/// table scaled by the building multiplier. For example, a forest stat going to level 3 costs
	/// 5000 * 5 = 25000, and a nest stat going to level 5 costs 50000000 * 25000 = 1.25e12. Any
	/// other targetLevel uses the default formula, which ignores the multiplier.
	/// </summary>
	IdleNumber upgradeCost(int targetLevel)
	{
		// The tavern keeps the base multiplier of 1. Because the checks below are separate ifs,
		// the last true flag decides the multiplier. The nest value (25000) is larger than the
		// magic value (10000).
		double multiplier = 1;

		if (inForest)
		{
			multiplier = 5;
		}
		if (inGraveyard)
		{
			multiplier = 25;
		}
		if (inFactory)
		{
			multiplier = 125;
		}
		if (inNest)
		{
			multiplier = 25000;
		}
		if (inMagic)
		{
			multiplier = 10000;
		}


        // Callers pass the current level + 1, so a stat at level 1 is priced for its step to level
        // 2. The table grows unevenly: tenfold per step up to level 4, then 1000x to level 5, 150x
        // to 6, about 333x to 7, and 1000x for each step after that.
        switch (targetLevel)
		{
			case 2:
				// Price for level 2 by building: tavern 500, forest 2500, graveyard 12500, factory
				// 62500, magic 5000000, nest 12500000.
				return new IdleNumber(500 * multiplier);
			case 3:
				return new IdleNumber(5000 * multiplier);
			case 4:
				return new IdleNumber(50000 * multiplier);
			case 5:
				return new IdleNumber(50000000 * multiplier);
			case 6:
				// 7500000000 and 2500000000000 are too large for int, so they are long literals.
				// Multiplying by the double multiplier gives a double before the IdleNumber is
				// built.
				return new IdleNumber(7500000000 * multiplier);
			case 7:
				return new IdleNumber(2500000000000 * multiplier);
			case 8:
				return new IdleNumber(2.5e15 * multiplier);
			case 9:
				return new IdleNumber(2.5e18 * multiplier);
            case 10:
                return new IdleNumber(2.5e21 * multiplier);
            // Used when targetLevel is 1 or below, or 11 or above. It computes 1000 *
            // 10^(targetLevel - 2) in float, with no building multiplier. targetLevel 11 gives
            // 1e12 for every building, and targetLevel 1 gives 100. From targetLevel 38 upward,
            // the float product is larger than float can hold and becomes infinity.
            default:
				return new IdleNumber(1000 * Mathf.Pow(10, (targetLevel - 2)));
		}

	}

	/// <summary>
	/// Button handler for the first stat, which the confirmation labels call beds, pens, coffins,
	/// bays, nests or nexus depending on the building. Each branch follows the same steps: check
	/// that the gold covers the cost, pay, refresh the resource text, raise the level, show the
	/// label, run OverallTavernCheck, then SetValues. This method has no level cap; the only limit
	/// shown is the button being turned off at its cap by SetData or SetValues.
	/// </summary>
	public void UpgradeBeds()
	{
		if (inForest)
		{
			// upgradeCost is computed twice with the same level, here and for the subtraction, so
			// the amount checked and the amount charged match. If the gold is too low, only the
			// label appears and nothing else changes.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.ForestBedQuantityLevel+1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			// Gold is taken before the level is raised. The next line updates the town's resource
			// display so the new balance shows at once.
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.ForestBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			// Levels are kept in static fields on RecruitmentBuildingScript, so the reopened
			// building screen and any other reader see the change without a reference to this
			// panel.
			RecruitmentBuildingScript.ForestBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Pens upgraded!", 2);
			// This must run before SetValues, because SetValues overwrites previousLevel with the
			// new max level; after that, OverallTavernCheck could never see a rise.
			OverallTavernCheck();
			// Redraws the panel. For non-tavern buildings this goes back through SetData, which
			// sets the same building flag again.
			SetValues();
		}
		else if (inGraveyard)
		{
			// Same steps using the graveyard levels. With multiplier 25, raising a stat from level
			// 2 to 3 costs 5000 * 25 = 125000 gold.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.GraveyardBedQuantityLevel+1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.GraveyardBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.GraveyardBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Coffins upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inFactory)
		{
			// Factory stats use multiplier 125, so going from level 3 to 4 costs 50000 * 125 =
			// 6250000.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.FactoryBedQuantityLevel+1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.FactoryBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.FactoryBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Bays upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}

		else if (inNest)
		{
			// Nest stats cap at 8 in SetData instead of 7, so the button stays visible for the
			// step to level 8, which costs 2.5e15 * 25000 = 6.25e19.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.NestBedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.NestBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.NestBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Nests upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inMagic)
		{
			// Magic uses multiplier 10000, so going from level 1 to 2 costs 500 * 10000 = 5000000.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.MagicBedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.MagicBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.MagicBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Nexus upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else
		{
			// The tavern uses multiplier 1, so going from level 1 to 2 costs 500.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.TavernBedQuantityLevel+1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.TavernBedQuantityLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.TavernBedQuantityLevel += 1;
			TextScript.ShowTempLabel("Beds upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
	}

	/// <summary>
	/// Same pay-then-raise steps as UpgradeBeds, for the food stat. Its level feeds the refresh
	/// time that the panel shows through SecondsPerNewHeroUpdate; the factory label calls it
	/// batteries.
	/// </summary>
	public void UpgradeFood()
	{
		if (inForest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.ForestFoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.ForestFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.ForestFoodLevel += 1;
			TextScript.ShowTempLabel("Food upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inGraveyard)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.GraveyardFoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.GraveyardFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.GraveyardFoodLevel += 1;
			TextScript.ShowTempLabel("Food upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inFactory)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.FactoryFoodLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.FactoryFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.FactoryFoodLevel += 1;
			TextScript.ShowTempLabel("Batteries upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inNest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.NestFoodLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.NestFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.NestFoodLevel += 1;
			TextScript.ShowTempLabel("Food upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inMagic)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.MagicFoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.MagicFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.MagicFoodLevel += 1;
			TextScript.ShowTempLabel("Food upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.TavernFoodLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.TavernFoodLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.TavernFoodLevel += 1;
			TextScript.ShowTempLabel("Food upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
	}

	/// <summary>
	/// Same steps for the drink stat. The panel shows its effect as the level squared, so drink
	/// level 3 reads as maximum visitor level 9. The factory label calls it oil.
	/// </summary>
	public void UpgradeDrink()
	{
		if (inForest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.ForestDrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.ForestDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.ForestDrinkLevel += 1;
			TextScript.ShowTempLabel("Drinks upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inGraveyard)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.GraveyardDrinkLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.GraveyardDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.GraveyardDrinkLevel += 1;
			TextScript.ShowTempLabel("Drinks upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inFactory)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.FactoryDrinkLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.FactoryDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.FactoryDrinkLevel += 1;
			TextScript.ShowTempLabel("Oil upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inNest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.NestDrinkLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.NestDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.NestDrinkLevel += 1;
			TextScript.ShowTempLabel("Drink upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inMagic)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.MagicDrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.MagicDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.MagicDrinkLevel += 1;
			TextScript.ShowTempLabel("Drink upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.TavernDrinkLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.TavernDrinkLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.TavernDrinkLevel += 1;
			TextScript.ShowTempLabel("Drinks upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
	}

	/// <summary>
	/// Same steps for the stool stat. Its cap is 6 for tavern, forest, graveyard, factory and
	/// magic, and 8 for nest. The labels differ by building: food bowls, summoning circle, tools,
	/// perches, mushroom stools, stools and tables.
	/// </summary>
	public void UpgradeStools()
	{
		if (inForest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.ForestStoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.ForestStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.ForestStoolLevel += 1;
			TextScript.ShowTempLabel("Food Bowls upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inGraveyard)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.GraveyardStoolLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.GraveyardStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.GraveyardStoolLevel += 1;
			TextScript.ShowTempLabel("Summoning Circle upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inFactory)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.FactoryStoolLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.FactoryStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.FactoryStoolLevel += 1;
			TextScript.ShowTempLabel("Tools upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inNest)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.NestStoolLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.NestStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.NestStoolLevel += 1;
			TextScript.ShowTempLabel("Perches upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else if (inMagic)
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.MagicStoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.MagicStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.MagicStoolLevel += 1;
			TextScript.ShowTempLabel("Mushroom stools upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
		else
		{
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(RecruitmentBuildingScript.TavernStoolLevel + 1)))
			{
                TextScript.ShowTempLabel("Not enough gold!", 1.5f);
                return;
			}
			PrimaryData._gold.SubtractNumber(upgradeCost(RecruitmentBuildingScript.TavernStoolLevel + 1));
			TownScript.SetResourceTextGlobal();
			RecruitmentBuildingScript.TavernStoolLevel += 1;
			TextScript.ShowTempLabel("Stools & Tables upgraded!", 2);
			OverallTavernCheck();
			SetValues();
		}
	}

	/// <summary>
	/// Shows a popup when the building level rises. A branch fires only when the max level for the
	/// open building is above previousLevel and not above a ceiling set per building: forest 4,
	/// graveyard 2, factory 3, magic 2, tavern 5. A rise past that ceiling gives no popup, and nest
	/// upgrades never reach a branch. Example: tavern previousLevel 2 and new maxTavernLevel 3; 3
	/// is at most 5, so the popup shows.
	/// </summary>
	void OverallTavernCheck()
	{
		// Called before the comparisons below, which read the max*Level fields of
		// RecruitmentBuildingScript after this call returns.
		RecruitmentBuildingScript.SetTavernLevels();
        // Forest example: previousLevel 3 and maxForestLevel now 4; 4 is at most 4, so the popup
        // shows. A rise to 5 shows nothing.
        if (inForest && RecruitmentBuildingScript.maxForestLevel > previousLevel && RecruitmentBuildingScript.maxForestLevel <= 4)
        {
            TextScript.ShowText("Forest Upgraded!", "New recruits are possible...");
            return;
        }
        if (inGraveyard && RecruitmentBuildingScript.maxGraveyardLevel > previousLevel && RecruitmentBuildingScript.maxGraveyardLevel <= 2)
        {
            TextScript.ShowText("Graveyard Upgraded!", "New recruits are possible...");
            return;
        }
        if (inFactory && RecruitmentBuildingScript.maxFactoryLevel > previousLevel && RecruitmentBuildingScript.maxFactoryLevel <= 3)
        {
            TextScript.ShowText("Factory Upgraded!", "New recruits are possible...");
            return;
        }
        if (inMagic && RecruitmentBuildingScript.maxMagicLevel > previousLevel && RecruitmentBuildingScript.maxMagicLevel <= 2)
        {
            TextScript.ShowText("Mushroom Upgraded!", "New recruits are possible...");
            return;
        }
        // The tavern branch requires every flag to be false, matching the final else that stands
        // for the tavern everywhere else.
        if (!inForest && !inGraveyard && !inFactory && !inNest && !inMagic && RecruitmentBuildingScript.maxTavernLevel > previousLevel && RecruitmentBuildingScript.maxTavernLevel <= 5)
        {
            TextScript.ShowText("Tavern Upgraded!", "New recruits are possible...");
            return;
        }
    }

	/// <summary>
	/// Updates previousLevel and the panel text for the current building. Non-tavern buildings are
	/// drawn by SetData with their own type string; the tavern is drawn by the code after the early
	/// return. Start calls it, and so does every successful upgrade.
	/// </summary>
	void SetValues()
	{
		if (inForest)
		{
			previousLevel = RecruitmentBuildingScript.maxForestLevel;

            SetData("Forest");
		}
		else if (inGraveyard)
		{
			previousLevel = RecruitmentBuildingScript.maxGraveyardLevel;

			SetData("Graveyard");
		}
		else if (inFactory)
		{
			previousLevel = RecruitmentBuildingScript.maxFactoryLevel;

			SetData("Factory");
		}
		else if (inNest)
		{
			previousLevel = RecruitmentBuildingScript.maxNestLevel;

			SetData("Nest");
		}
		else if (inMagic)
		{
			previousLevel = RecruitmentBuildingScript.maxMagicLevel;

			SetData("Magic");
		}
		else
		{
			// The tavern has no SetData branch; its panel is written further below.
			previousLevel = RecruitmentBuildingScript.maxTavernLevel;
		}

		// SetData has already drawn the non-tavern panels, so the tavern-only writes are skipped.
		if (inForest || inGraveyard || inFactory || inNest || inMagic)
		{
			return;
		}
		// The cost text is written first and replaced by MAX if the cap is reached. Until then it
		// shows the price of level + 1.
		transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.TavernBedQuantityLevel + 1).StringVersionC();
		// The cap for tavern beds is 7. At that level the cost reads MAX and the button object is
		// turned off, which stops further UpgradeBeds clicks from this panel. Nothing in this file
		// turns it back on.
		if (RecruitmentBuildingScript.TavernBedQuantityLevel>=7)
		{
			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
			// GetComponent<Button>().gameObject is the same object that Find returned, so this
			// turns off the button itself along with all its children.
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			// The Text child is turned off too. Its parent is already inactive, so this only
			// changes the child's own active flag.
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
		}
		// The title and description are written even at the cap, so they still show the final
		// level.
		transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.TavernBedQuantityLevel;
		// MaxBeds(1) asks RecruitmentBuildingScript for the tavern's recruit capacity, using
		// building code 1.
		transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(1);

		transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.TavernStoolLevel + 1).StringVersionC();
		if (RecruitmentBuildingScript.TavernStoolLevel >= 6)
		{
			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
		}
		transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.TavernStoolLevel;
		// The visitor count shown is one more than the stool level, so stool level 3 reads Maximum
		// Visitors: 4. The nest and magic panels show the stool level itself instead.
		transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1+RecruitmentBuildingScript.TavernStoolLevel);

		transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.TavernFoodLevel + 1).StringVersionC();
		if (RecruitmentBuildingScript.TavernFoodLevel >= 7)
		{
			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
		}
		transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.TavernFoodLevel;
		// SecondsPerNewHeroUpdate(1) gives the tavern's refresh interval, which
		// IdleNumber.FormatTimeB turns into display text.
		transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(1));

		transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.TavernDrinkLevel + 1).StringVersionC();
		if (RecruitmentBuildingScript.TavernDrinkLevel >= 7)
		{
			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
		}
		transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.TavernDrinkLevel;
		// Shown as the drink level squared, so level 4 reads 16.
		transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.TavernDrinkLevel * RecruitmentBuildingScript.TavernDrinkLevel;
	}

	// Use this for initialization
	void Start()
    {
		// Marks the panel as open so ClickClose will act. Unity runs Start before this object's
		// first Update, not during Instantiate. So a SetData call made in the same frame as
		// instantiation is already applied when SetValues below reads the flags.
		open = true;

        // Stores the starting building level in previousLevel and fills in the panel. For
        // non-tavern buildings this calls SetData once more with the same type.
        SetValues();
	}

	/// <summary>
	/// Picks a non-tavern building by an exact, case-sensitive type string: Forest, Graveyard,
	/// Factory, Nest or Magic. It sets that building's flag and writes the title plus the cost,
	/// level and effect text for all four stats. Any other string, including one for the tavern,
	/// matches no branch and changes nothing. It sets one flag and does not clear the others.
	/// </summary>
	public void SetData(string type)
	{
		if (type == "Forest")
		{
			inForest = true;

			transform.Find("Frame/TitleText/Text").transform.GetComponent<Text>().text = "Forest Upgrades";

			// Same pattern as the tavern block in SetValues: the cost of the next level, replaced
			// by MAX with the button hidden at the cap, then the level and effect text. The forest
			// caps are 7 for beds, food and drink, and 6 for stools.
			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.ForestBedQuantityLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.ForestBedQuantityLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.ForestBedQuantityLevel;
			// Code 2 selects the forest in MaxBeds and SecondsPerNewHeroUpdate.
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(2);

			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.ForestStoolLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.ForestStoolLevel >= 6)
			{
				transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.ForestStoolLevel;
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + RecruitmentBuildingScript.ForestStoolLevel);

			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.ForestFoodLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.ForestFoodLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.ForestFoodLevel;
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(2));

			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.ForestDrinkLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.ForestDrinkLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.ForestDrinkLevel;
			// Forest drink level 5 reads Maximum Visitor Level: 25.
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.ForestDrinkLevel * RecruitmentBuildingScript.ForestDrinkLevel;
		}
		else if (type == "Graveyard")
		{
			inGraveyard = true;

			transform.Find("Frame/TitleText/Text").transform.GetComponent<Text>().text = "Graveyard Upgrades";

			// Graveyard uses code 3 and the same caps as the forest: 7 for beds, food and drink,
			// and 6 for stools.
			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.GraveyardBedQuantityLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.GraveyardBedQuantityLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.GraveyardBedQuantityLevel;
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(3);

			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.GraveyardStoolLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.GraveyardStoolLevel >= 6)
			{
				transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.GraveyardStoolLevel;
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + RecruitmentBuildingScript.GraveyardStoolLevel);

			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.GraveyardFoodLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.GraveyardFoodLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.GraveyardFoodLevel;
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(3));

			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.GraveyardDrinkLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.GraveyardDrinkLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.GraveyardDrinkLevel;
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.GraveyardDrinkLevel * RecruitmentBuildingScript.GraveyardDrinkLevel;
		}
		else if (type == "Factory")
		{
			inFactory = true;

			transform.Find("Frame/TitleText/Text").transform.GetComponent<Text>().text = "Factory Upgrades";

			// Factory uses code 4 and the same caps; its food line is labelled Machine Refresh
			// Time.
			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.FactoryBedQuantityLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.FactoryBedQuantityLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.FactoryBedQuantityLevel;
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(4);

			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.FactoryStoolLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.FactoryStoolLevel >= 6)
			{
				transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.FactoryStoolLevel;
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + RecruitmentBuildingScript.FactoryStoolLevel);

			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.FactoryFoodLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.FactoryFoodLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.FactoryFoodLevel;
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Machine Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(4));

			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.FactoryDrinkLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.FactoryDrinkLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.FactoryDrinkLevel;
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.FactoryDrinkLevel * RecruitmentBuildingScript.FactoryDrinkLevel;
		}
		else if (type == "Nest")
		{
			inNest = true;

			transform.Find("Frame/TitleText/Text").transform.GetComponent<Text>().text = "Nest Upgrades";

			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.NestBedQuantityLevel + 1).StringVersionC();
			// Nest uses code 5, and every one of its stats caps at 8 instead of 7 or 6.
			if (RecruitmentBuildingScript.NestBedQuantityLevel >= 8)
			{
				transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.NestBedQuantityLevel;
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(5);

			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.NestStoolLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.NestStoolLevel >= 8)
			{
				transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.NestStoolLevel;
			// Unlike tavern, forest, graveyard and factory, the nest shows the stool level itself
			// as the visitor count, so level 3 reads 3.
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + RecruitmentBuildingScript.NestStoolLevel;

			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.NestFoodLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.NestFoodLevel >= 8)
			{
				transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.NestFoodLevel;
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Dragon Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(5));

			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.NestDrinkLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.NestDrinkLevel >= 8)
			{
				transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.NestDrinkLevel;
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.NestDrinkLevel * RecruitmentBuildingScript.NestDrinkLevel;
		}
		else if(type=="Magic")
		{
			Debug.Log("test");
			// Magic uses code 6 and the title Mushroom Upgrades; its caps are 7, except 6 for
			// stools.
			inMagic = true;

			transform.Find("Frame/TitleText/Text").transform.GetComponent<Text>().text = "Mushroom Upgrades";

			transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.MagicBedQuantityLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.MagicBedQuantityLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeBedsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.MagicBedQuantityLevel;
			transform.Find("Frame/Panel/UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + RecruitmentBuildingScript.MaxBeds(6);

			transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.MagicStoolLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.MagicStoolLevel >= 6)
			{
				transform.Find("Frame/Panel/UpgradeStoolsButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.MagicStoolLevel;
			// Magic also shows the stool level itself as the visitor count, with no +1.
			transform.Find("Frame/Panel/UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + RecruitmentBuildingScript.MagicStoolLevel;

			transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.MagicFoodLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.MagicFoodLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeFoodButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.MagicFoodLevel;
			transform.Find("Frame/Panel/UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Mushroom Refresh Time: " + IdleNumber.FormatTimeB(RecruitmentBuildingScript.SecondsPerNewHeroUpdate(6));

			transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(RecruitmentBuildingScript.MagicDrinkLevel + 1).StringVersionC();
			if (RecruitmentBuildingScript.MagicDrinkLevel >= 7)
			{
				transform.Find("Frame/Panel/UpgradeDrinksButton/TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + RecruitmentBuildingScript.MagicDrinkLevel;
			transform.Find("Frame/Panel/UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + RecruitmentBuildingScript.MagicDrinkLevel * RecruitmentBuildingScript.MagicDrinkLevel;
		}
	}

	// Update is called once per frame
	void Update()
    {
        
    }

    
}
