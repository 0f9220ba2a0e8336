/*
 * Saves and restores the whole game state as one serializable snapshot. Save copies values from
 * the static game scripts into this object's fields and lists, writes it with BinaryFormatter to
 * save.binary and to a rotating backup file, and then reports leaderboard scores. GetSaveData does
 * the same and returns the serialized bytes. LoadData reads a snapshot from a local file or from a
 * byte array, fills in defaults for lists an older snapshot lacks, and pushes every value back
 * into those static scripts, rebuilding heroes, items, shops and any battle in progress. Heroes
 * and items are kept as parallel lists, so entries with the same index describe the same hero or
 * item and must stay aligned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Linq;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


/// <summary>
/// BinaryFormatter needs this attribute. It writes every field of the instance, private ones
/// included, so the private lists and DateTime fields below are saved and restored like the public
/// ones.
/// </summary>
[System.Serializable]
public class SaveData {
	/// <summary>
	/// LoadData copies DimensionOrbs back only when this flag is true; otherwise the orb count
	/// already in PrimaryData stays as it is.
	/// </summary>
	public bool DimensionOrbsAwarded;
	public bool BattleTutorialShown;
	public int DimensionOrbs;
	/// <summary>
	/// Mirrors PrimaryData.inBattle. When true, Save also writes the run totals, party health and
	/// mana, and the battle loot lists, and LoadData reopens the battle scene instead of the town.
	/// </summary>
	public bool midBattle;
	/// <summary>
	/// The currentRun and battlehero fields are written only while midBattle is true. At other
	/// times they keep whatever this instance held before, and LoadData reads them only when
	/// midBattle is true.
	/// </summary>
	public double currentRunGems;
	public double currentRunGold;
	public double currentRunTimeMana;
	public double currentRunHero1XP;
	public double currentRunHero2XP;
	public double currentRunHero3XP;
	public double currentRunHero4XP;
	public double currentRunLevel;
	public double currentRunMap;
	public double currentRunSeasonal;
	/// <summary>
	/// Health and mana per party slot: the number matches PrimaryData.hero1 through hero4. Each is
	/// stored as a double taken from the hero's IdleNumber value and wrapped in a new IdleNumber on
	/// load.
	/// </summary>
	public double battlehero1hp;
	public double battlehero2hp;
	public double battlehero3hp;
	public double battlehero4hp;
	public double battlehero1mp;
	public double battlehero2mp;
	public double battlehero3mp;
	public double battlehero4mp;
	public bool GoldPotion;
	public bool XPPotion;
	/// <summary>
	/// COName, COCount and COType hold one entry per CollectionData object at the same index. Save
	/// clears and refills all three, and LoadData rebuilds the collection from them in that order.
	/// </summary>
	List<string> COName;
	List<double> COCount;
	List<int> COType;
	/// <summary>
	/// Save stores the PromoCode.RedeemedCodes list itself, not a copy. LoadData puts an empty list
	/// in its place when a snapshot has none.
	/// </summary>
	List<string> redeemedCodes;
	List<string> timelinesBeaten;
	/// <summary>
	/// wizardPowers, wizardPowerLevels and powersEquipped describe one wizard power per index. When
	/// a snapshot has no wizardPowers list, LoadData creates a single power of type 1, level 1,
	/// equipped.
	/// </summary>
	List<int> wizardPowers;
	List<int> wizardPowerLevels;
	List<bool> powersEquipped;
	List<int> SpaceSerpentsBeaten;
	public int DDAllTimeHigh;
	public int DDWeeklyHigh;
	public int DDDailyHigh;
	public int DDLastDailyHigh;
	/// <summary>
	/// Both endless dungeon times are private but still serialized. On load, a start time with a
	/// year earlier than the one checked in LoadData, such as an unset DateTime, is replaced by the
	/// finish time.
	/// </summary>
	DateTime DDTimeLastFinished;
	DateTime DDTimeLastStart;
	/// <summary>
	/// Moment of the save, computed as the scene load time plus the seconds since the level loaded.
	/// LoadData passes it to TownScript.LoadTime.
	/// </summary>
	public DateTime dateTime;
	/// <summary>
	/// Result of IdleTime.TimeSet() at save time, passed on load to TownScript.LoadTimeSynced next
	/// to dateTime.
	/// </summary>
	bool timeSynced;
	/// <summary>
	/// Copied from PrimaryData before Save increments that counter for the backup step, so the
	/// written value is the index of the backup made by the previous save.
	/// </summary>
	public int lastSaveBackupIndex;
	/// <summary>
	/// LoadData raises any stored value below 15 to 15, which also covers snapshots where the field
	/// was never set and reads as 0.
	/// </summary>
	public int inventorySize;
	public int timesRespeced;
	public int lastSeenWhatsNew;
	public int autoSellNumber;
	public int autoSellRareNumber;
	public int autoSellLegendaryNumber;
	/// <summary>
	/// LoadData treats values below 1 as 1.
	/// </summary>
	public int wheelLevel;
	public float gemBoostSeconds;
	public float megaBoostSeconds;
	public bool includeStoragePotions;
	public bool autoSell;
	public bool autoSellRare;
	public bool autoSellLegendary;
	public bool lootToStorage;
	/// <summary>
	/// When true on load, vSync is switched off and the target frame rate is set to 30.
	/// </summary>
	public bool saveBattery;
	public bool storagePaged;
	public bool keepSocketed;
	public bool bossPause;
	public bool autoNextArea;
	public double gold;
	public double gems;
	public double timeMana;
	public double timeManaWaiting;
	public double timesRebirthed;
	public double timesDimensionWarped;
	public double ascensionTokens;
	public double ascensionTokensPending;
	/// <summary>
	/// LoadData raises this to at least timesDimensionWarped + 1. For example, 3 warps with a
	/// stored value of 2 loads as 4.
	/// </summary>
	public double highestDimension;
	public double seasonalCurrency;
	public double AllTimeForestHighLevel;
	public double AllTimeForestHighStage;
	public double AllTimeGraveyardHighLevel;
	public double AllTimeGraveyardHighStage;
	public double AllTimeCavesHighLevel;
	public double AllTimeCavesHighStage;
	public double AllTimeMKHighLevel;
	public double AllTimeMKHighStage;
	public double AllTimeVolcanoHighLevel;
	public double AllTimeVolcanoHighStage;
	public double totalSecondsPlayed;
	public double totalRuns;
	public double highDamageDealt;
	public double WizardTaps;
	public bool ratingClicked;
	public bool dimensionBeaten;
	/// <summary>
	/// Parallel with mostUsedClassCounts. Save stores the Stats lists themselves, and LoadData
	/// keeps the current Stats lists when the snapshot's lists are null.
	/// </summary>
	public List<string> mostUsedClasses;
	public List<double> mostUsedClassCounts;
	public string highDamageClass;
	public List<int> claimedAchievements;
	public List<int> lakesBeaten;
	public double TotalKills;
	public double totalTimeManaSpent;
	public double totalGPEarned;
	public int StatueLevelXP;
	public int StatueLevelGold;
	public int StatueLevelDefense;
	public int StatueLevelStartingGold;
	public int StatueLevelStrength;
	public int StatueLevelAgility;
	public int StatueLevelVitality;
	public int StatueLevelIntelligence;
	public int StatueLevelSpirit;
	public int StatueLevelCharm;
	public int StatueLevelLuck;
	public int StatueLevelGPM;
	public int StatueLevelConstruction;
	public int StatueLevelHeroKeeper;
	public int StatueLevelTreasureFind;
	public int StatueLevelTimelinePicker;
	public int StatueLevelStageSkip;
	public bool IntroStoryShown;
	public bool RebirthStoryShown;
	public bool Boss1StoryShown;
	public bool Boss2StoryShown;
	public bool Boss3StoryShown;
	public bool Boss4StoryShown;
	public bool Boss5StoryShown;
	public bool Boss6StoryShown;
	public bool Boss7StoryShown;
	public bool FinalBossReadyShown;
	public bool DimensionWizardBossShown;
	public bool WheelTutorialTapped;
	/// <summary>
	/// LoadData pads an array shorter than 5 entries to length 5. It copies the existing flags and
	/// leaves the added entries false, so a 3-entry array becomes [a, b, c, false, false].
	/// </summary>
	public bool[] TutorialsShown;

//Hero Locations
	public string ActiveHero1 = string.Empty;
	/// <summary>
	/// ActiveHero1 through ActiveHero4 hold the hero in each party slot as "location#name", for
	/// example "4#Knight" for a resident of the forest. They stay empty when the slot's hero is not
	/// written by SaveHero.
	/// </summary>
	public string ActiveHero2 = string.Empty;
	public string ActiveHero3 = string.Empty;
	public string ActiveHero4 = string.Empty;
	/// <summary>
	/// Hero location codes stored in heroLocations and in the ActiveHero strings. LoadData switches
	/// on the same literal values. Codes named BED put the hero in a building's resident list;
	/// codes named VISITING put it in the first free slot of that building's 7-slot visitor array.
	/// The factory pair is numbered in the reverse order from the others.
	/// </summary>
	public const int HERO_LOCATION_TAVERN_VISITNG = 1;
	public const int HERO_LOCATION_TAVERN_BED = 2;
	public const int HERO_LOCATION_FOREST_VISITING = 3;
	public const int HERO_LOCATION_FOREST_BED = 4;
	public const int HERO_LOCATION_GRAVEYARD_VISITING = 5;
	public const int HERO_LOCATION_GRAVEYARD_BED = 6;
	public const int HERO_LOCATION_FACTORY_BED = 7;
	public const int HERO_LOCATION_FACTORY_VISITING = 8;
	public const int HERO_LOCATION_DRAGON_BED = 9;
	public const int HERO_LOCATION_DRAGON_VISITING = 10;
	/// <summary>
	/// The magic building uses 1000 and 1001 instead of continuing the sequence. Save passes these
	/// constants, and LoadData matches the same values in its switch.
	/// </summary>
	public const int HERO_LOCATION_MAGIC_VISITING = 1000;
	public const int HERO_LOCATION_MAGIC_BED = 1001;
	
//Item Locations
	public const int ITEM_LOCATION_WEAPON_SHOP = 100;
	/// <summary>
	/// Shop codes 100 to 103 are written only into shopItemLocations. On load they choose which
	/// ShopScript list each shop item returns to, and an item with any other code is dropped.
	/// </summary>
	public const int ITEM_LOCATION_ARMOR_SHOP = 101;
	public const int ITEM_LOCATION_ACCESSORY_SHOP = 102;
	public const int ITEM_LOCATION_POTION_SHOP = 103;
	
	/// <summary>
	/// Saved as MusicVolume &gt; 0. On load, false sets the volume to 0, while true leaves the
	/// current volume unchanged, so the volume level itself is not restored.
	/// </summary>
	public bool MusicOn;
	public bool SoundEffectsOn;
	public bool AutoBattleOn;
	public bool AutoPotionOn;
	public bool PermBoostPurchased;
	public bool PermBoostOn;
	public bool AutoSkillOn;
	public bool GoldBoostPurchased;
	public bool HideDamage;
	public bool TruncateItems;
	public bool AdRemoverPurchased;
	public bool GemEnchanterUnlocked;
	public string KeepKeywords;
	public bool TermsAgreed;

	/// <summary>
	/// From here to heroRecoveryTime, each list holds one entry per hero, appended by SaveHero in
	/// the same call. The length of heroNames sets how many heroes LoadData rebuilds, and it reads
	/// every other list at the same index.
	/// </summary>
	public List<int> heroClasses;
	public List<int> heroLevels;

	public List<int> unlockedHeroClasses;
	public List<int> unlockedHeroLevels;

	/// <summary>
	/// Equipment lists hold one entry per hero for each slot. An empty slot is stored as an empty
	/// name, bonus 0, not imbued, tier 1, quality 1 and no sockets, and on load an empty name means
	/// the slot stays null.
	/// </summary>
	public List<int> heroWeaponSockets;
	public List<string> heroWeaponPrefixes;
	public List<string> heroWeaponSuffixes;
	public List<string> heroWeaponNames;
	public List<string> heroWeaponSkillGems;
	/// <summary>
	/// Each gemstone entry is "Family#Quality", or an empty string when no gemstone is set.
	/// LoadData splits it on '#' and parses both parts as ints.
	/// </summary>
	public List<string> heroWeaponGemstones;
	public List<string> heroShieldPrefixes;
	public List<string> heroShieldSuffixes;
	public List<string> heroShieldNames;
	public List<string> heroArmorPrefixes;
	public List<string> heroArmorSuffixes;
	public List<string> heroArmorNames;
	public List<string> heroHelmetPrefixes;
	public List<string> heroHelmetSuffixes;
	public List<string> heroHelmetNames;
	public List<string> heroBootsPrefixes;
	public List<string> heroBootsSuffixes;
	public List<string> heroBootsNames;
	public List<string> heroAccessoryPrefixes;
	public List<string> heroAccessorySuffixes;
	public List<string> heroAccessoryNames;
	public List<string> heroSkillgemNames;
	public List<string> heroSkillgemSuffixes;
	public List<double> heroWeaponQualities;
	public List<double> heroShieldQualities;
	public List<double> heroArmorQualities;
	public List<double> heroHelmetQualities;
	public List<double> heroBootsQualities;
	public List<double> HeroAccessoryQualities;
	public List<int> heroArmorSockets;
	public List<int> heroShieldSockets;
	public List<int> heroHelmetSockets;
	public List<int> heroBootSockets;
	public List<int> heroAccessorySockets;
	public List<string> heroArmorGemstones;
	public List<string> heroShieldGemstones;
	public List<string> heroHelmetGemstones;
	public List<string> heroBootGemstones;
	public List<string> heroAccessoryGemstones;
	public List<bool> heroWeaponsImbued;
	public List<bool> heroShieldsImbued;
	public List<bool> heroArmorImbued;
	public List<bool> heroHelmetImbued;
	public List<bool> heroBootsImbued;
	public List<bool> heroAccessoryImbued;
	public List<bool> heroWeaponsKeep;
	public List<bool> heroShieldsKeep;
	public List<bool> heroArmorKeep;
	public List<bool> heroHelmetsKeep;
	public List<bool> heroBootsKeep;
	public List<bool> heroAccessoriesKeep;
	public List<string> heroAIStrings;
	public List<double> heroWeaponBonuses;
	public List<double> heroShieldBonuses;
	public List<double> heroArmorBonuses;
	public List<double> heroBootsBonuses;
	public List<double> heroHelmetBonuses;
	public List<double> heroAccessoryBonuses;
	public List<int> heroWeaponTiers;
	public List<int> heroShieldTiers;
	public List<int> heroArmorTiers;
	public List<int> heroBootsTiers;
	public List<int> heroHelmetTiers;
	public List<int> heroAccessoryTiers;
	public List<int> heroSkillPowerA;
	public List<int> heroSkillPowerB;
	/// <summary>
	/// TP values are floats; LoadData fills 0 for each hero when a snapshot lacks this list or it
	/// is shorter than heroNames.
	/// </summary>
	public List<float> heroTPs;
	public List<float> heroTPPercent;
	public List<bool> heroTraining;
	public List<double> heroSkillPowerPercentA;
	public List<double> heroSkillPowerPercentB;
	public List<string> heroNames;
	public List<int> heroLocations;
	public List<double> heroExperience;
	public List<double> heroRecoveryTime;

	public int LanguageSetting;

	public int tavernBedLevel;
	public int tavernStoolLevel;
	public int tavernFoodLevel;
	public int tavernDrinkLevel;
	public int forestBedLevel;
	public int forestStoolLevel;
	public int forestFoodLevel;
	public int forestDrinkLevel;
	public int graveyardBedLevel;
	public int graveyardStoolLevel;
	public int graveyardFoodLevel;
	public int graveyardDrinkLevel;
	public int factoryBedLevel;
	public int factoryStoolLevel;
	public int factoryFoodLevel;
	public int factoryDrinkLevel;
	public int nestBedLevel;
	public int nestStoolLevel;
	public int nestFoodLevel;
	public int nestDrinkLevel;
	public int magicBedLevel;
	public int magicStoolLevel;
	public int magicFoodLevel;
	public int magicDrinkLevel;

	public int weaponShopLevel;
	public int armorShopLevel;
	public int accessoryShopLevel;
	public int potionShopLevel;
	public int stableLevel;
	public int blacksmithLevel;
	public int enchanterLevel;
	public int jewelerLevel;
	public int manasmithLevel;
	public int trainingLevel;
	public int alchemistLevel;

	/// <summary>
	/// Seconds until each shop restocks and each building gets new heroes. LoadFromFile raises any
	/// value under 300 to 300 after loading.
	/// </summary>
	public float secondsToWeaponShop;
	public float secondsToArmorShop;
	public float secondsToAccessoryShop;
	public float secondsToPotionShop;
	public float secondsToTavernHeroes;
	public float secondsToForestHeroes;
	public float secondsToGraveyardHeroes;
	public float secondsToFactoryHeroes;
	public float secondsToNewNestHeroes;
	public float secondsToNewMagicHeroes;

	public bool forestUnlocked;
	public bool factoryUnlocked;
	public bool graveyardUnlocked;
	public bool magicUnlocked;
	public bool nestUnlocked;

	/// <summary>
	/// A positive timeline number makes LoadData build an AlternateTimeline object for it; 0 or
	/// less leaves that timeline null.
	/// </summary>
	public int timelineA;
	public int timelineB;
	/// <summary>
	/// The upcoming timelines come in A and B pairs, where B set to -1 means no second timeline.
	/// LoadData generates new numbers when nextTimelineA or nextTimelineA3 is below 1.
	/// </summary>
	public int nextTimelineA;
	public int nextTimelineB;
	public int nextTimelineA2;
	public int nextTimelineB2;
	public int nextTimelineA3;
	public int nextTimelineB3;

	/// <summary>
	/// Inventory items are written first and storage items after them, into the same parallel
	/// lists. itemLocations tells them apart, and a value of 2 sends an item back to storage on
	/// load.
	/// </summary>
	public List<string> itemPrefixes;
	public List<string> itemSuffixes;
	public List<string> itemNames;
	public List<string> itemSkillGemNames;
	public List<string> itemGemstones;
	public List<int> itemTypes;
	public List<int> itemBonuses;
	public List<int> itemLocations;
	public List<int> itemTiers;
	public List<int> itemSockets;
	public List<double> itemQualities;
	public List<bool> itemImbued;
	public List<bool> itemKeep;

	/// <summary>
	/// Shop items keep only prefix, name, suffix, type, bonus, quality and shop code. Tier,
	/// sockets, imbuing and gemstones are not written for them.
	/// </summary>
	public List<string> shopItemPrefixes;
	public List<string> shopItemSuffixes;
	public List<string> shopItemNames;
	public List<int> shopItemTypes;
	public List<int> shopItemBonuses;
	public List<int> shopItemLocations;
	public List<double> shopItemQualities;

	/// <summary>
	/// Loot gathered during the current battle, taken from four rarity lists and flattened into
	/// one. On load each item is sorted back by the rarity its Item constructor gives it.
	/// </summary>
	public List<string> battleItemPrefixes;
	public List<string> battleItemSuffixes;
	public List<string> battleItemNames;
	public List<int> battleItemTypes;
	public List<int> battleItemBonuses;
	public List<double> battleItemQualities;

	public int highestForestLevel;
	public int highestGraveyardLevel;
	public int highestFactoryLevel;
	public int highestMushroomLevel;
	public int highestVolcanoLevel;
	public int highestDragonLevel;
	public int dragonsBeaten;
	public int highestLakeLevel;
	public int highestSpaceLevel;
	public int highestCastleLevel;
	public bool forestSubbossBeaten;
	public bool forestSubbossBeaten2;
	public bool graveyardSubbossBeaten;
	public bool graveyardSubbossBeaten2;
	public bool factorySubbossBeaten;
	public bool factorySubbossBeaten2;
	public bool mushroomSubbossBeaten;
	public bool mushroomSubbossBeaten2;
	public bool volcanoSubbossBeaten;
	public bool volcanoSubbossBeaten2;
	public bool lakeBossBeaten;
	public bool lakeSubBossBeaten;
	public bool lakeSubBossBeaten2;
	public bool dwBossBeaten;

	/// <summary>
	/// Private but serialized. Save stores the EndlessDungeonScript list, and a null value on load
	/// makes EndlessDungeonScript.SetNextDaily build a new set.
	/// </summary>
	List<string> DailyDungeonNextItems;

	public double wizardPowerXP;
	public int wizardPowerSlots;
	
	
	/// <summary>
	/// BinaryFormatter does not run this constructor when it deserializes, so it only matters for a
	/// new instance that Save will fill. It creates the lists that Save and SaveHero append to.
	/// Lists that Save replaces by assigning another script's list are not created here.
	/// </summary>
	public SaveData(){
		
		lakesBeaten = new List<int>();
		mostUsedClassCounts = new List<double>();
		mostUsedClasses = new List<string>();
		heroClasses = new List<int>();
		heroLevels = new List<int>();
		heroNames = new List<string>();
		heroAIStrings = new List<string>();
		heroLocations = new List<int>();
		heroExperience = new List<double>();
		heroRecoveryTime = new List<double>();
		heroTraining = new List<bool>();

		itemPrefixes = new List<string>();
		itemNames = new List<string>();
		itemSuffixes = new List<string>();
		itemBonuses = new List<int>();
		itemTypes = new List<int>();
		itemLocations = new List<int>();
		itemTiers = new List<int>();
		itemImbued = new List<bool>();
		itemKeep = new List<bool>();
		itemSkillGemNames = new List<string>();
		itemSockets = new List<int>();
		itemQualities = new List<double>();

		shopItemQualities = new List<double>();
		itemGemstones = new List<string>();

		heroWeaponPrefixes = new List<string>();
		heroWeaponSuffixes = new List<string>();
		heroWeaponNames = new List<string>();
		heroWeaponBonuses = new List<double>();
		heroWeaponsImbued = new List<bool>();
		heroWeaponTiers = new List<int>();
		heroTPs = new List<float>();
		heroTPPercent = new List<float>();
		heroWeaponsKeep = new List<bool>();
		heroWeaponSkillGems = new List<string>();
		heroWeaponSockets = new List<int>();
		heroWeaponQualities = new List<double>();
		heroWeaponGemstones = new List<string>();

		heroArmorSockets = new List<int>();
		heroShieldSockets = new List<int>();
		heroHelmetSockets = new List<int>();
		heroBootSockets = new List<int>();
		heroAccessorySockets = new List<int>();
		heroArmorGemstones = new List<string>();
		heroShieldGemstones = new List<string>();
		heroHelmetGemstones = new List<string>();
		heroBootGemstones = new List<string>();
		heroAccessoryGemstones = new List<string>();

		heroShieldPrefixes = new List<string>();
		heroShieldSuffixes = new List<string>();
		heroShieldNames = new List<string>();
		heroShieldBonuses = new List<double>();
		heroShieldsImbued = new List<bool>();
		heroShieldTiers = new List<int>();
		heroShieldsKeep = new List<bool>();
		heroShieldQualities = new List<double>();

		heroArmorPrefixes = new List<string>();
		heroArmorSuffixes = new List<string>();
		heroArmorNames = new List<string>();
		heroArmorBonuses = new List<double>();
		heroArmorImbued = new List<bool>();
		heroArmorTiers = new List<int>();
		heroArmorKeep = new List<bool>();
		heroArmorQualities = new List<double>(); 

		heroHelmetPrefixes = new List<string>();
		heroHelmetSuffixes = new List<string>();
		heroHelmetNames = new List<string>();
		heroHelmetBonuses = new List<double>();
		heroHelmetImbued = new List<bool>();
		heroHelmetTiers = new List<int>();
		heroHelmetsKeep = new List<bool>();
		heroHelmetQualities = new List<double>(); 

		heroBootsPrefixes = new List<string>();
		heroBootsSuffixes = new List<string>();
		heroBootsNames = new List<string>();
		heroBootsBonuses = new List<double>();
		heroBootsImbued = new List<bool>();
		heroBootsTiers = new List<int>();
		heroBootsKeep = new List<bool>();
		heroBootsQualities = new List<double>(); 

		heroSkillgemNames = new List<string>();
		heroSkillgemSuffixes = new List<string>();

		heroAccessoryNames = new List<string>();
		heroAccessoryBonuses = new List<double>();
		heroAccessoryImbued = new List<bool>();
		heroAccessoriesKeep = new List<bool>();
		heroAccessoryPrefixes = new List<string>();
		heroAccessorySuffixes = new List<string>();
		HeroAccessoryQualities = new List<double>(); 

		heroSkillPowerA = new List<int>();
		heroSkillPowerB = new List<int>();
		heroSkillPowerPercentA = new List<double>();
		heroSkillPowerPercentB = new List<double>();

		shopItemPrefixes = new List<string>();
		shopItemSuffixes = new List<string>();
		shopItemNames = new List<string>();
		shopItemTypes = new List<int>();
		shopItemLocations = new List<int>();
		shopItemBonuses = new List<int>();

		battleItemPrefixes = new List<string>();
		battleItemSuffixes = new List<string>();
		battleItemNames = new List<string>();
		battleItemTypes = new List<int>();
		battleItemBonuses = new List<int>();
		battleItemQualities = new List<double>(); 

		DailyDungeonNextItems = new List<string>();

		COName = new List<string>();
		COCount = new List<double>();
		COType = new List<int>();

		wizardPowers = new List<int>();
		wizardPowerLevels = new List<int>();
		powersEquipped = new List<bool>();
		SpaceSerpentsBeaten = new List<int>();
	}

	/// <summary>
	/// Reports four scores to Google Play Games leaderboards: achievements earned, highest
	/// dimension, total gold earned and the endless dungeon all-time high level. It returns early
	/// when no user is signed in, and the result callbacks ignore success.
	/// </summary>
	void SetLeaderboards(){
		if (!PlayGamesPlatform.Instance.localUser.authenticated){
			return;
			}
		
		PlayGamesPlatform.Instance.ReportScore(AccoladesScript.AchievementsEarned(),
		                                       "LEADERBOARD_ID_MONSTERS",
		                                       (bool success) => {});

		// The double values are cast to long, which drops any fraction, for example 12.7 is
		// reported as 12.
		PlayGamesPlatform.Instance.ReportScore((long)PrimaryData.highestDimension,
		                                       "LEADERBOARD_ID_DIMENSIONS",
		                                       (bool success) => {});

		PlayGamesPlatform.Instance.ReportScore((long)totalGPEarned,
		                                       "LEADERBOARD_ID_GOLD",
		                                       (bool success) => {});

		PlayGamesPlatform.Instance.ReportScore(EndlessDungeonScript.AllTimeHighLevel,
		                                       "LEADERBOARD_ID_IDD",
		                                       (bool success) => {});
		}

	/// <summary>
	/// Appends one record for hero h to every per-hero list, using default values for empty
	/// equipment slots so that all lists keep the same length. When h is one of the four party
	/// heroes, it also records that slot's ActiveHero string from the location code and the hero's
	/// name.
	/// </summary>
	void SaveHero(int location, HeroData h){
		// Compared with == against the party slots in order, so the first matching slot wins.
		if (PrimaryData.hero1 == h){
				ActiveHero1 = location + "#" + h.characterName;
				}
			else if (PrimaryData.hero2 == h){
				ActiveHero2 = location + "#" + h.characterName;
				}
			else if (PrimaryData.hero3 == h){
				ActiveHero3 = location + "#" + h.characterName;
				}
			else if (PrimaryData.hero4 == h){
				ActiveHero4 = location + "#" + h.characterName;
				}
		// Each of the following lists gains exactly one entry per call. If one is skipped, every
		// later hero is read with the wrong values on load.
		heroLocations.Add(location);
		heroClasses.Add(h.classNum);
		heroLevels.Add((int)h.Level);
		heroAIStrings.Add(h.ai.AIString());
		heroNames.Add(h.characterName);
		// The IdleNumber XP is stored as a double, and LoadData wraps it back in a new IdleNumber.
		heroExperience.Add(h.currentXP.toDouble());
		heroRecoveryTime.Add(h.secondsToRecover);
		heroTPPercent.Add(h.percentToTP);
		heroTPs.Add(h.TP);
		heroTraining.Add(h.training);
		heroSkillPowerA.Add(h.SkillPowerA);
		heroSkillPowerB.Add(h.SkillPowerB);
		heroSkillPowerPercentA.Add(h.targetSPPercentA);
		heroSkillPowerPercentB.Add(h.targetSPPercentB);
		// An equipped weapon copies its fields. An empty slot writes placeholders that LoadData
		// recognises by the empty name.
		if (h.weapon!=null){
				heroWeaponPrefixes.Add(h.weapon._prefix);
				heroWeaponNames.Add(h.weapon._name);
				heroWeaponSuffixes.Add(h.weapon._suffix);
				heroWeaponBonuses.Add(h.weapon.bonusLevel);
				heroWeaponsImbued.Add(h.weapon.Imbued);
				heroWeaponTiers.Add(h.weapon.tier);
				heroWeaponsKeep.Add(h.weapon.MarkedToKeep);
				heroWeaponSkillGems.Add(h.weapon.AttachedSkillGem);
				heroWeaponSockets.Add(h.weapon.numSockets);
				heroWeaponQualities.Add(h.weapon.quality);
				if (h.weapon.gemstone != null){
					// Encoded as family and quality joined by '#'. For example, family 3 with
					// quality 2 becomes "3#2", which LoadData splits back into Gemstone(3, 2).
					heroWeaponGemstones.Add(h.weapon.gemstone.Family + "#" + h.weapon.gemstone.Quality);
					}
				else{
					heroWeaponGemstones.Add(string.Empty);
					}
			}
		else{
				// These placeholder values for an empty slot match the defaults LoadData fills in
				// for missing lists: bonus 0, tier 1, quality 1 and no sockets.
				heroWeaponPrefixes.Add(string.Empty);
				heroWeaponNames.Add(string.Empty);
				heroWeaponSuffixes.Add(string.Empty);
				heroWeaponBonuses.Add(0);
				heroWeaponsImbued.Add(false);
				heroWeaponTiers.Add(1);
				heroWeaponsKeep.Add(false);
				heroWeaponSkillGems.Add(string.Empty);
				heroWeaponSockets.Add(0);
				heroWeaponQualities.Add(1);
				heroWeaponGemstones.Add(string.Empty);
			}
		
		// The shield, armor, helmet and boots slots repeat the weapon pattern, except that they
		// have no skill gem list.
		if (h.shield!=null){
				heroShieldPrefixes.Add(h.shield._prefix);
				heroShieldNames.Add(h.shield._name);
				heroShieldSuffixes.Add(h.shield._suffix);
				heroShieldBonuses.Add(h.shield.bonusLevel);
				heroShieldsImbued.Add(h.shield.Imbued);
				heroShieldTiers.Add(h.shield.tier);
				heroShieldsKeep.Add(h.shield.MarkedToKeep);
				heroShieldQualities.Add(h.shield.quality);
				heroShieldSockets.Add(h.shield.numSockets);
				if (h.shield.gemstone != null){
					heroShieldGemstones.Add(h.shield.gemstone.Family + "#" + h.shield.gemstone.Quality);
					}
				else{
					heroShieldGemstones.Add(string.Empty);
					}
			}
		else{
				heroShieldPrefixes.Add(string.Empty);
				heroShieldNames.Add(string.Empty);
				heroShieldSuffixes.Add(string.Empty);
				heroShieldBonuses.Add(0);
				heroShieldsImbued.Add(false);
				heroShieldTiers.Add(1);
				heroShieldsKeep.Add(false);
				heroShieldQualities.Add(1);
				heroShieldSockets.Add(0);
				heroShieldGemstones.Add(string.Empty);
			}
		
		if (h.armor!=null){
				heroArmorPrefixes.Add(h.armor._prefix);
				heroArmorNames.Add(h.armor._name);
				heroArmorSuffixes.Add(h.armor._suffix);
				heroArmorBonuses.Add(h.armor.bonusLevel);
				heroArmorImbued.Add(h.armor.Imbued);
				heroArmorTiers.Add(h.armor.tier);
				heroArmorKeep.Add(h.armor.MarkedToKeep);
				heroArmorQualities.Add(h.armor.quality);
				heroArmorSockets.Add(h.armor.numSockets);
				if (h.armor.gemstone != null){
					heroArmorGemstones.Add(h.armor.gemstone.Family + "#" + h.armor.gemstone.Quality);
					}
				else{
					heroArmorGemstones.Add(string.Empty);
					}
			}
		else{
				heroArmorPrefixes.Add(string.Empty);
				heroArmorNames.Add(string.Empty);
				heroArmorSuffixes.Add(string.Empty);
				heroArmorBonuses.Add(0);
				heroArmorImbued.Add(false);
				heroArmorTiers.Add(1);
				heroArmorKeep.Add(false);
				heroArmorQualities.Add(1);
				heroArmorSockets.Add(0);
				heroArmorGemstones.Add(string.Empty);
			}
		
		if (h.helmet!=null){
				heroHelmetPrefixes.Add(h.helmet._prefix);
				heroHelmetNames.Add(h.helmet._name);
				heroHelmetSuffixes.Add(h.helmet._suffix);
				heroHelmetBonuses.Add(h.helmet.bonusLevel);
				heroHelmetImbued.Add(h.helmet.Imbued);
				heroHelmetTiers.Add(h.helmet.tier);
				heroHelmetsKeep.Add(h.helmet.MarkedToKeep);
				heroHelmetQualities.Add(h.helmet.quality);
				heroHelmetSockets.Add(h.helmet.numSockets);
				if (h.helmet.gemstone != null){
					heroHelmetGemstones.Add(h.helmet.gemstone.Family + "#" + h.helmet.gemstone.Quality);
					}
				else{
					heroHelmetGemstones.Add(string.Empty);
					}
			}
		else{
				heroHelmetPrefixes.Add(string.Empty);
				heroHelmetNames.Add(string.Empty);
				heroHelmetSuffixes.Add(string.Empty);
				heroHelmetBonuses.Add(0);
				heroHelmetImbued.Add(false);
				heroHelmetTiers.Add(1);
				heroHelmetsKeep.Add(false);
				heroHelmetQualities.Add(1);
				heroHelmetSockets.Add(0);
				heroHelmetGemstones.Add(string.Empty);
			}
		
		if (h.boots!=null){
				heroBootsPrefixes.Add(h.boots._prefix);
				heroBootsNames.Add(h.boots._name);
				heroBootsSuffixes.Add(h.boots._suffix);
				heroBootsBonuses.Add(h.boots.bonusLevel);
				heroBootsImbued.Add(h.boots.Imbued);
				heroBootsTiers.Add(h.boots.tier);
				heroBootsKeep.Add(h.boots.MarkedToKeep);
				heroBootsQualities.Add(h.boots.quality);
				heroBootSockets.Add(h.boots.numSockets);
				if (h.boots.gemstone != null){
					heroBootGemstones.Add(h.boots.gemstone.Family + "#" + h.boots.gemstone.Quality);
					}
				else{
					heroBootGemstones.Add(string.Empty);
					}
			}
		else{
				heroBootsPrefixes.Add(string.Empty);
				heroBootsNames.Add(string.Empty);
				heroBootsSuffixes.Add(string.Empty);
				heroBootsBonuses.Add(0);
				heroBootsImbued.Add(false);
				heroBootsTiers.Add(1);
				heroBootsKeep.Add(false);
				heroBootsQualities.Add(1);
				heroBootSockets.Add(0);
				heroBootGemstones.Add(string.Empty);
			}
		
		// No tier is recorded for accessories, and LoadData reads none for them either.
		if (h.accessory!=null){
				heroAccessorySuffixes.Add(h.accessory._suffix);
				heroAccessoryPrefixes.Add(h.accessory._prefix);
				heroAccessoryNames.Add(h.accessory._name);
				heroAccessoryBonuses.Add(h.accessory.bonusLevel);
				heroAccessoryImbued.Add(h.accessory.Imbued);
				heroAccessoriesKeep.Add(h.accessory.MarkedToKeep);
				HeroAccessoryQualities.Add(h.accessory.quality);
				heroAccessorySockets.Add(h.accessory.numSockets);
				if (h.accessory.gemstone != null){
					heroAccessoryGemstones.Add(h.accessory.gemstone.Family + "#" + h.accessory.gemstone.Quality);
					}
				else{
					heroAccessoryGemstones.Add(string.Empty);
					}
				}
		else{
				heroAccessorySuffixes.Add(string.Empty);
				heroAccessoryPrefixes.Add(string.Empty);
				heroAccessoryNames.Add(string.Empty);
				heroAccessoryBonuses.Add(0);
				heroAccessoryImbued.Add(false);
				heroAccessoriesKeep.Add(false);
				HeroAccessoryQualities.Add(1);
				heroAccessorySockets.Add(0);
				heroAccessoryGemstones.Add(string.Empty);
			}
		
		// A skill gem keeps only its name and suffix. LoadData rebuilds the gem's skill from the
		// suffix.
		if (h.skillgem!=null){
				heroSkillgemNames.Add(h.skillgem._name);
				heroSkillgemSuffixes.Add(h.skillgem._suffix);
				}
			else{
				heroSkillgemNames.Add(string.Empty);
				heroSkillgemSuffixes.Add(string.Empty);
				}
	}
	



	/// <summary>
	/// Runs Save first, so the fields are refreshed and the local files written, and then
	/// serializes this instance into memory and returns the bytes.
	/// </summary>
	public byte[] GetSaveData(){
		Save ();
		byte[] bytes;
		IFormatter bf = new BinaryFormatter();
		using (MemoryStream stream = new MemoryStream())
		{
		    // Serializes the same object graph that Save wrote to disk, private fields included.
		    bf.Serialize(stream, this);
		    bytes = stream.ToArray();
		}
		return bytes;
	}

	/// <summary>
	/// Applies a snapshot passed in as bytes, writes it back as the local save, and restarts the
	/// town scene. Because bytes are passed, LoadData does not need a local file and does not retry
	/// on failure; it shows the error text instead.
	/// </summary>
	public void LoadFromFile(byte[] bytes){
		// Attempt 1 with non-null bytes means LoadData deserializes the bytes and never opens a
		// file.
		LoadData(bytes,1);

		// Save reads from the static scripts that LoadData has just filled, so the local
		// save.binary and a new backup now hold the loaded state.
		Save();

		//These times are semi-permanently out of phase if we're paused below 300 seconds, so make sure it's at least 1 cycle away
		if (ShopScript.secondsToWeaponShopUpdate < 300){
			ShopScript.secondsToWeaponShopUpdate = 300;
			}
		if (ShopScript.secondsToArmorShopUpdate < 300){
			ShopScript.secondsToArmorShopUpdate = 300;
			}
		if (ShopScript.secondsToAccessoryShopUpdate < 300){
			ShopScript.secondsToAccessoryShopUpdate = 300;
			}
		if (ShopScript.secondsToPotionShopUpdate < 300){
			ShopScript.secondsToPotionShopUpdate = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewFactoryHeroes < 300){
			RecruitmentBuildingScript.secondsToNewFactoryHeroes = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewForestHeroes < 300){
			RecruitmentBuildingScript.secondsToNewForestHeroes = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewGraveyardHeroes < 300){
			RecruitmentBuildingScript.secondsToNewGraveyardHeroes = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewNestHeroes < 300){
			RecruitmentBuildingScript.secondsToNewNestHeroes = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewTavernHeroes < 300){
			RecruitmentBuildingScript.secondsToNewTavernHeroes = 300;
			}
		if (RecruitmentBuildingScript.secondsToNewMagicHeroes < 300){
			RecruitmentBuildingScript.secondsToNewMagicHeroes = 300;
			}




		// Clears the town click state before the scene changes.
		TownScript.objectClicked = false;
		// Time.timeSinceLevelLoad starts again from zero in the new scene, so the elapsed seconds
		// are added to the base time first to keep base plus elapsed continuous.
		PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
		// Loads the scene at build index 1, which this file treats as the town scene.
		SceneManager.LoadScene(1);
		}
	
	/// <summary>
	/// Copies the game state from the static scripts into this instance, writes it to
	/// Saves/save.binary under persistentDataPath, and writes a rotating backup when the file is
	/// larger than 500 bytes. It then reports leaderboard scores when a Play Games user is signed
	/// in.
	/// </summary>
	public void Save(){
		
		// Sets the Mono reflection serializer variable before any BinaryFormatter work. LoadData
		// sets it as well, so the setting holds whichever of the two runs first.
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		
		// Any exception from here on is caught at the end and only logged, so callers receive no
		// result telling them whether the save succeeded.
		try{
		
			// Same formula that LoadFromFile uses: the scene load base time plus the seconds since
			// the level loaded.
			dateTime = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
			
			timeSynced = IdleTime.TimeSet();

			lastSeenWhatsNew = WhatsNew.LastSeenIndex;
			
			DailyDungeonNextItems = EndlessDungeonScript.DailyDungeonItems;
			DDAllTimeHigh = EndlessDungeonScript.AllTimeHighLevel;
			DDDailyHigh = EndlessDungeonScript.DailyHighLevel;
			DDLastDailyHigh = EndlessDungeonScript.LastHighDaily;
			DDWeeklyHigh = EndlessDungeonScript.WeeklyHighLevel;
			DDTimeLastFinished = EndlessDungeonScript.TimeLastAttemptFinished;
			DDTimeLastStart = EndlessDungeonScript.TimeLastAttemptStarted;
			
			TermsAgreed = PrimaryData.TermsAgreed;
			
			redeemedCodes = PromoCode.RedeemedCodes;
			
			wizardPowerXP = WizardPowerPanelScript.WizardPowerXP;
			wizardPowerSlots = WizardPowerPanelScript.WizardPowerSlots;
			
			// The three collection lists are cleared before refilling, so calling Save again on
			// the same instance does not duplicate collection entries.
			COName.Clear();
			COType.Clear();
			COCount.Clear();
			foreach (CollectionData.CollectionObject co in CollectionData.CollectionObjects){
					COName.Add(co.name);
					COType.Add(co.type);
					COCount.Add(co.count);
				}
			
			// The array is stored by reference, not copied.
			TutorialsShown = StoryScript.TutorialsShown;
			
			IntroStoryShown = StoryScript.IntroStoryShown;
			Boss1StoryShown = StoryScript.Boss1StoryShown;
			Boss2StoryShown = StoryScript.Boss2StoryShown;
			Boss3StoryShown = StoryScript.Boss3StoryShown;
			Boss4StoryShown = StoryScript.Boss4StoryShown;
			Boss5StoryShown = StoryScript.Boss5StoryShown;
			Boss6StoryShown = StoryScript.Boss6StoryShown;
			Boss7StoryShown = StoryScript.Boss7StoryShown;
			FinalBossReadyShown = StoryScript.FinalBossReadyShown;
			DimensionWizardBossShown = StoryScript.DimensionWizardBossShown;
			WheelTutorialTapped = PrimaryData.WheelTutorialTapped;
			RebirthStoryShown = StoryScript.RebirthStoryShown;
			dimensionBeaten = PrimaryData.dimensionBeaten;
			
			XPPotion = PrimaryData.XPPotion;
			GoldPotion = PrimaryData.GoldPotion;
			
			gold = PrimaryData._gold.toDouble();
	        gems = PrimaryData._gems.toDouble();
	        timesRebirthed = PrimaryData.timesRebirthed;
	        timesDimensionWarped =  PrimaryData.timesDimensionWarped;
			
	        highestDimension = PrimaryData.highestDimension;
	        gemBoostSeconds = PrimaryData.gemBoostSecondsLeft;
	        megaBoostSeconds = PrimaryData.megaBoostSecondsLeft;
			DimensionOrbsAwarded = PrimaryData.DimensionOrbsAwarded;
			BattleTutorialShown = PrimaryData.battleTutorialShown;
			DimensionOrbs = PrimaryData.DimensionOrbs;
	        timeMana = PrimaryData._timeMana.toDouble();
	        timeManaWaiting = PrimaryData._timeManaWaiting.toDouble();
	        ascensionTokens = PrimaryData._ascensionTokens;
	        ascensionTokensPending = PrimaryData._ascensionTokensPending;

	        StatueLevelXP = PrimaryData.StatueLevelXP;
	        StatueLevelGold = PrimaryData.StatueLevelGold;
	        StatueLevelDefense = PrimaryData.StatueLevelDefense;
	        StatueLevelStartingGold = PrimaryData.StatueLevelStartingGold;
	        seasonalCurrency = PrimaryData.seasonalCurrency.toDouble();
	        
	        StatueLevelStrength = PrimaryData.StatueLevelStrength;
	        StatueLevelAgility = PrimaryData.StatueLevelAgility;
	        StatueLevelVitality = PrimaryData.StatueLevelVitality;
	        StatueLevelIntelligence = PrimaryData.StatueLevelIntelligence;
	        StatueLevelSpirit = PrimaryData.StatueLevelSpirit;
	        StatueLevelCharm = PrimaryData.StatueLevelCharm;
	        StatueLevelLuck= PrimaryData.StatueLevelLuck;
	        StatueLevelGPM = PrimaryData.StatueLevelGPM;
	        StatueLevelConstruction = PrimaryData.StatueLevelConstruction;
			StatueLevelHeroKeeper = PrimaryData.StatueLevelHeroKeeper;
	        StatueLevelStageSkip = PrimaryData.StatueLevelSkip;
	        StatueLevelTimelinePicker = PrimaryData.StatueLevelTimelinePicker;
			StatueLevelTreasureFind = PrimaryData.StatueLevelTreasureFind;

			timelineA = AlternateTimeline.currentTimelineA ;
			timelineB = AlternateTimeline.currentTimelineB ;
			
			nextTimelineA = AlternateTimeline.nextTimelineA ;
			nextTimelineB = AlternateTimeline.nextTimelineB ;
			
			nextTimelineA2 = AlternateTimeline.nextTimelineA2 ;
			nextTimelineB2 = AlternateTimeline.nextTimelineB2 ;
			
			nextTimelineA3 = AlternateTimeline.nextTimelineA3 ;
			nextTimelineB3 = AlternateTimeline.nextTimelineB3 ;

			AutoBattleOn = Settings.AutoBattle;
			AutoPotionOn = Settings.AutoPotion;
			AutoSkillOn = Settings.AutoSkill;
			SoundEffectsOn = SoundEffectScript.on;
			// Only on or off is stored; any positive volume counts as on.
			MusicOn = SoundEffectScript.MusicVolume > 0;
			PermBoostOn = Settings.PermBoostOn;
			GoldBoostPurchased = Settings.GoldBoostPurchased;
			AdRemoverPurchased = Settings.AdRemoverPurchased;
			PermBoostPurchased = Settings.PermBoostPurchased;
			includeStoragePotions = StorageScript.includePotions;
			autoSell = Settings.AutoSell;
			autoSellRare = Settings.AutoSellRare;
			autoSellLegendary = Settings.AutoSellLegendary;
			autoSellNumber = Settings.AutoSellNumber;
			autoSellRareNumber = Settings.AutoSellRareNumber;
			autoSellLegendaryNumber = Settings.AutoSellLegendaryNumber;
			keepSocketed = Settings.KeepSocketed;
			lootToStorage = Settings.LootToStorage;
			saveBattery = Settings.BatterySaving;
			storagePaged = Settings.PagedStorage;
			bossPause = Settings.BossPause;
			autoNextArea = Settings.AutoNextArea;
			HideDamage = Settings.HideDamage;
			TruncateItems = Settings.TruncateItems;
			wheelLevel = PrimaryData.WheelLevel;
			timesRespeced = PrimaryData.TimesRespeced;
			KeepKeywords = Settings.KeepKeywords;
			SpaceSerpentsBeaten = PrimaryData.SpaceSerpentsBeaten;
			
			// One entry per wizard power is appended to the three parallel lists, in the order of
			// PrimaryData.WizardPowers.
			for (int i = 0;i<PrimaryData.WizardPowers.Count;i++){
					wizardPowers.Add(PrimaryData.WizardPowers[i].powerType);
					wizardPowerLevels.Add(PrimaryData.WizardPowers[i].PowerLevel);
					powersEquipped.Add(PrimaryData.WizardPowers[i].Equipped);
				}
			
			// Recreated on each save and filled by index. unlockedHeroLevels must have at least as
			// many entries as unlockedHeroClasses.
			unlockedHeroClasses = new List<int>();
			unlockedHeroLevels = new List<int>();
			
			if (PrimaryData.unlockedHeroClasses!=null){
					for (int i = 0;i<PrimaryData.unlockedHeroClasses.Count;i++){
							unlockedHeroClasses.Add(PrimaryData.unlockedHeroClasses[i]);
							unlockedHeroLevels.Add(PrimaryData.unlockedHeroLevels[i]);
						}
				}
			
			// Party heroes are found by name when the party is restored on load, so duplicate
			// names get '+' appended to the later hero. Pairs are checked 1-2, 1-3, 1-4, 2-3, 2-4
			// and 3-4. If heroes 1, 2 and 3 are all "Mage", hero 2 becomes "Mage+", hero 3 becomes
			// "Mage+" and then "Mage++". This renames the live HeroData objects, not only the
			// saved copy.
			if(PrimaryData.hero1!=null){
					if (PrimaryData.hero2!=null && PrimaryData.hero1.characterName==PrimaryData.hero2.characterName){
							PrimaryData.hero2.characterName = PrimaryData.hero2.characterName + '+';
						}
					if (PrimaryData.hero3!=null && PrimaryData.hero1.characterName==PrimaryData.hero3.characterName){
							PrimaryData.hero3.characterName = PrimaryData.hero3.characterName + '+';
						}
					if (PrimaryData.hero4!=null && PrimaryData.hero1.characterName==PrimaryData.hero4.characterName){
							PrimaryData.hero4.characterName = PrimaryData.hero4.characterName + '+';
						}
				}
			
			if(PrimaryData.hero2!=null){
					if (PrimaryData.hero3!=null && PrimaryData.hero2.characterName==PrimaryData.hero3.characterName){
							PrimaryData.hero3.characterName = PrimaryData.hero3.characterName + '+';
						}
					if (PrimaryData.hero4!=null && PrimaryData.hero2.characterName==PrimaryData.hero4.characterName){
							PrimaryData.hero4.characterName = PrimaryData.hero4.characterName + '+';
						}
				}
			if(PrimaryData.hero3!=null && PrimaryData.hero4!=null && PrimaryData.hero3.characterName==PrimaryData.hero4.characterName){
					PrimaryData.hero4.characterName = PrimaryData.hero4.characterName + '+';
				}
			
			// Heroes are written building by building, residents first with the BED code and then
			// visitors with the VISITING code. Resident lists are read without a null check;
			// visitor arrays may be null and may contain null slots, which are skipped.
			foreach (HeroData h in RecruitmentBuildingScript.TavernHeroes){
					SaveHero(2, h);
				}
			if (RecruitmentBuildingScript.visitingTavernHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingTavernHeroes){
							if (h != null){
								SaveHero(1, h);
								}
						}
				}
			foreach (HeroData h in RecruitmentBuildingScript.ForestHeroes){
					SaveHero(4, h);
				}
			if (RecruitmentBuildingScript.visitingForestHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingForestHeroes){
							if (h != null){
								SaveHero(3, h);
								}
						}
				}
			
			foreach (HeroData h in RecruitmentBuildingScript.GraveyardHeroes){
					SaveHero(6, h);
				}
			if (RecruitmentBuildingScript.visitingGraveyardHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingGraveyardHeroes){
							if (h != null){
								SaveHero(5, h);
								}
						}
				}

			foreach (HeroData h in RecruitmentBuildingScript.FactoryHeroes){
					SaveHero(7, h);
				}
			if (RecruitmentBuildingScript.visitingFactoryHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingFactoryHeroes){
							if (h != null){
								SaveHero(8, h);
								}
						}
				}
			
			foreach (HeroData h in RecruitmentBuildingScript.NestHeroes){
					SaveHero(9, h);
				}
			if (RecruitmentBuildingScript.visitingNestHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingNestHeroes){
							if (h != null){
								// The nest and magic buildings pass the named constants, while the
								// earlier buildings pass the same numbers as literals.
								SaveHero(HERO_LOCATION_DRAGON_VISITING, h);
								}
						}
				}

			foreach (HeroData h in RecruitmentBuildingScript.MagicHeroes){
					SaveHero(HERO_LOCATION_MAGIC_BED, h);
				}
			if (RecruitmentBuildingScript.visitingMagicHeroes != null){
					foreach (HeroData h in RecruitmentBuildingScript.visitingMagicHeroes){
							if (h != null){
								SaveHero(HERO_LOCATION_MAGIC_VISITING, h);
								}
						}
				}
			
			
			// Building upgrade levels are copied one for one. LoadData later raises a building's
			// four levels to 1 when its bed level is below 1.
			tavernBedLevel = RecruitmentBuildingScript.TavernBedQuantityLevel;
			tavernStoolLevel = RecruitmentBuildingScript.TavernStoolLevel;
			tavernFoodLevel = RecruitmentBuildingScript.TavernFoodLevel;
			tavernDrinkLevel = RecruitmentBuildingScript.TavernDrinkLevel;
			
			forestBedLevel = RecruitmentBuildingScript.ForestBedQuantityLevel;
			forestStoolLevel = RecruitmentBuildingScript.ForestStoolLevel;
			forestFoodLevel = RecruitmentBuildingScript.ForestFoodLevel;
			forestDrinkLevel = RecruitmentBuildingScript.ForestDrinkLevel;
			
			graveyardBedLevel = RecruitmentBuildingScript.GraveyardBedQuantityLevel;
			graveyardStoolLevel = RecruitmentBuildingScript.GraveyardStoolLevel;
			graveyardFoodLevel = RecruitmentBuildingScript.GraveyardFoodLevel;
			graveyardDrinkLevel = RecruitmentBuildingScript.GraveyardDrinkLevel;

			factoryBedLevel = RecruitmentBuildingScript.FactoryBedQuantityLevel;
			factoryStoolLevel = RecruitmentBuildingScript.FactoryStoolLevel;
			factoryFoodLevel = RecruitmentBuildingScript.FactoryFoodLevel;
			factoryDrinkLevel = RecruitmentBuildingScript.FactoryDrinkLevel;
			
			nestBedLevel = RecruitmentBuildingScript.NestBedQuantityLevel;
			nestStoolLevel = RecruitmentBuildingScript.NestStoolLevel;
			nestFoodLevel = RecruitmentBuildingScript.NestFoodLevel;
			nestDrinkLevel = RecruitmentBuildingScript.NestDrinkLevel;
			
			magicBedLevel = RecruitmentBuildingScript.MagicBedQuantityLevel;
			magicStoolLevel = RecruitmentBuildingScript.MagicStoolLevel;
			magicFoodLevel = RecruitmentBuildingScript.MagicFoodLevel;
			magicDrinkLevel = RecruitmentBuildingScript.MagicDrinkLevel;

			weaponShopLevel = BuilderScript.WeaponShopLevel;
			armorShopLevel = BuilderScript.ArmorShopLevel;
			accessoryShopLevel = BuilderScript.AccessoryShopLevel;
			potionShopLevel = BuilderScript.PotionShopLevel;
			
			enchanterLevel = BuilderScript.EnchanterLevel;
			stableLevel = BuilderScript.StableLevel;

			blacksmithLevel = BuilderScript.BlacksmithLevel;
			jewelerLevel = BuilderScript.JewelerLevel;
			manasmithLevel = BuilderScript.ManasmithLevel;
			alchemistLevel = BuilderScript.AlchemistLevel;
			trainingLevel = BuilderScript.TrainingLevel;
			
			// These timers are written as they are; the 300-second floor is applied only by
			// LoadFromFile after a load.
			secondsToWeaponShop = ShopScript.secondsToWeaponShopUpdate;
			secondsToArmorShop = ShopScript.secondsToArmorShopUpdate;
			secondsToAccessoryShop = ShopScript.secondsToAccessoryShopUpdate;
			secondsToPotionShop = ShopScript.secondsToPotionShopUpdate;
			
			secondsToTavernHeroes = RecruitmentBuildingScript.secondsToNewTavernHeroes;
			secondsToForestHeroes = RecruitmentBuildingScript.secondsToNewForestHeroes;
			secondsToGraveyardHeroes = RecruitmentBuildingScript.secondsToNewGraveyardHeroes;
			secondsToFactoryHeroes = RecruitmentBuildingScript.secondsToNewFactoryHeroes;
			secondsToNewNestHeroes = RecruitmentBuildingScript.secondsToNewNestHeroes;
			secondsToNewMagicHeroes = RecruitmentBuildingScript.secondsToNewMagicHeroes;
			

			highestForestLevel = PrimaryData.highestForestLevel;
			forestSubbossBeaten = PrimaryData.forestSubBossBeaten;
			forestSubbossBeaten2 = PrimaryData.forestSubBossBeaten2;
			
			highestGraveyardLevel = PrimaryData.highestGraveyardLevel;
			graveyardSubbossBeaten = PrimaryData.graveyardSubBossBeaten;
			graveyardSubbossBeaten2 = PrimaryData.graveyardSubBossBeaten2;
			
			highestFactoryLevel = PrimaryData.highestFactoryLevel;
			factorySubbossBeaten = PrimaryData.factorySubBossBeaten;
			factorySubbossBeaten2 = PrimaryData.factorySubBossBeaten2;

			highestMushroomLevel = PrimaryData.highestMushroomLevel;
			mushroomSubbossBeaten = PrimaryData.mushroomSubBossBeaten;
			mushroomSubbossBeaten2 = PrimaryData.mushroomSubBossBeaten2;

			highestVolcanoLevel = PrimaryData.highestVolcanoLevel;
			volcanoSubbossBeaten = PrimaryData.volcanoSubBossBeaten;
			volcanoSubbossBeaten2 = PrimaryData.volcanoSubBossBeaten2;
			
			highestDragonLevel = PrimaryData.highestDragonLevel;
			dragonsBeaten = PrimaryData.dragonsBeaten;

			lakeBossBeaten = PrimaryData.lakeBossBeaten;
			highestLakeLevel = PrimaryData.highestLakeLevel;
			highestCastleLevel = PrimaryData.highestCastleLevel;
			highestSpaceLevel = PrimaryData.highestSpaceLevel;
			lakesBeaten = PrimaryData.lakesBeaten;
			lakeSubBossBeaten = PrimaryData.lakeSubBossBeaten;
			lakeSubBossBeaten2 = PrimaryData.lakeSubBossBeaten2;

			dwBossBeaten = PrimaryData.dwBossBeaten;
			
			ratingClicked = Stats.RatingClicked;

			AllTimeForestHighLevel = Stats.AllTimeForestHighLevel;
			AllTimeForestHighStage = Stats.AllTimeForestHighStage;
			
			AllTimeCavesHighLevel = Stats.AllTimeCavesHighLevel;
			AllTimeCavesHighStage = Stats.AllTimeCavesHighStage;
			
			AllTimeGraveyardHighLevel = Stats.AllTimeGraveyardHighLevel;
			AllTimeGraveyardHighStage = Stats.AllTimeGraveyardHighStage;
			
			AllTimeMKHighLevel = Stats.AllTimeMKHighLevel;
			AllTimeMKHighStage = Stats.AllTimeMKHighStage;
			
			AllTimeVolcanoHighLevel = Stats.AllTimeVolcanoHighLevel;
			AllTimeVolcanoHighStage = Stats.AllTimeVolcanoHighStage;
			
			totalSecondsPlayed = Stats.TotalSecondsPlayed;
			TotalKills = Stats.TotalKills;
			totalGPEarned = Stats.totalGPEarned;
			totalTimeManaSpent = Stats.totalTimeManaSpent;
			
			mostUsedClasses = Stats.classesUsed;
			mostUsedClassCounts = Stats.timesClassesused;
			
			totalRuns = Stats.totalRuns;
			highDamageDealt = Stats.highDamageNumber;
			highDamageClass = Stats.highDamageclass;
			WizardTaps = Stats.WizardTaps;
			timelinesBeaten = Stats.TimelinesBeaten;
						
			claimedAchievements = AccoladesScript.ClaimedAchievements;
			
			forestUnlocked = RecruitmentBuildingScript.ForestUnlocked;
			factoryUnlocked = RecruitmentBuildingScript.FactoryUnlocked;
			graveyardUnlocked = RecruitmentBuildingScript.GraveyardUnlocked;
			magicUnlocked = RecruitmentBuildingScript.MagicUnlocked;
			nestUnlocked = RecruitmentBuildingScript.NestUnlocked;
			
			// The run totals, party state and loot below are saved only while a battle is in
			// progress.
			midBattle = PrimaryData.inBattle;
			if (midBattle){
				currentRunGold = PrimaryData._currentRunGold.toDouble();
				currentRunGems = PrimaryData._currentRunGems.toDouble();
				currentRunTimeMana = PrimaryData._currentRunTimeMana.toDouble();
				currentRunSeasonal = PrimaryData._currentRunSeasonal.toDouble();
				if (PrimaryData.hero1!=null) {
					currentRunHero1XP = PrimaryData.hero1.currentRunXP.toDouble();
					battlehero1hp = PrimaryData.hero1.currentHealth.toDouble();
					battlehero1mp = PrimaryData.hero1.currentMana.toDouble();
					}
				if (PrimaryData.hero2!=null){
					currentRunHero2XP = PrimaryData.hero2.currentRunXP.toDouble();
					battlehero2hp = PrimaryData.hero2.currentHealth.toDouble();
					battlehero2mp = PrimaryData.hero2.currentMana.toDouble();
					}
				if (PrimaryData.hero3!=null){
					currentRunHero3XP = PrimaryData.hero3.currentRunXP.toDouble();
					battlehero3hp = PrimaryData.hero3.currentHealth.toDouble();
					battlehero3mp = PrimaryData.hero3.currentMana.toDouble();
					}
				if (PrimaryData.hero4!=null){
					currentRunHero4XP = PrimaryData.hero4.currentRunXP.toDouble();
					battlehero4hp = PrimaryData.hero4.currentHealth.toDouble();
					battlehero4mp = PrimaryData.hero4.currentMana.toDouble();
					}
				// The resume level is two below the current level, but at least 1. Level 10 gives
				// 8, and level 2 gives max(1, 0) = 1. LoadData hands this value to
				// MapScript.targetLevel.
				currentRunLevel = Math.Max(1,PrimaryData.currentLevel-2);
				currentRunMap = Level.level;
			}
			// Inventory items and then storage items are appended to the same lists. Each item's
			// own location value is what sends it back to storage or to the inventory.
			inventorySize = InventoryScript.maxInventorySize;
			if (InventoryScript.inventory != null){
				foreach (Item item in InventoryScript.inventory){
					itemPrefixes.Add(item._prefix);
					itemNames.Add(item._name);
					itemSuffixes.Add(item._suffix);
					itemBonuses.Add(item.bonusLevel);
					itemTypes.Add(item.type);
					itemTiers.Add(item.tier);
					itemLocations.Add(item.location);
					itemImbued.Add(item.Imbued);
					itemKeep.Add(item.MarkedToKeep);
					itemSkillGemNames.Add(item.AttachedSkillGem);
					itemSockets.Add(item.numSockets);
					itemQualities.Add(item.quality);
					// Same "family#quality" encoding as the hero gemstones, with an empty string
					// when no gemstone is set.
					if (item.gemstone != null){
						itemGemstones.Add(item.gemstone.Family + "#" + item.gemstone.Quality);
						}
					else{
						itemGemstones.Add(string.Empty);
						}
				}
			}

			if (StorageScript.inventory != null){
				foreach (Item item in StorageScript.inventory){
					itemPrefixes.Add(item._prefix);
					itemNames.Add(item._name);
					itemSuffixes.Add(item._suffix);
					itemBonuses.Add(item.bonusLevel);
					itemTypes.Add(item.type);
					itemTiers.Add(item.tier);
					itemLocations.Add(item.location);
					itemImbued.Add(item.Imbued);
					itemKeep.Add(item.MarkedToKeep);
					itemSkillGemNames.Add(item.AttachedSkillGem);
					itemSockets.Add(item.numSockets);
					itemQualities.Add(item.quality);
					if (item.gemstone != null){
						itemGemstones.Add(item.gemstone.Family + "#" + item.gemstone.Quality);
						}
					else{
						itemGemstones.Add(string.Empty);
						}
				}
			}


	        // Each shop's items are tagged with that shop's code so that LoadData can put them
	        // back into the matching ShopScript list.
	        if (ShopScript.weaponList!=null){
				foreach (Item item in ShopScript.weaponList){
					shopItemPrefixes.Add(item._prefix);
					shopItemNames.Add(item._name);
					shopItemSuffixes.Add(item._suffix);
					shopItemBonuses.Add(item.bonusLevel);
					shopItemTypes.Add(item.type);
					shopItemLocations.Add(ITEM_LOCATION_WEAPON_SHOP);
					shopItemQualities.Add(item.quality);
				}
			}

	        if (ShopScript.armorList!=null){
				foreach (Item item in ShopScript.armorList){
					shopItemPrefixes.Add(item._prefix);
					shopItemNames.Add(item._name);
					shopItemSuffixes.Add(item._suffix);
					shopItemBonuses.Add(item.bonusLevel);
					shopItemTypes.Add(item.type);
					shopItemQualities.Add(item.quality);
					shopItemLocations.Add(ITEM_LOCATION_ARMOR_SHOP);
				}
			}

	        if (ShopScript.accessoryList!=null){
				foreach (Item item in ShopScript.accessoryList){
					shopItemPrefixes.Add(item._prefix);
					shopItemNames.Add(item._name);
					shopItemSuffixes.Add(item._suffix);
					shopItemBonuses.Add(item.bonusLevel);
					shopItemTypes.Add(item.type);
					shopItemLocations.Add(ITEM_LOCATION_ACCESSORY_SHOP);
					shopItemQualities.Add(item.quality);
				}
			}
			
			if (ShopScript.potionList!=null){
				foreach (Item item in ShopScript.potionList){
					shopItemPrefixes.Add(item._prefix);
					shopItemNames.Add(item._name);
					shopItemSuffixes.Add(item._suffix);
					shopItemBonuses.Add(item.bonusLevel);
					shopItemTypes.Add(item.type);
					shopItemLocations.Add(ITEM_LOCATION_POTION_SHOP);
					shopItemQualities.Add(item.quality);
				}
			}

			// The four rarity lists are flattened into one set of battle item lists. Their rarity
			// is not written, because LoadData reads it from each rebuilt Item.
			if (midBattle){
		        if (PrimaryData.currentRunCommon!=null){
					foreach (Item item in PrimaryData.currentRunCommon){
						battleItemPrefixes.Add(item._prefix);
						battleItemNames.Add(item._name);
						battleItemSuffixes.Add(item._suffix);
						battleItemBonuses.Add(item.bonusLevel);
						battleItemTypes.Add(item.type);
						battleItemQualities.Add(item.quality);
					}
				}
		        if (PrimaryData.currentRunRare!=null){
					foreach (Item item in PrimaryData.currentRunRare){
						battleItemPrefixes.Add(item._prefix);
						battleItemNames.Add(item._name);
						battleItemSuffixes.Add(item._suffix);
						battleItemBonuses.Add(item.bonusLevel);
						battleItemTypes.Add(item.type);
						battleItemQualities.Add(item.quality);
					}
				}
				if (PrimaryData.CurrentRunLegendary != null){
					foreach (Item item in PrimaryData.CurrentRunLegendary){
						battleItemPrefixes.Add(item._prefix);
						battleItemNames.Add(item._name);
						battleItemSuffixes.Add(item._suffix);
						battleItemBonuses.Add(item.bonusLevel);
						battleItemTypes.Add(item.type);
						battleItemQualities.Add(item.quality);
					}
				}
				if (PrimaryData.CurrentRunEpic != null){
					foreach (Item item in PrimaryData.CurrentRunEpic){
						battleItemPrefixes.Add(item._prefix);
						battleItemNames.Add(item._name);
						battleItemSuffixes.Add(item._suffix);
						battleItemBonuses.Add(item.bonusLevel);
						battleItemTypes.Add(item.type);
						battleItemQualities.Add(item.quality);
					}
				}
			}			

			lastSaveBackupIndex = PrimaryData.lastSaveBackupIndex;

			// The Saves folder under persistentDataPath is created on the first save.
			string path = Application.persistentDataPath;
			if (!Directory.Exists(path + "/Saves"))
			{
				Directory.CreateDirectory(path + "/Saves");
			}
			BinaryFormatter bf = new BinaryFormatter();
			// File.Create replaces any existing save.binary, so the old contents are gone once
			// this line runs.
			FileStream file = File.Create(path + "/Saves/save.binary");
			bf.Serialize(file, this);

			// The length is read before Close, while the stream is still open.
			long FileSize = file.Length;
			
			file.Close();
			
			// The language setting is stored through Settings, outside this snapshot.
			Settings.SaveLanguage(LocalizationManager.instance.currentLanguageID);

			// A backup is written only when the main file is larger than 500 bytes. The counter
			// cycles from 1 to 9: at 9 it becomes 10 and wraps to 1, so backup_1 through backup_9
			// are overwritten in turn. The backup is a second serialization of this object, not a
			// copy of the file.
			if (FileSize>500){
					PrimaryData.lastSaveBackupIndex ++;
					if (PrimaryData.lastSaveBackupIndex>9) PrimaryData.lastSaveBackupIndex = 1;
					
					FileStream file2 = File.Create(path + "/Saves/backup_"+PrimaryData.lastSaveBackupIndex+".binary");
					bf.Serialize(file2, this);
					file2.Close();
				}

		// Leaderboard scores are reported only for a signed-in user, and SetLeaderboards repeats
		// this check.
		if (PlayGamesPlatform.Instance.localUser.authenticated){
			SetLeaderboards();
			}
		}
		catch(Exception e){
		// The exception is logged and Save returns normally.
		Debug.Log(e.ToString());
		}
	}
	
	/// <summary>
	/// Restores game state from clouddata when it is not null, or otherwise from a local file
	/// chosen by attemptNumber: 1 reads save.binary and 2 to 9 read backup_2 to backup_9. When the
	/// local file is missing or fails to load, it calls itself with the next attempt number. After
	/// attempt 9 a missing file starts a new game, and a failed read shows an error message.
	/// </summary>
	public void LoadData(byte[] clouddata, int attemptNumber){
		
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		// Reset before anything else, so the mega boost is 0 whenever loading stops before the
		// snapshot's value is applied.
		PrimaryData.megaBoostSecondsLeft = 0;

	    string path = Application.persistentDataPath;

		string saveFileName = "/Saves/save.binary";

		// Attempt numbers outside 2 to 9, including 1, keep the main save file name.
		if (attemptNumber>1 && attemptNumber<=9){
				saveFileName = "/Saves/backup_"+attemptNumber+".binary";
			}
		
		Debug.Log(saveFileName);
		
		// Cloud bytes are used even when no local file exists.
		if (File.Exists(path + saveFileName) || clouddata!=null)
	    {
			try{
				SaveData data;
				// The file stream stays null on the cloud path. It is closed only at the end of a
				// successful load.
				FileStream file = null;
				
				if (clouddata==null){
						BinaryFormatter bf = new BinaryFormatter();
						file= File.Open(path + saveFileName, FileMode.Open);
					
						// The deserialized object is built without running the constructor, so
						// lists that an older snapshot never wrote come back as null. Many checks
						// below depend on that.
						data = (SaveData)bf.Deserialize(file);
						
					}
				else{
						BinaryFormatter bf = new BinaryFormatter();
						using (MemoryStream stream = new MemoryStream(clouddata))
						{
							data = (SaveData)bf.Deserialize(stream);
						}
					}

			PrimaryData.TermsAgreed = data.TermsAgreed;
			
			WhatsNew.LastSeenIndex = data.lastSeenWhatsNew;
			
			StoryScript.RebirthStoryShown = data.RebirthStoryShown;
			StoryScript.IntroStoryShown = data.IntroStoryShown;
			StoryScript.Boss1StoryShown = data.Boss1StoryShown;
			StoryScript.Boss2StoryShown = data.Boss2StoryShown;
			StoryScript.Boss3StoryShown = data.Boss3StoryShown;
			StoryScript.Boss4StoryShown = data.Boss4StoryShown;
			StoryScript.Boss5StoryShown = data.Boss5StoryShown;
			StoryScript.Boss6StoryShown = data.Boss6StoryShown;
			StoryScript.Boss7StoryShown = data.Boss7StoryShown;
			StoryScript.DimensionWizardBossShown = data.DimensionWizardBossShown;
			StoryScript.FinalBossReadyShown = data.FinalBossReadyShown;
			
			PrimaryData.dimensionBeaten = data.dimensionBeaten;
			PrimaryData.WheelTutorialTapped = data.WheelTutorialTapped;
			
			// The collection is rebuilt from COType, COName and COCount read at the same index, so
			// all three must be at least as long as COName.
			CollectionData.CollectionObjects = new List<CollectionData.CollectionObject>();
			for (int i = 0;i<data.COName.Count;i++){
					CollectionData.CollectionObjects.Add(new CollectionData.CollectionObject(data.COType[i], data.COName[i], data.COCount[i]));
				}
			
			// Short arrays from older snapshots are widened to 5 entries. Longer arrays are kept
			// exactly as stored.
			if (data.TutorialsShown!=null){
					StoryScript.TutorialsShown = data.TutorialsShown;
					if (StoryScript.TutorialsShown.Length<5){
							StoryScript.TutorialsShown = new bool[5];
							for (int i = 0;i<data.TutorialsShown.Length;i++){
									StoryScript.TutorialsShown[i] = data.TutorialsShown[i];
								}
						}
				}
			
			// When the snapshot has no daily dungeon items, SetNextDaily is called to generate
			// them instead.
			if (data.DailyDungeonNextItems==null){
				            EndlessDungeonScript.SetNextDaily();
						}
					else{
							EndlessDungeonScript.DailyDungeonItems = data.DailyDungeonNextItems;
						}


			PrimaryData.GoldPotion = data.GoldPotion;
			PrimaryData.XPPotion = data.XPPotion;
			
			PrimaryData._gold = new IdleNumber(data.gold);
	        PrimaryData._gems = new IdleNumber(data.gems);
			PrimaryData.timesRebirthed = data.timesRebirthed;
			PrimaryData.timesDimensionWarped = data.timesDimensionWarped;
			
			if (data.DimensionOrbsAwarded){
					PrimaryData.DimensionOrbsAwarded = true;
					PrimaryData.DimensionOrbs = data.DimensionOrbs;
				}
			PrimaryData.battleTutorialShown = data.BattleTutorialShown;
			
			if (data.redeemedCodes!=null){
				PromoCode.RedeemedCodes = data.redeemedCodes;
			    }
			else{
				PromoCode.RedeemedCodes = new List<string>();
				}


	        // Zero or negative stored values become IdleNumber(0).
	        if (data.seasonalCurrency>0){
		        PrimaryData.seasonalCurrency = new IdleNumber(data.seasonalCurrency);
					}
				else{
			        PrimaryData.seasonalCurrency = new IdleNumber(0);
					}
			

			EndlessDungeonScript.AllTimeHighLevel = data.DDAllTimeHigh;
			EndlessDungeonScript.DailyHighLevel = data.DDDailyHigh;
			EndlessDungeonScript.LastHighDaily = data.DDLastDailyHigh;
			EndlessDungeonScript.WeeklyHighLevel = data.DDWeeklyHigh;
			EndlessDungeonScript.TimeLastAttemptFinished = data.DDTimeLastFinished;
			EndlessDungeonScript.TimeLastAttemptStarted = data.DDTimeLastStart;
				// An unset start time has a year far below this check, so it is replaced by the
				// finish time instead of being left at the DateTime minimum.
				if (EndlessDungeonScript.TimeLastAttemptStarted.Year < 2017){
						EndlessDungeonScript.TimeLastAttemptStarted = data.DDTimeLastFinished;
					}
			
        	PrimaryData.highestDimension = data.highestDimension;
	        // Makes sure the highest dimension is never below the dimension reached by warping:
	        // with 5 warps, any stored value below 6 becomes 6.
	        if (PrimaryData.highestDimension<PrimaryData.timesDimensionWarped+1){
	        		PrimaryData.highestDimension = PrimaryData.timesDimensionWarped+1;
	        		}
	        
	        PrimaryData._timeMana = new IdleNumber(data.timeMana);
	        PrimaryData._timeManaWaiting = new IdleNumber(data.timeManaWaiting);
	        PrimaryData._ascensionTokens = data.ascensionTokens;
	        PrimaryData._ascensionTokensPending = data.ascensionTokensPending;
	        PrimaryData.gemBoostSecondsLeft = data.gemBoostSeconds;
	        PrimaryData.megaBoostSecondsLeft = data.megaBoostSeconds;

	        PrimaryData.StatueLevelXP = data.StatueLevelXP;
	        PrimaryData.StatueLevelGold = data.StatueLevelGold;
	        PrimaryData.StatueLevelDefense = data.StatueLevelDefense;
	        PrimaryData.StatueLevelStartingGold = data.StatueLevelStartingGold;
	        
	        PrimaryData.StatueLevelStrength = data.StatueLevelStrength;
	        PrimaryData.StatueLevelAgility = data.StatueLevelAgility;
	        PrimaryData.StatueLevelVitality = data.StatueLevelVitality;
	        PrimaryData.StatueLevelIntelligence = data.StatueLevelIntelligence;
	        PrimaryData.StatueLevelSpirit = data.StatueLevelSpirit;
	        PrimaryData.StatueLevelCharm = data.StatueLevelCharm;
	        PrimaryData.StatueLevelLuck = data.StatueLevelLuck;
	        PrimaryData.StatueLevelGPM = data.StatueLevelGPM;
	        PrimaryData.StatueLevelConstruction = data.StatueLevelConstruction;
	        PrimaryData.StatueLevelHeroKeeper = data.StatueLevelHeroKeeper;
	        
	        PrimaryData.StatueLevelSkip = data.StatueLevelStageSkip;
	        PrimaryData.StatueLevelTimelinePicker = data.StatueLevelTimelinePicker;
			PrimaryData.StatueLevelTreasureFind = data.StatueLevelTreasureFind;

			PrimaryData.WheelLevel = data.wheelLevel;
			if (data.wheelLevel<1) PrimaryData.WheelLevel = 1;
	        
	        Settings.AutoPotion = data.AutoPotionOn;
	        Settings.AutoBattle = data.AutoBattleOn;
	        Settings.AutoSkill = data.AutoSkillOn;
	        SoundEffectScript.on = data.SoundEffectsOn;
	        // Only a saved "off" changes the volume.
	        if (!data.MusicOn){
	        	SoundEffectScript.MusicVolume = 0;
				}
	        Settings.PermBoostOn = data.PermBoostOn;
	        Settings.PermBoostPurchased = data.PermBoostPurchased;
	        Settings.GoldBoostPurchased = data.GoldBoostPurchased;
	        Settings.AdRemoverPurchased = data.AdRemoverPurchased;
			StorageScript.includePotions = data.includeStoragePotions;
	        Settings.AutoSell = data.autoSell;
	        Settings.AutoSellRare = data.autoSellRare;
	        Settings.AutoSellLegendary = data.autoSellLegendary;
	        Settings.AutoSellNumber = data.autoSellNumber;
	        Settings.AutoSellRareNumber = data.autoSellRareNumber;
	        Settings.AutoSellLegendaryNumber = data.autoSellLegendaryNumber;
	        Settings.AutoNextArea = data.autoNextArea;
	        Settings.BossPause = data.bossPause;
	        Settings.HideDamage = data.HideDamage;
	        Settings.KeepSocketed = data.keepSocketed;
			Settings.KeepKeywords = data.KeepKeywords;
			Settings.TruncateItems = data.TruncateItems;
	        // A negative auto-sell count becomes 0 after it has been copied into Settings.
	        if (Settings.AutoSellNumber<0) Settings.AutoSellNumber = 0;
	        Settings.LootToStorage = data.lootToStorage;
	        Settings.PagedStorage = data.storagePaged;
	        Settings.BatterySaving = data.saveBattery;
			PrimaryData.TimesRespeced = data.timesRespeced;
			AccoladesScript.ClaimedAchievements = data.claimedAchievements;
			// The battery setting is applied right away through QualitySettings and Application.
			// Turning it off on load does not restore other values.
			if (Settings.BatterySaving){
					QualitySettings.vSyncCount = 0;
					Application.targetFrameRate = 30;
				}

			PrimaryData.WizardPowers = new List<WizardPower>();
			// Snapshots without wizard powers get one default power, so the rebuild loop below
			// always has at least one entry to create.
			if (data.wizardPowers==null){
					data.wizardPowers = new List<int>(){1};
					data.wizardPowerLevels = new List<int>(){1};
					data.powersEquipped = new List<bool>(){true};
				}
				for (int i = 0;i<data.wizardPowers.Count;i++){
						// wizardPowerLevels and powersEquipped are indexed by the position in
						// wizardPowers, so they must be at least as long.
						PrimaryData.WizardPowers.Add(new WizardPower(data.wizardPowers[i],data.wizardPowerLevels[i]){Equipped = data.powersEquipped[i]});
					}
			WizardPowerPanelScript.WizardPowerXP = data.wizardPowerXP;
			WizardPowerPanelScript.WizardPowerSlots = data.wizardPowerSlots;

			// The data field is replaced with an empty list when null, so PrimaryData never
			// receives null here.
			if (data.SpaceSerpentsBeaten==null) data.SpaceSerpentsBeaten = new List<int>();
				PrimaryData.SpaceSerpentsBeaten = data.SpaceSerpentsBeaten;
	        
	        AlternateTimeline.currentTimelineA = data.timelineA ;
	        // Only positive timeline numbers produce a timeline object; 0 or less clears the slot.
	        if (AlternateTimeline.currentTimelineA>0){
	        		AlternateTimeline.timelineA = new AlternateTimeline(AlternateTimeline.currentTimelineA);
	        	}
	        else{
	        		AlternateTimeline.timelineA = null;
	        	}
	        
	        AlternateTimeline.currentTimelineB = data.timelineB ;
	        if (AlternateTimeline.currentTimelineB>0){
	        		AlternateTimeline.timelineB = new AlternateTimeline(AlternateTimeline.currentTimelineB);
	        	}
	        else{
	        		AlternateTimeline.timelineB = null;
	        	}
			
			AlternateTimeline.nextTimelineA = data.nextTimelineA ;
	        AlternateTimeline.nextTimelineB = data.nextTimelineB ;

	        AlternateTimeline.nextTimelineA2 = data.nextTimelineA2 ;
	        AlternateTimeline.nextTimelineB2 = data.nextTimelineB2 ;

	        AlternateTimeline.nextTimelineA3 = data.nextTimelineA3 ;
	        AlternateTimeline.nextTimelineB3 = data.nextTimelineB3 ;

        // When the next A timeline is unset, a new one is chosen. With a 50% chance, taken from
        // PrimaryData.Rand, a second B timeline is drawn as well; otherwise B is -1. A B equal to
        // A is changed to -1, so a pair never holds the same timeline twice.
        if (AlternateTimeline.nextTimelineA<1){
        		AlternateTimeline.nextTimelineA = StoryScript.RandomTimelineNumber();
				if (PrimaryData.Rand.NextDouble()<0.5){
						AlternateTimeline.nextTimelineB = StoryScript.RandomTimelineNumber();
        			}
				else{
						AlternateTimeline.nextTimelineB = -1;
					}

				if (AlternateTimeline.nextTimelineB==AlternateTimeline.nextTimelineA)AlternateTimeline.nextTimelineB = -1;
        	}
      		// An unset third pair regenerates both the second and third pairs with the same rule,
      		// even when the stored second pair was valid.
      		if (AlternateTimeline.nextTimelineA3<1){
        		AlternateTimeline.nextTimelineA2 = StoryScript.RandomTimelineNumber();
				if (PrimaryData.Rand.NextDouble()<0.5){
						AlternateTimeline.nextTimelineB2 = StoryScript.RandomTimelineNumber();
					}
				else{
						AlternateTimeline.nextTimelineB2 = -1;
					}
				if (AlternateTimeline.nextTimelineB2==AlternateTimeline.nextTimelineA2)AlternateTimeline.nextTimelineB2 = -1;

        		AlternateTimeline.nextTimelineA3 = StoryScript.RandomTimelineNumber();
				if (PrimaryData.Rand.NextDouble()<0.5){
						AlternateTimeline.nextTimelineB3 = StoryScript.RandomTimelineNumber();
					}
				else{
						AlternateTimeline.nextTimelineB3 = -1;
					}
				if (AlternateTimeline.nextTimelineB3==AlternateTimeline.nextTimelineA3)AlternateTimeline.nextTimelineB3 = -1;
        	}


				// Rebuilt by index from the snapshot; unlockedHeroLevels must be at least as long
				// as unlockedHeroClasses.
				PrimaryData.unlockedHeroClasses = new List<int>();
				PrimaryData.unlockedHeroLevels = new List<int>();
				if (data.unlockedHeroClasses!=null){
						for (int i = 0;i<data.unlockedHeroClasses.Count;i++){
								PrimaryData.unlockedHeroClasses.Add(data.unlockedHeroClasses[i]);
								PrimaryData.unlockedHeroLevels.Add(data.unlockedHeroLevels[i]);
							}
					}

	        // Every building gets a new empty resident list and a visitor array of 7 slots before
	        // the heroes are placed again, which drops any heroes loaded before.
	        RecruitmentBuildingScript.TavernHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingTavernHeroes = new HeroData[7];
	        RecruitmentBuildingScript.ForestHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingForestHeroes = new HeroData[7];
	        RecruitmentBuildingScript.GraveyardHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingGraveyardHeroes = new HeroData[7];
	        RecruitmentBuildingScript.FactoryHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingFactoryHeroes = new HeroData[7];
	        RecruitmentBuildingScript.NestHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingNestHeroes = new HeroData[7];
	        RecruitmentBuildingScript.MagicHeroes = new List<HeroData>();
	        RecruitmentBuildingScript.visitingMagicHeroes = new HeroData[7];
	        
	        // If the imbued lists are missing, or the shield list is shorter than the hero count,
	        // all six slot lists are replaced with one false entry per hero. Any stored imbued
	        // values are then discarded.
	        if (data.heroWeaponsImbued==null || data.heroShieldsImbued == null || data.heroShieldsImbued.Count<data.heroNames.Count){
		        	data.heroWeaponsImbued = new List<bool>();
		        	data.heroShieldsImbued = new List<bool>();
		        	data.heroAccessoryImbued = new List<bool>();
		        	data.heroBootsImbued = new List<bool>();
		        	data.heroHelmetImbued = new List<bool>();
		        	data.heroArmorImbued = new List<bool>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroWeaponsImbued.Add(false);
		        			data.heroShieldsImbued.Add(false);
		        			data.heroArmorImbued.Add(false);
		        			data.heroHelmetImbued.Add(false);
		        			data.heroBootsImbued.Add(false);
		        			data.heroAccessoryImbued.Add(false);
		        		}
		        	}  

	        // The keep lists are back-filled the same way, with one false per hero when any of the
	        // checked lists is missing or too short.
	        if (data.heroWeaponsKeep==null || data.heroAccessoriesKeep==null || data.heroWeaponsKeep.Count<data.heroNames.Count){
		        	data.heroWeaponsKeep = new List<bool>();
		        	data.heroShieldsKeep = new List<bool>();
		        	data.heroAccessoriesKeep = new List<bool>();
		        	data.heroArmorKeep = new List<bool>();
		        	data.heroHelmetsKeep = new List<bool>();
		        	data.heroBootsKeep = new List<bool>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroWeaponsKeep.Add(false);
		        			data.heroShieldsKeep.Add(false);
		        			data.heroAccessoriesKeep.Add(false);
		        			data.heroArmorKeep.Add(false);
		        			data.heroHelmetsKeep.Add(false);
		        			data.heroBootsKeep.Add(false);
		        		}
		        	}

	        // Missing or short tier lists are rebuilt with tier 1 for each hero. Accessories have
	        // no tier list.
	        if (data.heroWeaponTiers==null || data.heroWeaponTiers.Count<data.heroNames.Count){
		        	data.heroWeaponTiers = new List<int>();
		        	data.heroShieldTiers = new List<int>();
					data.heroHelmetTiers = new List<int>();
		        	data.heroArmorTiers = new List<int>();
		        	data.heroBootsTiers = new List<int>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroWeaponTiers.Add(1);
		        			data.heroShieldTiers.Add(1);
		        			data.heroHelmetTiers.Add(1);
		        			data.heroArmorTiers.Add(1);
		        			data.heroBootsTiers.Add(1);
		        		}
		        	}

	        // When weapon sockets are missing or short, the weapon skill gem list is reset too,
	        // with no gem and 0 sockets for each hero.
	        if (data.heroWeaponSockets==null || data.heroWeaponSockets.Count<data.heroNames.Count){
		        	data.heroWeaponSkillGems = new List<string>();
		        	data.heroWeaponSockets = new List<int>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroWeaponSkillGems.Add(string.Empty);
		        			data.heroWeaponSockets.Add(0);
		        		}
		        	}
		        // A missing weapon gemstone list also resets the inventory gemstone list, with one
		        // empty entry per weapon and per item.
		        if (data.heroWeaponGemstones == null){
			        	data.heroWeaponGemstones = new List<string>();
			        	data.itemGemstones = new List<string>();
			        	for (int i = 0;i<data.heroWeaponNames.Count;i++){
			        			data.heroWeaponGemstones.Add(string.Empty);
			        		}
			        		for (int i = 0;i<data.itemNames.Count;i++){
			        			data.itemGemstones.Add(string.Empty);
			        		}
			        	}


	        // Missing armor sockets means the other slots' sockets and gemstones are missing too,
	        // so all five pairs are rebuilt at the length of each slot's name list.
	        if (data.heroArmorSockets==null){
		        	data.heroArmorSockets = new List<int>();
		        	data.heroShieldSockets = new List<int>();
		        	data.heroHelmetSockets = new List<int>();
		        	data.heroBootSockets = new List<int>();
		        	data.heroAccessorySockets = new List<int>();

		        	data.heroArmorGemstones = new List<string>();
		        	data.heroShieldGemstones = new List<string>();
		        	data.heroHelmetGemstones = new List<string>();
		        	data.heroBootGemstones = new List<string>();
		        	data.heroAccessoryGemstones = new List<string>();

		        	for (int i = 0;i<data.heroArmorNames.Count;i++){
		        			data.heroArmorGemstones.Add(string.Empty);
		        			data.heroArmorSockets.Add(0);
		        		}
		        	for (int i = 0;i<data.heroShieldNames.Count;i++){
		        			data.heroShieldGemstones.Add(string.Empty);
		        			data.heroShieldSockets.Add(0);
		        		}
		        	for (int i = 0;i<data.heroBootsNames.Count;i++){
		        			data.heroBootGemstones.Add(string.Empty);
		        			data.heroBootSockets.Add(0);
		        		}
		        	for (int i = 0;i<data.heroHelmetNames.Count;i++){
		        			data.heroHelmetGemstones.Add(string.Empty);
		        			data.heroHelmetSockets.Add(0);
		        		}
		        	for (int i = 0;i<data.heroAccessoryNames.Count;i++){
		        			data.heroAccessoryGemstones.Add(string.Empty);
		        			data.heroAccessorySockets.Add(0);
		        		}

		        	}
	        // Each of these checks rebuilds one list when it is null or shorter than heroNames.
	        if (data.heroTPs==null || data.heroTPs.Count<data.heroNames.Count){
		        	data.heroTPs = new List<float>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroTPs.Add(0);
		        		}
		        	}
	        if (data.heroTPPercent==null || data.heroTPPercent.Count<data.heroNames.Count){
		        	data.heroTPPercent = new List<float>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroTPPercent.Add(0);
		        		}
		        	}

	        if (data.heroTraining==null || data.heroTraining.Count<data.heroNames.Count){
		        	data.heroTraining = new List<bool>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroTraining.Add(false);
		        		}
		        	}
	        // Default skill powers are 1 for both A and B, and the default target percentages are
	        // 0.2.
	        if (data.heroSkillPowerA==null || data.heroSkillPowerA.Count<data.heroNames.Count){
		        	data.heroSkillPowerA = new List<int>();
		        	data.heroSkillPowerB = new List<int>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroSkillPowerA.Add(1);
		        			data.heroSkillPowerB.Add(1);
		        		}
		        	}
	        if (data.heroSkillPowerPercentA==null || data.heroSkillPowerPercentA.Count<data.heroNames.Count){
		        	data.heroSkillPowerPercentA = new List<double>();
		        	data.heroSkillPowerPercentB = new List<double>();
		        	for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroSkillPowerPercentA.Add(.2);
		        			data.heroSkillPowerPercentB.Add(.2);
		        		}
		        	}

		        	// Accessory prefixes and suffixes are filled with empty strings only when the
		        	// prefix list is null.
		        	if (data.heroAccessoryPrefixes==null){
		        		data.heroAccessoryPrefixes = new List<string>();
		        		data.heroAccessorySuffixes = new List<string>();
		        		for (int i = 0;i<data.heroNames.Count;i++){
		        			data.heroAccessoryPrefixes.Add(string.Empty);
		        			data.heroAccessorySuffixes.Add(string.Empty);
		        			}
		        		}

	        // Rebuilds each hero: class and level first, then the saved values on top, then
	        // equipment, then placement by location code. A missing entry at index i in any list
	        // that has no back-fill throws, and the whole load falls into the retry path.
	        for (int i = 0;i<data.heroNames.Count;i++){
				HeroData heroBoy = new HeroData();
				heroBoy.SetClass(data.heroClasses[i],false);
				heroBoy.LevelToLevel((int)data.heroLevels[i]);
				// AI settings are applied only when there is one AI string per saved class;
				// otherwise the defaults set by SetClass stay.
				if (data.heroAIStrings!=null && data.heroAIStrings.Count == data.heroClasses.Count){
						heroBoy.ai.SetFromAIString(data.heroAIStrings[i]);
						}
				heroBoy.characterName = data.heroNames[i];
				heroBoy.currentXP  = new IdleNumber(data.heroExperience[i]);
				heroBoy.secondsToRecover = (float)data.heroRecoveryTime[i];
				heroBoy.TP = data.heroTPs[i];
				heroBoy.percentToTP = data.heroTPPercent[i];
				heroBoy.training = data.heroTraining[i];
				heroBoy.targetSPPercentA = data.heroSkillPowerPercentA[i];
				heroBoy.targetSPPercentB = data.heroSkillPowerPercentB[i];

				// An empty weapon name leaves the slot null. The fifth constructor argument is the
				// item type, and this file pairs 1 with weapons, 4 with shields, 2 with armor, 9
				// with boots, 3 with helmets, 500 with accessories and 1000 with skill gems.
				if (data.heroWeaponNames[i]!=string.Empty){
						heroBoy.weapon = new Item(data.heroWeaponNames[i],data.heroWeaponPrefixes[i],data.heroWeaponSuffixes[i],Color.white,1, (int)data.heroWeaponBonuses[i],data.heroWeaponQualities[i]);
						heroBoy.weapon.Imbued = data.heroWeaponsImbued[i];
						// An imbued item gets rarity 3, the same value the battle loot sorting
						// uses for its epic list.
						if (heroBoy.weapon.Imbued) heroBoy.weapon.rarity = 3;
						heroBoy.weapon.tier = data.heroWeaponTiers[i];
						heroBoy.weapon.MarkedToKeep = data.heroWeaponsKeep[i];
						heroBoy.weapon.AttachedSkillGem = data.heroWeaponSkillGems[i];
						heroBoy.weapon.quality = data.heroWeaponQualities[i];
						// SetEquipmentValues is called after tier, keep flag, skill gem and
						// quality are set; sockets and gemstone are set after it for weapons.
						heroBoy.weapon.SetEquipmentValues();
						heroBoy.weapon.numSockets = data.heroWeaponSockets[i];
						// Splits a stored "family#quality" string such as "3#2" into Gemstone(3,
						// 2). A string that is not in this form throws, and the load moves on to
						// the next attempt.
						if (data.heroWeaponGemstones[i] != string.Empty) heroBoy.weapon.gemstone = new Gemstone(int.Parse(data.heroWeaponGemstones[i].Split('#')[0]), int.Parse(data.heroWeaponGemstones[i].Split('#')[1]));
						// Only an active skill gem gives the hero a WeaponSkill, and that skill is
						// marked as coming from the weapon.
						if (heroBoy.weapon.AttachedSkillGem != string.Empty && SkillScript.isActiveSkill(heroBoy.weapon.AttachedSkillGem)){
								heroBoy.WeaponSkill = new SkillScript(heroBoy,heroBoy.weapon.AttachedSkillGem){WeaponSkill = true};
							}
						// The item keeps a reference back to the hero that wears it.
						heroBoy.weapon._hero = heroBoy;
						}
						else{
						heroBoy.weapon = null;
						}
				if (data.heroShieldNames[i]!=string.Empty){
						heroBoy.shield = new Item(data.heroShieldNames[i],data.heroShieldPrefixes[i],data.heroShieldSuffixes[i],Color.white,4, (int)data.heroShieldBonuses[i],data.heroShieldQualities[i]);
						heroBoy.shield.Imbued = data.heroShieldsImbued[i];
						if (heroBoy.shield.Imbued) heroBoy.shield.rarity = 3;
						heroBoy.shield.tier = data.heroShieldTiers[i];
						heroBoy.shield.numSockets = data.heroShieldSockets[i];
						if (data.heroShieldGemstones[i] != string.Empty) heroBoy.shield.gemstone = new Gemstone(int.Parse(data.heroShieldGemstones[i].Split('#')[0]), int.Parse(data.heroShieldGemstones[i].Split('#')[1]));
						heroBoy.shield.MarkedToKeep = data.heroShieldsKeep[i];
						heroBoy.shield._hero = heroBoy;
						heroBoy.shield.quality = data.heroShieldQualities[i];
						heroBoy.shield.SetEquipmentValues();
						}
						else{
						heroBoy.shield = null;
						}
				if (data.heroArmorNames[i]!=string.Empty){
						heroBoy.armor = new Item(data.heroArmorNames[i],data.heroArmorPrefixes[i],data.heroArmorSuffixes[i],Color.white,2, (int)data.heroArmorBonuses[i],data.heroArmorQualities[i]);
						heroBoy.armor.Imbued = data.heroArmorImbued[i];
						if (heroBoy.armor.Imbued) heroBoy.armor.rarity = 3;
						heroBoy.armor.tier = data.heroArmorTiers[i];
						heroBoy.armor.numSockets = data.heroArmorSockets[i];
						if (data.heroArmorGemstones[i] != string.Empty) heroBoy.armor.gemstone = new Gemstone(int.Parse(data.heroArmorGemstones[i].Split('#')[0]), int.Parse(data.heroArmorGemstones[i].Split('#')[1]));
						heroBoy.armor.MarkedToKeep = data.heroArmorKeep[i];
						heroBoy.armor.quality = data.heroArmorQualities[i];
						heroBoy.armor.SetEquipmentValues();
						heroBoy.armor._hero = heroBoy;
						}
						else{
						heroBoy.armor = null;
						}
				if (data.heroBootsNames[i]!=string.Empty){
						heroBoy.boots = new Item(data.heroBootsNames[i],data.heroBootsPrefixes[i],data.heroBootsSuffixes[i],Color.white,9, (int)data.heroBootsBonuses[i],data.heroBootsQualities[i]);
						heroBoy.boots.Imbued = data.heroBootsImbued[i];
						if (heroBoy.boots.Imbued) heroBoy.boots.rarity = 3;
						heroBoy.boots.tier = data.heroBootsTiers[i];
						heroBoy.boots.quality = data.heroBootsQualities[i];
						heroBoy.boots.numSockets = data.heroBootSockets[i];
						if (data.heroBootGemstones[i] != string.Empty) heroBoy.boots.gemstone = new Gemstone(int.Parse(data.heroBootGemstones[i].Split('#')[0]), int.Parse(data.heroBootGemstones[i].Split('#')[1]));
						heroBoy.boots.MarkedToKeep = data.heroBootsKeep[i];
						heroBoy.boots.SetEquipmentValues();
						heroBoy.boots._hero = heroBoy;
						}
						else{
						heroBoy.boots = null;
						}
				if (data.heroHelmetNames[i]!=string.Empty){
						heroBoy.helmet = new Item(data.heroHelmetNames[i],data.heroHelmetPrefixes[i],data.heroHelmetSuffixes[i],Color.white,3, (int)data.heroHelmetBonuses[i],data.heroHelmetQualities[i]);
						heroBoy.helmet.Imbued = data.heroHelmetImbued[i];
						if (heroBoy.helmet.Imbued) heroBoy.helmet.rarity = 3;
						heroBoy.helmet.tier = data.heroHelmetTiers[i];
						heroBoy.helmet.quality = data.heroHelmetQualities[i];
						heroBoy.helmet.numSockets = data.heroHelmetSockets[i];
						if (data.heroHelmetGemstones[i] != string.Empty) heroBoy.helmet.gemstone = new Gemstone(int.Parse(data.heroHelmetGemstones[i].Split('#')[0]), int.Parse(data.heroHelmetGemstones[i].Split('#')[1]));
						// The helmet keep flag defaults to false when the list has no entry for
						// this hero.
						if (data.heroHelmetsKeep.Count<i+1){
								heroBoy.helmet.MarkedToKeep = false;
							}
						else{
								heroBoy.helmet.MarkedToKeep = data.heroHelmetsKeep[i];
							}
						heroBoy.helmet.SetEquipmentValues();
						heroBoy.helmet._hero = heroBoy;
						}
						else{
						heroBoy.helmet = null;
						}
				// The accessory is rebuilt like the other slots, with type code 500 and no tier.
				if (data.heroAccessoryNames[i]!=string.Empty){
						heroBoy.accessory = new Item(data.heroAccessoryNames[i],data.heroAccessoryPrefixes[i],data.heroAccessorySuffixes[i],Color.white,500, (int)data.heroAccessoryBonuses[i],data.HeroAccessoryQualities[i]);
						heroBoy.accessory.Imbued = data.heroAccessoryImbued[i];
						heroBoy.accessory.quality = data.HeroAccessoryQualities[i];
						heroBoy.accessory.numSockets = data.heroAccessorySockets[i];
						if (data.heroAccessoryGemstones[i] != string.Empty) heroBoy.accessory.gemstone = new Gemstone(int.Parse(data.heroAccessoryGemstones[i].Split('#')[0]), int.Parse(data.heroAccessoryGemstones[i].Split('#')[1]));
						if (heroBoy.accessory.Imbued) heroBoy.accessory.rarity = 3;
						heroBoy.accessory.MarkedToKeep = data.heroAccessoriesKeep[i];
						heroBoy.accessory._hero = heroBoy;
						}
						else{
						heroBoy.accessory = null;
						}
						
				// A null skill gem list is replaced with empty lists and this hero keeps whatever
				// skill gem HeroData starts with. A list that is too short gets an empty entry. A
				// named gem is rebuilt, and its suffix creates the hero's GemSkill.
				if (data.heroSkillgemNames == null){
					data.heroSkillgemNames = new List<string>();
						data.heroSkillgemSuffixes = new List<string>();
					}
					else if (data.heroSkillgemNames.Count<i+1){
							//This is normal if the person hasn't hit a region where the gem appears
							data.heroSkillgemNames.Add(string.Empty);
							data.heroSkillgemSuffixes.Add(string.Empty);
						}
						else if (data.heroSkillgemNames[i]!=string.Empty){
							heroBoy.skillgem = new Item(data.heroSkillgemNames[i],string.Empty,data.heroSkillgemSuffixes[i],Color.white,1000, 0,1);
							heroBoy.GemSkill = new SkillScript(heroBoy,heroBoy.skillgem._suffix);
							}
							else{
							heroBoy.skillgem = null;
							}


				// Resident codes add the hero to a building list and clear ai.isGuest. Visiting
				// codes put the hero in the first null slot of that building's 7-slot array, so an
				// eighth visitor is not placed. A code that is not listed places the hero nowhere.
				switch (data.heroLocations[i]){
				case 2:
					RecruitmentBuildingScript.TavernHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 1:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingTavernHeroes[a] == null){
								RecruitmentBuildingScript.visitingTavernHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				case 4:
					RecruitmentBuildingScript.ForestHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 3:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingForestHeroes[a] == null){
								RecruitmentBuildingScript.visitingForestHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				case 6:
					RecruitmentBuildingScript.GraveyardHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 5:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingGraveyardHeroes[a] == null){
								RecruitmentBuildingScript.visitingGraveyardHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				case 7:
					RecruitmentBuildingScript.FactoryHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 8:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingFactoryHeroes[a] == null){
								RecruitmentBuildingScript.visitingFactoryHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				case 9:
					RecruitmentBuildingScript.NestHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 10:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingNestHeroes[a] == null){
								RecruitmentBuildingScript.visitingNestHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				case 1001:
					RecruitmentBuildingScript.MagicHeroes.Add(heroBoy);
					heroBoy.ai.isGuest = false;
					break;
				case 1000:
						for (int a = 0;a<7;a++){
							if (RecruitmentBuildingScript.visitingMagicHeroes[a] == null){
								RecruitmentBuildingScript.visitingMagicHeroes[a] = heroBoy;
								break;
							}
						}
					break;
				}
				// The first training hero goes to TrainingScript slot 1 when that slot is empty.
				// Any other training hero is passed slot 2.
				if (heroBoy.training){
						if (TrainingScript.hero1 == null){
								TrainingScript.SetHero(heroBoy,1);
							}
						else{
								TrainingScript.SetHero(heroBoy,2);
							}
					}

	        }
			
			// If two non-empty party strings are identical, the same hero would fill two slots, so
			// no party slot is restored at all.
			bool heroOverLapError = false;
			if (!string.IsNullOrEmpty(data.ActiveHero1)){
					if (data.ActiveHero1 == data.ActiveHero2 || data.ActiveHero1 == data.ActiveHero3 || data.ActiveHero1 == data.ActiveHero4){
							heroOverLapError = true;
						}
				}
			
			if (!string.IsNullOrEmpty(data.ActiveHero2)){
					if (data.ActiveHero2 == data.ActiveHero3 || data.ActiveHero2 == data.ActiveHero4){
							heroOverLapError = true;
						}
				}
			if (!string.IsNullOrEmpty(data.ActiveHero3)){
					if (data.ActiveHero3 == data.ActiveHero4){
							heroOverLapError = true;
						}
				}
				
			if (!heroOverLapError){
					// First() throws when no resident has the stored name. The catch then logs it,
					// and the slots after the failing one are left unset. Only resident location
					// codes are matched, so a party hero stored with a visiting code is not
					// restored.
					try{
						if (!string.IsNullOrEmpty(data.ActiveHero1)){
							// For "4#Knight", the location is 4 and the name is "Knight". Only the
							// text between the first and second '#' is used as the name.
							int heroLocation = int.Parse(data.ActiveHero1.Split('#')[0]);
							string name = data.ActiveHero1.Split('#')[1];
							
							switch (heroLocation){
							case 2:
								TownScript.SetHero(RecruitmentBuildingScript.TavernHeroes.Where(x => x.characterName == name).First(),1);
								break;
							case 4:
								TownScript.SetHero(RecruitmentBuildingScript.ForestHeroes.Where(x => x.characterName == name).First(),1);
								break;
							case 6:
								TownScript.SetHero(RecruitmentBuildingScript.GraveyardHeroes.Where(x => x.characterName == name).First(),1);
								break;
							case 7:
								TownScript.SetHero(RecruitmentBuildingScript.FactoryHeroes.Where(x => x.characterName == name).First(),1);
								break;
							case 9:
								TownScript.SetHero(RecruitmentBuildingScript.NestHeroes.Where(x => x.characterName == name).First(),1);
								break;
							case 1001:
								TownScript.SetHero(RecruitmentBuildingScript.MagicHeroes.Where(x => x.characterName == name).First(),1);
								break;
							}
							}

						if (!string.IsNullOrEmpty(data.ActiveHero2)){
							int heroLocation = int.Parse(data.ActiveHero2.Split('#')[0]);
							string name = data.ActiveHero2.Split('#')[1];
							switch (heroLocation){
							case 2:
								TownScript.SetHero(RecruitmentBuildingScript.TavernHeroes.Where(x => x.characterName == name).First(),2);
								break;
							case 4:
								TownScript.SetHero(RecruitmentBuildingScript.ForestHeroes.Where(x => x.characterName == name).First(),2);
								break;
							case 6:
								TownScript.SetHero(RecruitmentBuildingScript.GraveyardHeroes.Where(x => x.characterName == name).First(),2);
								break;
							case 7:
								TownScript.SetHero(RecruitmentBuildingScript.FactoryHeroes.Where(x => x.characterName == name).First(),2);
								break;
							case 9:
								TownScript.SetHero(RecruitmentBuildingScript.NestHeroes.Where(x => x.characterName == name).First(),2);
								break;
							case 1001:
								TownScript.SetHero(RecruitmentBuildingScript.MagicHeroes.Where(x => x.characterName == name).First(),2);
								break;
							}
							}

						if (!string.IsNullOrEmpty(data.ActiveHero3)){
							int heroLocation = int.Parse(data.ActiveHero3.Split('#')[0]);
							string name = data.ActiveHero3.Split('#')[1];
							switch (heroLocation){
							case 2:
								TownScript.SetHero(RecruitmentBuildingScript.TavernHeroes.Where(x => x.characterName == name).First(),3);
								break;
							case 4:
								TownScript.SetHero(RecruitmentBuildingScript.ForestHeroes.Where(x => x.characterName == name).First(),3);
								break;
							case 6:
								TownScript.SetHero(RecruitmentBuildingScript.GraveyardHeroes.Where(x => x.characterName == name).First(),3);
								break;
							case 7:
								TownScript.SetHero(RecruitmentBuildingScript.FactoryHeroes.Where(x => x.characterName == name).First(),3);
								break;
							case 9:
								TownScript.SetHero(RecruitmentBuildingScript.NestHeroes.Where(x => x.characterName == name).First(),3);
								break;
							case 1001:
								TownScript.SetHero(RecruitmentBuildingScript.MagicHeroes.Where(x => x.characterName == name).First(),3);
								break;
							}
							}

						if (!string.IsNullOrEmpty(data.ActiveHero4)){
							int heroLocation = int.Parse(data.ActiveHero4.Split('#')[0]);
							string name = data.ActiveHero4.Split('#')[1];
							switch (heroLocation){
							case 2:
								TownScript.SetHero(RecruitmentBuildingScript.TavernHeroes.Where(x => x.characterName == name).First(),4);
								break;
							case 4:
								TownScript.SetHero(RecruitmentBuildingScript.ForestHeroes.Where(x => x.characterName == name).First(),4);
								break;
							case 6:
								TownScript.SetHero(RecruitmentBuildingScript.GraveyardHeroes.Where(x => x.characterName == name).First(),4);
								break;
							case 7:
								TownScript.SetHero(RecruitmentBuildingScript.FactoryHeroes.Where(x => x.characterName == name).First(),4);
								break;
							case 9:
								TownScript.SetHero(RecruitmentBuildingScript.NestHeroes.Where(x => x.characterName == name).First(),4);
								break;
							case 1001:
								TownScript.SetHero(RecruitmentBuildingScript.MagicHeroes.Where(x => x.characterName == name).First(),4);
								break;
							}
							}

					}
					catch (Exception e){
						Debug.Log("Unable to set last active hero. " + e.ToString());
						}
				}
			
			// Building upgrade levels, shop timers and region progress are copied back as stored;
			// the checks further down clamp the bed levels.
			RecruitmentBuildingScript.TavernBedQuantityLevel = data.tavernBedLevel;
			RecruitmentBuildingScript.TavernStoolLevel = data.tavernStoolLevel;
			RecruitmentBuildingScript.TavernFoodLevel = data.tavernFoodLevel;
			RecruitmentBuildingScript.TavernDrinkLevel = data.tavernDrinkLevel;
			
			RecruitmentBuildingScript.ForestBedQuantityLevel = data.forestBedLevel;
			RecruitmentBuildingScript.ForestStoolLevel = data.forestStoolLevel;
			RecruitmentBuildingScript.ForestFoodLevel = data.forestFoodLevel;
			RecruitmentBuildingScript.ForestDrinkLevel = data.forestDrinkLevel;
			
			RecruitmentBuildingScript.GraveyardBedQuantityLevel = data.graveyardBedLevel;
			RecruitmentBuildingScript.GraveyardStoolLevel = data.graveyardStoolLevel;
			RecruitmentBuildingScript.GraveyardFoodLevel = data.graveyardFoodLevel;
			RecruitmentBuildingScript.GraveyardDrinkLevel = data.graveyardDrinkLevel;

			RecruitmentBuildingScript.FactoryBedQuantityLevel = data.factoryBedLevel;
			RecruitmentBuildingScript.FactoryStoolLevel = data.factoryStoolLevel;
			RecruitmentBuildingScript.FactoryFoodLevel = data.factoryFoodLevel;
			RecruitmentBuildingScript.FactoryDrinkLevel = data.factoryDrinkLevel;
			
			RecruitmentBuildingScript.NestBedQuantityLevel = data.nestBedLevel;
			RecruitmentBuildingScript.NestStoolLevel = data.nestStoolLevel;
			RecruitmentBuildingScript.NestFoodLevel = data.nestFoodLevel;
			RecruitmentBuildingScript.NestDrinkLevel = data.nestDrinkLevel;
			
			RecruitmentBuildingScript.MagicBedQuantityLevel = data.magicBedLevel;
			RecruitmentBuildingScript.MagicStoolLevel = data.magicStoolLevel;
			RecruitmentBuildingScript.MagicFoodLevel = data.magicFoodLevel;
			RecruitmentBuildingScript.MagicDrinkLevel = data.magicDrinkLevel;
			
			BuilderScript.WeaponShopLevel = data.weaponShopLevel;
			BuilderScript.ArmorShopLevel = data.armorShopLevel;
			BuilderScript.AccessoryShopLevel = data.accessoryShopLevel;
			BuilderScript.PotionShopLevel = data.potionShopLevel;

			BuilderScript.BlacksmithLevel = data.blacksmithLevel;
			BuilderScript.StableLevel = data.stableLevel;
			BuilderScript.EnchanterLevel = data.enchanterLevel;

			BuilderScript.JewelerLevel = data.jewelerLevel;
			BuilderScript.ManasmithLevel = data.manasmithLevel;
			BuilderScript.TrainingLevel = data.trainingLevel;
			BuilderScript.AlchemistLevel = data.alchemistLevel;
			
			ShopScript.secondsToWeaponShopUpdate = data.secondsToWeaponShop;
			ShopScript.secondsToArmorShopUpdate = data.secondsToArmorShop;
			ShopScript.secondsToAccessoryShopUpdate = data.secondsToAccessoryShop;
			ShopScript.secondsToPotionShopUpdate = data.secondsToPotionShop;
			
			RecruitmentBuildingScript.secondsToNewTavernHeroes = data.secondsToTavernHeroes;
			RecruitmentBuildingScript.secondsToNewForestHeroes = data.secondsToForestHeroes;
			RecruitmentBuildingScript.secondsToNewGraveyardHeroes = data.secondsToGraveyardHeroes;
			RecruitmentBuildingScript.secondsToNewFactoryHeroes = data.secondsToFactoryHeroes;
			RecruitmentBuildingScript.secondsToNewNestHeroes = data.secondsToNewNestHeroes;
			RecruitmentBuildingScript.secondsToNewMagicHeroes = data.secondsToNewMagicHeroes;
			
			PrimaryData.forestSubBossBeaten = data.forestSubbossBeaten;
			PrimaryData.highestForestLevel = data.highestForestLevel;
			PrimaryData.forestSubBossBeaten2 = data.forestSubbossBeaten2;

			PrimaryData.graveyardSubBossBeaten = data.graveyardSubbossBeaten;
			PrimaryData.graveyardSubBossBeaten2 = data.graveyardSubbossBeaten2;
			PrimaryData.highestGraveyardLevel = data.highestGraveyardLevel;
			
			PrimaryData.highestFactoryLevel = data.highestFactoryLevel;
			PrimaryData.factorySubBossBeaten = data.factorySubbossBeaten;
			PrimaryData.factorySubBossBeaten2 = data.factorySubbossBeaten2;

			PrimaryData.highestMushroomLevel = data.highestMushroomLevel;
			PrimaryData.mushroomSubBossBeaten = data.mushroomSubbossBeaten;
			PrimaryData.mushroomSubBossBeaten2 = data.mushroomSubbossBeaten2;

			PrimaryData.highestVolcanoLevel = data.highestVolcanoLevel;
			PrimaryData.volcanoSubBossBeaten = data.volcanoSubbossBeaten;
			PrimaryData.volcanoSubBossBeaten2 = data.volcanoSubbossBeaten2;
			
			PrimaryData.highestDragonLevel = data.highestDragonLevel;
			PrimaryData.dragonsBeaten = data.dragonsBeaten;

			PrimaryData.lakeBossBeaten = data.lakeBossBeaten;
			PrimaryData.highestLakeLevel =  data.highestLakeLevel;
			if (data.lakesBeaten!=null){
					PrimaryData.lakesBeaten = data.lakesBeaten;
				}
				else{
					PrimaryData.lakesBeaten = new List<int>();
				}
			PrimaryData.highestSpaceLevel =  data.highestSpaceLevel;
			PrimaryData.lakeSubBossBeaten = data.lakeSubBossBeaten;
			PrimaryData.lakeSubBossBeaten2 = data.lakeSubBossBeaten2;
			PrimaryData.highestCastleLevel = data.highestCastleLevel;
			
			PrimaryData.dwBossBeaten = data.dwBossBeaten;
			
			Stats.RatingClicked = data.ratingClicked;
			Stats.AllTimeForestHighLevel = data.AllTimeForestHighLevel;
			Stats.AllTimeForestHighStage = data.AllTimeForestHighStage;

			Stats.AllTimeCavesHighLevel = data.AllTimeCavesHighLevel;
			Stats.AllTimeCavesHighStage = data.AllTimeCavesHighStage;

			Stats.AllTimeGraveyardHighLevel = data.AllTimeGraveyardHighLevel;
			Stats.AllTimeGraveyardHighStage = data.AllTimeGraveyardHighStage;
			
			Stats.AllTimeMKHighLevel = data.AllTimeMKHighLevel;
			Stats.AllTimeMKHighStage = data.AllTimeMKHighStage;

			Stats.AllTimeVolcanoHighLevel = data.AllTimeVolcanoHighLevel;
			Stats.AllTimeVolcanoHighStage = data.AllTimeVolcanoHighStage;
			
			Stats.TotalSecondsPlayed = data.totalSecondsPlayed;
			Stats.TotalKills = data.TotalKills;
			Stats.totalGPEarned = data.totalGPEarned;
			Stats.totalTimeManaSpent = data.totalTimeManaSpent;
			
			if (data.mostUsedClasses!=null){
					Stats.classesUsed = data.mostUsedClasses;
				}
			if (data.timelinesBeaten!=null){
					Stats.TimelinesBeaten = data.timelinesBeaten;
				}
	        if (data.mostUsedClassCounts!=null){
		        Stats.timesClassesused = data.mostUsedClassCounts;
		        }
			
			Stats.totalRuns = data.totalRuns;
			Stats.highDamageNumber = data.highDamageDealt;
			Stats.highDamageclass = data.highDamageClass;
			Stats.WizardTaps = data.WizardTaps;
			
			RecruitmentBuildingScript.ForestUnlocked = data.forestUnlocked;
			RecruitmentBuildingScript.FactoryUnlocked = data.factoryUnlocked;
			RecruitmentBuildingScript.GraveyardUnlocked = data.graveyardUnlocked;
			RecruitmentBuildingScript.MagicUnlocked = data.magicUnlocked;
			RecruitmentBuildingScript.NestUnlocked = data.nestUnlocked;
			
			// A bed level below 1 sets all four levels of that building to 1 through the chained
			// assignment. The tavern is not checked.
			if (RecruitmentBuildingScript.GraveyardBedQuantityLevel<1){
					RecruitmentBuildingScript.GraveyardStoolLevel = RecruitmentBuildingScript.GraveyardFoodLevel = RecruitmentBuildingScript.GraveyardDrinkLevel = RecruitmentBuildingScript.GraveyardBedQuantityLevel = 1;
				}
			if (RecruitmentBuildingScript.ForestBedQuantityLevel<1){
					RecruitmentBuildingScript.ForestStoolLevel = RecruitmentBuildingScript.ForestFoodLevel = RecruitmentBuildingScript.ForestDrinkLevel = RecruitmentBuildingScript.ForestBedQuantityLevel = 1;
				}
			if (RecruitmentBuildingScript.FactoryBedQuantityLevel<1){			
					RecruitmentBuildingScript.FactoryStoolLevel = RecruitmentBuildingScript.FactoryFoodLevel = RecruitmentBuildingScript.FactoryDrinkLevel = RecruitmentBuildingScript.FactoryBedQuantityLevel = 1;
				}
			if (RecruitmentBuildingScript.NestBedQuantityLevel<1){			
					RecruitmentBuildingScript.NestStoolLevel = RecruitmentBuildingScript.NestFoodLevel = RecruitmentBuildingScript.NestDrinkLevel = RecruitmentBuildingScript.NestBedQuantityLevel = 1;
				}
			if (RecruitmentBuildingScript.MagicBedQuantityLevel<1){			
					RecruitmentBuildingScript.MagicStoolLevel = RecruitmentBuildingScript.MagicFoodLevel = RecruitmentBuildingScript.MagicDrinkLevel = RecruitmentBuildingScript.MagicBedQuantityLevel = 1;
				}
			
			// The inventory size is raised to at least 15.
			InventoryScript.maxInventorySize = data.inventorySize;
			if (InventoryScript.maxInventorySize <15) InventoryScript.maxInventorySize = 15;

			// Both item containers are replaced before the items are rebuilt, so nothing from
			// before the load remains.
			InventoryScript.inventory = new List<Item>();
			StorageScript.inventory = new List<Item>();
			
			// Older snapshots can lack these item lists. Each missing one gets one default entry
			// per item name: not kept, not imbued, tier 1, no skill gem and 0 sockets.
			if (data.itemKeep==null){
					data.itemKeep = new List<bool>();
					for (int i = 0;i<data.itemNames.Count;i++){
							data.itemKeep.Add(false);
						}
				}

			if (data.itemImbued==null){
					data.itemImbued = new List<bool>();
					for (int i = 0;i<data.itemNames.Count;i++){
							data.itemImbued.Add(false);
						}
				}
			
			if (data.itemTiers==null){
					data.itemTiers = new List<int>();
					for (int i = 0;i<data.itemNames.Count;i++){
							data.itemTiers.Add(1);
						}
				}
			
			if (data.itemSockets==null){
					data.itemSkillGemNames = new List<string>();
					data.itemSockets = new List<int>();
					for (int i = 0;i<data.itemNames.Count;i++){
							data.itemSkillGemNames.Add(string.Empty);
							data.itemSockets.Add(0);
						}
				}
			
			// An item goes to storage only when itemLocations exists, has exactly one entry per
			// item and holds 2 at this index. Otherwise every item goes to the inventory, and an
			// inventory item's location is not set here.
			for (int i = 0;i<data.itemNames.Count;i++){
				if (data.itemLocations!=null && data.itemLocations.Count == data.itemNames.Count && data.itemLocations[i]==2){
						Item itemHolder = new Item(data.itemNames[i],data.itemPrefixes[i],data.itemSuffixes[i],Color.white,data.itemTypes[i], data.itemBonuses[i],data.itemQualities[i]);

						itemHolder.Imbued = data.itemImbued[i];
						itemHolder.tier = data.itemTiers[i];
						// BuggedItemCheck runs on every inventory and storage item before its
						// rarity, keep flag, sockets and values are set.
						BuggedItemCheck(itemHolder);
						
						itemHolder.location = 2;
						StorageScript.inventory.Add(itemHolder);
						if (itemHolder.Imbued) itemHolder.rarity = 3;
						itemHolder.MarkedToKeep = data.itemKeep[i];
						itemHolder.AttachedSkillGem = data.itemSkillGemNames[i];
						itemHolder.numSockets = data.itemSockets[i];
						itemHolder.quality = data.itemQualities[i];
						itemHolder.SetEquipmentValues();
						if (data.itemGemstones[i] != string.Empty) itemHolder.gemstone = new Gemstone(int.Parse(data.itemGemstones[i].Split('#')[0]), int.Parse(data.itemGemstones[i].Split('#')[1]));

					}


					else{
						Item itemHolder = new Item(data.itemNames[i],data.itemPrefixes[i],data.itemSuffixes[i],Color.white,data.itemTypes[i], data.itemBonuses[i],data.itemQualities[i]);
						itemHolder.Imbued = data.itemImbued[i];
						itemHolder.tier = data.itemTiers[i];
						BuggedItemCheck(itemHolder);
						
						if (itemHolder.Imbued) itemHolder.rarity = 3;
						
						InventoryScript.inventory.Add(itemHolder);
						
						itemHolder.MarkedToKeep = data.itemKeep[i];
						itemHolder.AttachedSkillGem = data.itemSkillGemNames[i];
						itemHolder.numSockets = data.itemSockets[i];
						itemHolder.quality = data.itemQualities[i];
						itemHolder.SetEquipmentValues();
						if (data.itemGemstones[i] != string.Empty) itemHolder.gemstone = new Gemstone(int.Parse(data.itemGemstones[i].Split('#')[0]), int.Parse(data.itemGemstones[i].Split('#')[1]));


					}
	        }
			
	        // Shop lists are rebuilt only from the saved shop items, and each item's shop code
	        // picks the list.
	        ShopScript.weaponList = new List<Item>();
	        ShopScript.armorList = new List<Item>();
	        ShopScript.accessoryList = new List<Item>();
	        ShopScript.potionList = new List<Item>();
	        
	        for (int i = 0;i<data.shopItemNames.Count;i++){
				switch (data.shopItemLocations[i]){
				case ITEM_LOCATION_WEAPON_SHOP:
					ShopScript.weaponList.Add(new Item(data.shopItemNames[i],data.shopItemPrefixes[i],data.shopItemSuffixes[i],Color.white,data.shopItemTypes[i], data.shopItemBonuses[i],data.shopItemQualities[i]));
					break;
				case ITEM_LOCATION_ARMOR_SHOP:
					ShopScript.armorList.Add(new Item(data.shopItemNames[i],data.shopItemPrefixes[i],data.shopItemSuffixes[i],Color.white,data.shopItemTypes[i], data.shopItemBonuses[i],data.shopItemQualities[i]));
					break;
				case ITEM_LOCATION_ACCESSORY_SHOP:
					ShopScript.accessoryList.Add(new Item(data.shopItemNames[i],data.shopItemPrefixes[i],data.shopItemSuffixes[i],Color.white,data.shopItemTypes[i], data.shopItemBonuses[i],data.shopItemQualities[i]));
					break;
				case ITEM_LOCATION_POTION_SHOP:
					ShopScript.potionList.Add(new Item(data.shopItemNames[i],data.shopItemPrefixes[i],data.shopItemSuffixes[i],Color.white,data.shopItemTypes[i], data.shopItemBonuses[i],data.shopItemQualities[i]));
					break;
				}
	        }
			// Restores the battle flag before deciding which scene to open.
			PrimaryData.inBattle = data.midBattle;
			if (data.midBattle){
			        currentRunLevel = Math.Max(1,PrimaryData.currentLevel-2);
			        currentRunMap = Level.level;
				}
			
			// The save time and its sync flag go to TownScript for both the town and battle paths.
			TownScript.LoadTime = data.dateTime;
			TownScript.LoadTimeSynced = data.timeSynced;

			// Restores the map and target level and loads scene index 2. Unity finishes a
			// non-additive LoadScene in a later frame, so the static run values set after this
			// call are in place before the new scene starts.
			if (data.midBattle){
			        Level.level= (int)data.currentRunMap;
			        Level.SetLevelData(Level.level);
			        MapScript.targetLevel = (int)data.currentRunLevel;
			        SceneManager.LoadScene(2);
			        PrimaryData.loadedInBattle = true;
				        
			        // Run totals are wrapped back into IdleNumbers, and the seasonal amount falls
			        // back to 0 when it is not positive.
			        PrimaryData._currentRunGold = new IdleNumber(data.currentRunGold);
			        PrimaryData._currentRunGems = new IdleNumber(data.currentRunGems);
			        PrimaryData._currentRunTimeMana = new IdleNumber(data.currentRunTimeMana);

			        if (data.currentRunSeasonal>0){
				        	PrimaryData._currentRunSeasonal = new IdleNumber(data.currentRunSeasonal);
							}
						else{
					        PrimaryData._currentRunSeasonal = new IdleNumber(0);
							}
		              
			        // Run XP, health and mana go only to party slots that LoadData filled from
			        // ActiveHero; an empty slot ignores its stored values.
			        if (PrimaryData.hero1!=null) {
			        	PrimaryData.hero1.currentRunXP = new IdleNumber(data.currentRunHero1XP);
				        PrimaryData.hero1.currentHealth = new IdleNumber(data.battlehero1hp);
				        PrimaryData.hero1.currentMana = new IdleNumber(data.battlehero1mp);
			        	}
			        if (PrimaryData.hero2!=null) {
			        	PrimaryData.hero2.currentRunXP = new IdleNumber(data.currentRunHero2XP);
				        PrimaryData.hero2.currentHealth = new IdleNumber(data.battlehero2hp);
				        PrimaryData.hero2.currentMana = new IdleNumber(data.battlehero2mp);
			        	}
			        if (PrimaryData.hero3!=null) {
			        	PrimaryData.hero3.currentRunXP = new IdleNumber(data.currentRunHero3XP);
				        PrimaryData.hero3.currentHealth = new IdleNumber(data.battlehero3hp);
				        PrimaryData.hero3.currentMana = new IdleNumber(data.battlehero3mp);
			        	}
			        if (PrimaryData.hero4!=null) {
			        	PrimaryData.hero4.currentRunXP = new IdleNumber(data.currentRunHero4XP);
				        PrimaryData.hero4.currentHealth = new IdleNumber(data.battlehero4hp);
				        PrimaryData.hero4.currentMana = new IdleNumber(data.battlehero4mp);
			        	}

			        // Loot is sorted into the four run lists by the rarity the Item constructor
			        // gives each item. Rarities other than 0 to 3 are not added to any list.
			        PrimaryData.currentRunCommon = new List<Item>();
			        PrimaryData.currentRunRare = new List<Item>();
			        PrimaryData.CurrentRunLegendary = new List<Item>();
			        PrimaryData.CurrentRunEpic = new List<Item>();
			        if (data.battleItemNames!=null){
			        	for (int i = 0;i<data.battleItemNames.Count;i++){
						        Item newBabyItem = new Item(data.battleItemNames[i],data.battleItemPrefixes[i],data.battleItemSuffixes[i],Color.white,data.battleItemTypes[i], data.battleItemBonuses[i],data.battleItemQualities[i]);
						        if (newBabyItem.rarity==0){
						                PrimaryData.currentRunCommon.Add(newBabyItem);
						                }
						        else if (newBabyItem.rarity==1){
						                PrimaryData.currentRunRare.Add(newBabyItem);
						                }
						        else if (newBabyItem.rarity==2){
						                PrimaryData.CurrentRunLegendary.Add(newBabyItem);
						                }
						        else if (newBabyItem.rarity==3){
						                PrimaryData.CurrentRunEpic.Add(newBabyItem);
						                }
				        	}
			        }

		        }
		        else{
							// On the town path, the resource display and the town map are
							// refreshed from the values just loaded.
							TownScript.SetResourceTextGlobal();
		                BuilderScript.setTownMap();
		                }



	        // Hero stats are recalculated after all equipment, levels and party slots are in
	        // place.
	        PrimaryData.CalculateAllHeroStats();
	        
			// Only the local file path opened a stream.
			if (file!=null) file.Close();
	    }
	    catch (Exception e)
	    {
		    // A failed local load retries with the next attempt number, up to 9. A failure with
		    // cloud bytes, or after attempt 9, shows the "Unable to Load" message instead.
		    if (attemptNumber<9 && clouddata == null){
		    		Debug.Log("Load attempt " + attemptNumber);
				    attemptNumber ++;
				    LoadData(clouddata,attemptNumber);
			    }
			    else{
		    	TextScript.ShowText("Unable to Load","There was a problem accessing your save.  Please contact support@studio.example for help restoring your progress!");
			    	}
	        }
		}
		else{

			// A missing file is also passed on to the next attempt. After attempt 9 a new game
			// starts with empty unlocked hero lists and a start time from IdleTime, or from the
			// device clock when IdleTime.SetTime reports failure.
			if (attemptNumber<9){
		    		Debug.Log("Load attempt " + attemptNumber);
				    attemptNumber ++;
				    LoadData(clouddata,attemptNumber);
				    }
				    else{
					    	Debug.Log ("Save data not found - starting new game.");
						    PrimaryData.unlockedHeroClasses = new List<int>();
							PrimaryData.unlockedHeroLevels = new List<int>();
						    // IdleTime.SetTime returns whether the online time was set; false
						    // falls back to DateTime.Now.
						    if (IdleTime.SetTime()){
				                    PrimaryData.dateTimeAtSceneLoad = IdleTime.GetTime();
				                }
				                else{
				                    Debug.Log("Unable to get internet time.");
				                    PrimaryData.dateTimeAtSceneLoad = System.DateTime.Now;
				                }
					}
	    	}
	}

			/// <summary>
			/// For any item whose suffix contains "Professor", sets the prefix to "Professor's" and
			/// gives the item a new suffix from Item.RandomWeaponSuffix(10000). LoadData calls it
			/// on every inventory and storage item before rarity and values are set.
			/// </summary>
			void BuggedItemCheck(Item i){
							  if (i._suffix.Contains("Professor")){
								  i._prefix = "Professor's";
								  i._suffix = Item.RandomWeaponSuffix(10000);
							  	}			
			}
		}
