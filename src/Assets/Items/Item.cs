using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Item does not override Equals, so list removals such as InventoryScript.inventory.Remove(this)
/// match only this exact instance.
/// </summary>
public class Item
{
	/// <summary>
	/// Hero this item was last equipped to. Equip sets it, and the net stat methods read it to
	/// count set pieces the hero wears. It stays null for items that were never equipped.
	/// </summary>
	public HeroData _hero;
	public bool isNew;
	/// <summary>
	/// Kept flag with no effect inside this class; Copy carries it over to the new item.
	/// </summary>
	public bool MarkedToKeep;
	/// <summary>
	/// Tier scales base stats by tier^3.7 in SetEquipmentValues and affix stat bonuses by
	/// TierModifier. It also enters the affix formulas as (tier-1), appears in tablet names, and
	/// picks the tablet percentage in tabletTierValue. The constructor scales with tier 1, so Copy
	/// sets tier afterwards and calls SetEquipmentValues again.
	/// </summary>
	public int tier=1;
	/// <summary>
	/// Holds one of the category codes below; almost every branch in this class tests it.
	/// </summary>
	public int type; 
	/// <summary>
	/// Selectors for isBetterThan. Any value other than the first three falls through to the
	/// TotalValue comparison.
	/// </summary>
	public const int COMPARE_TREASURE_FIND=1;
	public const int COMPARE_GOLD_FIND=2;
	public const int COMPARE_XP=3;
	public const int COMPARE_TOTAL=4;
	
	/// <summary>
	/// Category codes stored in type. The *Type names below are aliases with identical values, so a
	/// switch cannot list an alias and its original together.
	/// </summary>
	public const int WEAPON=1;
	public const int ARMOUR=2;
	public const int HELMET=3;
	public const int SHIELD=4;
	public const int ACCESSORY=500;
	public const int CONSUMABLE=600;
	public const int TABLET=601;
	public const int MISC=8;
	public const int BOOTS=9;
	public const int WeaponType=WEAPON;
	public const int ArmorType=ARMOUR;
	public const int HelmType=HELMET;
	public const int ShieldType=SHIELD;
	public const int BootType=BOOTS;
	public const int AccessoryType=ACCESSORY;
	public const int PotionType=CONSUMABLE;
	public const int MaterialType=TABLET;
	public const int GOLD=700;
	public const int DAMAGED=701;
	
	/// <summary>
	/// Values for animationType, assigned per weapon in SetEquipmentValues.
	/// </summary>
	public const int ANIMATION_SLASH=0;
	public const int ANIMATION_BLUDGEON=1;
	public const int ANIMATION_CLAW=2;
	public const int ANIMATION_EXPLOSION=3;
	
	/// <summary>
	/// Rarity codes. TextColor maps RARE to cyan and LEGENDARY to yellow. Value and ValueAtBonus
	/// add 8 to their multiplier when rarity is 2, which is LEGENDARY.
	/// </summary>
	public const int COMMON=0;
	public const int RARE=1;
	public const int LEGENDARY=2;
	public const int EPIC=3;
	
	/// <summary>
	/// Codes for equipmentFamily: weapon families 0 to 8, armour in the 10s, boots in the 20s,
	/// helmets in the 30s and shields in the 40s. Accessories store the ACCESSORY code here
	/// instead. HeroCanEquip, TotalValue, AttackTrigger and the value methods branch on these
	/// codes.
	/// </summary>
	public const int SHORTSWORDS=0;
	public const int LONGSWORDS=1;
	public const int AXES=2;
	public const int SPEARS=3;
	public const int STAVES=4;
	public const int WANDS=5;
	public const int MACES=6;
	public const int CLAWS=7;
	public const int BOWS=8;
	public const int LIGHT_ARMOUR=10;
	public const int MEDIUM_ARMOUR=11;
	public const int HEAVY_ARMOUR=12;
	public const int LIGHT_BOOTS=20;
	public const int HEAVY_BOOTS=21;
	public const int LIGHT_HELMET=30;
	public const int HEAVY_HELMET=31;
	public const int LIGHT_SHIELD=40;
	public const int HEAVY_SHIELD=41;
	/// <summary>
	/// Codes for socketable gems; the four aliases below share these two values.
	/// </summary>
	public const int SKILL_GEM=1000;
	public const int GEMSTONE=1001;
	public const int AbilityType=SKILL_GEM;
	public const int ACTIVE_SKILL_GEM=SKILL_GEM;
	public const int GemType=GEMSTONE;
	public const int GEM_STONE=GEMSTONE;
	/// <summary>
	/// Sprite loaded in the constructor, either from Resources or, for gemstones, from
	/// Gemstone.Image.
	/// </summary>
	private Sprite image;
	private Sprite battleImage;
	/// <summary>
	/// Base name with no prefix, suffix or bonus. It is the key for the image table, the stat
	/// table, descriptions, the eternal checks and the localization lookup.
	/// </summary>
	public string _name;
	private string imageName;
	private string battleImageName;
	/// <summary>
	/// Name colour override. TextColor returns any value other than white as is, ahead of the
	/// rarity colours.
	/// </summary>
	public Color textColor;
	/// <summary>
	/// Fallback sprite tint from the constructor; SpriteColor returns it when no name or affix rule
	/// matches. Some rings and all tonics replace it.
	/// </summary>
	private Color color;
	public int rarity;
	public int equipmentFamily;
	/// <summary>
	/// Base level. SetEquipmentValues and the consumable branches set it, and it feeds the affix
	/// formulas, the sale value and the level check in RandomItem.
	/// </summary>
	public double itemLevel;
	/// <summary>
	/// Targeting rules for consumables, set by exact name in the constructor; other item types
	/// leave all three false.
	/// </summary>
	public bool itemRequiresTarget;
	public bool itemCanTargetEnemy;
	public bool itemCanTargetAlly;
	/// <summary>
	/// Set for ores and ingots, which are crafting material rather than items to use.
	/// </summary>
	public bool consumableNotUseable;
	/// <summary>
	/// Hero script using the consumable. All three ProcessConsumable overloads read it for the cast
	/// animation, the Quick Hands passive and the extra turn, so it must be set before any of them
	/// runs.
	/// </summary>
	public HeroScript itemOwner;
	public bool isRanged;
	public int animationType;
	/// <summary>
	/// Affix names, where an empty string means none. Many bonus methods compare them by exact
	/// text, so spellings must match the Random*Prefix and Random*Suffix tables.
	/// </summary>
	public string _suffix="";
	public string _prefix="";
	/// <summary>
	/// Base stats after SetEquipmentValues scaling. Offense, Defense and the net* methods add
	/// affix, imbue and set bonuses when they are read, and they leave these fields unchanged.
	/// </summary>
	private IdleNumber _Offense;
	private IdleNumber _Defense;
	public IdleNumber _Spirit;
	public IdleNumber _Intelligence;
	public IdleNumber _Vitality;
	public IdleNumber _Strength;
	public IdleNumber _Charm;
	public IdleNumber _Luck;
	public IdleNumber _Agility;
	/// <summary>
	/// Agility taken off in the tooltip. Only Heavy Gauntlets set it, and SetEquipmentValues does
	/// not scale it.
	/// </summary>
	public IdleNumber _AgilityPenalty;
	/// <summary>
	/// When true, the parameterless ProcessConsumable leaves the item in the inventory after use;
	/// only Mana Stone sets it.
	/// </summary>
	private bool permConsumable;
	/// <summary>
	/// Enchant level. Gemstones and class tablets reuse it to hold the gem family and the class
	/// modifier, as the constructor, Name and Description read it that way.
	/// </summary>
	public int bonusLevel;
	/// <summary>
	/// Values for location; new items start in INVENTORY.
	/// </summary>
	public const int INVENTORY=1;
	public const int STORAGE=2;
	public const int InventoryLocation=INVENTORY;
	public const int StorageLocation=STORAGE;
	public int location;
	/// <summary>
	/// Imbued items are epic and eternal, and every net stat gains 5 + bonusLevel.
	/// SetEquipmentValues sets this for several named accessories, and Copy carries it over.
	/// </summary>
	public bool Imbued;
	/// <summary>
	/// Socket count; IsSocketed is true above zero. The random generators give one socket with a 1%
	/// chance.
	/// </summary>
	public int numSockets;
	public string AttachedSkillGem="";   //an "active" gem gives a unique skill to the hero that owns the item; this field stores the skill name
	/// <summary>
	/// Gem in this item's socket, or, for a GEMSTONE item, the gem itself; null means there is
	/// none.
	/// </summary>
	public Gemstone gemstone;
	/// <summary>
	/// Quality multiplier produced by RandomItemQuality and capped at 2 there. applyQualityLevel
	/// scales stats by it and treats values of 1.991 or more as perfect.
	/// </summary>
	public double quality=1f;
	
