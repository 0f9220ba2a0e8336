/*
 * Carries out a rebirth when the player confirms it: ClickYes wipes the run's progress and
 * rebuilds a starting state, keeping only what statue levels and eternal items allow. It resets
 * gold, mana and building levels, then gathers keepers: scaled-down party heroes when the
 * hero-keeper statue is above 0, skill gems and gemstones pulled from equipment, and items whose
 * isEternal is true. The keepers become the new storage, and tablets move into an emptied
 * inventory. Recruitment, map and timeline state is then reset, kept heroes are rehoused and
 * returned to the party, and the game saves and loads scene 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RebirthScript : MonoBehaviour {


	/// <summary>
	/// Order matters: heroes and items are read from the old party, inventory and storage before
	/// those fields are replaced, so moving a reset step above the keeper loops would lose what
	/// they carry over.
	/// </summary>
	public void ClickYes()
	{
		PrimaryData.dimensionBeaten = false;
		// A new run starts with 500 gold plus what the starting-gold statue adds at its current
		// level.
		PrimaryData._gold = new IdleNumber(500d + TempleTimeScript.StatueStartingGold(PrimaryData.StatueLevelStartingGold));
		//add in any waiting time mana
		PrimaryData._timeMana.AddNumber(PrimaryData._timeManaWaiting);
		// Reset after being folded in, so the same waiting mana isn't added again on a later
		// rebirth.
		PrimaryData._timeManaWaiting = new IdleNumber (0);
		//set each shop level equal to statue level
		BuilderScript.AccessoryShopLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.WeaponShopLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.ArmorShopLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.PotionShopLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.StableLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.BlacksmithLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.EnchanterLevel = PrimaryData.StatueLevelConstruction;
		BuilderScript.JewelerLevel = PrimaryData.StatueLevelConstruction;
		// Integer half of the construction statue, then overridden to 1 above level 1: level 0 or
		// 1 gives 0, and level 5 gives 2 and then 1.
		BuilderScript.ManasmithLevel = PrimaryData.StatueLevelConstruction / 2;
		if (PrimaryData.StatueLevelConstruction > 1) BuilderScript.ManasmithLevel = 1;
		// The alchemist opens at level 1 only when the construction statue is above 2.
		if (PrimaryData.StatueLevelConstruction > 2) BuilderScript.AlchemistLevel = 1;
		else BuilderScript.AlchemistLevel = 0;
		BuilderScript.TrainingLevel = PrimaryData.StatueLevelConstruction;
		ShopScript.secondsToAccessoryShopUpdate = 0;
		ShopScript.secondsToArmorShopUpdate = 0;
		ShopScript.secondsToPotionShopUpdate = 0;
		ShopScript.secondsToWeaponShopUpdate = 0;

		//make a list of items to keep
		List<Item> itemKeepers = new List<Item>();
		List<HeroData> heroKeepers = new List<HeroData>();
		// With the hero-keeper statue at 0 this list stays empty, so every hero counts as a
		// non-keeper below and only its gems and eternal gear carry over.
		if(PrimaryData.StatueLevelHeroKeeper > 0)
		{
			heroKeepers.Add (PrimaryData.hero1);
			heroKeepers.Add (PrimaryData.hero2);
			heroKeepers.Add (PrimaryData.hero3);
			heroKeepers.Add (PrimaryData.hero4);
			foreach (HeroData hero in heroKeepers) {
				if(hero != null)
				{
					// The AI string, weapon and armor are saved before SetClass and LevelToLevel
					// and restored after them, so the hero keeps them across the class reset.
					string aistring = hero.ai.AIString();
					hero.TP *= TempleTimeScript.StatueHeroPreservePercent();
					// Level is scaled, truncated and floored at 1. With a preserve percent of 0.5,
					// level 37 becomes 18, and level 1 becomes 0 and then 1. TP is scaled but not
					// truncated.
					hero.Level *= TempleTimeScript.StatueHeroPreservePercent();
					hero.Level = (int)hero.Level;
					if(hero.Level < 1) hero.Level = 1;
					hero.currentXP = new IdleNumber(0);
					Item wep = hero.weapon;
					Item arm = hero.armor;
					hero.SetClass (hero.classNum, true);
					hero.ai.SetFromAIString(aistring);
					hero.LevelToLevel ((int)hero.Level);
					hero.weapon = wep;
					hero.armor = arm;
				}
			}
		}
		//add in attached equipment from non keeper heroes
		foreach (HeroData hero in PrimaryData.AllHeroesList()) {
			// Kept heroes hold on to their gems and gear. For every other hero, an attached skill
			// gem becomes a loose Active Skill Gem item and RemoveGemstone pulls out each socketed
			// gemstone. Eternal equipment is then kept, so it carries over with empty sockets.
			if(!heroKeepers.Contains(hero))
			{
				if(hero.weapon != null && hero.weapon.AttachedSkillGem != string.Empty)
				{
					Item itemSkillGem = new Item("Active Skill Gem", string.Empty, hero.weapon.AttachedSkillGem, Color.white, 1000, 0, 1);
					itemKeepers.Add(itemSkillGem);
					hero.weapon.AttachedSkillGem = string.Empty;
				}
				foreach (Item item in hero.AllEquipment()) {
					RemoveGemstone(item);
				}
				foreach (Item item in hero.AllEquipment()) {
					if(item.isEternal())
					{
						itemKeepers.Add (item);
					}
				}
			}
		}
		//add in inventory-attached equipment
		for(int i = 0; i < InventoryScript.inventory.Count; i++)
		{
			// Because of the else, an item with both a skill gem and a gemstone gives up only the
			// skill gem in this pass. The type check stops a Gem Stone item from being split into
			// another.
			if(InventoryScript.inventory[i].AttachedSkillGem != string.Empty)
			{
				Item itemSkillGem = new Item("Active Skill Gem", string.Empty, InventoryScript.inventory[i].AttachedSkillGem, Color.white, 1000, 0, 1);
				itemKeepers.Add(itemSkillGem);
				InventoryScript.inventory[i].AttachedSkillGem = string.Empty;
			}
			else if(InventoryScript.inventory[i].gemstone != null && InventoryScript.inventory[i].type != Item.GEMSTONE)
			{
				Item itemGem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, InventoryScript.inventory[i].gemstone.Family, InventoryScript.inventory[i].gemstone.Quality);
				itemKeepers.Add(itemGem);
				InventoryScript.inventory[i].gemstone = null;
			}
		}
		//add in storage-attached equipment
		for(int i = 0; i < StorageScript.inventory.Count; i++)
		{
			if(StorageScript.inventory[i].AttachedSkillGem != string.Empty)
			{
				Item itemSkillGem = new Item("Active Skill Gem", string.Empty, StorageScript.inventory[i].AttachedSkillGem, Color.white, 1000, 0, 1);
				itemKeepers.Add(itemSkillGem);
				StorageScript.inventory[i].AttachedSkillGem = string.Empty;
			}
			else if(StorageScript.inventory[i].gemstone != null && StorageScript.inventory[i].type != Item.GEMSTONE)
			{
				Item itemGem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, StorageScript.inventory[i].gemstone.Family, StorageScript.inventory[i].gemstone.Quality);
				itemKeepers.Add(itemGem);
				StorageScript.inventory[i].gemstone = null;
			}
		}
		//add in all other items
		foreach (Item item in InventoryScript.inventory) {
			if(item.isEternal())
			{
				itemKeepers.Add (item);
			}
		}
		foreach (Item item in StorageScript.inventory) {
			if(item.isEternal())
			{
				itemKeepers.Add (item);
			}
		}
		//sets equipped items to be in storage
		foreach (Item item in itemKeepers) {
			// Every keeper, former hero equipment included, is marked as stored. Items with the
			// Eternal prefix and Time suffix also gain a bonus level each rebirth, for example 3
			// to 4, and recompute their values.
			item.location = 2;
			if(item._prefix == "Eternal" && item._suffix == "Time") 
			{
				item.bonusLevel++;
				item.SetEquipmentValues ();
			}
		}
		//recreates all town recruitable heroes
		RecruitmentBuildingScript.TavernHeroes = new List<HeroData>();
		RecruitmentBuildingScript.ForestHeroes = new List<HeroData>();
		RecruitmentBuildingScript.GraveyardHeroes = new List<HeroData>();
		RecruitmentBuildingScript.FactoryHeroes = new List<HeroData>();
		RecruitmentBuildingScript.NestHeroes = new List<HeroData>();
		RecruitmentBuildingScript.MagicHeroes = new List<HeroData>();
		RecruitmentBuildingScript.visitingTavernHeroes = null;
		RecruitmentBuildingScript.visitingForestHeroes = null;
		RecruitmentBuildingScript.visitingGraveyardHeroes = null;
		RecruitmentBuildingScript.visitingFactoryHeroes = null;
		RecruitmentBuildingScript.visitingNestHeroes = null;
		RecruitmentBuildingScript.visitingMagicHeroes = null;
		RecruitmentBuildingScript.secondsToNewFactoryHeroes = 0;
		RecruitmentBuildingScript.secondsToNewForestHeroes = 0;
		RecruitmentBuildingScript.secondsToNewGraveyardHeroes = 0;
		RecruitmentBuildingScript.secondsToNewNestHeroes = 0;
		RecruitmentBuildingScript.secondsToNewTavernHeroes = 0;
		RecruitmentBuildingScript.secondsToNewMagicHeroes = 0;
		//recreates inventory from items kept
		StorageScript.inventory = itemKeepers;
		InventoryScript.inventory = new List<Item> ();
		// Tablets move from the new storage into the empty inventory. RemoveAt plus i-- keeps the
		// index on the item that slid into slot i. The loop stops once the inventory reaches
		// maxInventorySize, leaving any remaining tablets in storage.
		for(int i = 0; i < StorageScript.inventory.Count; i++)
		{
			if(StorageScript.inventory[i].type == Item.TABLET)
			{
				InventoryScript.AddItem(StorageScript.inventory[i], false);
				StorageScript.inventory.RemoveAt(i);
				i--;
			}
			if(InventoryScript.inventory.Count >= InventoryScript.maxInventorySize) break;
		}
		//refreshes recruitment shop stats
		RecruitmentBuildingScript.TavernBedQuantityLevel = 1;
		RecruitmentBuildingScript.TavernDrinkLevel = 1;
		RecruitmentBuildingScript.TavernFoodLevel = 1;
		RecruitmentBuildingScript.TavernStoolLevel = 1;
		RecruitmentBuildingScript.ForestBedQuantityLevel = 1;
		RecruitmentBuildingScript.ForestDrinkLevel = 1;
		RecruitmentBuildingScript.ForestFoodLevel = 1;
		RecruitmentBuildingScript.ForestStoolLevel = 1;
		RecruitmentBuildingScript.GraveyardBedQuantityLevel = 1;
		RecruitmentBuildingScript.GraveyardDrinkLevel = 1;
		RecruitmentBuildingScript.GraveyardFoodLevel = 1;
		RecruitmentBuildingScript.GraveyardStoolLevel = 1;
		RecruitmentBuildingScript.FactoryBedQuantityLevel = 1;
		RecruitmentBuildingScript.FactoryDrinkLevel = 1;
		RecruitmentBuildingScript.FactoryFoodLevel = 1;
		RecruitmentBuildingScript.FactoryStoolLevel = 1;
		RecruitmentBuildingScript.NestBedQuantityLevel = 1;
		RecruitmentBuildingScript.NestDrinkLevel = 1;
		RecruitmentBuildingScript.NestFoodLevel = 1;
		RecruitmentBuildingScript.NestStoolLevel = 1;
		RecruitmentBuildingScript.MagicBedQuantityLevel = 1;
		RecruitmentBuildingScript.MagicDrinkLevel = 1;
		RecruitmentBuildingScript.MagicFoodLevel = 1;
		RecruitmentBuildingScript.MagicStoolLevel = 1;
		//resets dim and map progress
		PrimaryData.forestSubBossBeaten = false;
		PrimaryData.forestSubBossBeaten2 = false;
		PrimaryData.graveyardSubBossBeaten = false;
		PrimaryData.graveyardSubBossBeaten2 = false;
		PrimaryData.factorySubBossBeaten = false;
		PrimaryData.factorySubBossBeaten2 = false;
		PrimaryData.mushroomSubBossBeaten = false;
		PrimaryData.mushroomSubBossBeaten2 = false;
		PrimaryData.volcanoSubBossBeaten = false;
		PrimaryData.volcanoSubBossBeaten2 = false;
		PrimaryData.lakeSubBossBeaten = false;
		PrimaryData.lakeSubBossBeaten2 = false;
		PrimaryData.lakeBossBeaten = false;
		PrimaryData.dwBossBeaten = false;
		PrimaryData.highestForestLevel = 1;
		PrimaryData.highestGraveyardLevel = 1;
		PrimaryData.highestFactoryLevel = 1;
		PrimaryData.highestMushroomLevel = 1;
		PrimaryData.highestVolcanoLevel = 1;
		PrimaryData.highestCastleLevel = 1;
		PrimaryData.highestLakeLevel = 1;
		PrimaryData.highestSpaceLevel = 1;
		PrimaryData.highestDragonLevel = 1;
		if(PrimaryData.dragonsBeaten < PrimaryData.timesDimensionWarped + 1) PrimaryData.highestDragonLevel = 1;
		//removes heroes
		PrimaryData.hero1 = null;
		PrimaryData.hero2 = null;
		PrimaryData.hero3 = null;
		PrimaryData.hero4 = null;
		//tracks rebirths
		PrimaryData.timesRebirthed++;
		TownScript.justRebirthed = true;
		// Both timelines are dropped with their indexes set to -1, and the training slots are
		// emptied.
		AlternateTimeline.timelineA = null;
		AlternateTimeline.timelineB = null;
		AlternateTimeline.currentTimelineA = -1;
		AlternateTimeline.currentTimelineB = -1;
		TrainingScript.hero1 = null;
		TrainingScript.hero2 = null;
		//places heroes
		int partySlot = 0;
		foreach (HeroData hero in heroKeepers) {
			if(hero != null)
			{
				if(HeroData.ClassType(hero.classNum) == 1)
				{
					if(RecruitmentBuildingScript.TavernHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(1)) RecruitmentBuildingScript.TavernBedQuantityLevel ++;
					RecruitmentBuildingScript.TavernHeroes.Add(hero);
				}
				else if(HeroData.ClassType(hero.classNum) == 2)
				{
					if(RecruitmentBuildingScript.ForestHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(2)) RecruitmentBuildingScript.ForestBedQuantityLevel ++;
					RecruitmentBuildingScript.ForestHeroes.Add(hero);
				}
				else if(HeroData.ClassType(hero.classNum) == 3)
				{
					if(RecruitmentBuildingScript.GraveyardHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(3)) RecruitmentBuildingScript.GraveyardBedQuantityLevel ++;
					RecruitmentBuildingScript.GraveyardHeroes.Add(hero);
				}
				else if(HeroData.ClassType(hero.classNum) == 4)
				{
					if(RecruitmentBuildingScript.FactoryHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(4)) RecruitmentBuildingScript.FactoryBedQuantityLevel ++;
					RecruitmentBuildingScript.FactoryHeroes.Add(hero);
				}
				else if(HeroData.ClassType(hero.classNum) == 5)
				{
					if(RecruitmentBuildingScript.NestHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(5)) RecruitmentBuildingScript.NestBedQuantityLevel ++;
					RecruitmentBuildingScript.NestHeroes.Add(hero);
				}
				else if(HeroData.ClassType(hero.classNum) == 6)
				{
					if(RecruitmentBuildingScript.MagicHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(6)) RecruitmentBuildingScript.MagicBedQuantityLevel ++;
					RecruitmentBuildingScript.MagicHeroes.Add(hero);
				}
				partySlot++;
				TownScript.SetHero(hero, partySlot);
			}
		}
		new SaveData().Save ();
		//saves & refreshes
		PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// Handles a null item or empty socket. A socketed gem becomes a Gem Stone item with the same
	/// Family and Quality, which is added to storage, and the socket is cleared so the gem can't be
	/// extracted twice.
	/// </summary>
	public static void RemoveGemstone(Item i)
	{
		if(i != null && i.gemstone != null)
		{
			Item itemGem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, i.gemstone.Family, i.gemstone.Quality);
			StorageScript.AddItem(itemGem);
			i.gemstone = null;
		}
	}

	void Start () {
	
	}
	

	void Update () {
	
	}
}