	/// <summary>
	/// Builds an item from a name, affixes, tint, type code, bonus level and quality. bonusLevel
	/// and quality are stored first because SetEquipmentValues scales by them. Stats are zeroed
	/// next, so names missing from its table keep zero stats. The name and image names are set
	/// before the type branches load sprites. For GEMSTONE, the bonus is the gem family and the
	/// quality is its grade.
	/// </summary>
	public Item (string nm, string prefix, string suffix,Color c,int _type,int _bonus, double _quality=1)
	{
		// New items start in the inventory at level 1; the type branches below can raise the
		// level.
		location=Item.INVENTORY;
		textColor = Color.white;
		itemLevel=1d;
		
		bonusLevel = _bonus;
		quality = _quality;
		// Every stat starts at zero, so SetEquipmentValues only has to set the stats a given name
		// uses.
		_Offense = new IdleNumber(0);
		_Defense = new IdleNumber(0);
		_Spirit = new IdleNumber(0);
		_Intelligence = new IdleNumber(0);
		_Agility = new IdleNumber(0);
		_Charm = new IdleNumber(0);
		_Strength = new IdleNumber(0);
		_Vitality = new IdleNumber(0);
		_Luck = new IdleNumber(0);
		_AgilityPenalty = new IdleNumber(0);
		_prefix = prefix;
		_suffix = suffix;
		
		
		// An item built with a prefix or a suffix starts as RARE. The branches below,
		// SetEquipmentValues and the generators' object initialisers can all replace this rarity.
		if(!Imbued)
		{
			if(_prefix!=""||_suffix!="")
				rarity = RARE;
		}
		
		
		_name = nm;
		// Image names come from the static ImageName table, so an unknown name falls back to the
		// Potion1 art.
		imageName = ImageName(nm);
		battleImageName = BattleImageName(nm);
		color = c;
		type = _type;
		
		// Equipment and accessories load their art from the Equipment folder. SetEquipmentValues
		// then gives them stats, which it scales by tier, bonus and quality.
		if(type==HELMET||type==WEAPON||type==SHIELD||type==ARMOUR||type==BOOTS||type==ACCESSORY)
		{
			image = Resources.Load<Sprite>("Equipment/"+imageName);
			SetEquipmentValues();
		}
		else if(type==SKILL_GEM||Imbued)
		{
			image=Resources.Load<Sprite>("Equipment/"+imageName);
			rarity=EPIC;//skill gems are always the best
		}
		else if(type==TABLET)
		{
			// Tablets load from the Consumables folder and end with itemLevel 100 whatever their
			// name.
			image=Resources.Load<Sprite>("Consumables/"+imageName);
			if(_name=="Ancient Tablet"||_name=="Tablet of the Magi")
				itemLevel = 100;
			itemLevel=100;
		}
		else if(type==CONSUMABLE)
		{
			// Consumables set their targeting flags and level by exact name. An unlisted name
			// keeps the defaults: no target, all flags false, and level 1.
			image=Resources.Load<Sprite>("Consumables/"+imageName);
			
			// Mana potions target allies only, while health potions can also target an enemy.
			// ProcessConsumable(EnemyScript) heals the enemy in that case.
			if(nm=="Small Mana Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
			}
			else if(nm=="Small Health Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=true;
				itemCanTargetAlly=true;
			}
			else if(nm=="Health Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=true;
				itemCanTargetAlly=true;
				itemLevel=11d;
			}
			else if(nm=="Mana Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				itemLevel=11d;
			}
			else if(nm=="Large Health Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=true;
				itemCanTargetAlly=true;
				itemLevel=21d;
			}
			else if(nm=="Large Mana Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				itemLevel=21d;
			}
			
			// A second, separate chain: each name is matched once here and once above, and no name
			// appears in both. Tonics are recoloured cyan, which becomes their SpriteColor
			// fallback.
			if(nm=="Small Mana Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				itemLevel=19d;
				color = Color.cyan;
			}
			else if(nm=="Small Health Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				itemLevel=19;
				color = Color.cyan;
			}
			else if(nm=="Health Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				color = Color.cyan;
				itemLevel=35;
			}
			else if(nm=="Mana Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				color = Color.cyan;
				itemLevel=35d;
			}
			else if(nm=="Large Health Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				color = Color.cyan;
				itemLevel=45d;
			}
			else if(nm=="Large Mana Tonic")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				color = Color.cyan;
				itemLevel=45d;
			}
			else if(nm=="Greater Health Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=true;
				itemCanTargetAlly=true;
				itemLevel=31d;
			}
			else if(nm=="Greater Mana Potion")
			{
				itemRequiresTarget=true;
				itemCanTargetEnemy=false;
				itemCanTargetAlly=true;
				itemLevel=31d;
			}
			else if(nm == "Antidotal Mushroom")
			{
				itemRequiresTarget = true;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = true;
				itemLevel = 7d;
			}
			else if(nm == "Numb-Away")
			{
				itemRequiresTarget = true;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = true;
				itemLevel = 14d;
			}
			else if(nm == "Basic Flash Bomb")
			{
				// This bomb needs no target. Its effect, hitting every living enemy, lives in the
				// parameterless ProcessConsumable.
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				itemLevel = 5d;
			}
			else if(nm == "Poison Vial")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				itemLevel = 15d;
			}
			else if(nm == "Mana Stone")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				// permConsumable keeps the Mana Stone in the inventory after the parameterless
				// ProcessConsumable uses it.
				permConsumable = true;
				itemLevel = 25d;
			}
			else if(nm == "Experience Potion")
			{
				itemRequiresTarget = true;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = true;
				itemLevel = 50d;
			}
			else if(nm == "Gold Potion")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				itemLevel = 50d;
			}
			else if(nm == "Eggnog")
			{
				itemRequiresTarget = true;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = true;
				itemLevel = 75d;
			}
			else if(nm == "Mega-Boost Jewel")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				itemLevel = 100d;
			}
			else if(nm == "Sustained Boost Jewel")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				itemLevel = 150d;
			}
			else if(nm == "Iron Ore"||nm.Contains("Ingot")|| nm =="Ascension Ore")
			{
				itemRequiresTarget = false;
				itemCanTargetEnemy = false;
				itemCanTargetAlly = false;
				consumableNotUseable = true;
				itemLevel = 100;
			}
		}
		else if(type==GEMSTONE)
		{
			// Gem grade is capped at 12 before the Gemstone is built, and its sprite comes from
			// Gemstone.Image rather than from Resources.
			if(_quality>12)
				_quality=12;
			gemstone = new Gemstone((int)_bonus,(int)_quality);
			image = Gemstone.Image(gemstone.Family,gemstone.Quality);
			// Gemstones are EPIC (3).
			rarity=3;
		}
		
		// SetEquipmentValues can set Imbued on several named accessories; those items end as EPIC
		// (3) here.
		if(Imbued)
		rarity=3;
	}
	
	/// <summary>
	/// True for the five wearable slot types. Accessories are not included, so callers such as Copy
	/// test ACCESSORY separately.
	/// </summary>
	public bool isEquipment()
	{
		return type==WEAPON||type==ARMOUR||type==SHIELD||type==HELMET||type==BOOTS;
	}
	
	
	/// <summary>
	/// Maps a slot label to its type code. Any other label, null included, falls through to WEAPON.
	/// </summary>
	public static int stringToType(string type)
	{
		switch(type)
		{
		case "Weapon":
			return WEAPON;
		case "Armor":
			return ARMOUR;
		case "Shield":
			return SHIELD;
		case "Boots":
			return BOOTS;
		case "Accessory":
			return ACCESSORY;
		case "Helmet":
			return HELMET;
			
		}
		return WEAPON;
	}
	
	/// <summary>
	/// Gathers class codes from the HeroData tier helpers, adds four fixed codes, and returns one
	/// entry at random. The odds are per list entry, so a code that appears in two sources is twice
	/// as likely. The result becomes a Class Tablet's bonusLevel.
	/// </summary>
	public static int RandomClassModifier()
	{
		List<int> modifiers = new List<int>();
		modifiers.AddRange(HeroData.classesAtOrBelowTier(5));
		modifiers.AddRange(HeroData.beastsAtOrBelowTier(5));
		modifiers.AddRange(HeroData.machinesAtOrBelowTier(5));
		modifiers.AddRange(HeroData.undeadAtOrBelowTier(5));
		modifiers.AddRange(HeroData.dragonsAtOrBelow(10));
		modifiers.AddRange(HeroData.magicAtOrBelow(5));
		modifiers.Add(2003);
		modifiers.Add(2002);
		modifiers.Add(2001);
		modifiers.Add(2000);
		
		return modifiers[PrimaryData.Rand.Next(modifiers.Count)];
	}
	
	/// <summary>
	/// Battle art uses the inventory image name plus _Icon, so it shares the ImageName fallback.
	/// </summary>
	public static string BattleImageName(string itemName)
	{
		return ImageName(itemName)+"_Icon";
	}
	
	/// <summary>
	/// Maps an item name to its sprite file. Several items share art and are told apart by the tint
	/// from SpriteColor. Any name not listed returns Potion1, so a new item needs an entry here as
	/// well as in SetEquipmentValues.
	/// </summary>
	public static string ImageName(string itemName)
	{
		switch(itemName)
		{
		case "Iron Ore":
			return "Metal1";
		case "Ascension Ore":
			return "Metal1";
		case "Ascension Ingot":
			return "Metal2";
		case "Iron Ingot":
			return "Metal2";
		case "Steel Ingot":
			return "Metal2";
		case "Orichalcum Ingot":
			return "Metal2";
		case "Mithril Ingot":
			return "Metal2";
		case "Ancient Tablet":
			return "tablet";
		case "Tablet of the Magi":
			return "tablet";
		case "Tablet of Luster":
			return "tablet";
		case "Tablet of Brawn":
			return "tablet";
		case "Tablet of Ascension":
			return "tablet";
		case "Class Tablet":
			return "tablet";
		case "Mega-Boost Jewel":
			return "gemBlue";
		case "Sustained Boost Jewel":
			return "gemBlue";
		case "Small Mana Potion":
			return "Potion1";
		case "Small Health Potion":
			return "Potion2";
		case "Mana Potion":
			return "Potion4";
		case "Health Potion":
			return "Potion3";
		case "Large Health Potion":
			return "Potion5";
		case "Large Mana Potion":
			return "Potion6";
		case "Greater Health Potion":
			return "Potion7";
		case "Greater Mana Potion":
			return "Potion8";
		case "Antidotal Mushroom":
			return "Mushroom";
		case "Numb-Away":
			return "Numb-Away";
		case "Poison Vial":
			return "PoisonVial";
		case "Mana Stone":
			return "gemBlue";
		case "Small Mana Tonic":
			return "Potion1";
		case "Small Health Tonic":
			return "Potion2";
		case "Mana Tonic":
			return "Potion4";
		case "Health Tonic":
			return "Potion3";
		case "Large Health Tonic":
			return "Potion5";
		case "Large Mana Tonic":
			return "Potion6";
		case "Experience Potion":
			return "Potion9";
		case "Gold Potion":
			return "Potion9";
		case "Eggnog":
			return "Potion9";
		case "Beast's Claw":
			return "Claw1";
		case "Wyrmling Paw":
			return "Claw2";
		case "Dragon Claw":
			return "Claw2";
		case "Basic Flash Bomb":
			return "Bomb1";
		case "Shortsword":
			return "Sword1";
		case "Broad Dagger":
			return "Dagger1";
		case "Dirk":
			return "Dagger2";
		case "Broadsword":
			return "Sword2";
		case "Scimitar":
			return "Sword3";
		case "Iron Sword":
			return "Sword4";
		case "Oak Staff":
			return "Staff1";
		case "Greater Mage Staff":
			return "Staff6";
		case "Lava Staff":
			return "Staff7";
		case "Minor Mage Staff":
			return "Staff2";
		case "Staff of Growth":
			return "Staff3";
		case "Wooden Wand":
			return "Wand2";
		case "Necromancer's Rod":
			return "Wand1";
		case "Acolyte's Wand":
			return "Wand3";
		case "Merlin's Wand":
			return "Wand2";
		case "Handaxe":
			return "Handaxe";
		case "War Axe":
			return "Axe2";
		case "Double Axe":
			return "Axe3";
		case "Dwarven Axe":
			return "Axe5";
		case "Spear":
			return "Spear1";
		case "Javelin":
			return "Spear2";
		case "Trident":
			return "Spear4";
		case "Midas' Spear":
			return "Spear3";
		case "Morning Star":
			return "Mace2";
		case "Mace":
			return "Mace1";
		case "Hammer":
			return "Mace3";
		case "Dragon Tooth":
			return "Dagger3";
		case "Soul Slicer":
			return "Sword8";
		case "Bone Crusher":
			return "Mace4";
		case "Staff of Divinity":
			return "Staff5";
		case "Shaman's Conduit":
			return "Staff4";
		case "Halberd of the Mountain":
			return "Halberd1";
		case "The Spark":
			return "Sword7";
		case "The Pendulum":
			return "Axe4";
		case "Blood Blade":
			return "Sword5";
		case "Excalibur":
			return "Sword6";
		case "Excalibur II":
			return "Sword6";
		case "Katana":
			return "Sword9";
		case "Poignard":
			return "Dagger4";
		case "Bardiche":
			return "Halberd2";
		case "Twin Fang":
			return "Dagger5";
		case "Shortbow":
			return "Ranged1";
		case "Yew Bow":
			return "Ranged2";
		case "Elven Bow":
			return "Ranged3";
		case "Titan Bow":
			return "Ranged4";
		case "Fur Coat":
			return "FurCoat";
		case "Enchanted Tunic":
			return "Armor3";
		case "Apprentice's Robe":
			return "Armor2";
		case "Chainmail Tunic":
			return "Armor4";
		case "Leather Pauldrons":
			return "Armor5";
		case "Half Platemail":
			return "Armor6";
		case "Full Platemail":
			return "Armor7";
		case "Dwarven Cuirass":
			return "Armor13";
		case "Thor's Breastplate":
			return "Armor13";
		case "Golden Breastplate":
			return "Armor12";
		case "King's Mantle":
			return "Armor8";
		case "Knight's Wall":
			return "Armor9";
		case "Vivirax's Cloak":
			return "Armor10";
		case "Ghostly Curtain":
			return "Armor11";
		case "Horned Helm":
			return "Helmet4";
		case "Chain Coif":
			return "Helmet2";
		case "Leather Hood":
			return "Helmet3";
		case "Leather Collar":
			return "Collar";
		case "Wyrmhide Collar":
			return "Collar";
		case "Cerberus' Collar":
			return "Collar3";
		case "Gold Plated Collar":
			return "Collar2";
		case "Knight's Helm":
			return "Helmet1";
		case "Rogue's Hood":
			return "Helmet5";
		case "Lancelot's Visage":
			return "Helmet6";
		case "Helm of the Gladiator":
			return "Helmet7";
		case "Sandals":
			return "Boots2";
		case "Leather Jackboots":
			return "Boots1";
		case "Wyrmhide Boots":
			return "Boots3";
		case "Plated Jackboots":
			return "Boots4";
		case "Ice Talons":
			return "Boots5";
		case "Goblin Boots":
			return "Boots5";
		case "Boots of Avarice":
			return "Boots6";
		case "Round Shield":
			return "Shield3";
		case "Buckler":
			return "Shield5";
		case "Targe":
			return "Shield8";
		case "Iron Shield":
			return "Shield1";
		case "Kite Shield":
			return "Shield2";
		case "Knight's Shield":
			return "Shield4";
		case "Minor Aegis":
			return "Shield6";
		case "Victor's Target":
			return "Shield7";
		case "Sir Duck's Shield":
			return "Shield9";
		case "Komi's Armor":
			return "Armor14";
		case "Zoltan's Vengeance":
			return "Sword10";
		case "Light Gauntlets":
			return "Gloves1";
		case "Heavy Gauntlets":
			return "Gloves2";
		case "Ring of Wit":
			return "Ring1";
		case "Flashy Ring":
			return "Ring1";
		case "Ring of Twilight":
			return "Ring1";
		case "Ring of Vigor":
			return "Ring1";
		case "Ring of Retribution":
			return "Ring1";
		case "Diamond Ring":
			return "Ring1";
		case "Ring of Health":
			return "Ring1";
		case "Ring of Faith":
			return "Ring1";
		case "Ring of Shielding":
			return "Ring1";
		case "Ring of the Green Shaman":
			return "Ring2";
		case "Ring of the Sloth King":
			return "Ring2";
		case "Mana Master's Ring":
			return "Ring4";
		case "Gizzard Girdle":
			return "Ring3";
		case "Butterfly Wings":
			return "Necklace1";
		case "Charon's Coin":
			return "coin";
		case "Charon's Green Coin":
			return "coin";
		case "Ring of Moments":
			return "Ring3";
		case "Ring of Destiny":
			return "Ring4";
		case "Swordsman's Honor":
			return "Necklace1";
		case "Crucifix":
			return "Necklace1";
		case "Active Skill Gem":
			return "ActiveSkillGem";
		case "Passive Skill Gem":
			return "PassiveSkillGem";
		case "Pumpkin Helm":
			return "PumpkinHelmet";
		case "Pumpkin Shield":
			return "PumpkinShield";
		case "Pumpkin Boots":
			return "PumpkinBoots";
		case "Pumpkin Armor":
			return "PumpkinArmor";
		case "Elven Greaves":
			return "ElvenGreaves";
		case "Elven Helm":
			return "ElvenHelm";
		case "Elven Chestplate":
			return "ElvenArmor";
		case "Candy Cane":
			return "CandyCane";
		}
		return "Potion1";
	}
	
	/// <summary>
	/// Names kept out of multi-sell; all of them are potions or jewels with run-wide or boost
	/// effects.
	/// </summary>
	public bool NoMultiSell()
	{
		return _name=="Gold Potion"||_name=="Experience Potion"||_name=="Eggnog"||_name=="Mega-Boost Jewel"||_name=="Sustained Boost Jewel";
	}
	
	/// <summary>
	/// Tint for the item's sprite. Rules are tested top to bottom and the first match wins, so a
	/// named item keeps its own colour whatever its affixes. Affix rules come next, and the
	/// constructor colour is the fallback. Example: a Flaming weapon with suffix Venom hits the
	/// Venom rule (green) before it reaches Flaming.
	/// </summary>
	public Color SpriteColor()
	{
		if(_name=="Goblin Boots"||_name=="Charon's Green Coin")
			return Color.green;
		if(_name=="Eggnog")
			return new Color(0.9f,0.85f,0.6f);
		if(_name=="Crucifix")
			return Color.blue;
		// The metal rules use Contains, so any name holding these phrases gets the same tint.
		if(_name.Contains("Ascension Ore"))
			return new Color(0.5f,0.5f,0.5f,0.5f);
		if(_name.Contains("Ascension Ingot"))
			return new Color(0.5f,0.5f,0.5f,0.5f);
		if(_name.Contains("Orichalcum Ingot"))
			return new Color(1,0.66f,0.66f);
		if(_name.Contains("Steel Ingot"))
			return new Color(0.5f,0.5f,0.5f);
		if(_name.Contains("Mithril Ingot"))
			return new Color(0.33f,0.33f,1);
		if(_name=="Mega-Boost Jewel")
			return new Color(0.2f,1,0);
		if(_name=="Sustained Boost Jewel")
			return new Color(1,0.2f,0);
		if(_name=="Ancient Tablet")
			return new Color(1,0.8f,0);
		if(_name=="Tablet of the Magi")
			return new Color(0.5f,0.2f,0.9f);
		if(_name=="Tablet of Brawn")
			return new Color(1,0.2f,0.2f);
		if(_name=="Tablet of Luster")
			return new Color(1,1,0.4f);
		if(_name=="Tablet of Ascension")
			return new Color(0.8f,0.2f,0.7f);
		if(_name=="Class Tablet")
			return Color.green;
		if(_name=="Dragon Claw")
			return Color.green;
		// Name() returns the localized, affixed display name with any +bonus in front, so these
		// tests read the full display name rather than _name.
		if(Name().Contains("Gold Potion"))
			return new Color(1,1,0,1);
		if(Name().Contains("Experience Potion"))
			return new Color(0,1,0,1);
		if(Name().Contains("Sloth King"))
			return Color.gray;
		if(Name().Contains("Gizzard Girdle"))
			return Color.yellow;
		if(Name().Contains("Butterfly Wings"))
			return new Color(1,0.5f,0.5f,0.4f);
		if(Name().Contains("Mana Master's Ring"))
			return Color.cyan;
		if(Name().Contains("Midas"))
			return new Color(0.81f,0.6f,0.21f);
		// Affix tints start here. They apply only when no name rule above has matched, and prefix
		// and suffix rules are interleaved, so the earlier line wins when an item has both.
		if(_prefix=="Momentous"||_suffix=="Eons"||_prefix=="Diamond")
			return Color.cyan;
		if(_prefix=="Tiger's")
			return new Color(1,0.55f,0);
		if(_prefix=="Dimensional")
			return new Color(1,0.5f,0.5f);
		if(_prefix=="Phasal")
			return new Color(0.5f,0.5f,1,0.5f);
		if(_prefix=="Eternal")
			return new Color(0.5f,1,1);
		if(_suffix=="Time")
			return new Color(0.5f,1,1);
		if(_suffix=="Venom"||_suffix=="the Serpent")
			return Color.green;
		if(_prefix=="Flaming")
			return new Color(1,0.8f,0,1);
		if(_suffix=="Greed")
			return new Color(0.83137255f,0.68627451f,0.21568628f);
		if(_prefix=="Looter's")
			return new Color(0.83137255f,0.68627451f,0.21568628f);
		if(_suffix=="the Colossus")
			return Color.gray;
		if(_suffix=="Darkness")
			return Color.blue;
		if(_suffix=="Light")
			return Color.yellow;
		if(_suffix=="Holy War")
			return Color.yellow;
		if(_prefix=="Natural")
			return Color.green;
		if(_prefix=="Modified")
			return Color.gray;
		if(_prefix=="Massive")
			return Color.red;
		if(_prefix=="Lucrative")
			return Color.yellow;
		if(_suffix=="Merchants")
			return Color.yellow;
		if(_prefix=="Vicious")
			return Color.red;
		if(_prefix=="Spiked")
			return Color.red;
		if(_suffix=="Deception")
			return new Color(1,0.75f,0.75f);
		if(_suffix=="the Nether")
			return new Color(1,1,1,0.5f);
		if(_suffix=="Replenishing")
			return new Color(0.5f,1,0.6f);
		if(_suffix=="Might")
			return new Color(0.9f,0.3f,0.2f);
		if(_suffix=="Plumage")
			return new Color(1,0.7f,0.7f);
		
		return color;
	}
	
	/// <summary>
	/// Decides whether the item is eternal. Eternal covers certain named items, whole categories
	/// (tablets, gemstones, skill gems), ingots, ores, boost jewels, the seasonal sets, the Eternal
	/// prefix or Time suffix, and imbued items. TimeManaOnSell returns zero for anything not
	/// eternal.
	/// </summary>
	public bool isEternal()
	{
		if(_name == "Excalibur II"||_name=="Dragon Claw"||_name=="Merlin's Wand"||_name=="Thor's Breastplate" ||_name=="Butterfly Wings"||_name=="Goblin Boots")
			return true;
		if(type == TABLET || type == GEMSTONE || type == SKILL_GEM)
			return true;
		
		if(Name().Contains("Ingot")||_name=="Eggnog")
			return true;
		if(_name=="Iron Ore"||_name =="Ascension Ore")
			return true;
		if(Name().Contains("Mega-Boost")||Name().Contains("Sustained Boost"))
			return true;
		if(Name().Contains("Pumpkin"))
			return true;
		// Every Elven piece counts except the Elven Bow, an ordinary weapon; Candy Cane is the
		// other seasonal item.
		if((Name().Contains("Elven")&&_name != "Elven Bow")||_name == "Candy Cane")
			return true;
		
		if(_prefix=="Eternal"||_suffix=="Time")
			return true;
		
		if(Imbued)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Picks the name colour in priority order: imbued orange, eternal-affix magenta, skill-gem
	/// green, any non-white override, then rarity. Common and epic items with no override fall
	/// through to textColor, which is white by default.
	/// </summary>
	public Color TextColor()
	{
		if(Imbued)
			return new Color(1,0.66f,0.25f);
		if(_prefix=="Eternal"||_suffix=="Time")
			return Color.magenta;
		if(_name.Contains("Skill Gem"))
			return Color.green;
		if(textColor != Color.white)
			return textColor;
		
		if(rarity == RARE)
			return Color.cyan;
		if(rarity == LEGENDARY)
			return Color.yellow;
		
		return textColor;
	}
	
	/// <summary>
	/// Rolls a drop category and hands off to the matching generator. When the result's itemLevel
	/// exceeds MaxLevel, the whole roll repeats with MaxLevel raised by one. Example: a Legendary
	/// roll at MaxLevel 2 can return Midas' Spear (level 7); it fails the check, and the roll
	/// repeats at 3, 4 and so on until one fits.
	/// </summary>
	public static Item RandomItem(double MaxLevel, int rarity)
	{
		// Placeholder only; every case of the switch below replaces it.
		Item i = new Item("Broadsword","","",Color.white,WEAPON,0, 1d);
		// magnitude is the number of categories. It is 7 normally and 8 from MaxLevel 75, with a
		// 3.5% chance scaled by treasure find; the eighth category is the Iron Ore case.
		int magnitude = 7;
		if(MaxLevel >= 75 && PrimaryData.Rand.NextDouble()<0.035*(1+TempleTimeScript.TreasureFind()))
		{
			magnitude = 8;
		}
		switch(PrimaryData.Rand.Next(magnitude)) //equipment is most common drop
		{
		case 0:
			i=RandomWeapon(MaxLevel,rarity);
			break;
		case 1:
			i=RandomArmor(MaxLevel,rarity);
			break;
		case 2:
			i=RandomHelmet(MaxLevel,rarity);
			break;
		case 3:
			i=RandomShield(MaxLevel,rarity);
			break;
		case 4:
			i=RandomBoots(MaxLevel,rarity);
			break;
		case 5:
			i=RandomAccessory(MaxLevel,rarity);
			break;
		case 6:
			i=RandomConsumable(MaxLevel,rarity);
			break;
		case 7:
			i=new Item("Iron Ore","","",Color.white,CONSUMABLE,0, 1d);
			break;
			
		}
		
		// The retry passes the raised cap down to every generator, so later attempts can draw from
		// wider pools.
		if(i.itemLevel <= MaxLevel)
			return i;
		return RandomItem(MaxLevel+1,rarity);
	}
	
	/// <summary>
	/// Starts from the stored base defense and adds flat prefix and suffix defense. It then
	/// multiplies by a collection-rank factor for this name: rank 3 gives 1.2, rank 4 gives 1.5,
	/// rank 5 or more gives 2. Example: base 10 with Reinforced (+5) at rank 4 gives 15 × 1.5 =
	/// 22.5.
	/// </summary>
	public IdleNumber Defense()
	{
		IdleNumber i = new IdleNumber(_Defense);
		i.AddNumber(PrefixBonusDefense());
		i.AddNumber(SuffixBonusDefense());
		
		int rank=CollectionData.Rank(5,_name);
		if(rank>4)
			i.MultiplyBy(2f);
		else if(rank>3)
			i.MultiplyBy(1.5f);
		else if(rank>2)
			i.MultiplyBy(1.2f);
		
		return i;
	}
	
	   /// <summary>
	   /// Base offense plus percentage bonuses from prefix, suffix and any socketed gem, each taken
	   /// as a percent of the base. Example: base 20 with Sharp at bonusLevel 0 and tier 1 (20%)
	   /// gives 20 + 4 = 24. Unlike Offense, no Massive or collection-rank factor is applied.
	   /// </summary>
	   public IdleNumber NetOffense()
    {
        IdleNumber netOffense = new IdleNumber(_Offense);
		netOffense.AddNumber(PrefixBonusDamage().toDouble()/100d * _Offense.toDouble());
        netOffense.AddNumber(SuffixBonusDamage().toDouble() / 100 * _Offense.toDouble());
        if(gemstone!=null)
        {
           netOffense.AddNumber(gemstone.DamagePercent()/100d * _Offense.toDouble());
        }
        return netOffense;
    }
	
	/// <summary>
	/// Scales base offense by 0.6 for the Massive prefix, whose tooltip says normal attacks hit
	/// every enemy. It then applies the same collection-rank factors as Defense. Example: base 50,
	/// Massive, rank 5 gives 50 × 0.6 × 2 = 60.
	/// </summary>
	public IdleNumber Offense()
	{
		double massiveModifier=1;
		
		if(_prefix=="Massive")
			massiveModifier=0.6;
		
		int rank=CollectionData.Rank(5,_name);
		if(rank>4)
			massiveModifier*=2f;
		else if(rank>3)
			massiveModifier*=1.5f;
		else if(rank>2)
			massiveModifier*=1.2f;
		
		return new IdleNumber(_Offense.toDouble()*massiveModifier);
	}
	
	/// <summary>
	/// Builds the affix part of the tooltip, each line starting with a newline, in a fixed order:
	/// damage, stats, then special effects. A line is added only when its value passes a threshold,
	/// so an item with no bonuses returns an empty string.
	/// </summary>
	public string PreSuffixDescription()
	{
		string text="";
		// Phasal gets its own RANDOM line because PrefixBonusDamageElement rolls a new element on
		// every call; the loop below excludes it.
		if(_prefix == "Phasal")
			text+="\n+"+PrefixBonusDamage().StringVersionC()+"% <RANDOM> Damage";
	
        // Elements 1 to 8 are visited in turn, and prefix and suffix damage of the same element
        // merge into one line. Example: Sharp at 20% (element 1) and suffix Pain at 25% (element
        // 6) give two lines. Two bonuses sharing an element give one line with their sum.
        for (int i = 1; i < 9; i++)
        {
            IdleNumber bonusDamageElement = new IdleNumber(0);
            // Bonuses under 1% are left out.
            if (PrefixBonusDamage().IsGreaterThanOrEqualTo(1) && PrefixBonusDamageElement().trait == i && _prefix != "Phasal")
            {
                bonusDamageElement.AddNumber(PrefixBonusDamage());
            }

            if (SuffixBonusDamage().IsGreaterThanOrEqualTo(1) && SuffixBonusDamageElement().trait == i)
            {
                bonusDamageElement.AddNumber(SuffixBonusDamage());
            }

            if (bonusDamageElement.IsGreaterThanOrEqualTo(1))
            {
                text += "\n+" + bonusDamageElement.StringVersionC() + "% <" + ElementalTrait.elementName(i) + "> Damage";
            }
        }

        if (_prefix == "Adaptable")
		{
			text+="\nThis item may be equipped by most classes, but is 50% less effective.";
		}
		
		// Net stats are read once here, because each call can walk the hero's equipment for set
		// bonuses.
		double netStrength = this.netStrength();
		double netAgility = this.netAgility();
		double netIntelligence = this.netIntelligence();
		double netSpirit = this.netSpirit();
		double netCharm = this.netCharm();
		double netLuck = this.netLuck();
		double netVitality = this.netVitality();
		double allStatsBonus = 0;
		// When all seven stats are positive (agility after its penalty), the smallest is shown as
		// a bonus to all stats and subtracted from each stat line below. Example: stats 10, 4, 6,
		// 4, 8, 5, 4 show 'All Stats 4', then lines only for the amounts above 4.
		if(netStrength > 0 && netVitality > 0 && netAgility-_AgilityPenalty.toDouble() > 0 && netIntelligence > 0 && netLuck > 0 && netCharm > 0 && netSpirit > 0)
		{
			List<double> stats = new List<double> {netStrength,netVitality,netAgility-_AgilityPenalty.toDouble(),netCharm,netSpirit,netIntelligence,netLuck};
			allStatsBonus = stats.OrderBy(x => x).ElementAt(0);
			text+="\nBonus to All Stats: "+new IdleNumber(allStatsBonus).StringVersionC();
		}
		if(netStrength-allStatsBonus > 0)
		{
			text+="\nStrength Bonus: "+new IdleNumber(netStrength - allStatsBonus).StringVersionC();
		}
		if(netVitality-allStatsBonus > 0)
		{
			text+="\nVitality Bonus: "+new IdleNumber(netVitality-allStatsBonus).StringVersionC();
		}
		// A penalty larger than agility shows as a negative line, truncated to an integer.
		// Otherwise the penalty is taken off agility before the normal agility line.
		if(netAgility >= _AgilityPenalty.toDouble())
		{
			netAgility = netAgility-_AgilityPenalty.toDouble();
		}
		else
		{
			text += "\nAgility Bonus: -"+(int)(_AgilityPenalty.toDouble()-netAgility);
		}
		if(netAgility-allStatsBonus > 0)
		{
			text+="\nAgility Bonus: "+new IdleNumber(netAgility-allStatsBonus).StringVersionC();
		}
		if(netSpirit-allStatsBonus > 0)
		{
			text+="\nSpirit Bonus: "+new IdleNumber(netSpirit-allStatsBonus).StringVersionC();
		}
		if(netIntelligence-allStatsBonus > 0)
		{
			text+="\nIntelligence Bonus: "+new IdleNumber(netIntelligence-allStatsBonus).StringVersionC();
		}
	   if(netCharm-allStatsBonus > 0)
		{
			text+="\nCharm Bonus: "+new IdleNumber(netCharm-allStatsBonus).StringVersionC();
		}
	   if(netLuck-allStatsBonus > 0)
		{
			text+="\nLuck Bonus: "+new IdleNumber(netLuck-allStatsBonus).StringVersionC();
		}
		
		// Gemstone stat bonuses are percentages, so a percent sign is appended to the end of the
		// text built so far.
		if(type==GEMSTONE)
		{
			text+="%";
		}
		
		if(Name().Contains("Gizzard Girdle"))
		{
			text+="\nGrants immunity to all Status Effects.";
		}
		
		// Butterfly Wings shows a dodge line in place of an immunity line; other items are checked
		// only for poison immunity here.
		if(Name().Contains("Butterfly Wings"))
		{
			text+="\nGrants a strong chance to dodge attacks.";
		}
		else if(GrantsImmunity(StatusEffect.POISON))
			text+="\nGrants immunity to <POISON>";
		
		if(BonusDodge()>0)
			text+="\n+"+BonusDodge()*100f+"% Chance to Dodge";
		
		// Flat gold from prefix and suffix is summed into one line.
		IdleNumber flatGoldBonus=new IdleNumber(0);
		flatGoldBonus.AddNumber(SuffixFlatGoldBonus());
		flatGoldBonus.AddNumber(PrefixFlatGoldBonus());
		if(flatGoldBonus.IsGreaterThanOrEqualTo(1))
			text+="\n+"+flatGoldBonus.StringVersionC()+" to Gold Found";
		
		// healthRegen is reused as a scratch total for three separate lines: HP regen,
		// cooldown-skip chance, and the time mana mini-boss chance.
		double healthRegen=0f;
		healthRegen += PrefixHealthRegen();
		healthRegen += SuffixHealthRegenPercentage();
		if(healthRegen>0)
			text+="\n+"+new IdleNumber(healthRegen).StringVersionC()+"% HP Regeneration";
		
		healthRegen=0f;
		healthRegen += PrefixMPRegen();
		healthRegen += SuffixMPRegenPercentage();
		if(healthRegen>0)
			text+="\n+"+new IdleNumber(healthRegen).StringVersionC()+"% Chance to Skip 1 Cooldown Turn";
		
		healthRegen = 0f;
		healthRegen += TMBossChanceBonus();
		if(healthRegen>0)
			text+="\n+"+(healthRegen*100f).ToString("0.00")+"% Chance for Time Mana Mini-Bosses";
			
		// multiplier is reused the same way. Multiplicative effects start from 1 and show only
		// above 1; additive ones start from 0 and show only above 0.
		float multiplier = 1;
		multiplier *= SuffixHealingSkillMultiplier();
		if(multiplier>1)
			text+="\n"+multiplier+"x Multiplier for Healing Skills";
		
		multiplier=0;
		multiplier += PrefixXPPercentBonus()+(float)SuffixXPPercentBonus();
		if(multiplier>0)
			text+="\n+"+multiplier*100f+"% XP Earned";
		
		multiplier = 0;
		multiplier += (float)SuffixTPPercentBonus();
		if(multiplier>0)
			text+="\n+"+(multiplier*100f).ToString("0.00")+"% Bonus from Training Points";
		
		multiplier = PrefixBoostAddition();
		if(multiplier>0)
			text+="\n"+multiplier*100f+"% Additional Boost when any Boost is active";
		
		// These percents are cut to one decimal place: 0.05 × 1000 = 50, truncated to an integer,
		// then divided by 10 gives 5%.
		multiplier = 0;
		multiplier += PrefixLifeLeachPercent();
		if(multiplier>0)
			text+="\n"+(int)(multiplier*1000f)/10d + "% Life Leech";
		
		multiplier = 0;
		multiplier += prefixSkillPowerBonus()+suffixSkillPowerBonus();
		if(multiplier>0)
			text+="\n+"+(int)(multiplier*1000f)/10d+"% Skill Power";
		
		multiplier = 0;
		multiplier += PrefixGoldPercentBonus();
		if(multiplier>0)
			text+="\n+"+(int)(multiplier*1000f)/10d+"% Gold Found";
		
		multiplier = 0;
		multiplier += PrefixAggroBonus();
		if(multiplier>0)
			text+="\nIncreased chance to be Targeted";
		
		multiplier = 0;
		multiplier+=PrefixTreasureFindBonus();
		if(multiplier>0)
		{
			text +="\n+"+(PrefixTreasureFindBonus()*100).ToString()+ "% Treasure Find";
		}
		
		multiplier = 1;
		multiplier *= SuffixNatureDefenseMultiplier();
		if(multiplier>1)
			text+="\n"+multiplier+"x to Character Defense against <Nature>";
		
		// TMMultiplier returns 1 when nothing applies, so this line shows only the part above 1,
		// as a percent.
		multiplier = (float)TMMultiplier();
		if(multiplier>1)
			text+="\n+"+((multiplier-1f)*100f).ToString("0.00")+"% to Time Mana earned";
			
		if(PrefixSpikeBonus().IsGreaterThanOrEqualTo(1))
			text+="\nReturns "+PrefixSpikeBonus().StringVersionC()+"% of enemy's attack damage";
		
		// Effects with no numeric value are described by matching the affix names directly.
		switch(_prefix)
		{
		case "Precise":
			text+="\n+5% Critical Hit Chance";
			break;
		case "Massive":
			text+="\nNormal attacks target all enemies";
			break;
		}
		switch(_suffix)
		{
		case "Venom":
			text+="\nModerate chance to inflict <Poison>";
			break;
		case "the Serpent":
			text+="\nVery High chance to inflict <Poison>";
			break;
		case "Deception":
			text+="\nSlight chance to inflict <Charm>";
			break;
		case "Quick Strikes":
			text+="\nNormal attacks hit twice";
			break;
		}
		
		// The same Eternal-or-Time test appears in isEternal and TextColor, so the three must
		// change together.
		if(_prefix == "Eternal"||_suffix=="Time")
			text+="\nRemains after performing a Time Warp";
		
		
		return text;
	}
	
	/// <summary>
	/// Extra fraction added to an active speed boost: 0.1 for Ring of Moments and 0.05 for the
	/// Dimensional prefix. The name rule is checked first and returns before the prefix is tested.
	/// </summary>
	public float PrefixBoostAddition()
	{
		if(Name().Contains("Ring of Moments"))
			return 0.1f;
		
		if(_prefix.Contains("Dimensional"))
			return 0.05f;
		
		return 0;
	}
	
	/// <summary>
	/// Critical chance bonus: Dragon Tooth gives 0.2 and returns before any prefix is read; Precise
	/// gives 0.05.
	/// </summary>
	public float PrefixCriticalHitChanceBonus()
	{
		if(Name().Contains("Dragon Tooth"))
			return 0.2f;
		switch(_prefix)
		{
		case "Precise":
			return 0.05f;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// HP regen percent for two named legendaries: 2 + bonusLevel^0.25. Example: bonusLevel 16
	/// gives 2 + 2 = 4.
	/// </summary>
	public double PrefixHealthRegen()
	{
		if(_name == "Ring of the Green Shaman")
			return 2 + Math.Pow(bonusLevel,0.25);
		if(_name == "Staff of Growth")
			return 2 + Math.Pow(bonusLevel,0.25);
		return 0;
	}
	
	/// <summary>
	/// Cooldown-skip percent for Shaman's Conduit: 2 + bonusLevel^0.37, which is 2 at bonusLevel 0.
	/// </summary>
	public double PrefixMPRegen()
	{
		if(_name == "Shaman's Conduit")
			return 2 + Math.Pow(bonusLevel,0.37);
		
		return 0;
	}
	
	/// <summary>
	/// Percent bonus damage. Gemstones return their own damage percent. Otherwise a named-item base
	/// goes into temp, and the prefix adds its own amount on top. The tier term uses integer
	/// division. Example: Flaming, bonusLevel 6, tier 2 gives 20 + 6 + (1×6)/3 = 28.
	/// </summary>
	public IdleNumber PrefixBonusDamage()
	{
		double temp=0f;
		if(type==GEMSTONE)
		{
			 return new IdleNumber(gemstone.DamagePercent());
		}
		if(_name == "Boots of Avarice")
			temp = bonusLevel+(tier-1)*((double)bonusLevel/3d)+Math.Pow(PrimaryData._gold.toDouble(),0.1)*5;
		if(_name == "Zoltan's Vengeance")
			temp = 40+bonusLevel*2+(tier-1)*bonusLevel/2;
		if(_name == "Ring of Twilight")
			temp = 15 + bonusLevel+(tier-1)*bonusLevel/3;
		if(_name == "Ice Talons")
			temp = 10+bonusLevel+(tier-1)*bonusLevel/3;
		if(_name == "Soul Slicer")
			temp = 15+bonusLevel*2+(tier-1)*bonusLevel/2;
		if(_name == "Staff of Divinity")
			temp = 25 + bonusLevel*2+(tier-1)*bonusLevel/2;
		if(_name == "The Spark")
			temp = 40 + bonusLevel*2+(tier-1)*bonusLevel/2;
		if(_name == "Ghostly Curtain")
			temp = 15 + bonusLevel*2+(tier-1)*bonusLevel/2;
		
		switch(_prefix)
		{
		case "Flaming":
			return new IdleNumber(temp + 20 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Sharp":
			return new IdleNumber(temp + 20 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Modified":
			return new IdleNumber(temp + 20 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Natural":
			return new IdleNumber(temp + 20 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Phasal":
			return new IdleNumber(temp + 30 + bonusLevel*2+(tier-1)*bonusLevel/2);
		default:
			return new IdleNumber(temp);
		}
	}
	
	/// <summary>
	/// Flat defense from defensive prefixes as a share of base defense, with 1 as the floor: Sturdy
	/// a third, Reinforced a half, Stalwart and Dimensional 0.66. Example: base 9 with Sturdy gives
	/// 3, and base 2 with Sturdy gives 1.
	/// </summary>
	public IdleNumber PrefixBonusDefense()
	{
		switch(_prefix)
		{
		case "Sturdy":
			return _Defense.GetDividedBy(3).IsGreaterThanOrEqualTo(1)?_Defense.GetDividedBy(3):new IdleNumber(1);
		case "Reinforced":
			return _Defense.GetDividedBy(2).IsGreaterThanOrEqualTo(1)?_Defense.GetDividedBy(2):new IdleNumber(1);
		case "Stalwart":
			return _Defense.toDouble()*0.66 >= 1 ? new IdleNumber(_Defense.toDouble()*0.66):new IdleNumber(1);
		case "Dimensional":
			return _Defense.toDouble()*0.66 >= 1 ? new IdleNumber(_Defense.toDouble()*0.66):new IdleNumber(1);
		case "Diamond":
			return _Defense.toDouble()*0.5 >= 1 ? new IdleNumber(_Defense.toDouble()):new IdleNumber(1);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Element of the prefix damage from PrefixBonusDamage, chosen by name first and by prefix
	/// second. The default, 1, is also returned for items with no damage bonus. Phasal returns a
	/// freshly rolled element on each call.
	/// </summary>
	public ElementalTrait PrefixBonusDamageElement()
	{
		if(type==GEMSTONE)
		{
			return gemstone.DamageType();
		}
		if(_name == "Boots of Avarice")
			return new ElementalTrait(5);
		if(_name == "Ring of Twilight")
			return new ElementalTrait(5);
		if(_name == "Ice Talons")
			return new ElementalTrait(2);
		if(_name == "Zoltan's Vengeance")
			return new ElementalTrait(2);
		if(_name == "Soul Slicer")
			return new ElementalTrait(3);
		if(_name == "Staff of Divinity")
			return new ElementalTrait(5);
		if(_name == "The Spark")
			return new ElementalTrait(2);
		switch(_prefix)
		{
		case "Flaming":
			return new ElementalTrait(2);
		case "Sharp":
			return new ElementalTrait(1);
		case "Modified":
			return new ElementalTrait(4);
		case "Natural":
			return new ElementalTrait(7);
		case "Phasal":
			return ElementalTrait.RandomElement();
		default:
			return new ElementalTrait(1);
		}
	}
	
	/// <summary>
	/// Prefixes inflict no status; the suffix methods below handle poison and charm.
	/// </summary>
	public float PrefixStatusInflictChance()
	{
		return 0;
	}
	
	public StatusEffect PrefixStatusAilment()
	{
		return new StatusEffect(0);
	}
	
	/// <summary>
	/// Flat strength from prefixes, proportional to itemLevel + bonusLevel; netStrength multiplies
	/// it by TierModifier. Example: Vicious on a level 7 item with bonus 3 gives 20, or about 226
	/// at tier 2.
	/// </summary>
	public IdleNumber PrefixStrengthBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.StrengthBonus());
		}
		
		switch(_prefix)
		{
		case "Vicious":
			return new IdleNumber((itemLevel + bonusLevel)*2);
		case "Giant's":
			return new IdleNumber((itemLevel + bonusLevel)*4.25);
		case "Tiger's":
			return new IdleNumber((itemLevel + bonusLevel)*4);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Flat vitality from prefixes. Giant's, which only the Giants timeline rolls, gives 2.5 ×
	/// (itemLevel + bonusLevel).
	/// </summary>
	public IdleNumber PrefixVitalityBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.VitalityBonus());
		}
		
		switch(_prefix)
		{
		case "Sturdy":
			return new IdleNumber((itemLevel + bonusLevel));
		case "Vigorous":
			return new IdleNumber((itemLevel + bonusLevel));
		case "Healthy":
			return new IdleNumber((itemLevel + bonusLevel)*1.5f);
		case "Giant's":
			return new IdleNumber((itemLevel + bonusLevel)*2.5f);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Life leech fraction; only Blood Blade has one, shown as 5% in the tooltip.
	/// </summary>
	public float PrefixLifeLeachPercent()
	{
		if(_name=="Blood Blade")
			return 0.05f;
		return 0;
	}
	
	/// <summary>
	/// Skill power bonus from one named armour; the suffix method below is summed with it in the
	/// tooltip.
	/// </summary>
	public float prefixSkillPowerBonus()
	{
		if(_name=="Vivirax's Cloak")
			return 0.33f;
		return 0;
	}
	
	public float suffixSkillPowerBonus()
	{
		if(_suffix=="the Lich")
			return 0.27f;
		return 0;
	}
	
	/// <summary>
	/// Any value above 0 adds the 'Increased chance to be Targeted' tooltip line.
	/// </summary>
	public float PrefixAggroBonus()
	{
		if(_name == "Victor's Target")
			return 1;
		return 0;
	}
	
	/// <summary>
	/// Flat agility from prefixes. Tiger's gives twice (itemLevel + bonusLevel), so level 20 with
	/// no bonus gives 40.
	/// </summary>
	public IdleNumber PrefixAgilityBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.AgilityBonus());
		}
		
		switch(_prefix)
		{
		case "Quicksilver":
			return new IdleNumber((itemLevel + bonusLevel)*1);
		case "Light":
			return new IdleNumber((itemLevel + bonusLevel)*1);
		case "Tiger's":
			return new IdleNumber((itemLevel + bonusLevel)*2);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// For intelligence, spirit and charm, only gemstones give a prefix bonus; every other item
	/// returns 0.
	/// </summary>
	public IdleNumber PrefixIntelligenceBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.IntelligenceBonus());
		}
		 return new IdleNumber(0);
	}
	
	public IdleNumber PrefixSpiritBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.WisdomBonus());
		}
		return new IdleNumber(0);
	}
	
	public IdleNumber PrefixCharmBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.CharmBonus());
		}
		return new IdleNumber(0);
	}
	
	/// <summary>
	/// Flat luck from prefixes. Example: Fortuitous on itemLevel 10 with bonus 5 gives 30.
	/// </summary>
	public IdleNumber PrefixLuckBonus()
	{
		if(type==GEMSTONE)
		{
			return new IdleNumber(gemstone.LuckBonus());
		}
		
		switch(_prefix)
		{
		case "Fortuitous":
			return new IdleNumber(itemLevel*2+ bonusLevel*2);
		case "Jester's":
			return new IdleNumber(itemLevel*1.5+bonusLevel*1.5);
		case "Charmed":
			return new IdleNumber((itemLevel + bonusLevel)*2.25);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Percent of an enemy's attack reflected back. Spiked gives at least 5: √itemLevel +
	/// 2×bonusLevel + the tier term. Example: itemLevel 25 with bonus 0 gives max(5, 5) = 5, and
	/// bonus 4 gives 13. A named ring adds its own base first.
	/// </summary>
	public IdleNumber PrefixSpikeBonus()
	{
		double temp = 0;
		if(_name == "Ring of Retribution")
			temp = 10+bonusLevel*2+(tier-1)*bonusLevel/3;
		switch(_prefix)
		{
		case "Spiked":
			temp += Math.Max(5,Math.Sqrt(itemLevel) + bonusLevel*2+(tier-1)*bonusLevel/3);
			break;
		}
		return new IdleNumber(temp);
	}
	
	public float SuffixWizardPowerBonus()
	{
		return 0;
	}
	
	/// <summary>
	/// Added treasure find, as a fraction. Looter's gives (itemLevel + bonusLevel + tier
	/// term)/1000, and Candy Cane gives 2.5 times that form. Example: Looter's at level 50 with
	/// bonus 10 gives 0.06, shown as 6%.
	/// </summary>
	public float PrefixTreasureFindBonus()
	{
		float temp=0;
		if(_name == "Candy Cane")
			temp = (float)((this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3)/1000d)*2.5f;
		switch(_prefix)
		{
		case "Looter's":
			temp +=(float)((this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3)/1000d);			
			break;
		}
		return temp;
	}
	
	/// <summary>
	/// This already includes the suffix gold percent, so callers read the total from this one
	/// method. Lucrative adds the smaller of L^0.33 and L/130, where L is the effective level.
	/// Example: L = 130 gives min(4.98, 1) = 1, shown as +100%.
	/// </summary>
	public float PrefixGoldPercentBonus()
	{
		float temp = SuffixGoldPercentBonus();
		switch(_prefix)
		{
		case "Lucrative":
			return temp+(float)Math.Min(Math.Pow(this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3,0.33), (this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3)/130d);

		default:
			return temp;
		}
	}
	/// <summary>
	/// Merchants: min(L^0.4, L/110). The linear term is smaller until L is very large; L = 55 gives
	/// 0.5.
	/// </summary>
	public float SuffixGoldPercentBonus()
	{
		switch(_suffix)
		{
		case "Merchants":
			return (float)Math.Min(Math.Pow(this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3,0.4), (this.itemLevel + this.bonusLevel+(tier-1)*bonusLevel/3)/110d);
			
		default:
			return 0f;
		}
	}
	
	/// <summary>
	/// Flat gold per find. Midas' Spear gives 10 + bonus + half-bonus tier term and returns before
	/// the prefix is checked. Shiny gives max(itemLevel/2 + bonus + tier term, 1).
	/// </summary>
	public IdleNumber PrefixFlatGoldBonus()
	{
		if(_name == "Midas' Spear")
			return new IdleNumber(10+bonusLevel+(tier-1)*bonusLevel/2);
		switch(_prefix)
		{
		case "Shiny":
			return new IdleNumber(Math.Max(this.itemLevel/2f + this.bonusLevel+(tier-1)*bonusLevel/3, 1));
			
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Extra XP as a fraction. Mana Master's Ring uses the Scholar's formula and skips the prefix
	/// check. Example: Scholar's at bonusLevel 10, tier 1 gives 0.2 + 0.2 = 0.4, shown as +40%.
	/// </summary>
	public float PrefixXPPercentBonus()
	{
		
		if(_name=="Mana Master's Ring")
			return 0.2f + (float)(bonusLevel)/50.0f+(tier-1)*((float)bonusLevel/150f);
		switch(_prefix)
		{
		case "Scholar's":
			return 0.2f + (float)(bonusLevel)/50.0f+(tier-1)*((float)bonusLevel/150f);
			
		case "Learner's":
			return 0.1f + (float)(bonusLevel)/75.0f+(tier-1)*((float)bonusLevel/225f);
			
		case "Professor's":
			return 0.25f + (float)(bonusLevel)/40.0f+(tier-1)*((float)bonusLevel/120f);
			
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// HP regen percent for Replenishing or, for any other suffix, for names containing Sloth King.
	/// B = bonusLevel + bonusLevel×(tier−1)/3, using integer division. Example: Replenishing at B =
	/// 0 gives 1, and the Sloth King ring at B = 0 gives 2.
	/// </summary>
	public double SuffixHealthRegenPercentage()
	{
		switch(_suffix)
		{
			
		case "Replenishing":
			return Math.Max(1,(1 + Math.Pow(this.bonusLevel+bonusLevel*(tier-1)/3, 0.28)));
		default:
			if(Name().Contains("Sloth King"))
			{
				return Math.Max(2,(2 + Math.Pow(this.bonusLevel+bonusLevel*(tier-1)/3, 0.4)));
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Multiplier on time mana earned, starting at 1. A named ring sets a base, and then Eons and
	/// Momentous add to it. Example: Ring of Destiny at B = 100 gives 1.15 + 10/100 = 1.25, shown
	/// as +25.00%.
	/// </summary>
	public double TMMultiplier()
	{
		double temp=1;
		if(_name.Contains("Ring of Destiny"))
			temp = 1.15+Math.Sqrt(bonusLevel+bonusLevel*(tier-1)/3)/100;
		if(_name.Contains("Mana Master's Ring"))
			temp = 1.1 +Math.Sqrt(bonusLevel+bonusLevel*(tier-1)/3)/120;
		
		if(_suffix == "Eons")
			temp += 0.15f+(float)(Math.Sqrt(bonusLevel+bonusLevel*(tier-1)/3)/55);
		
		if(_prefix == "Momentous")
			temp += 0.1f+(float)(Math.Sqrt(bonusLevel+bonusLevel*(tier-1)/3)/75);
		
		return temp;
	}
	
	/// <summary>
	/// Cooldown-skip percent. Efficiency is max(1, itemLevel/5 + bonusLevel/2 + tier term), where
	/// bonusLevel/2 is integer division. Example: itemLevel 25 with bonus 5 gives 5 + 2 = 7.
	/// </summary>
	public double SuffixMPRegenPercentage()
	{
		switch(_suffix)
		{
			
		case "Replenishing":
			return Math.Max(1,(1 + Math.Pow(this.bonusLevel+bonusLevel*(tier-1)/3, 0.2)));
		case "Efficiency":
			return Math.Max(1,(this.itemLevel/5 + this.bonusLevel/2 + bonusLevel*(tier-1)/3));
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Chance added to time mana mini-boss spawns; the tooltip shows this 0.05 as 5.00%.
	/// </summary>
	public double TMBossChanceBonus()
	{
		if(_name=="Mana Master's Ring")
			return 0.05000000074505806d;
		
		return 0;
	}
	
	/// <summary>
	/// Bonus from training points, as a fraction. Mana Master's Ring returns before the Mastery
	/// suffix is checked. Example: Mastery at B = 6 gives 0.1 + 0.1 = 0.2.
	/// </summary>
	public double SuffixTPPercentBonus()
	{
		if(_name=="Mana Master's Ring")
			return 0.08f + (float)(bonusLevel+bonusLevel*(tier-1)/3)/70.0f;
		switch(_suffix)
		{
		case "Mastery":
			return 0.1f + (float)(bonusLevel+bonusLevel*(tier-1)/3)/60.0f;
			
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Extra XP from the Mastery suffix. Example: B = 20 gives 0.3 + 0.5 = 0.8, which adds to the
	/// prefix share in isBetterThan's XP mode.
	/// </summary>
	public double SuffixXPPercentBonus()
	{
		switch(_suffix)
		{
			
		case "Mastery":
			return 0.3f + (float)(bonusLevel+bonusLevel*(tier-1)/3)/40.0f;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Chance to inflict the ailment named by SuffixStatusAilment; the two methods must agree on
	/// suffix names.
	/// </summary>
	public float SuffixStatusInflictChance()
	{
		switch(_suffix)
		{
		case "Venom":
			return 0.5f;
		case "Deception":
			return 0.33f;
		case "the Serpent":
			return 1f;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Taming multiplies character defense against one element by 1.5; everything else returns the
	/// neutral 1.
	/// </summary>
	public float SuffixNatureDefenseMultiplier()
	{
		switch(_suffix)
		{
		case "Taming":
			return 1.5f;
		default:
			return 1;
		}
	}
	/// <summary>
	/// Ailment paired with SuffixStatusInflictChance; code 0 is returned when the suffix inflicts
	/// nothing.
	/// </summary>
	public StatusEffect SuffixStatusAilment()
	{
		switch(_suffix)
		{
		case "Venom":
			return new StatusEffect(StatusEffect.POISON);
		case "Deception":
			return new StatusEffect(StatusEffect.CHARM);
		case "the Serpent":
			return new StatusEffect(StatusEffect.POISON);
		default:
			return new StatusEffect(0);
		}
	}
	
	/// <summary>
	/// Aid multiplies healing skills by 1.5; the tooltip shows only values above 1.
	/// </summary>
	public float SuffixHealingSkillMultiplier()
	{
		switch(_suffix)
		{
		case "Aid":
			return 1.5f;
		default:
			return 1;
		}
	}
	
	/// <summary>
	/// Percent bonus damage from suffixes, on top of the Ring of Twilight base. Example: Holy War,
	/// bonusLevel 4, tier 3 gives 50 + 6 + (2×4)/2 = 60.
	/// </summary>
	public IdleNumber SuffixBonusDamage()
	{
		double temp = 0;
		if(_name == "Ring of Twilight")
			temp = 15 + bonusLevel+(tier-1)*bonusLevel/3;
		switch(_suffix)
		{
		case "Pain":
			return new IdleNumber(temp + 25 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Light":
			return new IdleNumber(temp + 33 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Darkness":
			return new IdleNumber(temp + 33 + bonusLevel+(tier-1)*bonusLevel/3);
		case "the Nether":
			return new IdleNumber(temp + 33 + bonusLevel+(tier-1)*bonusLevel/3);
		case "Holy War":
			return new IdleNumber(temp + 50 + bonusLevel*1.5+(tier-1)*bonusLevel/2);
		default:
			return new IdleNumber(temp);
		}
	}
	
	/// <summary>
	/// Defiance gives flat defense of max(1, itemLevel/2 + bonusLevel + tier term); Defense adds it
	/// to the base.
	/// </summary>
	public IdleNumber SuffixBonusDefense()
	{
		switch(_suffix)
		{
		case  "Defiance":
			return new IdleNumber(Math.Max(1, (this.itemLevel/2f + this.bonusLevel + bonusLevel*(tier-1)/3)));
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Element of the suffix damage, paired with SuffixBonusDamage; the default 1 also covers items
	/// with no suffix damage.
	/// </summary>
	public ElementalTrait SuffixBonusDamageElement()
	{
		if(_name == "Ring of Twilight")
			return new ElementalTrait(6);
		switch(_suffix)
		{
		case "Pain":
			return new ElementalTrait(6);
		case "Light":
			return new ElementalTrait(5);
		case "Darkness":
			return new ElementalTrait(6);
		case "the Nether":
			return new ElementalTrait(3);
		case "Holy War":
			return new ElementalTrait(5);
		default:
			return new ElementalTrait(1);
		}
	}
	
	/// <summary>
	/// Gizzard Girdle grants every immunity. Antivenom grants immunity only when asked about status
	/// number 2.
	/// </summary>
	public bool GrantsImmunity(int statusEffectNumber)
	{
		if(Name().Contains("Gizzard Girdle"))
			return true;
		if(_suffix=="Antivenom" && statusEffectNumber==2)
			return true;
		return false;
	}
	
	/// <summary>
	/// Dodge chance as a fraction; the tooltip multiplies it by 100.
	/// </summary>
	public float BonusDodge()
	{
		switch(_suffix)
		{
		case "Evasion":
			return 0.03f;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Flat strength from suffixes. the Bear gives half the level sum and Might the full sum, each
	/// with a floor of 1.
	/// </summary>
	public IdleNumber SuffixStrengthBonus()
	{
		switch(_suffix)
		{
		case "the Bear":
			return new IdleNumber(Math.Max(1, (this.itemLevel/2f + this.bonusLevel)));
		case "Might":
			return new IdleNumber(Math.Max(1, (this.itemLevel + this.bonusLevel)));
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// Flat vitality from suffixes. the Colossus gives 1.5 × (itemLevel + bonusLevel) with no
	/// floor.
	/// </summary>
	public IdleNumber SuffixVitalityBonus()
	{
		switch(_suffix)
		{
		case "the Bear":
			return new IdleNumber(Math.Max((this.itemLevel/2f + this.bonusLevel), 1));
		case "the Colossus":
			return new IdleNumber(this.itemLevel*1.5 + this.bonusLevel*1.5);
		default:
			return new IdleNumber(0);
		}
	}
	
	/// <summary>
	/// the Serpent also carries poison; here it adds 2 × (itemLevel + bonusLevel) agility.
	/// </summary>
	public IdleNumber SuffixAgilityBonus()
	{
		switch(_suffix)
		{
		case "the Serpent":
			return new IdleNumber(this.itemLevel*2 + this.bonusLevel*2);
		default:
			return new IdleNumber(0);
		}
	}
	
	public IdleNumber SuffixIntelligenceBonus()
	{
		switch(_suffix)
		{
		case "Wit":
			return new IdleNumber(Math.Max((this.itemLevel + this.bonusLevel), 1));
		default:
			return new IdleNumber(0);
		}
	}
	
	public IdleNumber SuffixSpiritBonus()
	{
		switch(_suffix)
		{
		case "the Soul":
			return new IdleNumber(this.itemLevel + this.bonusLevel);
		default:
			return new IdleNumber(0);
		}
	}
	
	public IdleNumber SuffixCharmBonus()
	{
		switch(_suffix)
		{
		case "Plumage":
			return new IdleNumber(Math.Max((this.itemLevel + this.bonusLevel), 1));
		default:
			return new IdleNumber(0);
		}
	}
	
	public IdleNumber SuffixLuckBonus()
	{
		return new IdleNumber(0);
	}
	
	/// <summary>
	/// Greed gives flat gold of max(itemLevel/2 + bonus + tier term, 1); the tooltip sums it with
	/// the prefix flat gold.
	/// </summary>
	public IdleNumber SuffixFlatGoldBonus()
	{
		switch(_suffix)
		{
		case "Greed":
			return new IdleNumber(Math.Max(this.itemLevel/2f+this.bonusLevel+(tier-1)*bonusLevel/3,1));
		default:
			return new IdleNumber(0);
		}
	}
	
	public IdleNumber SuffixManaCostReduction()
	{
		return new IdleNumber(0);
	}
	
	/// <summary>
	/// A mod is weapon-only when neither armour list contains it at the highest level, and 10000
	/// unlocks every entry. Shared names such as Shiny, Scholar's or Time are in both lists. Mods
	/// in no list, such as Phasal, count as both weapon-only and armour-only.
	/// </summary>
	public static bool ModIsWeaponOnly(string mod)
	{
		return !(ArmorPrefixes(10000).Contains(mod)||ArmorSuffixes(10000).Contains(mod));
	}
	
	public static bool ModIsArmorOnly(string mod)
	{
		return !(WeaponPrefixes(10000).Contains(mod)||WeaponSuffixes(10000).Contains(mod));
	}
	
	
	/// <summary>
	/// Affix names unlocked at levels 1, 10, 25 and 50, used by the two ModIs* checks. The random
	/// rolls do not read these lists; they use their own switch tables and minimum levels.
	/// </summary>
	public static List<string> WeaponPrefixes(int MaxLevel)
	{
		List<string>w=new List<string>();
		if(MaxLevel>=1)
		{
			w.Add("Flaming");
			w.Add("Sharp");
			w.Add("Quicksilver");
			w.Add("Shiny");
			w.Add("Modified");
			w.Add("Natural");
		}
		if(MaxLevel>=10)
		{
			w.Add("Scholar's");
			w.Add("Fortuitous");
			w.Add("Precise");
			w.Add("Lucrative");
		}
		if(MaxLevel>=25)
		{
			w.Add("Vicious");
			w.Add("Charmed");
			w.Add("Stalwart");
			w.Add("Adaptable");
		}
		
		if(MaxLevel>=50)
		{
			w.Add("Massive");
			w.Add ("Eternal");
		}
		
		return w;
	}
	public static List<string> WeaponSuffixes(int MaxLevel)
	{
		List<string>w=new List<string>();
		if(MaxLevel>=1)
		{
			w.Add("Pain");
			w.Add("the Soul");
			w.Add("Venom");
		}
		if(MaxLevel>=10)
		{
			w.Add("Light");
			w.Add("Darkness");
			w.Add("the Nether");
		}
		if(MaxLevel>=25)
		{
			w.Add("Efficiency");
			w.Add("Deception");
		}
		
		if(MaxLevel>=50)
		{
			w.Add("Quick Strikes");
			w.Add("Holy War");
			w.Add("Time");
		}
		
		return w;
	}
	
	public static List<string> ArmorPrefixes(int MaxLevel)
	{
		List<string>w=new List<string>();
		if(MaxLevel>=1)
		{
			w.Add("Sturdy");
			w.Add("Reinforced");
			w.Add("Light");
			w.Add("Shiny");
		}
		if(MaxLevel>=10)
		{
			w.Add("Scholar's");
			w.Add("Jester's");
			w.Add("Spiked");
		}
		if(MaxLevel>=25)
		{
			w.Add("Vigorous");
			w.Add("Learner's");
			w.Add("Healthy");
			w.Add("Stalwart");
			w.Add("Lucrative");
		}
		
		if(MaxLevel>=50)
		{
			w.Add("Looter's");
			w.Add("Adaptable");
			w.Add ("Eternal");
		}
		
		return w;
	}
	
	public static List<string> ArmorSuffixes(int MaxLevel)
	{
		List<string>w=new List<string>();
		if(MaxLevel>=1)
		{
			w.Add("the Bear");
			w.Add("Wit");
			w.Add("Taming");
			w.Add("Aid");
			w.Add("Plumage");
		}
		if(MaxLevel>=10)
		{
			w.Add("Greed");
			w.Add("the Colossus");
			w.Add("Might");
		}
		if(MaxLevel>=25)
		{
			w.Add("Antivenom");
			w.Add("Defiance");
		}
		
		if(MaxLevel>=50)
		{
			w.Add ("Replenishing");
			w.Add("Evasion");
			w.Add("Time");
		}
		
		return w;
	}
	
	/// <summary>
	/// Rolls a weapon prefix. Timeline and Endless Dungeon checks can return a special prefix
	/// before the main roll. Otherwise one of 16 cases is rolled with its minimum level ML, and a
	/// case above MaxLevel retries with MaxLevel + 1. Example: at MaxLevel 5, rolling Stalwart (ML
	/// 30) retries at 6, and any later roll of an ML 1 prefix succeeds.
	/// </summary>
	public static string RandomWeaponPrefix(double MaxLevel)
	{
		int ML=1; //minimum level
		string temp="Flaming";
		
		// Each timeline prefix has a flat 2% chance per call, tested before the ordinary table.
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_GIANTS)&& PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 50;
			return "Giant's";
		}
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE)&&PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 150;
			return "Momentous";
		}
		
		// Endless Dungeon battles offer Dimensional (from MaxLevel 500, 0.3%) and Phasal (1%)
		// before the table.
		if(Level.level == Level.ENDLESSDUNGEON && PrimaryData.inBattle)
		{
			if(MaxLevel >= 500 && PrimaryData.Rand.NextDouble()<0.003)
			{
				ML = 500;
				return "Dimensional";
			}
		
			if(PrimaryData.Rand.NextDouble()<0.01)
			{
				ML = 100;
				return "Phasal";
			}
		}
			
		
		
		switch(PrimaryData.Rand.Next(16))
		{
		case 0:
			ML=1; //(minimum level for mod to spawn)
			temp="Flaming";
			break;
		case 1:
			ML=1;
			temp="Sharp";
			break;
		case 2:
			ML=1;
			temp="Quicksilver";
			break;
		case 3:
			ML=1;
			temp="Shiny";
			break;
		case 4:
			ML=1;
			temp="Modified";
			break;
		case 5:
			ML=1;
			temp="Natural";
			break;
		case 6:
			ML=10;
			temp="Scholar's";
			break;
		case 7:
			ML=10;
			temp="Fortuitous";
			break;
		case 8:
			ML=10;
			temp="Precise";
			break;
		case 9:
			ML=15;
			temp="Massive";
			break;
		case 10:
			// Eternal passes only 15% of the time; the other 85% reroll with MaxLevel + 1, which
			// makes it rarer than the other cases.
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Eternal";
				break;
			}
			else
				return RandomWeaponPrefix(MaxLevel+1);
			
		case 11:
			ML=7;
			temp="Lucrative";
			break;
		case 12:
			ML=20;
			temp="Vicious";
			break;
		case 13:
			ML=20;
			temp="Charmed";
			break;
		case 14:
			ML=30;
			temp="Stalwart";
			break;
		case 15:
			ML=25;
			temp="Adaptable";
			break;
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomWeaponPrefix(MaxLevel+1);
	}
	
	/// <summary>
	/// Same scheme with 11 cases. Time behaves like Eternal above, and three timeline suffixes are
	/// tested first.
	/// </summary>
	public static string RandomWeaponSuffix(double MaxLevel)
	{
		int ML=1; //minimum level for mod to spawn
		string temp="Pain";
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 50;
			return "the Serpent";
		}
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 100;
			return "Mastery";
		}
		
		// Eons needs both timelines at once, and then still only has a 2% chance.
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE) && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HEROES_DESTINY) &&PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 200;
			return "Eons";
		}
		
		switch(PrimaryData.Rand.Next(11))
		{
		case 0:
			ML=1; //(minimum level for mod to spawn)
			temp="Pain";
			break;
		case 1:
			ML=1;
			temp="the Soul";
			break;
		case 2:
			ML=1;
			temp="Venom";
			break;
		case 3:
			ML=10;
			temp="Light";
			break;
		case 4:
			ML=10;
			temp="Darkness";
			break;
		case 5:
			ML=10;
			temp="the Nether";
			break;
		case 6:
			ML=17;
			temp="Quick Strikes";
			break;
		case 7:
			ML=7;
			temp="Efficiency";
			break;
		case 8:
			ML=25;
			temp="Holy War";
			break;
		case 9:
			ML=15;
			temp="Deception";
			break;
		case 10:
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Time";
				break;
			}
			else
				return RandomWeaponSuffix(MaxLevel+1);
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomWeaponSuffix(MaxLevel+1);
	}
	
	/// <summary>
	/// Armour version of the prefix roll. Endless Dungeon prefixes are tested before the timeline
	/// ones here, the reverse of the weapon order.
	/// </summary>
	public static string RandomArmorPrefix(double MaxLevel)
	{
		int ML=1; //minimum level
		string temp="Sturdy";
		
	
		if(Level.level == Level.ENDLESSDUNGEON && PrimaryData.inBattle) //dimension 17
		{
			if(MaxLevel >= 100 && PrimaryData.Rand.NextDouble()<0.003) 
			{
				ML = 200;
				return "Dimensional";
			}
		
			if(PrimaryData.Rand.NextDouble()<0.01)
			{
				ML = 100;
				return "Phasal";
			}
		}
			
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 120;
			return "Tiger's";
		}
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_DIAMOND)&& PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 120;
			return "Diamond";
		}
		
		
		// Roll 12 matches no case, so the starting Sturdy with ML 1 is returned for it as well as
		// for roll 0.
		switch(PrimaryData.Rand.Next(16))
		{
		case 0:
			ML=1; //(minimum level for mod to spawn)
			temp="Sturdy";
			break;
		case 1:
			ML=1;
			temp="Reinforced";
			break;
		case 2:
			ML=1;
			temp="Light";
			break;
		case 3:
			ML=1;
			temp="Shiny";
			break;
		case 4:
			ML=10;
			temp="Scholar's";
			break;
		case 5:
			ML=10;
			temp="Jester's";
			break;
		case 6:
			ML=20;
			temp="Looter's";
			break;
		case 7:
			ML=10;
			temp="Spiked";
			break;
		case 8:
			ML=15;
			temp="Vigorous";
			break;
		case 9:
			ML=15;
			temp="Learner's";
			break;
		case 10:
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Eternal";
				break;
			}
			else
				return RandomArmorPrefix(MaxLevel+1);
		case 11:
			ML=10;
			temp="Lucrative";
			break;
		case 13:
			ML=20;
			temp="Stalwart";
			break;
		case 14:
			ML=20;
			temp="Healthy";
			break;
		case 15:
			ML=25;
			temp="Adaptable";
			break;
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomArmorPrefix(MaxLevel+1);
	}
	
	/// <summary>
	/// Accessory suffix roll with 12 cases. Replenishing passes 20% of the time and Time 15%, and
	/// Antivenom needs level 28.
	/// </summary>
	public static string RandomAccessorySuffix(double MaxLevel)
	{
		int ML=1; //minimum level for mod to spawn
		string temp="Pain";
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES) && PrimaryData.Rand.NextDouble()<0.014)
		{
			ML = 50;
			return "the Lich";
		}
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 100;
			return "Mastery";
		}
		
		switch(PrimaryData.Rand.Next(12))
		{
		case 0:
			ML=1; //(minimum level for mod to spawn)
			temp="the Bear";
			break;
		case 1:
			ML=1;
			temp="Greed";
			break;
		case 2:
			ML=10;
			temp="the Colossus";
			break;
		case 3:
			ML=28;
			temp="Antivenom";
			break;
		case 4:
			if(PrimaryData.Rand.NextDouble()<0.2)
			{
				ML=20;
				temp="Replenishing";
				break;
			}
			else
				return RandomArmorSuffix(MaxLevel+1);
		case 5:
			ML=5;
			temp="Might";
			break;
		case 6:
			ML=5;
			temp="Aid";
			break;
		case 7:
			ML=1;
			temp="Taming";
			break;
		case 8:
			ML=1;
			temp="Wit";
			break;
		case 9:
			ML=1;
			temp="Plumage";
			break;
		case 10:
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Time";
				break;
			}
			else
				return RandomArmorSuffix(MaxLevel+1);
		case 11:
			ML=25;
			temp="Evasion";
			break;
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomAccessorySuffix(MaxLevel+1);
	}
	
	/// <summary>
	/// Cases are listed out of order. Roll 11 has no case and returns the starting Sturdy with ML
	/// 1, which makes Sturdy available to accessories.
	/// </summary>
	public static string RandomAccessoryPrefix(double MaxLevel)
	{
		int ML=1; //minimum level
		string temp="Sturdy";
		
		if(Level.level == Level.ENDLESSDUNGEON && PrimaryData.inBattle) //dimension 17
		{
			if(MaxLevel >= 100 && PrimaryData.Rand.NextDouble()<0.003) 
			{
				ML = 200;
				return "Dimensional";
			}
		
			if(PrimaryData.Rand.NextDouble()<0.01)
			{
				ML = 100;
				return "Phasal";
			}
		}
			
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 120;
			return "Tiger's";
		}
		switch(PrimaryData.Rand.Next(12))
		{
		case 2:
			ML=1;
			temp="Light";
			break;
		case 3:
			ML=1;
			temp="Shiny";
			break;
		case 4:
			ML=10;
			temp="Scholar's";
			break;
		case 5:
			ML=10;
			temp="Jester's";
			break;
		case 6:
			ML=20;
			temp="Looter's";
			break;
		case 7:
			ML=10;
			temp="Spiked";
			break;
		case 8:
			ML=15;
			temp="Vigorous";
			break;
		case 9:
			ML=15;
			temp="Learner's";
			break;
		case 10:
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Eternal";
				break;
			}
			else
				return RandomArmorPrefix(MaxLevel+1);
		case 1:
			ML=10;
			temp="Lucrative";
			break;
		case 0:
			ML=20;
			temp="Healthy";
			break;
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomAccessoryPrefix(MaxLevel+1);
	}
	
	/// <summary>
	/// Armour suffix roll with 13 cases. Replenishing and Time pass only 20% and 15% of the time
	/// and otherwise reroll at MaxLevel + 1.
	/// </summary>
	public static string RandomArmorSuffix(double MaxLevel)
	{
		int ML=1; //minimum level for mod to spawn
		string temp="Pain";
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ZOMBIES) && PrimaryData.Rand.NextDouble()<0.014)
		{
			ML = 50;
			return "the Lich";
		}
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) && PrimaryData.Rand.NextDouble()<0.02)
		{
			ML = 100;
			return "Mastery";
		}
		switch(PrimaryData.Rand.Next(13))
		{
		case 0:
			ML=1; //(minimum level for mod to spawn)
			temp="the Bear";
			break;
		case 1:
			ML=1;
			temp="Greed";
			break;
		case 2:
			ML=10;
			temp="the Colossus";
			break;
		case 3:
			ML=20;
			temp="Defiance";
			break;
		case 4:
			if(PrimaryData.Rand.NextDouble()<0.2)
			{
				ML=20;
				temp="Replenishing";
				break;
			}
			else
				return RandomArmorSuffix(MaxLevel+1);
		case 5:
			ML=5;
			temp="Might";
			break;
		case 6:
			ML=5;
			temp="Aid";
			break;
		case 7:
			ML=1;
			temp="Taming";
			break;
		case 8:
			ML=1;
			temp="Wit";
			break;
		case 9:
			ML=1;
			temp="Plumage";
			break;
		case 10:
			if(PrimaryData.Rand.NextDouble()<0.15)
			{
				ML=15;
				temp="Time";
				break;
			}
			else
				return RandomArmorSuffix(MaxLevel+1);
		case 11:
			ML=25;
			temp="Evasion";
			break;
		case 12:
			ML=28;
			temp="Antivenom";
			break;
		}
		if(ML<=MaxLevel)
			return temp;
		return RandomArmorSuffix(MaxLevel+1);
	}
	
	/// <summary>
	/// Quality is 1 plus a random fraction, raised by wizard power 11 when it is active and by ×1.2
	/// when this name's collection rank exceeds 1, then capped at 2. Example: 1.7 × 1.2 = 2.04 caps
	/// to 2, which applyQualityLevel treats as perfect (×2.2).
	/// </summary>
	public static double RandomItemQuality(string itemname)
	{
		double newQuality = PrimaryData.Rand.NextDouble()+1;
		if(WizardPower.PowerIsActive(11))
		{
			newQuality *= 1+WizardPower.PowerPercent(11);
		}
		
		if(CollectionData.Rank(5,itemname)>1)
		{
			newQuality *= 1.2;
		}
		return Math.Min(newQuality,2);
	}
	/// <summary>
	/// Builds a pool of legendary names with a parallel list of type codes, widened by MaxLevel
	/// thresholds and timelines, and picks one uniformly. The two lists must stay the same length
	/// and in step, because one index reads both.
	/// </summary>
	public static Item RandomLegendary(double MaxLevel)
	{
		List<string> itemNames = new List<string>();
		List<int> itemTypes = new List<int>();
		itemNames.Add("Midas' Spear");
		itemTypes.Add(WEAPON);
		itemNames.Add("Staff of Growth");
		itemTypes.Add(WEAPON);
		itemNames.Add("Dragon Tooth");
		itemTypes.Add(WEAPON);
		itemNames.Add("Soul Slicer");
		itemTypes.Add(WEAPON);
		itemNames.Add("Lancelot's Visage");
		itemTypes.Add(HELMET);
		itemNames.Add("King's Mantle");
		itemTypes.Add(ARMOUR);
		itemNames.Add("Knight's Wall");
		itemTypes.Add(ARMOUR);
		itemNames.Add("Minor Aegis");
		itemTypes.Add(SHIELD);
		itemNames.Add("Victor's Target");
		itemTypes.Add(SHIELD);
		itemNames.Add("Ice Talons");
		itemTypes.Add(BOOTS);
		itemNames.Add("Ring of the Green Shaman");
		itemTypes.Add(ACCESSORY);
		itemNames.Add("Charon's Coin");
		itemTypes.Add(ACCESSORY);
		if(MaxLevel >= 9)
		{
			itemNames.Add("Bone Crusher");
			itemTypes.Add(WEAPON);
			itemNames.Add("Staff of Divinity");
			itemTypes.Add(WEAPON);
		}
		if(MaxLevel >= 14)
		{
			itemNames.Add("Vivirax's Cloak");
			itemTypes.Add(ARMOUR);
			itemNames.Add("Helm of the Gladiator");
			itemTypes.Add(HELMET);
		}
		if(MaxLevel >= 17)
		{
			itemNames.Add("Shaman's Conduit");
			itemTypes.Add(WEAPON);
			itemNames.Add("Halberd of the Mountain");
			itemTypes.Add(WEAPON);
		}
		if(MaxLevel >= 23)
		{
			itemNames.Add("Ghostly Curtain");
			itemTypes.Add(ARMOUR);
			itemNames.Add("Ring of Moments");
			itemTypes.Add(ACCESSORY);
			if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
			{
				itemNames.Add("Cerberus' Collar");
				itemTypes.Add(HELMET);
			}
		}
		if(MaxLevel >= 30)
		{
			itemNames.Add("The Spark");
			itemTypes.Add(WEAPON);
			itemNames.Add("The Pendulum");
			itemTypes.Add(WEAPON);
		}
		if(MaxLevel >= 40)
		{
			itemNames.Add("Blood Blade");
			itemTypes.Add(WEAPON);
			itemNames.Add("Titan Bow");
			itemTypes.Add(WEAPON);
			itemNames.Add("Excalibur");
			itemTypes.Add(WEAPON);
			if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_SLOTHS))
			{
				itemNames.Add("Ring of the Sloth King");
				itemTypes.Add(ACCESSORY);
			}
		}
		// Boots of Avarice joins the pool on only 20% of calls, even when every other condition
		// holds.
		if(MaxLevel >= 100 && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_GOLDEN) && PrimaryData.Rand.NextDouble()<0.2)
		{
			itemNames.Add("Boots of Avarice");
			itemTypes.Add(BOOTS);
		}
		if(MaxLevel >= 200)
		{
			itemNames.Add("Zoltan's Vengeance");
			itemTypes.Add(WEAPON);
			itemNames.Add("Swordsman's Honor");
			itemTypes.Add(ACCESSORY);
			itemNames.Add("Sir Duck's Shield");
			itemTypes.Add(SHIELD);
			itemNames.Add("Komi's Armor");
			itemTypes.Add(ARMOUR);
		}
		
		// 15% of legendaries get a bonus level from 1 up to floor((2/3 × MaxLevel)^0.66); MaxLevel
		// 30 gives 1 to 7.
		int itemModifier=0;
		if(PrimaryData.Rand.NextDouble()<0.15)
		{
			itemModifier = (int)PrimaryData.Rand.Next((int)(Math.Pow((MaxLevel)*2.0/3.0,0.66)))+1;
		}
		
		int itemIndex = PrimaryData.Rand.Next(itemNames.Count);
		int numSockets=0;
		// Every type in this pool is a slot type, so each legendary gets the 1% socket roll.
		if(itemTypes[itemIndex] == WEAPON||itemTypes[itemIndex] == ARMOUR||itemTypes[itemIndex] == SHIELD||itemTypes[itemIndex] == HELMET||itemTypes[itemIndex] == BOOTS ||itemTypes[itemIndex] == ACCESSORY)
		{
			if(PrimaryData.Rand.NextDouble()<0.01)
			{
				numSockets=1;
			}
		}

		// The object initializer runs after the constructor, so LEGENDARY replaces whatever rarity
		// the constructor or SetEquipmentValues assigned.
		return new Item (itemNames[itemIndex],"","", Color.white,itemTypes[itemIndex],itemModifier, RandomItemQuality(itemNames[itemIndex])){rarity = LEGENDARY,numSockets=numSockets};
	}
	
	/// <summary>
	/// LEGENDARY requests go to RandomLegendary. Otherwise the weapon gets an 18% chance of a bonus
	/// level from 1 to floor(MaxLevel^0.66), where MaxLevel 100 gives 1 to 20, plus a 1% socket
	/// chance. RARE weapons always get one affix and a 33% chance of the other.
	/// </summary>
	public static Item RandomWeapon(double MaxLevel, int rar)
	{
		int itemModifier=0;
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		if(PrimaryData.Rand.NextDouble()<0.18)
		{
			itemModifier = (int)PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66)))+1;
		}
		
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		string prefix="";
		string suffix="";
		// Half of rare weapons start from a prefix and half from a suffix, so each affix appears
		// on about 0.5 + 0.5 × 0.33 ≈ 66% of them.
		if(rar == RARE)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomWeaponPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 suffix=RandomWeaponSuffix(MaxLevel);
			}
			else
			{
				suffix = RandomWeaponSuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 prefix = RandomWeaponPrefix(MaxLevel);
			}
		}
		
		// Names are picked uniformly from a pool that widens with MaxLevel; claw weapons join only
		// once the forest is unlocked.
		List<string> itemNames = new List<string>();
		itemNames.Add("Shortsword");
		itemNames.Add("Oak Staff");
		itemNames.Add("Handaxe");
		itemNames.Add("Mace");
		itemNames.Add("Spear");
		itemNames.Add("Iron Sword");
		itemNames.Add("Wooden Wand");
		itemNames.Add("Shortbow");
		if(MaxLevel >= 3)
		{
			itemNames.Add("Broadsword");
			itemNames.Add("War Axe");
			itemNames.Add("Broad Dagger");
		}
		if(MaxLevel >= 5)
		{
			itemNames.Add("Dirk");
			itemNames.Add("Necromancer's Rod");
			if(RecruitmentBuildingScript.ForestUnlocked)
				itemNames.Add ("Beast's Claw");
		}
		if(MaxLevel >= 7)
		{
			itemNames.Add("Scimitar");
			itemNames.Add("Minor Mage Staff");
			itemNames.Add("Javelin");
			itemNames.Add("Morning Star");
			itemNames.Add("Hammer");
			itemNames.Add("Double Axe");
			itemNames.Add("Yew Bow");
		}
		if(MaxLevel >= 24)
		{
			itemNames.Add("Katana");
			itemNames.Add("Dwarven Axe");
			itemNames.Add("Trident");
			itemNames.Add("Poignard");
			itemNames.Add("Acolyte's Wand");
			if(RecruitmentBuildingScript.ForestUnlocked)
				itemNames.Add ("Wyrmling Paw");
			itemNames.Add("Elven Bow");
		}
		if(MaxLevel >= 32)
		{
			itemNames.Add("Greater Mage Staff");
		}
		if(MaxLevel >= 100)
		{
			itemNames.Add("Bardiche");
			itemNames.Add("Twin Fang");
			itemNames.Add("Lava Staff");
		}
		
		string name = itemNames[PrimaryData.Rand.Next(itemNames.Count)];
		return new Item (name,prefix,suffix, Color.white,WEAPON,itemModifier, RandomItemQuality(name)){rarity = rar,numSockets=numSockets};
	}
	
	/// <summary>
	/// Picks one of the four defensive slots with equal odds; LEGENDARY requests go straight to
	/// RandomLegendary.
	/// </summary>
	public static Item RandomDefense(double MaxLevel, int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		switch(PrimaryData.Rand.Next(4))
		{
		case 0:
			return RandomArmor(MaxLevel ,rar);
		case 1:
			return RandomHelmet(MaxLevel ,rar);
		case 2:
			return RandomShield(MaxLevel ,rar);
		case 3:
			return RandomBoots(MaxLevel, rar);
		default:
			return RandomArmor(MaxLevel ,rar);
		}
	}
	
	/// <summary>
	/// Like RandomWeapon, but the 20% enchant roll gives 0 to floor(MaxLevel^0.66) − 1 with no +1,
	/// and affixes come from the armour tables.
	/// </summary>
	public static Item RandomArmor(double MaxLevel,int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		string prefix="";
		string suffix="";
		int enchantLevel = 0;
		if(rar != LEGENDARY && PrimaryData.Rand.NextDouble() < 0.2)
		{
			enchantLevel = (int)(PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66))));
		}
		if(rar == RARE)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomArmorPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 suffix=RandomArmorSuffix(MaxLevel);
			}
			else
			{
				suffix = RandomArmorSuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 prefix = RandomArmorPrefix(MaxLevel);
			}
		}
		List<string>itemNames=new List<string>();
		itemNames.Add("Fur Coat");
		itemNames.Add("Apprentice's Robe");
		if(MaxLevel>=2)
		{
			itemNames.Add("Leather Pauldrons");
		}
		if(MaxLevel >= 3)
		{
			itemNames.Add("Half Platemail");
		}
		if(MaxLevel >= 5)
		{
			itemNames.Add ("Chainmail Tunic");
		}
		if(MaxLevel >= 7)
		{
			itemNames.Add ("Enchanted Tunic");
		}
		if(MaxLevel >= 10)
		{
			itemNames.Add("Full Platemail");
		}
		if(MaxLevel >= 25)
		{
			itemNames.Add("Golden Breastplate");
		}
		if(MaxLevel >= 50)
		{
			itemNames.Add("Dwarven Cuirass");
		}
		
		string aName = itemNames[PrimaryData.Rand.Next(itemNames.Count)];
		return new Item (aName,prefix,suffix, Color.white,ARMOUR,enchantLevel, RandomItemQuality(aName)){rarity = rar,numSockets=numSockets};
	}
	
	/// <summary>
	/// Helmet version. Collars join the pool only once the forest is unlocked, and the better
	/// collars also need level 15 or 30.
	/// </summary>
	public static Item RandomHelmet(double MaxLevel, int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		int enchantLevel = 0;
		if(rar != LEGENDARY && PrimaryData.Rand.NextDouble() < 0.2)
		{
			enchantLevel = (int)(PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66))));
		}
		
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		string prefix="";
		string suffix="";
		if(rar == RARE)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomArmorPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 suffix=RandomArmorSuffix(MaxLevel);
			}
			else
			{
				suffix = RandomArmorSuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 prefix = RandomArmorPrefix(MaxLevel);
			}
		}
		List<string>itemNames=new List<string>();
		itemNames.Add("Chain Coif");
		itemNames.Add("Leather Hood");
		itemNames.Add("Rogue's Hood");
		if(RecruitmentBuildingScript.ForestUnlocked)
				itemNames.Add ("Leather Collar");
		if(MaxLevel >= 4)
		{
			itemNames.Add("Horned Helm");
		}
		if(MaxLevel >= 5)
		{
			itemNames.Add("Knight's Helm");
		}
		if(MaxLevel >= 15 && RecruitmentBuildingScript.ForestUnlocked)
		{
			itemNames.Add("Wyrmhide Collar");
		}
		if(MaxLevel >= 30 && RecruitmentBuildingScript.ForestUnlocked)
		{
			itemNames.Add("Gold Plated Collar");
		}
		
		string hItem = itemNames[PrimaryData.Rand.Next (itemNames.Count)];
		return new Item (hItem,prefix,suffix, Color.white,HELMET,enchantLevel, RandomItemQuality(hItem)){rarity = rar,numSockets=numSockets};
	}
	/// <summary>
	/// Applies consumables that need no chosen target and then ends the item action. Boost jewels
	/// return early when a boost is already running, which keeps the jewel and leaves the battle
	/// state untouched. Otherwise the owner plays its cast animation, and the item is removed
	/// unless permConsumable is set. The battle then moves to state 4 after a 1.66 delay or, on a
	/// Quick Hands proc, to state 5 with a new turn.
	/// </summary>
	public void ProcessConsumable()
	{
		if(_name == "Basic Flash Bomb")
		{
			foreach(EnemyScript i in Battle.livingEnemies())
			{
		       	GraphicFunctions.ShowDamageAnimation4(i.transform, Color.yellow, new Vector2(300,300));
				i.DamageEnemy(new IdleNumber(20), new ElementalTrait(4),null);
				// The status chance starts at 75%, halves for mini-bosses and drops to a tenth for
				// major bosses. A foe that is both gets 3.75%.
				float chance = 0.75f;
				if(i.isMiniBoss)
					chance*=0.5f;
				if(i.isMajorBoss)
					chance*=0.1f;
				if(!i.StatusEffectResisted(1,chance))
					i.AddStatusEffect(1);
			}
		}
		else if(_name == "Experience Potion")
		{
			// The run-wide flag is set once. A second use shows a message but still falls through
			// to removal and ends the action.
			if(!PrimaryData.XPPotion)
			{
		       	PrimaryData.XPPotion=true;
				TextScript.ShowTempLabel("XP Potion activated!",1.5f);
			}
			else
			{
				TextScript.ShowTempLabel("XP Potion already active!",1.5f);
			}
		}
		else if(_name == "Gold Potion")
		{
			if(!PrimaryData.GoldPotion)
			{
		       	PrimaryData.GoldPotion=true;
				TextScript.ShowTempLabel("Gold Potion activated!",1.5f);
			}
			else
			{
				TextScript.ShowTempLabel("Gold Potion already active!",1.5f);
			}
		}
		else if(_name == "Poison Vial")
		{
			foreach(EnemyScript i in Battle.livingEnemies())
			{
		       	GraphicFunctions.ShowDamageAnimation4(i.transform, Color.green, new Vector2(300,300));
				float chance = 0.9f;
				if(i.isMiniBoss)
					chance*=0.5f;
				if(i.isMajorBoss)
					chance*=0.1f;
				if(!i.StatusEffectResisted(2,chance))
					i.AddStatusEffect(2);
			}
		}
		else if(_name == "Mana Stone")
		{
			for(int i=0;i<Battle.livingHeroes().Count;i++)
			{
				Battle.livingHeroes()[i].CooldownSkills(1f,1);
			}
		}
		else if(_name=="Mega-Boost Jewel")
		{
			// StartMegaBoost(false) and StartMegaBoost(true) separate the two jewels; a false
			// return leaves the jewel in the inventory.
			if(!GameObject.Find("Canvas").transform.GetComponent<PrimaryData>().StartMegaBoost(false))
			{
				TextScript.ShowTempLabel("Boost is already active!",2);
				return;
			}
		}
		else if(_name=="Sustained Boost Jewel")
		{
			if(!GameObject.Find("Canvas").transform.GetComponent<PrimaryData>().StartMegaBoost(true))
			{
				TextScript.ShowTempLabel("Boost is already active!",2);
				return;
			}
		}
		
		itemOwner.transform.GetComponent<Animator>().SetTrigger ("Spell1");
		if(!permConsumable)
			InventoryScript.inventory.Remove(this);
		Battle.CurrentHero.HideButtons();
		Battle.usingItem = false;
		
		// Quick Hands gives a 33% chance of another turn; the item was already removed above.
		if(itemOwner.heroData.HasPassive("Quick Hands") && PrimaryData.Rand.NextDouble()<0.33d)
		{
			TextScript.ShowExclamText("Quick Hands!",Color.yellow,itemOwner.transform.Find("StatusImage").transform,itemOwner,null);
			Battle.CurrentState = 5;
			itemOwner.StartTurn(2);
			return; //turn isn't over - you get another!
		}
		
		Battle.CurrentState = 4;
		Battle.delayToNextAction = 1.66f;
	}
	
	/// <summary>
	/// Returns a socketed gem to the inventory as a new item and clears the socket. A skill gem is
	/// checked first, so if both are set, only the skill gem comes out on this call.
	/// </summary>
	public void RemoveGem()
	{
		if(AttachedSkillGem!="")
		{
			Item g = new Item("Active Skill Gem","",AttachedSkillGem,Color.white, SKILL_GEM,0, 1d);
			InventoryScript.AddItem(g, false);
			AttachedSkillGem="";
		}
		else if(gemstone!=null)
		{
			// The gem item is rebuilt from family and grade, the same way the constructor reads
			// bonusLevel and quality for GEMSTONE.
			Item g = new Item("Gem Stone","","",Color.white, GEMSTONE, gemstone.Family, gemstone.Quality);
			InventoryScript.AddItem(g, false);
			gemstone=null;
		}
	}
	
	//for potions or tonics
	public IdleNumber HealAmount(HeroData target)
	{
		// Potions heal fixed amounts. Tonics scale with the target's maximum; for example, a
		// Health Tonic on a hero with 400 max HP gives 120. Unknown names give 0. The health tonic
		// branches of ProcessConsumable(HeroScript) read this value.
		switch(_name)
		{
		case "Small Health Potion":
			return new IdleNumber(20);
		case "Health Potion":
			return new IdleNumber(60);
		case "Large Health Potion":
			return new IdleNumber(150);
		case "Greater Health Potion":
			return new IdleNumber(500);
		case "Small Mana Potion":
			return new IdleNumber(10);
		case "Mana Potion":
			return new IdleNumber(60);
		case "Large Mana Potion":
			return new IdleNumber(150);
		case "Greater Mana Potion":
			return new IdleNumber(500);
		case "Small Health Tonic":
			return new IdleNumber(target.MaxHealth().toDouble()*0.2);
		case "Health Tonic":
			return new IdleNumber(target.MaxHealth().toDouble()*0.3);
		case "Large Health Tonic":
			return new IdleNumber(target.MaxHealth().toDouble()*0.4);
		case "Small Mana Tonic":
			return new IdleNumber(target.MaxMana().toDouble()*0.2);
		case "Mana Tonic":
			return new IdleNumber(target.MaxMana().toDouble()*0.3);
		case "Large Mana Tonic":
			return new IdleNumber(target.MaxMana().toDouble()*0.4);
		}
		
		return new IdleNumber(0);
	}
	
	/// <summary>
	/// Applies a targeted consumable to hero h, then ends the action like the parameterless
	/// overload. Here the item is removed on every path, and the animation and removal come after
	/// the Quick Hands check rather than before it.
	/// </summary>
	public void ProcessConsumable(HeroScript h)
	{
		if(_name == "Small Mana Potion")
		{
			// Mana items reduce cooldowns. Potions pass 1 with a count that grows with their size.
			// Tonics pass 0.25, 0.5 or 0.75 with 100, matching the chances quoted in Description.
			h.CooldownSkills(1f,1);
		}
		else if(_name == "Small Health Potion")
		{
			h.HealHero(new IdleNumber(20),false);
		}
		else if(_name == "Health Potion")
		{
			h.HealHero(new IdleNumber(60),false);
		}
		else if(_name == "Mana Potion")
		{
			h.CooldownSkills(1f,2);
		}
		
		else if(_name == "Large Health Potion")
		{
			h.HealHero(new IdleNumber(150),false);
		}
		else if(_name == "Large Mana Potion")
		{
			h.CooldownSkills(1f,3);
		}
		else if(_name == "Small Health Tonic")
		{
			h.HealHero(HealAmount(h.heroData),false);
		}
		else if(_name == "Health Tonic")
		{
			h.HealHero(HealAmount(h.heroData),false);
		}
		else if(_name == "Large Health Tonic")
		{
			h.HealHero(HealAmount(h.heroData),false);
		}
		else if(_name == "Small Mana Tonic")
		{
			h.CooldownSkills(0.25f,100);
		}
		else if(_name == "Mana Tonic")
		{
			h.CooldownSkills(0.5f,100);
		}
		else if(_name == "Large Mana Tonic")
		{
			h.CooldownSkills(0.75f,100);
		}
	
		else if (_name == "Greater Health Potion")
			h.HealHero(new IdleNumber(500), false);
		else if (_name == "Greater Mana Potion")
			h.CooldownSkills(1f, 4);
		else if(_name == "Eggnog")
		{
			// Eggnog adds its status and then recalculates stats, so the effect applies at once.
			h.heroData.statusEffects.Add(new StatusEffect(StatusEffect.HOLIDAY_CHEER));
			h.heroData.CalculateStats();
		}
		else if(_name == "Antidotal Mushroom")
		{
			// The mushroom is consumed even when the hero is not poisoned or the poison timeline
			// blocks the cure, because the removal code further down runs on every path.
			if(!h.hasStatusEffect(StatusEffect.POISON))
			{
				TextScript.ShowTempLabel("Hero is not poisoned!",1.25f);
			}
			else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON))
			{
				TextScript.ShowTempLabel("Poison cannot be removed!",1.25f);
			}
			else
			{
				// Removing at i and stepping i back keeps the loop from skipping the entry that
				// slides into slot i.
				for(int i=0;i<h.heroData.statusEffects.Count; i++)
				{
					if(h.heroData.statusEffects[i].effectNumber == StatusEffect.POISON)
					{
						h.heroData.statusEffects.RemoveAt(i);
						i--;
					}
					TextScript.ShowExclamText("CURED!", Color.green, h.transform,h,null);
				}
			}
			
		}
		else if(_name == "Numb-Away")
		{
			if(!h.hasStatusEffect(StatusEffect.STUN))
			{
				TextScript.ShowTempLabel("Hero is not stunned!",1.25f);
			}
			else
			{
				for(int i=0;i<h.heroData.statusEffects.Count; i++)
				{
					if(h.heroData.statusEffects[i].effectNumber == StatusEffect.STUN)
					{
						h.heroData.statusEffects.RemoveAt(i);
						i--;
					}
					TextScript.ShowExclamText("CURED!", Color.green, h.transform,h,null);
				}
			}
			
		}
		else if(_name == "Experience Potion")
		{
			if(!h.hasStatusEffect(StatusEffect.XP_UP))
			{
				h.AddStatusEffect(new StatusEffect(StatusEffect.XP_UP));
			}
			else
				TextScript.ShowTempLabel("Already has XP Up!",1.5f);
		}
		else if(_name == "Gold Potion")
		{
			if(!h.hasStatusEffect(StatusEffect.GOLD_UP))
			{
				h.AddStatusEffect(new StatusEffect(StatusEffect.GOLD_UP));
			}
			else
				TextScript.ShowTempLabel("Already has Gold Up!", 1.5f);
		}
		
		// As in the other overloads, a Quick Hands proc gives the owner another turn instead of
		// passing the turn on.
		if(itemOwner.heroData.HasPassive("Quick Hands") && PrimaryData.Rand.NextDouble()<0.33d)
		{
			TextScript.ShowExclamText("Quick Hands!",Color.yellow,itemOwner.transform.Find("StatusImage").transform,itemOwner,null);
			Battle.CurrentState = 5;
			itemOwner.StartTurn(2);
			itemOwner.transform.GetComponent<Animator>().SetTrigger ("Spell1");
			InventoryScript.inventory.Remove(this);
			return; //turn isn't over - you get another!
		}
		
		Battle.CurrentState = 4;
		Battle.delayToNextAction = 1.66f;
		itemOwner.transform.GetComponent<Animator>().SetTrigger ("Spell1");
		InventoryScript.inventory.Remove(this);
	}
	
	/// <summary>
	/// Health potions used on an enemy heal it by their fixed amount. Other names do nothing to the
	/// enemy but still end the action and are removed.
	/// </summary>
	public void ProcessConsumable(EnemyScript e)
	{
		if(_name == "Small Health Potion")
		{
			e.HealEnemy(new IdleNumber(20));
		}
		else if(_name == "Health Potion")
		{
			e.HealEnemy(new IdleNumber(60));
		}
		else if(_name == "Large Health Potion")
		{
			e.HealEnemy(new IdleNumber(150));
		}
		else if(_name == "Greater Health Potion")
		{
			e.HealEnemy(new IdleNumber(500));
		}
		
		if(itemOwner.heroData.HasPassive("Quick Hands") && PrimaryData.Rand.NextDouble()<0.33d)
		{
			TextScript.ShowExclamText("Quick Hands!",Color.yellow,itemOwner.transform.Find("StatusImage").transform,itemOwner,null);
			Battle.CurrentState = 5;
			itemOwner.StartTurn(2);
			itemOwner.transform.GetComponent<Animator>().SetTrigger ("Spell1");
			InventoryScript.inventory.Remove(this);
			return; //turn isn't over - you get another!
		}
		Battle.CurrentState = 4;
		Battle.delayToNextAction = 1.66f;
		itemOwner.transform.GetComponent<Animator>().SetTrigger ("Spell1");
		InventoryScript.inventory.Remove(this);
	}
	
	/// <summary>
	/// Rough score used by isBetterThan. Weapons first score offense against the hero's main stats
	/// for their family. That part is then raised by prefix and then suffix damage percent,
	/// compounding, and by 25% for Massive. Finally, base offense, defense, all net stats and both
	/// damage percents are added for every type. Example: a sword with offense 30 and Strength 60
	/// starts at 12 + 15 = 27.
	/// </summary>
	public double TotalValue(HeroData hero)
	{
		double temp = 0;
		// Wands weigh Spirit; staves split between Intelligence and Spirit; bows and claws between
		// Strength and Agility; all other families use Strength.
		if(type==WEAPON)
		{
			if(equipmentFamily==WANDS)
				temp+= Offense().toDouble()*hero.Spirit().toDouble()/150d + hero.Spirit().toDouble()/4d;
			else if(equipmentFamily == STAVES)
				temp+= Offense().toDouble()*hero.Intelligence().toDouble()/300d + Offense().toDouble()*hero.Spirit().toDouble()/300d + hero.Intelligence().toDouble()/8d + hero.Spirit().toDouble()/8d;
			else if(equipmentFamily == BOWS || equipmentFamily == CLAWS)
				temp+= Offense().toDouble()*hero.Strength().toDouble()/300d + Offense().toDouble()*hero.Agility().toDouble()/300d + hero.Agility().toDouble()/8d + hero.Strength().toDouble()/8d;
			else
				temp+= Offense().toDouble()*hero.Strength().toDouble()/150d + hero.Strength().toDouble()/4d;
			temp += (PrefixBonusDamage().toDouble() * temp)/100d;
			temp += (SuffixBonusDamage().toDouble()* temp)/100d;
			if(_prefix == "Massive")
				temp*=1.25d;
		}
		// This addition applies to every item type, so armour is scored on defense and stats
		// alone.
		temp+= Offense().toDouble();
		temp+= Defense().toDouble();
		temp+= netAgility()+netStrength()+netVitality()+netIntelligence()+netLuck() + netCharm() + netSpirit();
		temp+= PrefixBonusDamage().toDouble() + SuffixBonusDamage().toDouble();
		
		return temp;
	}
	
	/// <summary>
	/// Compares this item with i for a hero. The gold, treasure and XP modes compare their main
	/// bonus, then a secondary figure, and fall back to TotalValue on a full tie. Any other
	/// compareType compares TotalValue directly. Fully equal items return false in every mode.
	/// </summary>
	public bool isBetterThan(Item i, int compareType, HeroData hero)
	{
		if(compareType == COMPARE_GOLD_FIND)
		{
			if(PrefixGoldPercentBonus() > i.PrefixGoldPercentBonus())
				return true;
			if(PrefixGoldPercentBonus() == i.PrefixGoldPercentBonus() && PrefixFlatGoldBonus().toDouble()+SuffixFlatGoldBonus().toDouble() > i.PrefixFlatGoldBonus().toDouble() + i.SuffixFlatGoldBonus().toDouble())
				return true;
			if(PrefixGoldPercentBonus() == i.PrefixGoldPercentBonus() && PrefixFlatGoldBonus().toDouble()+SuffixFlatGoldBonus().toDouble() == i.PrefixFlatGoldBonus().toDouble()+i.SuffixFlatGoldBonus().toDouble())
				return isBetterThan(i,COMPARE_TOTAL,hero);
			
			return false;
		}
		if(compareType == COMPARE_TREASURE_FIND)
		{
			if(PrefixTreasureFindBonus() > i.PrefixTreasureFindBonus())
				return true;
			if(PrefixTreasureFindBonus() == i.PrefixTreasureFindBonus() && netCharm() + netLuck() > i.netCharm() + i.netLuck())
				return true;
			if(PrefixTreasureFindBonus() == i.PrefixTreasureFindBonus() && netCharm() + netLuck() == i.netCharm() + i.netLuck())
				return isBetterThan(i,COMPARE_TOTAL,hero);
			
			return false;
		}
		if(compareType == COMPARE_XP)
		{
			if(PrefixXPPercentBonus() + SuffixXPPercentBonus() > i.SuffixXPPercentBonus() + i.PrefixXPPercentBonus())
				return true;
			if(PrefixXPPercentBonus() + SuffixXPPercentBonus() == i.SuffixXPPercentBonus() + i.PrefixXPPercentBonus())
				return isBetterThan(i,COMPARE_TOTAL,hero);
			
			return false;
		}
		return TotalValue(hero) > i.TotalValue(hero);
	}
	
	/// <summary>
	/// Boots version of the slot roll: 1% socket, 20% enchant, and armour affixes for RARE.
	/// </summary>
	public static Item RandomBoots(double MaxLevel, int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		int enchantLevel = 0;
		if(rar != LEGENDARY && PrimaryData.Rand.NextDouble() < 0.2)
		{
			enchantLevel = (int)(PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66))));
		}
		string prefix="";
		string suffix="";
		// 1 is the RARE code.
		if(rar == 1)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomArmorPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 suffix=RandomArmorSuffix(MaxLevel);
			}
			else
			{
				suffix = RandomArmorSuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 prefix = RandomArmorPrefix(MaxLevel);
			}
		}
		List<string> itemNames=new List<string>();
		
		itemNames.Add("Sandals");
		itemNames.Add("Leather Jackboots");
		if(MaxLevel >= 3)
		{
			itemNames.Add("Plated Jackboots");
		}
		if(MaxLevel >= 7)
		{
			itemNames.Add("Wyrmhide Boots");
		}
		
		string bootName = itemNames[PrimaryData.Rand.Next(itemNames.Count)];
		return new Item (bootName,prefix,suffix, Color.white,BOOTS,enchantLevel, RandomItemQuality(bootName)){rarity = rar,numSockets=numSockets};
	}
	
	/// <summary>
	/// Shield version of the slot roll; Targe joins the pool from MaxLevel 100.
	/// </summary>
	public static Item RandomShield(double MaxLevel, int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		int enchantLevel = 0;
		if(rar != LEGENDARY && PrimaryData.Rand.NextDouble() < 0.2)
		{
			enchantLevel = (int)(PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66))));
		}
		string prefix="";
		string suffix="";
		if(rar == 1)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomArmorPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 suffix=RandomArmorSuffix(MaxLevel);
			}
			else
			{
				suffix = RandomArmorSuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.33)
				 prefix = RandomArmorPrefix(MaxLevel);
			}
		}
		
		List<string> itemNames=new List<string>();
		itemNames.Add ("Round Shield");
		itemNames.Add("Iron Shield");
		itemNames.Add("Buckler");
		if(MaxLevel >= 3)
		{
			itemNames.Add("Kite Shield");
		}
		if(MaxLevel >= 7)
		{
			itemNames.Add("Knight's Shield");
		}
		if(MaxLevel >= 100)
		{
			itemNames.Add("Targe");
		}
		
		string sName = itemNames[PrimaryData.Rand.Next(itemNames.Count)];
		return new Item (sName,prefix,suffix, Color.white, SHIELD,enchantLevel, RandomItemQuality(sName)){rarity = rar,numSockets=numSockets};
	}
	/// <summary>
	/// LEGENDARY goes to RandomLegendary. A RARE request turns into COMMON 66% of the time. Rare
	/// accessories use the accessory tables, with only a 10% chance of the second affix.
	/// </summary>
	public static Item RandomAccessory(double MaxLevel, int rar)
	{
		if(rar == LEGENDARY)
			return RandomLegendary(MaxLevel);
		if(rar == RARE && PrimaryData.Rand.NextDouble()<0.66)
			return RandomAccessory(MaxLevel ,COMMON);
		
		int numSockets=0;
		if(PrimaryData.Rand.NextDouble()<0.01)
		{
			numSockets=1;
		}
		
		int enchantLevel = 0;
		if(rar != LEGENDARY && PrimaryData.Rand.NextDouble() < 0.2)
		{
			enchantLevel = (int)(PrimaryData.Rand.Next((int)(Math.Pow(MaxLevel,0.66))));
		}
		string prefix="";
		string suffix="";
		if(rar == 1)
		{
			if(PrimaryData.Rand.NextDouble()<0.5)
			{
				prefix = RandomAccessoryPrefix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.1)
				 suffix=RandomAccessorySuffix(MaxLevel);
			}
			else
			{
				suffix = RandomAccessorySuffix(MaxLevel);
				if(PrimaryData.Rand.NextDouble()<0.1)
				 prefix = RandomAccessoryPrefix(MaxLevel);
			}
		}
		List<string> itemNames=new List<string>();
		// Exactly one name is picked here, so the filter below either keeps it or empties the
		// list.
		switch(PrimaryData.Rand.Next(11))
		{
		case 0:
			itemNames.Add("Light Gauntlets");
			break;
		case 1:
			itemNames.Add("Heavy Gauntlets");
			break;
		case 2:
			itemNames.Add ("Flashy Ring");
			break;
		case 3:
			itemNames.Add("Ring of Wit");
			break;
		case 4:
			itemNames.Add("Ring of Twilight");
			break;
		case 5:
			itemNames.Add("Ring of Vigor");
			break;
		case 6:
			itemNames.Add("Ring of Retribution");
			break;
		case 7:
			itemNames.Add("Diamond Ring");
			break;
		case 8:
			itemNames.Add("Ring of Health");
			break;
		case 9:
			itemNames.Add("Ring of Faith");
			break;
		case 10:
			itemNames.Add("Ring of Shielding");
			break;
		}
		// Names that contain the rolled prefix or suffix are dropped. For example, prefix Light
		// with Light Gauntlets, or suffix Wit with Ring of Wit, empties the list.
		for(int i=0;i<itemNames.Count;i++)
		{
			if((prefix != "" && itemNames[i].Contains(prefix))||(suffix!="" && itemNames[i].Contains(suffix)))
			{
				itemNames.RemoveAt(i);
				i--;
			}
		}
		// The retry uses the same arguments and rerolls rarity downgrade, affixes, enchant and
		// name together.
		if(itemNames.Count == 0)
			return RandomAccessory(MaxLevel, rar);
		string aItem = itemNames[PrimaryData.Rand.Next (itemNames.Count)];
		return new Item (aItem,prefix,suffix, Color.white,ACCESSORY,enchantLevel, RandomItemQuality(aItem)){rarity = rar,numSockets=numSockets};
	}
	/// <summary>
	/// Special drops are tried in order, each with its own chance scaled by treasure find: timeline
	/// tablets, Ascension Ore in Endless Dungeon battles, Eggnog in the winter timeline, and a
	/// 0.01% class tablet. If none hits, the drop is 80% potion and 20% bomb.
	/// </summary>
	public static Item RandomConsumable(double MaxLevel, int rar)
	{
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU) && PrimaryData.inBattle && PrimaryData.Rand.NextDouble() < 0.006*(1+TempleTimeScript.TreasureFind()))
		{
			return new Item ("Ancient Tablet","","", Color.white,TABLET,0, 1d);
		}
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_MAGI) && PrimaryData.inBattle && PrimaryData.Rand.NextDouble() < 0.006*(1+TempleTimeScript.TreasureFind()))
		{
			return new Item ("Tablet of the Magi","","", Color.white,TABLET,0, 1d);
		}
		if(Level.level == Level.ENDLESSDUNGEON && PrimaryData.inBattle && PrimaryData.Rand.NextDouble() < 0.025*(1+TempleTimeScript.TreasureFind()))
		{
			return new Item("Ascension Ore", "", "", Color.white, CONSUMABLE, 0, 1d);
		}
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER)&&PrimaryData.Rand.NextDouble() < 0.01*(1+TempleTimeScript.TreasureFind()))
		{
			return new Item ("Eggnog","","", Color.white,CONSUMABLE,0, 1d);
		}
		if(PrimaryData.Rand.NextDouble()<0.0001*(1+TempleTimeScript.TreasureFind()) && PrimaryData.inBattle)
			return RandomClassTablet();
		if(PrimaryData.Rand.NextDouble()<0.8)
			return RandomPotion(MaxLevel, rar);
		else
			return RandomBomb(MaxLevel, rar);
	}
	
	/// <summary>
	/// Picks one of eight gem families with equal odds at the given grade. The final return is
	/// reached only for a roll outside 0 to 7.
	/// </summary>
	public static Item RandomGem(int gemlevel)
	{
		switch(PrimaryData.Rand.Next(8))
		{
		case 0:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 2, gemlevel);
		case 1:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 5, gemlevel);
		case 2:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 1, gemlevel);
		case 3:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 7, gemlevel);
		case 4:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 4, gemlevel);
		case 5:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 6, gemlevel);
		case 6:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 8, gemlevel);
		case 7:
			return new Item ("Gem Stone","","",Color.white,GEMSTONE, 3, gemlevel);
		}
		return new Item ("Gem Stone","","",Color.white,GEMSTONE, 2, 1);
	}
		
	/// <summary>
	/// Class tablets keep the rolled class code in bonusLevel, which Name and Description turn into
	/// a class name.
	/// </summary>
	public static Item RandomClassTablet()
	{
		return new Item ("Class Tablet","","",Color.white,TABLET,RandomClassModifier(), 1d);
	}
	
	/// <summary>
	/// 20% of calls return a class tablet. Otherwise four named tablets are always in the pool, and
	/// Tablet of Ascension joins on a third of calls, landing on about 0.33 × 1/5 ≈ 6.6% of the
	/// remaining rolls.
	/// </summary>
	public static Item RandomTablet(double MaxLevel, int rar)
	{
		if(PrimaryData.Rand.NextDouble()<0.2)
			return RandomClassTablet();
		
		List<string> t = new List<string>();
		
		t.Add ("Ancient Tablet");
		t.Add("Tablet of the Magi");
		t.Add("Tablet of Luster");
		t.Add("Tablet of Brawn");
		if(PrimaryData.Rand.NextDouble()<0.33)
			t.Add("Tablet of Ascension");
	
		return new Item (t[PrimaryData.Rand.Next(t.Count)],"","",Color.white,TABLET,0, 1d);
	}
	
	/// <summary>
	/// The potion pool widens at level thresholds, and each entry has equal weight.
	/// </summary>
	public static Item RandomPotion(double MaxLevel, int rar)
	{
		List<string> potionNames = new List<string>();
		potionNames.Add("Small Mana Potion");
		potionNames.Add("Small Health Potion");
		potionNames.Add ("Antidotal Mushroom");
		if(MaxLevel >= 11)
		{
			potionNames.Add("Mana Potion");
			potionNames.Add("Health Potion");
			
		}
		// Numb-Away is added here and again in the next identical block, so from level 14 it has
		// two entries in the pool.
		if(MaxLevel >= 14)
		{
			potionNames.Add("Numb-Away");
		}
		if(MaxLevel >= 14)
		{
			potionNames.Add ("Numb-Away");
		}
		if(MaxLevel >= 19)
		{
			potionNames.Add("Small Health Tonic");
			potionNames.Add("Small Mana Tonic");
		}
		if(MaxLevel >= 21)
		{
			potionNames.Add("Large Mana Potion");
			potionNames.Add("Large Health Potion");
		}
		if(MaxLevel >= 25)
		{
			potionNames.Add("Mana Stone");
		}
		if(MaxLevel >= 31)
		{
			potionNames.Add("Greater Mana Potion");
			potionNames.Add("Greater Health Potion");
		}
		if(MaxLevel >= 35)
		{
			potionNames.Add("Health Tonic");
			potionNames.Add ("Mana Tonic");
			potionNames.Add ("Experience Potion");
			potionNames.Add ("Gold Potion");
		}
		if(MaxLevel >= 45)
		{
			potionNames.Add("Large Health Tonic");
			potionNames.Add ("Large Mana Tonic");
		}
		
		return new Item (potionNames[PrimaryData.Rand.Next(potionNames.Count)],"","",Color.white,CONSUMABLE,0, 1d);
	}
	/// <summary>
	/// Bomb pool: the flash bomb always, plus Poison Vial from level 15.
	/// </summary>
	public static Item RandomBomb(double MaxLevel, int rar)
	{
		List<string> targetNames = new List<string>();
		targetNames.Add("Basic Flash Bomb");
		if(MaxLevel >= 15)
		{
			targetNames.Add("Poison Vial");
		}
		
		return new Item (targetNames[PrimaryData.Rand.Next(targetNames.Count)],"","",Color.white,CONSUMABLE,0, 1d);
	}
	
	/// <summary>
	/// Same formula as Value, but for a given bonus level, multiplied by tier², and without the
	/// accessory, Merchants and socket factors. Example: itemLevel 10, bonus 2, quality 1, no
	/// affixes, tier 1 gives 144 × 7 = 1008, plus 50 + 100, for 1158.
	/// </summary>
	public double ValueAtBonus(double bonus)
	{
		if(type==SKILL_GEM)
			return 0;
		if(_name == "Diamond Ring") //bypasses the multiplier issues at lower levels
			return 2500+750*bonus;
		
		double temp = 1;
		if(equipmentFamily == HEAVY_ARMOUR||equipmentFamily== HEAVY_BOOTS||equipmentFamily==HEAVY_HELMET||equipmentFamily == HEAVY_SHIELD)
			temp = 1.5;
		if(_name.Contains("Gold"))
			temp*=1.5;
		if(_name.Contains("Experience Potion"))
			temp*=1.5;
		
		IdleNumber newValue = new IdleNumber((Math.Pow(itemLevel+bonus,2f)*Math.Pow(quality,2d)*7)*temp);
		IdleNumber multiplier = new IdleNumber(1);
		// The affix multiplier starts at 1 and adds 1 per affix, 1 more when both are present, and
		// large amounts for special affixes. Prefix and suffix together give 4; Eternal alone
		// gives 12.
		if(_prefix !="")
			multiplier.AddNumber(1);
		if(_suffix !="")
			multiplier.AddNumber(1);
		if(_prefix !="" && _suffix!="")
			multiplier.AddNumber(1);
		if(rarity == 2)
			multiplier.AddNumber(8);
		if(_prefix.StartsWith("Massive"))
			multiplier.AddNumber(5);
		if(_suffix.Contains("Quick Strike"))
			multiplier.AddNumber(5);
		if(_suffix.Contains("Replenishing"))
			multiplier.AddNumber(8);
		if(_suffix.Contains("Holy War"))
			multiplier.AddNumber(5);
		if(_prefix.StartsWith("Eternal"))
			multiplier.AddNumber(10);
		if(_suffix.EndsWith("Time"))
			multiplier.AddNumber(10);
		
		IdleNumber i = new IdleNumber(50 + 10*itemLevel*bonus/2);
		i.AddNumber(newValue);
		i.MultiplyBy(multiplier);
		if(itemLevel>=100)
		{
			i.MultiplyBy(10f);
		}
		
		// Tier multiplies the final value by tier², so tier 3 is worth nine times tier 1.
		i.MultiplyBy((float)Math.Pow((double)tier,2));
		return i.toDouble();
	}
	/// <summary>
	/// The constructor recomputes stats with tier 1. Tier is copied afterwards, and slot items
	/// above tier 1 then run SetEquipmentValues again so the tier scaling applies. The gemstone is
	/// rebuilt as a new object, so changing the copy's socket does not touch the original.
	/// </summary>
	public Item Copy()
	{
		Item g = new Item(_name, _prefix, _suffix, color, type, bonusLevel, quality);
		g.tier = this.tier;
		if(g.tier > 1 && (g.isEquipment()||g.type==ACCESSORY))
			g.SetEquipmentValues();
		g.numSockets=numSockets;
		g.AttachedSkillGem=AttachedSkillGem;
		if(gemstone!=null)
			g.gemstone = new Gemstone(gemstone.Family,gemstone.Quality);
		g.location=location;
		g.MarkedToKeep=MarkedToKeep;
		g.Imbued=Imbued;
		return g;
	}
	
	/// <summary>
	/// Sale value: (itemLevel + bonusLevel)² × quality² × 7 × a type factor, plus 50 + 5 ×
	/// itemLevel × bonusLevel, all times the affix multiplier, and ×10 from level 100. Example:
	/// level 10, bonus 0, quality 1, common, no affixes gives 700 + 50 = 750.
	/// </summary>
	public IdleNumber Value()
	{   
		if(type==SKILL_GEM)
			return new IdleNumber(0);
		double temp = 1;
		// Diamond Ring skips the formula with a fixed 2500 + 750 per bonus level.
		if(_name=="Diamond Ring")
			return new IdleNumber(2500+750*bonusLevel);
		IdleNumber newValue;
	
		// Accessories start at 4, but the heavy-gear check below sets 1.5 rather than multiplying.
		// Gold, Merchants, Experience Potion and sockets then multiply on top.
		if(type == ACCESSORY)
			temp = 4;
		if(equipmentFamily == HEAVY_ARMOUR||equipmentFamily== HEAVY_BOOTS||equipmentFamily==HEAVY_HELMET||equipmentFamily == HEAVY_SHIELD)
			temp = 1.5;
		if(_name.Contains("Gold"))
			temp*=1.5f;
		if(_suffix.Contains("Merchants"))
			temp*=10;
		if(_name.Contains("Experience Potion"))
			temp*=1.5;
		if(numSockets>0)
			temp*=25;			
		
		newValue = new IdleNumber((Math.Pow(itemLevel+bonusLevel,2f)*Math.Pow(quality,2d)*7)*temp);
		IdleNumber multiplier = new IdleNumber(1);
		if(_prefix !="")
			multiplier.AddNumber(1);
		if(_suffix !="")
			multiplier.AddNumber(1);
		if(_prefix !="" && _suffix!="")
			multiplier.AddNumber(1);
		if(rarity == 2)
			multiplier.AddNumber(8);
		if(_prefix.StartsWith("Massive"))
			multiplier.AddNumber(5);
		if(_suffix.Contains("Quick Strike"))
			multiplier.AddNumber(5);
		if(_suffix.Contains("Replenishing"))
			multiplier.AddNumber(8);
		if(_suffix.Contains("Holy War"))
			multiplier.AddNumber(5);
		if(_prefix.StartsWith("Eternal"))
			multiplier.AddNumber(10);
		if(_suffix.EndsWith("Time"))
			multiplier.AddNumber(10);
		
		IdleNumber i = new IdleNumber(50 + 10*itemLevel*bonusLevel/2);
		i.AddNumber(newValue);
		i.MultiplyBy(multiplier);
		
		if(itemLevel>=100)
		{
			i.MultiplyBy(10f);
		}
		
		return i;
	}
	
	/// <summary>
	/// Generic family label used in Description. Claws (7) and accessories fall through to Item.
	/// </summary>
	public string EquipmentFamilyItemName()
	{
		switch(equipmentFamily)
		{
		case 0:
			return "Shortsword";
		case 1:
			return "Longsword";
		case 6:
			return "Mace";
		case 2:
			return "Axe";
		case 3:
			return "Spear";
		case 5:
			return "Wand";
		case 4:
			return "Staff";
		case 8:
			return "Bow";
		case 10:
			return "Light Armor";
		case 11:
			return "Medium Armor";
		case 12:
			return "Heavy Armor";
		case 30:
			return "Light Helmet";
		case 31:
			return "Heavy Helmet";
		case 20:
			return "Light Boots";
		case 21:
			return "Heavy Boots";
		case 40:
			return "Light Shield";
		case 41:
			return "Heavy Shield";
		}
		return "Item";
	}
	
	/// <summary>
	/// Builds the tooltip: rarity word and family label, tier, quality, attack and defense, then
	/// PreSuffixDescription, lore or effect lines, consumable effects, socket contents and a
	/// gemstone note. Each line begins with a newline.
	/// </summary>
	public string Description()
	{
		string text = "";
		
		// Consumables, misc items and tablets show no rarity word.
		if(type!=CONSUMABLE && type!=MISC && type!=TABLET)
		{
		if(rarity == COMMON)
			text+="Common ";
		else if(rarity == RARE)
			text+="Rare ";
		else if(rarity == LEGENDARY)
		   text+= "Legendary ";
		else if(rarity == EPIC)
		   text+= "Epic ";
		}
		

		switch(type)
		{
		case WEAPON:
			text += EquipmentFamilyItemName();
			break;
		case ARMOUR:
			text += EquipmentFamilyItemName();
			break;
		// 4 is the SHIELD code.
		case 4:
			text+=EquipmentFamilyItemName();
			break;
		case HELMET:
			text+=EquipmentFamilyItemName();
			break;
		case BOOTS:
			text+=EquipmentFamilyItemName();
			break;
		case ACCESSORY:
			text+="Accessory";
			break;
		case CONSUMABLE:
			text+="Consumable";
			break;
		case SKILL_GEM:
			text+="Skill Gem";
			break;
		case TABLET:
			text+="Tablet";
			break;
		case GEMSTONE:
			// Gem stones replace the whole text, dropping the rarity word added above.
			text = "Gem Stone";
			break;
		}
		
		
		if(tier>1)
		{
			text+="\nTier "+tier;
		}
		
		if(type==SKILL_GEM)
		{
			text+="\n\nEquip on a character to grant that character "+_suffix+".";
		}
		
		if(type==GEMSTONE)
		{
			text+="\nEternal";
			text+="\n\nMay be socketed into equipment.";
		}
		
		if(Imbued)
		{
			text+="\nImbued, Eternal";
		}
		
		if(_name=="Crucifix")
			text+="\nGrants resistance to the undead.";
		
		// Any item whose display name contains Collar gets the beast-only line; HeroCanEquip
		// applies the matching rule.
		if(Name().Contains("Collar"))
		{
			text+="\nEquippable by Beasts Only";
		}
		
		
		if(type != SKILL_GEM && type != GEMSTONE)
		{
			// Quality shows as the fraction above 1, times 100 and truncated; 1.5 shows 50. From
			// 1.991 up it reads Perfect, matching the ×2.2 threshold in applyQualityLevel.
			if(quality > 1.991)
				text += "\nQuality: Perfect";
			else if(quality > 1.0f)
				text+= "\nQuality: "+(int)((quality-1)*100f);
		}
		if(isRanged)
			text+="\nRanged - Grants bonus combat initiative.";
		
		// Attack and defense use Offense and Defense, so Massive and the collection-rank factors
		// show here.
		if(Offense().IsGreaterThanOrEqualTo(1))
			text+="\nAttack: "+Offense().StringVersionC();
		
		if(Defense().IsGreaterThanOrEqualTo(1))
			text+="\nDefense: "+Defense().StringVersionC();
		
		text+=PreSuffixDescription();
		
		
		if(Name().Contains("Ring of the Green Shaman"))
		{
			text+= "\n\"And so, the earth rewarded her children with wisdom and vigor.\"";
		}
		
		if(Name().Contains("Swordsman's Honor"))
		{
			text+="\nGrants +"+(30+bonusLevel*3+(tier-1)*bonusLevel)+"% bonus to damage when wielding swords.";
		}
		
		// Set pieces, unique items and lore lines form one else-if chain, so at most one of them
		// is added.
		if(Name().Contains("Pumpkin Helm"))
		{
			text+="\nHalloween Set Item 1/4";
		}
		else if(Name().Contains("Pumpkin Shield"))
		{
			text+="\nHalloween Set Item 2/4";
		}
		else if(Name().Contains("Pumpkin Boots"))
		{
			text+="\nHalloween Set Item 3/4";
		}
		else if(Name().Contains("Pumpkin Armor"))
		{
			text+="\nHalloween Set Item 4/4";
		}
		else if(Name().Contains("Elven Greaves"))
		{
			text+="\nWinter Set Item 1/3";
		}
		else if(Name().Contains("Elven Helm"))
		{
			text+="\nWinter Set Item 2/3";
		}
		else if(Name().Contains("Elven Chestplate"))
		{
			text+="\nWinter Set Item 3/3";
		}
		else if(Name().Contains("Goblin Boots"))
		{
			text+="\nUnique:  Only 1 exists.";
			text+="\nGrants a 5% chance to skip to the level 10 Mini-Boss after each combat.";
		}
		else if(Name().Contains("Boots of Avarice"))
		{
			text+= "\nGrows in power as the wearer's wealth grows.";
		}
		else if(Name().Contains("Staff of Growth"))
		{
			text+="\n\"Through the embrace of nature grow the spirit and the body.\"";
		}
		else if(Name().Contains("Midas' Spear"))
		{
			text+="\n\"The ruler had an unaturally uncanny mind for wealth.\"";
		}
		else if(Name().Contains("Dragon Tooth"))
		{
			text+="\n\"The beast's bones are unbreakable - it's fangs, break-all-able.\"";
		}
		else if(Name().Contains("Soul Slicer"))
		{
			text+="\n\"We strike from within, and no foe's armor may stop us.\"";
		}
		else if(Name().Contains("Bone Crusher"))
		{
			text+="\n\"Fee fi fo fum...\"";
		}
		else if(Name().Contains("Staff of Divinity"))
		{
			text+="\n\"When the angel descended, she carried a shining staff...\"";
		}
		else if(Name().Contains("Shaman's Conduit"))
		{
			text+="\n\"Let us borrow from Gaia, for she reclaims all that she lends.\"";
		}
		else if(Name().Contains("Halberd of the Mountain"))
		{
			text+="\n\"They say the gods cleaved the mountains not with their fists, but with their weapons.\"";
		}
		else if(Name().Contains("The Spark"))
		{
			text+="\n\"In darkness, it guides me.  In battle, it becomes me.\"";
		}
		else if(Name().Contains("The Pendulum"))
		{
			text+="\n\"Momentum and steel - these are our tools.\"";
		}
		else if(Name().Contains("Blood Blade"))
		{
			text+="\n\"The seas ran red, until a blade with infinite thirst surfaced...\"";
		}
		else if(Name().Contains("Excalibur"))
		{
			text+="\n\"Of all of the knights' blades, there was one of extraordinary powers...\"";
		}
		else if(Name().Contains("Vivirax's Cloak"))
		{
			text+="\n\"Stripped from the Necromancer was his cloak, and thus began his downfall.\"";
		}
		else if(Name().Contains("Knight's Wall"))
		{
			text+="\n\"Legends tell that the men of the Round faired well not due to skill, alone...\"";
		}
		else if(Name().Contains("King's Mantle"))
		{
			text+="\n\"Many say his cloak's jewels were not meant for mere luster...\"";
		}
		else if(Name().Contains("Ghostly Curtain"))
		{
			text+="\nReduces damage from <NORMAL> and <TECH> by 50%.\n\"The garb of the dead brings an eerie sense of calm to its wearer.\"";
		}
		else if(Name().Contains("Charon's Coin"))
		{
			text+="\nThe wearer escapes death once per run.";
			if(_name.Contains("Charon's Green Coin"))
				text+="\n???";
		}
		else if(Name().Contains("Ring of Moments"))
		{
			text+="\n\"Time conquers all.\"";
		}
		else if(Name().Contains("Ring of the Sloth King"))
		{
			text+="\n\"The king made his lethargy his weapon.\"";
		}
		else if(Name().Contains("Mana Master's Ring"))
		{
			text+="\n\"It is said the essence of time, itself, flows through its band.\"";
		}
		else if(Name().Contains("Cerberus' Collar"))
		{
			text+="\nNormal attacks strike 3 times.\n\"The hound of Hades was feared by man, worshipped by beast.\"";
		}
		// Consumable effect text is a separate chain; its numbers mirror ProcessConsumable and
		// HealAmount and must be changed together with them.
		if(_name =="Small Mana Potion")
		{
			text+="\nReduces the cooldown for one hero's skills by 1.";
		}
		else if(_name =="Small Health Potion")
		{
			text+="\nRestores 20 HP for one hero.";
		}
		else if(_name=="Health Potion")
		{
			text+="\nRestores 60 HP for one hero.";
		}
		else if(_name=="Mana Potion")
		{
			text+="\nReduces the cooldown for one hero's skills by 2.";
		}
		
		else if(_name=="Large Health Potion")
		{
			text+="\nRestores 150 HP for one hero.";
		}
		else if(_name=="Large Mana Potion")
		{
			text+="\nReduces the cooldown for one hero's skills by 3.";
		}
		else if(_name=="Greater Health Potion")
		{
			text+="\nRestores 500 HP for one hero.";
		}
		else if(_name=="Greater Mana Potion")
		{
			text+="\nReduces the cooldown for one hero's skills by 4.";
		}
		
		else if(_name == "Small Mana Tonic")
		{
			text+="\n25% chance to ready one hero's skill, regardless of cooldown.";
		}
		else if(_name == "Small Health Tonic")
		{
			text+="\nRestores 20% HP for one hero.";
		}
		else if(_name == "Health Tonic")
		{
			text+="\nRestores 30% HP for one hero.";
		}
		else if(_name == "Mana Tonic")
		{
			text+="\n50% chance to ready one hero's skill, regardless of cooldown.";
		}
		else if(_name == "Large Health Tonic")
		{
			text+="\nRestores 40% HP for one hero.";
		}
		else if(_name == "Large Mana Tonic")
		{
			text+="\n75% chance to ready one hero's skill, regardless of cooldown.";
		}
		else if(_name == "Antidotal Mushroom")
		{
			text+="\nCures <POISON> in one ally.";
		}
		else if(_name == "Numb-Away")
		{
			text+="\nCures <STUN> in one ally.";
		}
		else if(_name == "Basic Flash Bomb")
		{
			text+="\nDeals 20 <Tech> damage to all enemies, with a chance to inflict <Stun>.";
		}
		else if(_name == "Poison Vial")
		{
			text+="\nHas a chance to inflict <POISON> on all enemies.";
		}
		else if(_name == "Mana Stone")
		{
			text+="\nDoes not expire upon use.\nReduces the cooldown of a Hero's skill by 1 turn.";
		}
		else if(_name == "Experience Potion")
		{
			text+="\nGrants +40% to experience gained for one run.";
		}
		else if(_name == "Gold Potion")
		{
			text+="\nGrants +40% to gold gained for one run.";
		}
		else if(_name == "Eggnog")
		{
			text+="\nGrants a little bit of Holiday Cheer to one ally.";
		}
		else if(_name == "Ancient Tablet")
		{
			// tabletTierValue is a fraction shown as a percent; tier 2 shows 40%.
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*100d+"% to all XP gained.";
		}
		else if(_name == "Tablet of the Magi")
		{
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*100d+"% to all heroes' Spirit.";
		}
		else if(_name == "Tablet of Luster")
		{
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*100d+"% to all GP gained.";
		}
		else if(_name == "Tablet of Brawn")
		{
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*100d+"% to all heroes' Strength.";
		}
		else if(_name == "Tablet of Ascension")
		{
			// Tablet of Ascension scales with the highest dimension reached. Tier 1 gives 1% per
			// dimension, so 20 dimensions show 20%.
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*10d+"% to all heroes' stats based upon the highest Dimension reached.\n(Currently granting +"+tabletTierValue()*10d*PrimaryData.highestDimension+"%.)";
		}
		else if(_name == "Class Tablet")
		{
			// For class tablets, bonusLevel holds the class code that HeroData.ClassName turns
			// into text.
			text+="\nWhile carried in inventory, grants +"+tabletTierValue()*100d+"% to all "+HeroData.ClassName(bonusLevel)+"'s stats and XP gained.\n";
		}
		else if (_name == "Mega-Boost Jewel")
		{
			text += "\nGrants an additional 5x Speed Boost for 10 Minutes.\n\nCurrency for the Jewel Shop.";
		}
		else if (_name == "Sustained Boost Jewel")
		{
			text += "\nGrants an additional 5x Speed Boost for 45 Minutes.";
		}
		else if(_name == "Ascension Ore")
        {
			text+= "\nAlchemy Ingredient\nSmelt at the Alchemist to form an ingot.";
        }
		else if(_name == "Ascension Ingot")
        {
			text+= "\nAlchemy Ingredient\nUse at the Alchemist to enchant Legendary equipment.";
        }
		else if(_name == "Iron Ore")
		{
			text+= "\nAlchemy Ingredient\nAdds +1 to equipment's bonus level.\n(Maximum Level: 100)";
		}
		else if(_name == "Iron Ingot")
		{
			text+= "\nAlchemy Ingredient\nAdds +4 to equipment's bonus level.\n(Maximum Level: 200)";
		}
		else if(_name == "Steel Ingot")
		{
			text+= "\nAlchemy Ingredient\nAdds +10 to equipment's bonus level.\n(Maximum Level: 350)";
		}
		else if(_name == "Orichalcum Ingot")
		{
			text+= "\nAlchemy Ingredient\nAdds +30 to equipment's bonus level.\n(Maximum Level: 1k)";
		}
		else if(_name == "Mithril Ingot")
		{
			text+= "\nAlchemy Ingredient\nAdds +90 to equipment's bonus level.\n(Maximum Level: 10k)";			
		}
			
		// The socket line shows an empty socket, a skill gem with its proc chance or passive
		// label, or the gemstone's name and description.
		if(IsSocketed())
		{
			if(AttachedSkillGem == "" && gemstone==null)
			{
				text+="\nContains a gem socket.";
			}
			else if(AttachedSkillGem!="")
			{
				if(SkillScript.isActiveSkill(AttachedSkillGem))
				{
					text+="\n~ Socketed: "+AttachedSkillGem+", Proc. Chance: "+SkillGemProcChance()*100+"%";
				}
				else
				{
					text+="\n~ Socketed: "+AttachedSkillGem+", Passive Skill";
				}
			}
			else
			{
				text+="\n~ Socketed: "+Gemstone.Name(gemstone.Family,gemstone.Quality)+"\n"+gemstone.Description(false,type==WEAPON);
			}
		}
		
		if(type==GEMSTONE)
		{
			text+="\n\n(Bonus damage applied when socketed into weapons, only.)";
		}
		
		return text;
	}

	/// <summary>
	/// Tablet bonus fraction by tier 1 to 6. Any other tier, 0 included, gets the tier 1 value.
	/// </summary>
	public double tabletTierValue()
	{
		switch(tier)
		{
		case 1:
			return 0.1d;
		case 2:
			return 0.4d;
		case 3:
			return 1.5d;
		case 4:
			return 5d;
		case 5:
			return 20d;
		case 6:
			return 75d;
		default:
			return 0.1d;
		}
	}
	
	/// <summary>
	/// Sets base stats, level, family and animation by exact name, and for some names also rarity,
	/// type, colour or Imbued. It then scales every stat except the agility penalty: by tier^3.7
	/// above tier 1, then by bonus level, then by quality, then halves them for Adaptable. Names
	/// not in the table keep their current stats and only get the scaling. Example: Broadsword
	/// offense 6 at tier 2 becomes about 78 before bonus and quality.
	/// </summary>
	public void SetEquipmentValues()
	{
		// Entries that set no itemLevel keep the constructor's 1, so their affix formulas use
		// level 1.
		switch(_name)
		{
		case "Beast's Claw":
			itemLevel = 5;
			_Offense = new IdleNumber(5);
			_Agility = new IdleNumber(2);
			equipmentFamily = CLAWS;
			animationType = ANIMATION_SLASH;
			break;
		case "Wyrmling Paw":
			itemLevel = 30;
			_Offense = new IdleNumber(14);
			_Strength = new IdleNumber(7);
			equipmentFamily = CLAWS;
			animationType = ANIMATION_SLASH;
			break;
		case "Dragon Claw":
			itemLevel = 50;
			_Offense = new IdleNumber(40);
			_Strength = new IdleNumber(22);
			equipmentFamily = CLAWS;
			animationType = ANIMATION_SLASH;
			break;
		case "Broadsword":
			itemLevel = 3;
			_Offense = new IdleNumber(6);
			// Family 1 is LONGSWORDS.
			equipmentFamily = 1;
			animationType = ANIMATION_SLASH;
			break;
		case "Iron Sword":
			itemLevel = 1;
			_Offense = new IdleNumber(5);
			equipmentFamily = 1;
			animationType = ANIMATION_SLASH;
			break;
		case "Scimitar":
			itemLevel = 7;
			_Offense = new IdleNumber(7);
			_Agility = new IdleNumber(3);
			_Luck = new IdleNumber(2);
			equipmentFamily = 1;
			animationType = ANIMATION_SLASH;
			break;
		case "Katana":
			itemLevel = 21;
			_Offense = new IdleNumber(15);
			_Agility = new IdleNumber(8);
			equipmentFamily = 1;
			animationType = ANIMATION_SLASH;
			break;
		case "Soul Slicer":
			itemLevel = 10;
			_Offense = new IdleNumber(16);
			_Spirit = new IdleNumber(8);
			rarity = LEGENDARY;
			equipmentFamily = LONGSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "The Spark":
			itemLevel = 25;
			_Offense = new IdleNumber(28);
			_Agility = new IdleNumber(14);
			rarity = LEGENDARY;
			equipmentFamily = LONGSWORDS;
			// A few entries also set type or rarity, overriding what the caller passed to the
			// constructor.
			type = WEAPON;
			animationType = ANIMATION_SLASH;
			break;
		case "Blood Blade":
			itemLevel = 36;
			_Offense = new IdleNumber(39);
			rarity = LEGENDARY;
			equipmentFamily = LONGSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Excalibur":
			itemLevel = 40;
			_Offense = new IdleNumber(44);
			_Agility = new IdleNumber(22);
			_Vitality = new IdleNumber(23);
			_Defense = new IdleNumber(25);
			rarity = LEGENDARY;
			equipmentFamily = LONGSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Excalibur II":
			itemLevel = 50;
			_Offense = new IdleNumber(64);
			_Agility = new IdleNumber(35);
			_Vitality = new IdleNumber(35);
			_Defense = new IdleNumber(40);
			rarity = EPIC;
			equipmentFamily = LONGSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Zoltan's Vengeance":
			itemLevel = 60;
			_Offense = new IdleNumber(79);
			_Strength = new IdleNumber(28);
			_Spirit = new IdleNumber(27);
			rarity = LEGENDARY;
			equipmentFamily = LONGSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Shortbow":
			_Offense = new IdleNumber(2);
			_Agility = new IdleNumber(2);
			equipmentFamily = BOWS;
			isRanged = true;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Yew Bow":
			itemLevel = 5;
			_Offense = new IdleNumber(4);
			_Agility = new IdleNumber(4);
			equipmentFamily = BOWS;
			isRanged = true;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Elven Bow":
			itemLevel = 10;
			_Offense = new IdleNumber(11);
			_Agility = new IdleNumber(7);
			_Intelligence = new IdleNumber(5);
			equipmentFamily = BOWS;
			isRanged = true;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Titan Bow":
			itemLevel = 40;
			_Offense = new IdleNumber(38);
			_Strength = new IdleNumber(16);
			_Agility = new IdleNumber(23);
			_Vitality = new IdleNumber(23);
			rarity = LEGENDARY;
			equipmentFamily = BOWS;
			isRanged = true;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Shortsword":
			_Offense = new IdleNumber(4);
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Broad Dagger":
			itemLevel = 3;
			_Offense = new IdleNumber(3);
			_Agility = new IdleNumber(3);
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Dirk":
			itemLevel = 5;
			_Offense = new IdleNumber(6);
			_Agility = new IdleNumber(5);
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Poignard":
			itemLevel = 21;
			_Offense = new IdleNumber(12);
			_Agility = new IdleNumber(9);
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Dragon Tooth":
			itemLevel = 10;
			_Offense = new IdleNumber(13);
			_Agility = new IdleNumber(10);
			rarity = LEGENDARY;
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "Twin Fang":
			itemLevel = 40;
			_Offense = new IdleNumber(45);
			_Agility = new IdleNumber(25);
			equipmentFamily = SHORTSWORDS;
			animationType = ANIMATION_SLASH;
			break;
		case "War Axe":
			itemLevel = 3;
			_Offense = new IdleNumber(6);
			equipmentFamily = AXES;
			animationType = ANIMATION_SLASH;
			break;
		case "Double Axe":
			itemLevel = 7;
			_Offense = new IdleNumber(8);
			_Strength = new IdleNumber(4);
			equipmentFamily = AXES;
			animationType = ANIMATION_SLASH;
			break;
		case "Handaxe":
			_Offense = new IdleNumber(4);
			equipmentFamily = AXES;
			animationType = ANIMATION_SLASH;
			break;
		case "Dwarven Axe":
			itemLevel = 21;
			_Offense = new IdleNumber(17);
			_Strength = new IdleNumber(7);
			equipmentFamily = AXES;
			animationType = ANIMATION_SLASH;
			break;
		case "The Pendulum":
			itemLevel = 30;
			_Offense = new IdleNumber(32);
			_Vitality = new IdleNumber(13);
			rarity = LEGENDARY;
			equipmentFamily = AXES;
			animationType = ANIMATION_SLASH;
			break;
		case "Oak Staff":
			_Offense = new IdleNumber(2);
			_Spirit = new IdleNumber(3);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			break;
		case "Minor Mage Staff":
			itemLevel = 7;
			_Offense = new IdleNumber(4);
			_Spirit = new IdleNumber(5);
			_Intelligence = new IdleNumber(5);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			break;
		case "Greater Mage Staff":
			itemLevel = 35;
			_Offense = new IdleNumber(9);
			_Spirit = new IdleNumber(18);
			_Intelligence = new IdleNumber(15);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			break;
		case "Lava Staff":
			itemLevel = 30;
			_Offense = new IdleNumber(25);
			_Spirit = new IdleNumber(25);
			_Agility = new IdleNumber(20);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			break;
		case "Staff of Growth":
			_Offense = new IdleNumber(6);
			_Spirit = new IdleNumber(8);
			_Vitality = new IdleNumber(5);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			rarity = LEGENDARY;
			itemLevel = 10;
			break;
		case "Staff of Divinity":
			_Offense= new IdleNumber(9);
			_Spirit = new IdleNumber(14);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			rarity = LEGENDARY;
			itemLevel = 12;
			break;
		case "Shaman's Conduit":
			_Offense = new IdleNumber(8);
			_Spirit = new IdleNumber(9);
			_Vitality = new IdleNumber(6);
			animationType = ANIMATION_BLUDGEON;
			equipmentFamily = STAVES;
			rarity = LEGENDARY;
			itemLevel = 16;
			break;
		case "Candy Cane":
			itemLevel = 50;
			_Offense = new IdleNumber(22);
			_Strength = new IdleNumber(13);
			_Vitality = new IdleNumber(17);
			_Spirit = new IdleNumber(29);
			equipmentFamily = STAVES;
			animationType = ANIMATION_SLASH;
			rarity=LEGENDARY;
			break;
		case "Wooden Wand":
			_Offense = new IdleNumber(1);
			_Spirit = new IdleNumber(4);
			animationType = ANIMATION_EXPLOSION;
			equipmentFamily = WANDS;
			break;
		case "Necromancer's Rod":
			itemLevel = 5;
			_Offense = new IdleNumber(2);
			_Spirit = new IdleNumber(7);
			_Intelligence = new IdleNumber(5);
			animationType = ANIMATION_EXPLOSION;
			equipmentFamily = WANDS;
			break;
		case "Acolyte's Wand":
			itemLevel = 24;
			_Offense = new IdleNumber(7);
			_Spirit = new IdleNumber(10);
			_Intelligence = new IdleNumber(13);
			animationType = ANIMATION_EXPLOSION;
			equipmentFamily = WANDS;
			break;
		case "Merlin's Wand":
			itemLevel = 30;
			_Offense = new IdleNumber(35);
			_Spirit = new IdleNumber(50);
			_Intelligence = new IdleNumber(40);
			animationType = ANIMATION_EXPLOSION;
			equipmentFamily = WANDS;
			rarity = EPIC;
			break;
		case "Spear":
			_Offense = new IdleNumber(4);
			_Agility = new IdleNumber(1);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			break;
		case "Javelin":
			itemLevel = 7;
			_Offense = new IdleNumber(7);
			_Agility = new IdleNumber(3);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			break;
		case "Trident":
			itemLevel = 13;
			_Offense = new IdleNumber(13);
			_Agility = new IdleNumber(4);
			_Defense = new IdleNumber(4);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			break;
		case "Midas' Spear":
			itemLevel = 7;
			_Offense = new IdleNumber(9);
			_Intelligence = new IdleNumber(7);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			rarity = LEGENDARY;
			break;
		case "Halberd of the Mountain":
			itemLevel = 18;
			_Offense = new IdleNumber(24);
			_Strength = new IdleNumber(9);
			_Vitality = new IdleNumber(9);
			_Agility = new IdleNumber(8);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			rarity = LEGENDARY;
			break;
		case "Bardiche":
			itemLevel = 40;
			_Offense = new IdleNumber(60);
			_Strength = new IdleNumber(20);
			equipmentFamily = SPEARS;
			animationType = ANIMATION_SLASH;
			break;
		case "Mace":
			_Offense = new IdleNumber(4);
			equipmentFamily = MACES;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Morning Star":
			itemLevel = 7;
			_Offense = new IdleNumber(8);
			equipmentFamily = MACES;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Hammer":
			itemLevel = 7;
			_Offense = new IdleNumber(7);
			_Strength = new IdleNumber(3);
			equipmentFamily = MACES;
			animationType = ANIMATION_BLUDGEON;
			break;
		
		case "Bone Crusher":
			itemLevel = 12;
			_Offense = new IdleNumber(20);
			_Strength = new IdleNumber(12);
			_Vitality = new IdleNumber(8);
			equipmentFamily = MACES;
			rarity = LEGENDARY;
			animationType = ANIMATION_BLUDGEON;
			break;
		case "Horned Helm":
			itemLevel = 4;
			_Defense = new IdleNumber(3);
			_Strength = new IdleNumber(2);
			equipmentFamily = HEAVY_HELMET;
			break;
		case "Chain Coif":
			_Defense = new IdleNumber(2);
			equipmentFamily = HEAVY_HELMET;
			break;
		case "Leather Hood":
			_Defense = new IdleNumber(1);
			equipmentFamily = LIGHT_HELMET;
			break;
		case "Leather Collar":
			_Defense = new IdleNumber(3);
			equipmentFamily = LIGHT_HELMET;
			break;
		case "Wyrmhide Collar":
			_Defense = new IdleNumber(5);
			equipmentFamily = LIGHT_HELMET;
			break;
		case "Gold Plated Collar":
			_Defense = new IdleNumber(9);
			equipmentFamily = LIGHT_HELMET;
			break;
		case "Cerberus' Collar":
			_Defense = new IdleNumber(19);
			_Vitality = new IdleNumber(12);
			equipmentFamily = LIGHT_HELMET;
			rarity = LEGENDARY;
			break;
		case "Pumpkin Helm":
			_Defense = new IdleNumber(24);
			_Charm = new IdleNumber(17);
			itemLevel = 50;
			equipmentFamily = HEAVY_HELMET;
			rarity=LEGENDARY;
			break;
		case "Elven Helm":
			_Defense = new IdleNumber(23);
			_Agility = new IdleNumber(15);
			_Spirit = new IdleNumber(15);
			_Intelligence = new IdleNumber(13);
			itemLevel = 50;
			equipmentFamily = LIGHT_HELMET;
			rarity=LEGENDARY;
			break;
		case "Knight's Helm":
			itemLevel = 5;
			_Defense = new IdleNumber(4);
			equipmentFamily = HEAVY_HELMET;
			break;
		case "Rogue's Hood":
			_Defense = new IdleNumber(1);
			_Agility = new IdleNumber(2);
			_Luck = new IdleNumber(1);
			equipmentFamily = LIGHT_HELMET;
			break;
		case "Lancelot's Visage":
			itemLevel = 6;
			_Defense = new IdleNumber(7);
			_Vitality = new IdleNumber(4);
			_Charm = new IdleNumber(5);
			equipmentFamily = HEAVY_HELMET;
			rarity = LEGENDARY;
			break;
		case "Helm of the Gladiator":
			itemLevel = 15;
			_Defense = new IdleNumber(9);
			_Strength = new IdleNumber(6);
			_Agility = new IdleNumber(6);
			equipmentFamily = HEAVY_HELMET;
			rarity = LEGENDARY;
			break;
		case "Fur Coat":
			_Defense = new IdleNumber(2);
			equipmentFamily = LIGHT_ARMOUR;
			break;
		case "Apprentice's Robe":
			_Defense = new IdleNumber(1);
			_Intelligence = new IdleNumber(2);
			equipmentFamily = LIGHT_ARMOUR;
			break;
		case "Enchanted Tunic":
			itemLevel = 7;
			_Defense = new IdleNumber(2);
			_Spirit = new IdleNumber(4);
			_Intelligence = new IdleNumber(4);
			equipmentFamily = LIGHT_ARMOUR;
			break;
		case "Leather Pauldrons":
			itemLevel = 2;
			_Defense = new IdleNumber(3);
			equipmentFamily = MEDIUM_ARMOUR;
			break;
		case "Chainmail Tunic":
			itemLevel = 5;
			_Defense = new IdleNumber(5);
			equipmentFamily = MEDIUM_ARMOUR;
			break;
		case "Half Platemail":
			itemLevel = 3;
			_Defense = new IdleNumber(5);
			equipmentFamily = HEAVY_ARMOUR;
			break;
		case "Full Platemail":
			itemLevel = 10;
			_Defense = new IdleNumber(8);
			equipmentFamily = HEAVY_ARMOUR;
			break;
		case "Dwarven Cuirass":
			itemLevel = 50;
			_Defense = new IdleNumber(36);
			equipmentFamily = HEAVY_ARMOUR;
			break;
		case "Thor's Breastplate":
			itemLevel = 60;
			_Defense = new IdleNumber(45);
			_Vitality = new IdleNumber(23);
			_Strength = new IdleNumber(25);
			equipmentFamily = HEAVY_ARMOUR;
			rarity = EPIC;
			break;
		case "Golden Breastplate":
			itemLevel = 25;
			_Defense = new IdleNumber(10);
			equipmentFamily = MEDIUM_ARMOUR;
			break;
		case "King's Mantle":
			itemLevel = 20;
			_Defense = new IdleNumber(11);
			equipmentFamily = LIGHT_ARMOUR;
			rarity = LEGENDARY;
			_Charm = new IdleNumber(12);
			_Intelligence = new IdleNumber(9);
			_Luck = new IdleNumber(7);
			break;
		case "Knight's Wall":
			itemLevel = 21;
			_Defense = new IdleNumber(20);
			equipmentFamily = HEAVY_ARMOUR;
			rarity = LEGENDARY;
			_Vitality = new IdleNumber(12);
			_Spirit = new IdleNumber(6);
			break;
		case "Vivirax's Cloak":
			itemLevel = 26;
			_Defense = new IdleNumber(17);
			equipmentFamily = LIGHT_ARMOUR;
			rarity = LEGENDARY;
			_Spirit = new IdleNumber(16);
			_Intelligence = new IdleNumber(10);
			break;
		case "Ghostly Curtain":
			itemLevel = 35;
			_Defense = new IdleNumber(27);
			equipmentFamily = HEAVY_ARMOUR;
			rarity = LEGENDARY;
			_Spirit = new IdleNumber(15);
			break;
		case "Komi's Armor":
			itemLevel = 50;
			_Defense = new IdleNumber(34);
			equipmentFamily = LIGHT_ARMOUR;
			rarity = LEGENDARY;
			_Strength = new IdleNumber(27);
			_Agility = new IdleNumber(25);
			break;
		case "Pumpkin Armor":
			itemLevel = 50;
			_Defense = new IdleNumber(35);
			equipmentFamily = HEAVY_ARMOUR;
			rarity = LEGENDARY;
			_Strength = new IdleNumber(25);
			_Vitality = new IdleNumber(25);
			break;
		case "Elven Chestplate":
			_Defense = new IdleNumber(32);
			_Agility = new IdleNumber(18);
			_Spirit = new IdleNumber(18);
			_Vitality = new IdleNumber(18);
			itemLevel = 50;
			equipmentFamily = LIGHT_ARMOUR;
			rarity=LEGENDARY;
			break;
		case "Round Shield":
			_Defense = new IdleNumber(2);
			equipmentFamily = LIGHT_SHIELD;
			break;
		case "Targe":
			itemLevel = 30;
			_Defense = new IdleNumber(15);
			_Agility = new IdleNumber(10);
			equipmentFamily = LIGHT_SHIELD;
			break;
		case "Pumpkin Shield":
			itemLevel = 35;
			_Defense = new IdleNumber(20);
			_Charm = new IdleNumber(15);
			rarity = LEGENDARY;
			equipmentFamily = HEAVY_SHIELD;
			break;
		case "Sir Duck's Shield":
			itemLevel = 40;
			_Defense = new IdleNumber(29);
			_Vitality = new IdleNumber(22);
			equipmentFamily = HEAVY_SHIELD;
			rarity = LEGENDARY;
			break;
		case "Buckler":
			_Defense = new IdleNumber(1);
			_Agility = new IdleNumber(3);
			equipmentFamily = LIGHT_SHIELD;
			break;
		case "Kite Shield":
			itemLevel = 3;
			_Defense = new IdleNumber(4);
			equipmentFamily = HEAVY_SHIELD;
			break;
		case "Iron Shield":
			_Defense = new IdleNumber(3);
			equipmentFamily = HEAVY_SHIELD;
			break;
		case "Knight's Shield":
			itemLevel = 7;
			_Defense = new IdleNumber(5);
			equipmentFamily = HEAVY_SHIELD;
			break;
		case "Minor Aegis":
			itemLevel = 20;
			_Defense = new IdleNumber(15);
			equipmentFamily = HEAVY_SHIELD;
			rarity = LEGENDARY;
			_Vitality = new IdleNumber(9);
			break;
		case "Victor's Target":
			itemLevel = 20;
			_Defense = new IdleNumber(12);
			equipmentFamily = LIGHT_SHIELD;
			rarity = LEGENDARY;
			_Agility = new IdleNumber(7);
			_Vitality = new IdleNumber(5);
			break;
		case "Leather Jackboots":
			_Defense = new IdleNumber(2);
			_Vitality = new IdleNumber(1);
			equipmentFamily = LIGHT_BOOTS;
			break;
		case "Wyrmhide Boots":
			itemLevel = 7;
			_Defense = new IdleNumber(5);
			_Strength = new IdleNumber(3);
			equipmentFamily = HEAVY_BOOTS;
			break;
		case "Plated Jackboots":
			itemLevel = 3;
			_Defense = new IdleNumber(3);
			_Vitality = new IdleNumber(2);
			equipmentFamily = HEAVY_BOOTS;
			break;
		case "Boots of Avarice":
			itemLevel = 40;
			_Defense = new IdleNumber(15);
			_Luck = new IdleNumber(20);
			equipmentFamily = HEAVY_BOOTS;
			rarity=LEGENDARY;
			break;
		case "Pumpkin Boots":
			itemLevel = 35;
			_Defense = new IdleNumber(20);
			_Agility = new IdleNumber(20);
			equipmentFamily = HEAVY_BOOTS;
			rarity = LEGENDARY;
			break;
		case "Elven Greaves":
			_Defense = new IdleNumber(15);
			_Agility = new IdleNumber(24);
			_Spirit = new IdleNumber(15);
			itemLevel = 50;
			equipmentFamily = LIGHT_BOOTS;
			rarity=LEGENDARY;
			break;
		case "Sandals":
			_Defense = new IdleNumber(1);
			_Intelligence = new IdleNumber(1);
			equipmentFamily = LIGHT_BOOTS;
			break;
		case "Ice Talons":
			itemLevel = 20;
			_Defense = new IdleNumber(6);
			_Agility = new IdleNumber(8);
			equipmentFamily = LIGHT_BOOTS;
			rarity = LEGENDARY;
			break;
		case "Goblin Boots":
			itemLevel = 55;
			_Defense = new IdleNumber(27);
			_Agility = new IdleNumber(25);
			_Luck = new IdleNumber(25);
			equipmentFamily = LIGHT_BOOTS;
			rarity=EPIC;
			break;
		// Gauntlets and rings store ACCESSORY as their family. HeroCanEquip's family switch has no
		// case for it, so the family adds no restriction for them.
		case "Light Gauntlets":
			_Defense = new IdleNumber(2);
			equipmentFamily = ACCESSORY;
			break;
		case "Heavy Gauntlets":
			_Defense = new IdleNumber(3);
			equipmentFamily = ACCESSORY;
			_AgilityPenalty = new IdleNumber(1);
			break;
		case "Ring of Wit":
			_Intelligence = new IdleNumber(2);
			equipmentFamily = ACCESSORY;
			break;
		case "Flashy Ring":
			_Charm = new IdleNumber(2);
			equipmentFamily = ACCESSORY;
			break;
		case "Ring of Twilight":
			itemLevel = 5;
			equipmentFamily = ACCESSORY;
			color = Color.yellow;
			break;
		case "Ring of Vigor":
			itemLevel = 4;
			_Strength = new IdleNumber(3);
			_Vitality = new IdleNumber(3);
			color = Color.green;
			equipmentFamily = ACCESSORY;
			break;
		case "Ring of Retribution":
			itemLevel = 3;
			equipmentFamily = ACCESSORY;
			color = Color.black;
			break;
		case "Diamond Ring":
			equipmentFamily = ACCESSORY;
			color = Color.cyan;
			break;
		case "Ring of Health":
			itemLevel = 3;
			_Vitality = new IdleNumber(5);
			equipmentFamily = ACCESSORY;
			color = Color.green;
			break;
		case "Ring of Faith":
			itemLevel = 3;
			_Spirit = new IdleNumber(5);
			equipmentFamily = ACCESSORY;
			color = Color.yellow;
			break;
		case "Ring of Shielding":
			itemLevel=10;
			_Defense = new IdleNumber(3);
			equipmentFamily = ACCESSORY;
			color = Color.gray;
			break;
		case "Ring of the Green Shaman":
			_Spirit = new IdleNumber(7);
			_Vitality = new IdleNumber(5);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 7;
			break;
		case "Charon's Coin":
			_Spirit = new IdleNumber(4);
			_Luck = new IdleNumber(10);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 12;
			break;
		case "Charon's Green Coin":
			_Spirit = new IdleNumber(12);
			_Luck = new IdleNumber(25);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			// Setting Imbued here makes the item EPIC below and in the constructor's last check,
			// makes it eternal in isEternal, and adds 5 + bonusLevel to each net stat.
			Imbued=true;
			itemLevel = 25;
			break;
		case "Ring of Moments":
			_Spirit = new IdleNumber(15);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 30;
			break;
		case "Ring of the Sloth King":
			_Vitality = new IdleNumber(22);
			_Luck = new IdleNumber(26);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			type = ACCESSORY;
			itemLevel = 50;
			break;
		case "Mana Master's Ring":
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			type = ACCESSORY;
			Imbued=true;
			itemLevel = 150;
			break;
		case "Swordsman's Honor":
			_Agility = new IdleNumber(28);
			_Charm = new IdleNumber(28);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			type = ACCESSORY;
			itemLevel = 100;
			break;
		case "Ring of Destiny":
			Imbued=true;
			_Spirit = new IdleNumber(23);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			type = ACCESSORY;
			itemLevel = 50;
			break;
			
		case "Gizzard Girdle":
			Imbued = true;
			_Luck = new IdleNumber(34);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 100;
			break;
		case "Butterfly Wings":
			Imbued = true;
			_Luck = new IdleNumber(100);
			_Agility = new IdleNumber(60);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 100;
			break;
		case "Crucifix":
			Imbued = true;
			_Spirit = new IdleNumber(110);
			equipmentFamily = ACCESSORY;
			rarity=LEGENDARY;
			itemLevel = 100;
			break;
		}
		if(Imbued)
			rarity=EPIC;
		
		// Base stats use exponent 3.7, while affix stat bonuses use TierModifier's 3.5. Tier 2
		// multiplies base stats by about 13.
		if(tier > 1)
		{
			_Offense = new IdleNumber(_Offense.toDouble()*Math.Pow((double)tier,3.7d));
			_Defense = new IdleNumber(_Defense.toDouble()*Math.Pow((double)tier,3.7d));
			_Strength = new IdleNumber(_Strength.toDouble()*Math.Pow((double)tier,3.7d));
			_Vitality = new IdleNumber(_Vitality.toDouble()*Math.Pow((double)tier,3.7d));
			_Agility = new IdleNumber(_Agility.toDouble()*Math.Pow((double)tier,3.7d));
			_Spirit = new IdleNumber(_Spirit.toDouble()*Math.Pow((double)tier,3.7d));
			_Intelligence = new IdleNumber(_Intelligence.toDouble()*Math.Pow((double)tier,3.7d));
			_Charm = new IdleNumber(_Charm.toDouble()*Math.Pow((double)tier,3.7d));
			_Luck = new IdleNumber(_Luck.toDouble()*Math.Pow((double)tier,3.7d));
		}
		// Bonus level applies only when positive, and applyBonusLevel leaves stats below 1
		// untouched.
		if(bonusLevel > 0)
		{
			applyBonusLevel(bonusLevel,ref _Offense);
			applyBonusLevel(bonusLevel,ref _Defense);
			applyBonusLevel(bonusLevel,ref _Strength);
			applyBonusLevel(bonusLevel,ref _Vitality);
			applyBonusLevel(bonusLevel,ref _Agility);
			applyBonusLevel(bonusLevel,ref _Intelligence);
			applyBonusLevel(bonusLevel,ref _Spirit);
			applyBonusLevel(bonusLevel,ref _Charm);
			applyBonusLevel(bonusLevel,ref _Luck);
		}
		// Quality always applies, so a quality of 1 leaves stats as they are.
		applyQualityLevel(quality,ref _Offense);
		applyQualityLevel(quality,ref _Defense);
		applyQualityLevel(quality,ref _Strength);
		applyQualityLevel(quality,ref _Vitality);
		applyQualityLevel(quality,ref _Agility);
		applyQualityLevel(quality,ref _Intelligence);
		applyQualityLevel(quality,ref _Spirit);
		applyQualityLevel(quality,ref _Charm);
		applyQualityLevel(quality,ref _Luck);
		// Adaptable halves every scaled stat; HeroCanEquip lets any hero wear such items in
		// exchange.
		if(_prefix == "Adaptable")
		{
			applyAdaptableMod(ref _Offense);
			applyAdaptableMod(ref _Defense);
			applyAdaptableMod(ref _Strength);
			applyAdaptableMod(ref _Vitality);
			applyAdaptableMod(ref _Agility);
			applyAdaptableMod(ref _Intelligence);
			applyAdaptableMod(ref _Spirit);
			applyAdaptableMod(ref _Charm);
			applyAdaptableMod(ref _Luck);
		}
	}
	
	/// <summary>
	/// Returns tier^3.5 above tier 1 and 1 otherwise; tier 2 gives about 11.3. The net stat methods
	/// multiply prefix and suffix bonuses by it, except in netIntelligence.
	/// </summary>
	double TierModifier()
	{
		if(tier>1)
			return Math.Pow((double)tier,3.5);
		return 1;
	}
	
	/// <summary>
	/// Raises a stat by the larger of +bonus flat or ×(1 + bonus/3), with the multiplier ×1.5 for
	/// accessories. Examples: 6 at bonus 3 gives max(9, 12) = 12; 1 at bonus 1 gives max(2, 1.33) =
	/// 2; an accessory stat of 2 at bonus 3 gives 6.
	/// </summary>
	private void applyBonusLevel(int bonus, ref IdleNumber stat)
	{
		double modifier = 1;
		if(type==ACCESSORY)
			modifier*=1.5;
		// Stats under 1, including unused zero stats, are left as they are.
		if(stat.IsGreaterThanOrEqualTo(1))
		{
			if(stat.toDouble()*modifier*(1+bonus/3d) <= stat.toDouble()+bonus)
			{
				stat = new IdleNumber(stat.toDouble()+bonus);
			}
			else
				stat = new IdleNumber(stat.toDouble()*modifier*(1+bonus/3d));
		}
	}
	
	/// <summary>
	/// Quality below 1.991 multiplies the stat directly. From 1.991 up the stat gets ×2.2, so a
	/// perfect roll beats a straight ×2.
	/// </summary>
	private void applyQualityLevel(double quality, ref IdleNumber stat)
	{
		if(quality < 1.991)
			stat=new IdleNumber(stat.toDouble()*quality);
		else
			stat=new IdleNumber(stat.toDouble()*2.2);
	}
	
	private void applyAdaptableMod(ref IdleNumber stat)
	{
		stat = new IdleNumber(stat.toDouble()*0.5);
	}
	
	public bool IsSocketed()
	{
		return numSockets>0;
	}
	
	/// <summary>
	/// Fixed 10% proc chance for a socketed active skill gem, shown in Description.
	/// </summary>
	public float SkillGemProcChance()
	{
		return 0.1f;
	}

	public Sprite Image ()
	{
		return image;
	}

	public Sprite BattleImage ()
	{
		return battleImage;
	}
	
	public string ImageName ()
	{
		return imageName;
	}

	public string BattleImageName ()
	{
		return battleImageName;
	}
	
	public string LocalizedName()
	{
		return LocalizationManager.instance.GetText(_name);
	}
	
	public string LocalizedModifier(string modifier)
	{
		return LocalizationManager.instance.GetText(modifier);
	}
	
	public string ListFormattedName()
	{
		return ListFormattedName(Name());
	}
	
	/// <summary>
	/// With truncation on, names of 20 or more characters are cut to their first 18 plus '...'; a
	/// 25-character name becomes 21 characters.
	/// </summary>
	private string ListFormattedName(string s)
	{
		if(!Settings.TruncateItems) return s;
		if(s.Length <20)
			return s;
		return s.Substring(0,18)+"...";
	}
	
	/// <summary>
	/// Display name. Gemstones and class tablets build special names, and skill gems show only
	/// their skill. Other items join the localized prefix, base name and suffix, put +bonus in
	/// front and, for tablets above tier 1, add a star and the tier. Example, if the localized
	/// words match their keys: Sharp Iron Sword, suffix Pain, bonus 3 gives '+3 Sharp Iron Sword of
	/// Pain'.
	/// </summary>
	public string Name()
	{
		// Gemstones name themselves from family (bonusLevel) and grade (quality truncated to an
		// integer).
		if(type==GEMSTONE)
			return Gemstone.Name(bonusLevel,(int)quality);
		if(_name == "Class Tablet")
		{
			string text="";
				if(tier>1)
			{
				text+=" *"+tier;
			}
			return "Tablet of the "+HeroData.ClassName(bonusLevel)+text;
		}
		
		// For skill gems the suffix holds the skill name, so the name is just that skill.
		if(_name.Contains("Skill Gem"))
			return LocalizedModifier(_suffix);
		string n=LocalizedName();
		if(_prefix != "")
			n = LocalizedModifier(_prefix)+" "+LocalizedName();
		if(_suffix != "")
		{
			// A base name that already contains ' of ' joins the suffix with 'and'; for example,
			// Ring of Wit with Greed gives 'Ring of Wit and Greed'.
			if(_name.Contains(" of "))
				n+=" "+LocalizationManager.instance.GetText("and")+" "+LocalizedModifier(_suffix);
			else
				n+=" "+LocalizationManager.instance.GetText("of")+" "+LocalizedModifier(_suffix);
		}
		if(bonusLevel>0)
			n = "+"+bonusLevel.ToString()+" "+n;
		if(type == TABLET && tier > 1)
		{
			n+=" *"+tier;
		}
		return n;
	}

	public int Type ()
	{
		return type;
	}

	/// <summary>
	/// Rules are checked in order, and the first decisive one wins. One-time hires, and weapons
	/// under the kung fu timeline, are refused. Skill gems suit every class but the chicken. Class
	/// 106 is refused everything except Butterfly Wings, which goes on to the later rules.
	/// Adaptable suits anyone. Gauntlets refuse beasts and class 206. Collars suit only beasts and
	/// classes 206 and 108. Plumage suits the chicken. Last, the hero's family flag decides.
	/// </summary>
	public bool HeroCanEquip(HeroData hero)                   
	{
		if(hero.OneTimeHire)
			return false;
		
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU) && type==WEAPON)
			return false;
		
		if(type == SKILL_GEM && hero.classNum != HeroData.CLASS_CHICKEN)
			return true;
		if(hero.classNum==106 && _name != "Butterfly Wings")
			return false;
		
		
		// Adaptable is checked before the gauntlet and collar rules, so an Adaptable collar or
		// gauntlet passes for any hero left at this point.
		if(_prefix == "Adaptable")
			return true;
		
		if(Name().Contains("Gauntlet"))
		{
			if(hero.isBeast()||hero.classNum==206)
				return false;
		}
		
		if(Name().Contains("Collar"))
		{
			if(hero.isBeast()||hero.classNum==206||hero.classNum==108)
				return true;
			return false;
		}
		
		if(_suffix=="Plumage" && hero.classNum==HeroData.CLASS_CHICKEN)
			return true;
		// Families with no case here, such as ACCESSORY or CLAWS-free types, end at the final
		// true.
		switch(equipmentFamily)
		{
		case CLAWS:
			if(!hero.canEquipClaws)
				return false;
			break;
		case 1:
			if(!hero.canEquipLongSwords)
				return false;
			break;
			
		case SHORTSWORDS:
			if(!hero.canEquipShortSwords)
				return false;
			break;
			
		case MACES:
			if(!hero.canEquipMaces)
				return false;
			break;
		case BOWS:
			if(!hero.canEquipBows)
				return false;
			break;
		case SPEARS:
			if(!hero.canEquipSpears)
				return false;
			break;
		case AXES:
			if(!hero.canEquipAxes)
				return false;
			break;
		case STAVES:
			if(!hero.canEquipStaves)
				return false;
			break;
		case WANDS:
			if(!hero.canEquipWands)
				return false;
			break;
		case LIGHT_ARMOUR:
			if(!hero.canEquipLightArmour)
				return false;
			break;
		case MEDIUM_ARMOUR:
			if(!hero.canEquipMediumArmour)
				return false;
			break;
		case HEAVY_ARMOUR:
			if(!hero.canEquipHeavyArmour)
				return false;
			break;
		case LIGHT_HELMET:
			if(!hero.canEquipLightHelmets)
				return false;
			break;
		case HEAVY_HELMET:
			if(!hero.canEquipHeavyHelmets)
				return false;
			break;
		case LIGHT_SHIELD:
			if(!hero.canEquipLightShields)
				return false;
			break;
		case HEAVY_SHIELD:
			if(!hero.canEquipHeavyShields)
				return false;
			break;
		case LIGHT_BOOTS:
			// Talons are open to beasts other than class 109 even when those beasts cannot wear
			// light boots.
			if(_name.Contains("Talons") && hero.isBeast() && hero.classNum!=109)
				return true;
			if(!hero.canEquipLightBoots)
				return false;
			break;
		case HEAVY_BOOTS:
			if(!hero.canEquipHeavyBoots)
				return false;
			break;
		}
		
		return true;
	}

	/// <summary>
	/// True for a fixed list of named legendary and epic bases, whatever the current rarity field
	/// holds.
	/// </summary>
	public Boolean baseIsLegendaryOrEpic()
	{
		if(_name=="Midas' Spear")
			return true;
		if(_name=="Staff of Growth")
			return true;
		if(_name=="Soul Slicer")
			return true;
		if(_name=="Lancelot's Visage")
			return true;
		if(_name=="King's Mantle")
			return true;
		if(_name=="Knight's Wall")
			return true;
		if(_name=="Minor Aegis")
			return true;
		if(_name=="Victor's Target")
			return true;
		if(_name=="Ice Talons")
			return true;
		if(_name=="Ring of the Green Shaman")
			return true;
		if(_name=="Charon's Coin")
			return true;
		if(_name=="Bone Crusher")
			return true;
		if(_name=="Staff of Divinity")
			return true;
		if(_name=="Vivirax's Cloak")
			return true;
		if(_name=="Helm of the Gladiator")
			return true;
		if(_name=="Shaman's Conduit")
			return true;
		if(_name=="Halberd of the Mountain")
			return true;
		if(_name=="Ghostly Curtain")
			return true;
		if(_name=="Ring of Moments")
			return true;
		if(_name=="Cerberus' Collar")
			return true;
		if(_name=="The Spark")
			return true;
		if(_name=="The Pendulum")
			return true;
		if(_name=="Blood Blade")
			return true;
		if(_name=="Titan Bow")
			return true;
		if(_name=="Excalibur")
			return true;
		if(_name=="Ring of the Sloth King")
			return true;
		if(_name=="Boots of Avarice")
			return true;
		if(_name=="Zoltan's Vengeance")
			return true;
		if(_name=="Swordsman's Honor")
			return true;
		if(_name=="Sir Duck's Shield")
			return true;
		if(_name=="Komi's Armor")
			return true;
		if(_name=="Dragon Tooth")
			return true;
		if(_name=="Candy Cane")
			return true;
		if(_name=="Excalibur II")
			return true;
		if(_name=="Merlin's Wand")
			return true;
		if(_name=="Thor's Breastplate")
			return true;
		if(_name=="Goblin Boots")
			return true;
		if(_name=="Crucifix")
			return true;
		if(_name=="Butterfly Wings")
			return true;
		if(_name=="Gizzard Girdle")
			return true;
		if(_name=="Ring of Destiny")
			return true;
		if(_name=="Mana Master's Ring")
			return true;
		if(_name=="Ring of the Sloth King")
			return true;
		if(_name=="Ring of Moments")
			return true;
		if(_name=="Charon's Coin")
			return true;
		if(_name=="Ring of the Sloth King")
			return true;
		if(_name=="Charon's Green Coin")
			return true;
		if(_name=="Pumpkin Armor")
			return true;
		if(_name=="Elven Chestplate")
			return true;
		if(_name=="Pumpkin Shield")
			return true;
		if(_name=="Elven Helm")
			return true;
		if(_name=="Pumpkin Helm")
			return true;
		if(_name=="Pumpkin Boots")
			return true;
		if(_name=="Elven Greaves")
			return true;
		return false;
	}

	/// <summary>
	/// Animator trigger for a normal attack. Spears and the Dirk use the spear animation, wands and
	/// bows their own, and everything else the default.
	/// </summary>
	public string AttackTrigger()
	{
		if(equipmentFamily == SPEARS||_name=="Dirk")
			return "SpearAttack";
		if(equipmentFamily == WANDS)
			return "WandAttack";
		if(equipmentFamily == BOWS)
			return "BowAttack";
		return "Attack";
	}

	/// <summary>
	/// Puts the item in the hero's slot for its type, replacing the slot's reference, and records
	/// the hero in _hero for set bonuses. A weapon also updates the battle sprite when the hero has
	/// a live script. Stats refresh with Refresh after a fight and CalculateStats during one. Types
	/// without a slot still return true.
	/// </summary>
	public Boolean Equip(HeroData hero)                   
	{
		_hero=hero;
		if(type == HELMET)
		{
			hero.helmet = this;
			
		}
		else if(type == WEAPON)
		{
			hero.weapon = this;
			if(hero.heroScript != null && hero.heroScript.gameObject!=null)
			       hero.heroScript.SetWeapon(this.BattleImageName(),ImageName(),SpriteColor());
		}
		else if(type== ARMOUR)
		{
			hero.armor = this;
		}
		else if(type== SHIELD)
		{
			hero.shield = this;
		}
		else if(type == BOOTS)
		{
			hero.boots = this;
		}
		else if(type == ACCESSORY)
		{
			hero.accessory = this;
		}
		else if(type == SKILL_GEM)
		{
			hero.skillgem = this;
			// A skill gem builds the hero's gem skill from its suffix, which holds the skill name.
			hero.GemSkill = new SkillScript(hero,hero.skillgem._suffix);
		}
		
		if(Battle.fightIsOver)
		{
			hero.Refresh();
		}
		else
		{
			hero.CalculateStats();
		}
		// Training heroes reinitialise the training screen so it shows the new stats.
		if(hero.training)
			TrainingScript.Init();
		return true;
	}
	
	/// <summary>
	/// Non-eternal items give 0. Eternal ones give max(1, √(itemLevel/2 + bonusLevel/3)) truncated
	/// to an integer, with integer division in the bonus term. Example: itemLevel 50 with bonus 9
	/// gives √28 ≈ 5.29, so 5.
	/// </summary>
	public IdleNumber TimeManaOnSell()
	{
		if(!this.isEternal())
			return new IdleNumber(0);
		
		IdleNumber i = new IdleNumber(0);
		i.AddNumber((int)Math.Max(1,Math.Sqrt(itemLevel/2.0f + bonusLevel/3)));
		return i;
	}
	
	public void Remove()
	{
	}
	
	/// <summary>
	/// Counts worn pieces whose display name contains Pumpkin. A full set of 4 counts as 7, so at
	/// bonus 0 each piece's (count − 1) × 5 bonus jumps from 10 to 30 when the fourth piece goes
	/// on.
	/// </summary>
	private int pumpkinItemCount(HeroData h)
	{
		int x = 0;
		foreach(Item i in h.AllEquipment())
		{
			if(i.Name().Contains("Pumpkin"))
				x++;
		}
		if(x==4)
			x=7;
		return x;
	}
	
	/// <summary>
	/// Same rule for Elven pieces: a full set of 3 counts as 7, so each piece's bonus at bonus 0
	/// goes from 5 to 30.
	/// </summary>
	private int winterItemCount(HeroData h)
	{
		int x = 0;
		foreach(Item i in h.AllEquipment())
		{
			if(i.Name().Contains("Elven"))
				x++;
		}
		if(x==3)
			x=7;
		return x;
	}
	
	/// <summary>
	/// Stored strength, plus affix strength × TierModifier, plus 5 + bonusLevel if imbued, plus the
	/// pumpkin set bonus. Only the pumpkin set adds strength; the Elven set does not.
	/// </summary>
	public double netStrength()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		// The set bonus needs _hero and applies only while this item is in _hero's equipment.
		if(Name().Contains("Pumpkin") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(pumpkinItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		
		return _Strength.toDouble()+((PrefixStrengthBonus().toDouble()+SuffixStrengthBonus().toDouble())*TierModifier()+temp);
	}

	/// <summary>
	/// Vitality gets both set bonuses, but the else-if means an item counts toward only one set,
	/// pumpkin first.
	/// </summary>
	public double netVitality()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		if(Name().Contains("Pumpkin") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(pumpkinItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		else if(Name().Contains("Elven") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(winterItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		return _Vitality.toDouble()+((PrefixVitalityBonus().toDouble()+SuffixVitalityBonus().toDouble())*TierModifier()+temp);
	}

	/// <summary>
	/// Agility here excludes _AgilityPenalty; only the tooltip subtracts it.
	/// </summary>
	public double netAgility()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		if(Name().Contains("Pumpkin") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(pumpkinItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		else if(Name().Contains("Elven") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(winterItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		return _Agility.toDouble()+((PrefixAgilityBonus().toDouble()+SuffixAgilityBonus().toDouble())*TierModifier()+temp);
	}
	
	public double netSpirit()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		if(Name().Contains("Pumpkin") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(pumpkinItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		else if(Name().Contains("Elven") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(winterItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		return _Spirit.toDouble()+((PrefixSpiritBonus().toDouble()+SuffixSpiritBonus().toDouble())*TierModifier()+temp);
	}
	
	/// <summary>
	/// Intelligence gets only the Elven set bonus, and its affix part is added without the
	/// TierModifier factor the other stats use.
	/// </summary>
	public double netIntelligence()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		if(Name().Contains("Elven") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(winterItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		return _Intelligence.toDouble()+(PrefixIntelligenceBonus().toDouble()+SuffixIntelligenceBonus().toDouble()+temp);
	}
	
	public double netCharm()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		if(Name().Contains("Pumpkin") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(pumpkinItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		else if(Name().Contains("Elven") && _hero!=null && _hero.AllEquipment().Contains(this))
		{
			temp+=(winterItemCount(_hero)-1)*(5+bonusLevel/2);
		}
		return _Charm.toDouble()+((PrefixCharmBonus().toDouble()+SuffixCharmBonus().toDouble())*TierModifier()+temp);
	}
	
	/// <summary>
	/// Luck gets no set bonus; imbued items still add 5 + bonusLevel.
	/// </summary>
	public double netLuck()
	{
		double temp=0;
		if(Imbued)
			temp+=5+bonusLevel;
		
		return _Luck.toDouble()+((PrefixLuckBonus().toDouble()+SuffixLuckBonus().toDouble())*TierModifier()+temp);
	}
}
