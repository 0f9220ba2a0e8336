/*
 * Holds one hero's game state along with the class tables that go with it. Instance fields hold
 * level, health, mana, seven base stats with float growth rates, equip permissions, skills and
 * seven equipment slots, and most derived values key off the integer classNum. Static switch
 * tables turn a class number into a sprite sheet under Characters/PrimarySheets, three stat names
 * and a type group, and classes without a case fall through to each switch's default. Instance
 * methods read this state to build equip text, XP targets, hire and gem prices, and an XP
 * multiplier drawn from equipment, other heroes and the shared inventory. They also produce two
 * random rolls that shrink as Level grows, and LevelToLevel repeats level-ups before recalculating
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HeroData
{
    private double _calculatedStrength;
    private double _calculatedAgility;
    private double _calculatedSpirit;
    private double _calculatedIntelligence;
    private double _calculatedVitality;
    private double _calculatedCharm;
    private double _calculatedLuck;

    public bool pulsing;

    /// <summary>
    /// Default written into aiType below; it is the only AI type constant declared in this class.
    /// </summary>
    public const int AI_TYPE_BASIC = 1;

    /// <summary>
    /// Level is a double. XPToLevel, HireCost, SneakAmbushAddition and StatusEffectResistRoll pass
    /// it straight into Math.Pow, and LevelToLevel compares it against an int target.
    /// </summary>
    public double Level;
    public String characterName;
    public String characterRace;
    public String characterClass;
    /// <summary>
    /// classNum is the key into every static table here (GetSprites, BonusStat1 to BonusStat3,
    /// ClassType) as well as into GemCost, CanEquipText and the Class Tablet match in XPMultiplier.
    /// Any value that is not one of the CLASS_ constants lands in each switch's default branch.
    /// </summary>
    public int classNum;
    public ElementalTrait element;
    public int aiType = AI_TYPE_BASIC;
    /// <summary>
    /// Rarity is free text and defaults to "Common".
    /// </summary>
    public String heroRarity = "Common";
    public IdleNumber currentHealth;
    public IdleNumber currentMana;
    /// <summary>
    /// Base stat values are private IdleNumbers, while their growth rates below are plain floats,
    /// one per stat, listed in a different order (str, agi, int, vit, cha, spi, luc).
    /// </summary>
    private IdleNumber baseStrength;
    private IdleNumber baseAgility;
    private IdleNumber baseIntelligence;
    private IdleNumber baseVitality;
    private IdleNumber baseCharm;
    private IdleNumber baseSpirit;
    private IdleNumber baseLuck;
    public float strRate;
    public float agiRate;
    public float intRate;
    public float vitRate;
    public float chaRate;
    public float spiRate;
    public float lucRate;
    /// <summary>
    /// Claws are the only equip flag that starts false. Every other weapon, armour, helmet, boot
    /// and shield flag starts true, so a fresh hero's CanEquipText names every kind except claws
    /// until these flags are changed.
    /// </summary>
    public bool canEquipClaws;
    public bool canEquipShortSwords = true;
    public bool canEquipLongSwords = true;
    public bool canEquipAxes = true;
    public bool canEquipSpears = true;
    public bool canEquipStaves = true;
    public bool canEquipWands = true;
    public bool canEquipMaces = true;
    public bool canEquipBows = true;
    public bool canEquipLightArmour = true;
    public bool canEquipMediumArmour = true;
    public bool canEquipHeavyArmour = true;
    public bool canEquipLightHelmets = true;
    public bool canEquipHeavyHelmets = true;
    public bool canEquipLightBoots = true;
    public bool canEquipHeavyBoots = true;
    public bool canEquipLightShields = true;
    public bool canEquipHeavyShields = true;
    /// <summary>
    /// Both XP counters are IdleNumbers, matching the IdleNumber target that XPToLevel returns.
    /// </summary>
    public IdleNumber currentRunXP;
    public IdleNumber currentXP;
    public double initiative;
    public bool OneTimeHire;
    /// <summary>
    /// Tier starts at 1, which makes the cubic term of HireCost zero; higher tiers also square into
    /// its main term.
    /// </summary>
    public int heroTier = 1;
    public float secondsToRecover;
    /// <summary>
    /// Three float bonuses, each paired by its number with the Rank stat name declared just below
    /// it.
    /// </summary>
    public float Rank1Bonus;
    public float Rank2Bonus;
    public float Rank3Bonus;
    public String Rank1Stat = String.Empty;
    public String Rank2Stat = String.Empty;
    public String Rank3Stat = String.Empty;

    public bool IsDefending;
    public String spriteSheetName;
    /// <summary>
    /// Sized to twelve slots when the object is built; the array GetSprites returns comes from
    /// Resources.LoadAll and its length is not tied to this one.
    /// </summary>
    public Sprite[] sprites = new Sprite[12];

    public HeroScript heroScript;
    /// <summary>
    /// Static, so a single defend sprite is shared by every HeroData instance.
    /// </summary>
    private static Sprite defendSprite;
    /// <summary>
    /// No initialiser here, so the list stays null unless init or some other code assigns it.
    /// </summary>
    public List<StatusEffect> statusEffects;

    /// <summary>
    /// HasPassive reads SkillB.skillname without a null test, so SkillB must be assigned before any
    /// HasPassive call.
    /// </summary>
    public SkillScript Skill;
    public SkillScript SkillB;
    public SkillScript GemSkill;
    public SkillScript WeaponSkill;

    /// <summary>
    /// Both skill powers start at 1, and both target fractions start at 0.2.
    /// </summary>
    public int SkillPowerA = 1;
    public int SkillPowerB = 1;
    public double targetSPPercentA = 0.2;
    public double targetSPPercentB = 0.2;

    public const String WEAPON_NONE = "";


    public HeroAI ai;
    public float TP;
    public float percentToTP;
    public bool training;

    public bool usingSharpshot;

    /// <summary>
    /// Seven equipment slots. HasPassive and GemSkillName test weapon and skillgem for null before
    /// reading them, so a null slot counts as empty there.
    /// </summary>
    public Item weapon;
    public Item armor;
    public Item shield;
    public Item helmet;
    public Item accessory;
    public Item boots;
    public Item skillgem;

    /// <summary>
    /// Class numbers sit in bands: 0 to 19, 100 to 112, 200 to 207, 300 to 308, 500 to 507, 601 to
    /// 610, 1000 and 2000 to 2003. ClassType does not group strictly by band; for example
    /// CLASS_DRUIDESS 12 is NATURE and CLASS_DARK_MAGE 3 is MAGIC.
    /// </summary>
    public const int CLASS_LIEUTENANT = 0;
    public const int CLASS_SOLDIER = 1;
    public const int CLASS_MEDIC = 2;
    public const int CLASS_DARK_MAGE = 3;
    public const int CLASS_THIEF = 4;
    public const int CLASS_CHARMER = 5;
    public const int CLASS_MYSTIC = 6;
    public const int CLASS_FIRE_DANCER = 7;
    public const int CLASS_HEAVY_KNIGHT = 8;
    public const int CLASS_SAMURAI = 9;
    public const int CLASS_LEGIONNAIRE = 10;
    public const int CLASS_JESTER = 11;
    public const int CLASS_DRUIDESS = 12;
    public const int CLASS_BLOOD_KNIGHT = 13;
    public const int CLASS_MONK = 14;
    public const int CLASS_BERSERKER = 15;
    public const int CLASS_TREASURE_HUNTER = 16;
    public const int CLASS_WIND_MAGE = 17;
    public const int CLASS_DIMENSION_WIZARD = 18;
    /// <summary>
    /// CLASS_BODYBUILDER has a sprite sheet but no case in the bonus-stat or type tables, so it
    /// gets "Strength" from all three BonusStat methods and HUMAN from ClassType.
    /// </summary>
    public const int CLASS_BODYBUILDER = 19;
    /// <summary>
    /// In ClassType this band is all NATURE except CLASS_BUTTERFLY and CLASS_COCKATRICE, which are
    /// MAGIC.
    /// </summary>
    public const int CLASS_NATURE_WOLF = 100;
    public const int CLASS_NATURE_ARCTIC_WOLF = 101;
    public const int CLASS_NATURE_BOAR = 102;
    public const int CLASS_GIANT_SPIDER = 103;
    public const int CLASS_LION = 104;
    public const int CLASS_TOAD = 105;
    public const int CLASS_BUTTERFLY = 106;
    public const int CLASS_BEAR = 107;
    public const int CLASS_WEREWOLF = 108;
    public const int CLASS_COBRA = 109;
    public const int CLASS_UNICORN = 110;
    public const int CLASS_COCKATRICE = 111;
    public const int CLASS_MUSHROOM = 112;
    /// <summary>
    /// Every class in this band is UNDEAD in ClassType.
    /// </summary>
    public const int CLASS_SKELETON_FOOT_SOLDIER = 200;
    public const int CLASS_ZOMBIE = 202;
    public const int CLASS_GHOST = 203;
    public const int CLASS_MUMMY = 204;
    public const int CLASS_LICH = 205;
    public const int CLASS_BEHOLDER = 206;
    public const int CLASS_VAMPIRE = 207;
    /// <summary>
    /// Every class in this band, CLASS_GADGETEER and CLASS_CYBORG included, is MACHINE in
    /// ClassType.
    /// </summary>
    public const int CLASS_BATTLE_WALKER = 300;
    public const int CLASS_SUPPLY_BOT = 301;
    public const int CLASS_LASER_DRONE = 302;
    public const int CLASS_OVERMIND = 303;
    public const int CLASS_GADGETEER = 304;
    public const int CLASS_CYBORG = 305;
    public const int CLASS_TANK = 306;
    public const int CLASS_SEEKER = 307;
    public const int CLASS_GOLEM = 308;
    /// <summary>
    /// Every class in this band is DRAGON in ClassType, which doubles its XPToLevel target.
    /// </summary>
    public const int CLASS_RED_DRAGON = 500;
    public const int CLASS_GREEN_DRAGON = 501;
    public const int CLASS_HYDRA = 502;
    public const int CLASS_GHOST_DRAGON = 503;
    public const int CLASS_METAL_DRAGON = 504;
    public const int CLASS_DARK_DRAGON = 505;
    public const int CLASS_LIGHT_DRAGON = 506;
    public const int CLASS_BARBED_DRAKE = 507;
    /// <summary>
    /// These aliases repeat the dragon values above. A switch cannot carry both names of a pair as
    /// case labels, because duplicate case values do not compile, so the tables here use only the
    /// originals.
    /// </summary>
    public const int CLASS_DRAGON_RED = CLASS_RED_DRAGON;
    public const int CLASS_DRAGON_GREEN = CLASS_GREEN_DRAGON;
    public const int CLASS_DRAGON_ETHEREAL = CLASS_GHOST_DRAGON;
    public const int CLASS_DRAGON_METAL = CLASS_METAL_DRAGON;
    public const int CLASS_DRAGON_DARK = CLASS_DARK_DRAGON;
    public const int CLASS_DRAGON_LIGHT = CLASS_LIGHT_DRAGON;
    public const int CLASS_DRAGON_BARBED = CLASS_BARBED_DRAKE;
    /// <summary>
    /// ClassType makes CLASS_JACKOLANTERN and CLASS_PUMPKINHEAD UNDEAD, CLASS_SANTA HUMAN and
    /// CLASS_TEDDY NATURE.
    /// </summary>
    public const int CLASS_JACKOLANTERN = 2000;
    public const int CLASS_PUMPKINHEAD = 2001;
    public const int CLASS_TEDDY = 2002;
    public const int CLASS_SANTA = 2003;
    /// <summary>
    /// Numbers 601 to 610 come after the 2000s in the source but sort between 507 and 1000.
    /// CLASS_SLIME 610 has no case in any table, so it loads "Sheet1", gets "Strength" for all
    /// three bonus stats and is HUMAN.
    /// </summary>
    public const int CLASS_ASSASSIN = 601;
    public const int CLASS_BARD = 602;
    public const int CLASS_DRAGOON = 603;
    public const int CLASS_HUNTER = 604;
    public const int CLASS_ILLUSIONIST = 605;
    public const int CLASS_RANGER = 606;
    public const int CLASS_RUNE_MAGE = 607;
    public const int CLASS_SCOUT = 608;
    public const int CLASS_SHADOW = 609;
    public const int CLASS_SLIME = 610;
    /// <summary>
    /// CLASS_CHICKEN has its own sheet and counts as NATURE in ClassType.
    /// </summary>
    public const int CLASS_CHICKEN = 1000;

    /// <summary>
    /// Type groups returned by ClassType. XPToLevel doubles the XP target for DRAGON.
    /// </summary>
    public const int HUMAN = 1;
    public const int NATURE = 2;
    public const int UNDEAD = 3;
    public const int MACHINE = 4;
    public const int DRAGON = 5;
    public const int MAGIC = 6;

    /// <summary>
    /// C# runs the field initialisers above before this body, so init starts from those defaults
    /// and may overwrite them.
    /// </summary>
    public HeroData()
    {
        init();
    }

    /// <summary>
    /// True when the named skill matches, by exact string equality, any of three sources: the gem
    /// attached to the weapon, SkillB's name, or the equipped skill gem's suffix.
    /// </summary>
    public bool HasPassive(String skill)
    {
        // While the faster-stronger timeline is active, every skill answers false before equipment
        // is even checked. This also switches off the Dragon Mastery multiplier in XPMultiplier.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER))
            return false;

        // The null test lets a hero with no weapon fall through to the other two sources.
        if (weapon != null && weapon.AttachedSkillGem != string.Empty && weapon.AttachedSkillGem == skill)
            return true;
        
        // GemSkillName yields the skill gem's suffix, so an equipped gem counts by its suffix, not
        // by its name.
        return SkillB.skillname == skill || GemSkillName() == skill;
    }

    /// <summary>
    /// True only for an equipped skill gem whose _name is exactly "Passive Skill Gem"; an empty
    /// slot gives false.
    /// </summary>
    public bool HasPassiveSkillGem()
    {
        return skillgem != null && skillgem._name == "Passive Skill Gem";
    }

    /// <summary>
    /// Returns the equipped gem's _suffix, or String.Empty when the slot is null.
    /// </summary>
    public String GemSkillName()
    {
        if (skillgem != null)
            return skillgem._suffix;
        return String.Empty;
    }

    /// <summary>
    /// Maps a class number to a sheet name and loads every Sprite stored at
    /// Characters/PrimarySheets/ plus that name.
    /// </summary>
    public static UnityEngine.Sprite[] GetSprites(int classnum)
    {
        // "Sheet1" is both the fallback and class 0's own sheet, so any number without a case,
        // such as CLASS_SLIME, loads the same sprites as CLASS_LIEUTENANT.
        String sheetLocation = "Sheet1";
        switch (classnum)
        {
            // Literal labels 0 to 19 equal CLASS_LIEUTENANT through CLASS_BODYBUILDER. Sheet
            // numbers do not follow class order: 18 (CLASS_DIMENSION_WIZARD) loads Sheet0, 3
            // (CLASS_DARK_MAGE) Sheet11 and 6 (CLASS_MYSTIC) Sheet5.
            case 18:
                sheetLocation = "Sheet0";
                break;
            case 0:
                sheetLocation = "Sheet1";
                break;
            case 1:
                sheetLocation = "Sheet2";
                break;
            case 2:
                sheetLocation = "Sheet3";
                break;
            case 3:
                sheetLocation = "Sheet11";
                break;
            case 4:
                sheetLocation = "Sheet12";
                break;
            case 5:
                sheetLocation = "Sheet13";
                break;
            case 6:
                sheetLocation = "Sheet5";
                break;
            case 17:
                sheetLocation = "Sheet27";
                break;
            case 7:
                sheetLocation = "Sheet6";
                break;
            case 8:
                sheetLocation = "Sheet14";
                break;
            case 9:
                sheetLocation = "Sheet15";
                break;
            case 10:
                sheetLocation = "Sheet16";
                break;
            case 13:
                sheetLocation = "Sheet19";
                break;
            case 12:
                sheetLocation = "Sheet18";
                break;
            case 11:
                sheetLocation = "Sheet17";
                break;
            case 15:
                sheetLocation = "Sheet20";
                break;
            case 14:
                sheetLocation = "Sheet22";
                break;
            case 16:
                sheetLocation = "Sheet21";
                break;
            case 19:
                sheetLocation = "Sheet28";
                break;

            case HeroData.CLASS_NATURE_WOLF:
                sheetLocation = "Wolf1";
                break;
            case HeroData.CLASS_NATURE_BOAR:
                sheetLocation = "Boar";
                break;
            case HeroData.CLASS_NATURE_ARCTIC_WOLF:
                sheetLocation = "Wolf2";
                break;
            case HeroData.CLASS_GIANT_SPIDER:
                sheetLocation = "Spider";
                break;
            case HeroData.CLASS_BUTTERFLY:
                sheetLocation = "Butterfly";
                break;
            case HeroData.CLASS_TOAD:
                sheetLocation = "Frog";
                break;
            case HeroData.CLASS_BEAR:
                sheetLocation = "Bear1";
                break;
            case HeroData.CLASS_LION:
                sheetLocation = "Lion";
                break;
            case HeroData.CLASS_WEREWOLF:
                sheetLocation = "Sheet26";
                break;
            case HeroData.CLASS_UNICORN:
                sheetLocation = "Unicorn";
                break;
            case HeroData.CLASS_MUSHROOM:
                sheetLocation = "Mushroom";
                break;
            case HeroData.CLASS_COBRA:
                sheetLocation = "Cobra";
                break;
            case HeroData.CLASS_COCKATRICE:
                sheetLocation = "Cockatrice";
                break;

            case HeroData.CLASS_SKELETON_FOOT_SOLDIER:
                sheetLocation = "Skeleton1";
                break;
            case HeroData.CLASS_ZOMBIE:
                sheetLocation = "Zombie1";
                break;
            case HeroData.CLASS_GHOST:
                sheetLocation = "Ghost";
                break;
            case HeroData.CLASS_MUMMY:
                sheetLocation = "Mummy";
                break;
            case HeroData.CLASS_LICH:
                sheetLocation = "Lich";
                break;
            case HeroData.CLASS_VAMPIRE:
                sheetLocation = "Sheet23";
                break;

            case HeroData.CLASS_BEHOLDER:
                sheetLocation = "beholder";
                break;

            case HeroData.CLASS_OVERMIND:
                sheetLocation = "Mech4";
                break;
            case HeroData.CLASS_LASER_DRONE:
                sheetLocation = "Mech3";
                break;
            case HeroData.CLASS_BATTLE_WALKER:
                sheetLocation = "Mech1";
                break;
            case HeroData.CLASS_SUPPLY_BOT:
                sheetLocation = "Mech2";
                break;
            case HeroData.CLASS_GADGETEER:
                sheetLocation = "Sheet24";
                break;
            case HeroData.CLASS_CYBORG:
                sheetLocation = "Sheet25";
                break;
            case HeroData.CLASS_TANK:
                sheetLocation = "Tank";
                break;
            case HeroData.CLASS_SEEKER:
                sheetLocation = "Mech6";
                break;
            case HeroData.CLASS_GOLEM:
                sheetLocation = "Golem1";
                break;
            case HeroData.CLASS_RED_DRAGON:
                sheetLocation = "Dragon1";
                break;
            case HeroData.CLASS_GREEN_DRAGON:
                sheetLocation = "Dragon2";
                break;
            case HeroData.CLASS_HYDRA:
                sheetLocation = "Dragon6";
                break;
            case HeroData.CLASS_GHOST_DRAGON:
                sheetLocation = "Dragon8";
                break;
            case HeroData.CLASS_METAL_DRAGON:
                sheetLocation = "Dragon7";
                break;
            case HeroData.CLASS_LIGHT_DRAGON:
                sheetLocation = "Dragon3";
                break;
            case HeroData.CLASS_DARK_DRAGON:
                sheetLocation = "Dragon4";
                break;
            case HeroData.CLASS_BARBED_DRAKE:
                sheetLocation = "Dragon9";
                break;

            case HeroData.CLASS_CHICKEN:
                sheetLocation = "Chicken";
                break;

            case HeroData.CLASS_JACKOLANTERN:
                sheetLocation = "JackOLantern";
                break;
            case HeroData.CLASS_PUMPKINHEAD:
                sheetLocation = "PumpkinHead";
                break;
            case HeroData.CLASS_TEDDY:
                sheetLocation = "Teddy";
                break;
            case HeroData.CLASS_SANTA:
                sheetLocation = "Santa";
                break;

            case CLASS_ASSASSIN:
                sheetLocation = "Assassin";
                break;
            case CLASS_BARD:
                sheetLocation = "Bard";
                break;
            case CLASS_DRAGOON:
                sheetLocation = "Dragoon";
                break;
            case CLASS_HUNTER:
                sheetLocation = "Hunter";
                break;
            case CLASS_ILLUSIONIST:
                sheetLocation = "Illusionist";
                break;
            case CLASS_RANGER:
                sheetLocation = "Ranger";
                break;
            case CLASS_RUNE_MAGE:
                sheetLocation = "RuneMage";
                break;
            case CLASS_SCOUT:
                sheetLocation = "Scout";
                break;
            case CLASS_SHADOW:
                sheetLocation = "Shadow";
                break;
        }
        // Worked case: CLASS_TOAD, 105, sets "Frog", so the load path is
        // "Characters/PrimarySheets/Frog".
        return Resources.LoadAll<Sprite>("Characters/PrimarySheets/" + sheetLocation);
    }

    /// <summary>
    /// Name of the first bonus stat for a class, always one of Strength, Agility, Spirit,
    /// Intelligence, Vitality, Charm or Luck. The default label sits mid-switch, but its position
    /// has no effect in C#. It only catches numbers without a case, CLASS_BODYBUILDER and
    /// CLASS_SLIME among them, and returns "Strength".
    /// </summary>
    public static String BonusStat1(int classnum)
    {
        switch (classnum)
        {
            case HeroData.CLASS_NATURE_WOLF:
                return "Strength";
            case HeroData.CLASS_NATURE_BOAR:
                return "Strength";
            case HeroData.CLASS_NATURE_ARCTIC_WOLF:
                return "Spirit";
            case HeroData.CLASS_GIANT_SPIDER:
                return "Agility";
            case HeroData.CLASS_BUTTERFLY:
                return "Agility";
            case HeroData.CLASS_TOAD:
                return "Luck";
            case HeroData.CLASS_BEAR:
                return "Strength";
            case HeroData.CLASS_LION:
                return "Agility";
            case HeroData.CLASS_WEREWOLF:
                return "Agility";
            case HeroData.CLASS_UNICORN:
                return "Spirit";
            case HeroData.CLASS_MUSHROOM:
                return "Luck";
            case HeroData.CLASS_COBRA:
                return "Agility";
            case HeroData.CLASS_COCKATRICE:
                return "Intelligence";
            case HeroData.CLASS_SKELETON_FOOT_SOLDIER:
                return "Strength";
            case HeroData.CLASS_ZOMBIE:
                return "Vitality";
            case HeroData.CLASS_MUMMY:
                return "Intelligence";
            case HeroData.CLASS_GHOST:
                return "Spirit";
            case HeroData.CLASS_LICH:
                return "Intelligence";
            case HeroData.CLASS_VAMPIRE:
                return "Vitality";
            case HeroData.CLASS_BEHOLDER:
                return "Intelligence";
            case HeroData.CLASS_OVERMIND:
                return "Intelligence";
            case HeroData.CLASS_LASER_DRONE:
                return "Agility";
            case HeroData.CLASS_BATTLE_WALKER:
                return "Strength";
            case HeroData.CLASS_SUPPLY_BOT:
                return "Charm";
            case HeroData.CLASS_GADGETEER:
                return "Intelligence";
            case HeroData.CLASS_CYBORG:
                return "Vitality";
            case HeroData.CLASS_TANK:
                return "Vitality";
            case HeroData.CLASS_RED_DRAGON:
                return "Agility";
            case HeroData.CLASS_GREEN_DRAGON:
                return "Vitality";
            case HeroData.CLASS_HYDRA:
                return "Strength";
            case HeroData.CLASS_LIGHT_DRAGON:
                return "Intelligence";
            case HeroData.CLASS_DARK_DRAGON:
                return "Charm";
            case HeroData.CLASS_GHOST_DRAGON:
                return "Spirit";
            case HeroData.CLASS_METAL_DRAGON:
                return "Luck";
            case CLASS_CHICKEN:
                return "Luck";
            case CLASS_TREASURE_HUNTER:
                return "Luck";
            case CLASS_SEEKER:
                return "Intelligence";
            case CLASS_BARBED_DRAKE:
                return "Strength";
            case CLASS_GOLEM:
                return "Vitality";
            case CLASS_JACKOLANTERN:
                return "Spirit";
            case CLASS_PUMPKINHEAD:
                return "Strength";
            case CLASS_SANTA:
                return "Charm";
            case CLASS_TEDDY:
                return "Luck";
            case CLASS_ASSASSIN:
                return "Agility";
            case CLASS_BARD:
                return "Charm";
            case CLASS_DRAGOON:
                return "Vitality";
            case CLASS_HUNTER:
                return "Agility";
            case CLASS_ILLUSIONIST:
                return "Spirit";
            case CLASS_RANGER:
                return "Intelligence";
            case CLASS_RUNE_MAGE:
                return "Intelligence";
            case CLASS_SCOUT:
                return "Intelligence";
            case CLASS_SHADOW:
                return "Agility";
            default:
                return "Strength";
            case HeroData.CLASS_LIEUTENANT:
                return "Charm";
            case HeroData.CLASS_SOLDIER:
                return "Strength";
            case HeroData.CLASS_MEDIC:
                return "Agility";
            case HeroData.CLASS_DARK_MAGE:
                return "Intelligence";
            case HeroData.CLASS_THIEF:
                return "Luck";
            case HeroData.CLASS_CHARMER:
                return "Charm";
            case HeroData.CLASS_MYSTIC:
                return "Spirit";
            case HeroData.CLASS_FIRE_DANCER:
                return "Spirit";
            case HeroData.CLASS_HEAVY_KNIGHT:
                return "Vitality";
            case HeroData.CLASS_SAMURAI:
                return "Agility";
            case HeroData.CLASS_LEGIONNAIRE:
                return "Vitality";
            case HeroData.CLASS_JESTER:
                return "Luck";
            case HeroData.CLASS_DRUIDESS:
                return "Spirit";
            case HeroData.CLASS_BLOOD_KNIGHT:
                return "Vitality";
            case HeroData.CLASS_MONK:
                return "Spirit";
            case HeroData.CLASS_BERSERKER:
                return "Strength";
            case HeroData.CLASS_WIND_MAGE:
                return "Charm";
            case HeroData.CLASS_DIMENSION_WIZARD:
                return "Spirit";
        }
    }

    /// <summary>
    /// Same layout and default as BonusStat1, for the second slot. A class may get the same stat in
    /// more than one slot: CLASS_JESTER gets "Luck" from all three tables, and CLASS_GHOST gets
    /// "Spirit" from all three.
    /// </summary>
    public static String BonusStat2(int classnum)
    {
        switch (classnum)
        {
            case HeroData.CLASS_NATURE_WOLF:
                return "Vitality";
            case HeroData.CLASS_NATURE_BOAR:
                return "Vitality";
            case HeroData.CLASS_NATURE_ARCTIC_WOLF:
                return "Strength";
            case HeroData.CLASS_GIANT_SPIDER:
                return "Vitality";
            case HeroData.CLASS_BUTTERFLY:
                return "Spirit";
            case HeroData.CLASS_TOAD:
                return "Agility";
            case HeroData.CLASS_BEAR:
                return "Vitality";
            case HeroData.CLASS_LION:
                return "Strength";
            case HeroData.CLASS_WEREWOLF:
                return "Strength";
            case HeroData.CLASS_UNICORN:
                return "Luck";
            case HeroData.CLASS_MUSHROOM:
                return "Spirit";
            case HeroData.CLASS_COBRA:
                return "Vitality";
            case HeroData.CLASS_COCKATRICE:
                return "Strength";

            case HeroData.CLASS_SKELETON_FOOT_SOLDIER:
                return "Agility";
            case HeroData.CLASS_ZOMBIE:
                return "Strength";
            case HeroData.CLASS_MUMMY:
                return "Luck";
            case HeroData.CLASS_GHOST:
                return "Spirit";
            case HeroData.CLASS_LICH:
                return "Spirit";
            case HeroData.CLASS_VAMPIRE:
                return "Agility";
            case HeroData.CLASS_BEHOLDER:
                return "Luck";
            case HeroData.CLASS_OVERMIND:
                return "Strength";
            case HeroData.CLASS_LASER_DRONE:
                return "Luck";
            case HeroData.CLASS_BATTLE_WALKER:
                return "Strength";
            case HeroData.CLASS_SUPPLY_BOT:
                return "Intelligence";
            case HeroData.CLASS_GADGETEER:
                return "Charm";
            case HeroData.CLASS_CYBORG:
                return "Strength";
            case HeroData.CLASS_TANK:
                return "Strength";

            case HeroData.CLASS_RED_DRAGON:
                return "Agility";
            case HeroData.CLASS_GREEN_DRAGON:
                return "Vitality";
            case HeroData.CLASS_HYDRA:
                return "Strength";
            case HeroData.CLASS_LIGHT_DRAGON:
                return "Intelligence";
            case HeroData.CLASS_DARK_DRAGON:
                return "Charm";
            case HeroData.CLASS_GHOST_DRAGON:
                return "Spirit";
            case HeroData.CLASS_METAL_DRAGON:
                return "Luck";
            case CLASS_CHICKEN:
                return "Luck";

            case CLASS_TREASURE_HUNTER:
                return "Charm";
            case CLASS_SEEKER:
                return "Agility";
            case CLASS_BARBED_DRAKE:
                return "Vitality";
            case CLASS_GOLEM:
                return "Strength";
            case CLASS_JACKOLANTERN:
                return "Intelligence";
            case CLASS_PUMPKINHEAD:
                return "Agility";
            case CLASS_SANTA:
                return "Vitality";
            case CLASS_TEDDY:
                return "Agility";

            case CLASS_ASSASSIN:
                return "Luck";
            case CLASS_BARD:
                return "Agility";
            case CLASS_DRAGOON:
                return "Strength";
            case CLASS_HUNTER:
                return "Vitality";
            case CLASS_ILLUSIONIST:
                return "Intelligence";
            case CLASS_RANGER:
                return "Strength";
            case CLASS_RUNE_MAGE:
                return "Spirit";
            case CLASS_SCOUT:
                return "Agility";
            case CLASS_SHADOW:
                return "Luck";
            default:
                return "Strength";
            case HeroData.CLASS_LIEUTENANT:
                return "Vitality";
            case HeroData.CLASS_SOLDIER:
                return "Vitality";
            case HeroData.CLASS_MEDIC:
                return "Intelligence";
            case HeroData.CLASS_DARK_MAGE:
                return "Spirit";
            case HeroData.CLASS_THIEF:
                return "Luck";
            case HeroData.CLASS_CHARMER:
                return "Luck";
            case HeroData.CLASS_MYSTIC:
                return "Intelligence";
            case HeroData.CLASS_FIRE_DANCER:
                return "Intelligence";
            case HeroData.CLASS_HEAVY_KNIGHT:
                return "Strength";
            case HeroData.CLASS_SAMURAI:
                return "Spirit";
            case HeroData.CLASS_LEGIONNAIRE:
                return "Agility";
            case HeroData.CLASS_JESTER:
                return "Luck";
            case HeroData.CLASS_DRUIDESS:
                return "Vitality";
            case HeroData.CLASS_BLOOD_KNIGHT:
                return "Strength";
            case HeroData.CLASS_MONK:
                return "Strength";
            case HeroData.CLASS_BERSERKER:
                return "Agility";
            case HeroData.CLASS_WIND_MAGE:
                return "Intelligence";
            case HeroData.CLASS_DIMENSION_WIZARD:
                return "Intelligence";

        }
    }

    /// <summary>
    /// Third bonus stat, with the same default. Each dragon from CLASS_RED_DRAGON to
    /// CLASS_METAL_DRAGON returns the same stat in all three tables, while CLASS_BARBED_DRAKE
    /// returns Strength, Vitality, Strength.
    /// </summary>
    public static String BonusStat3(int classnum)
    {
        switch (classnum)
        {
            case HeroData.CLASS_NATURE_WOLF:
                return "Strength";
            case HeroData.CLASS_NATURE_BOAR:
                return "Strength";
            case HeroData.CLASS_NATURE_ARCTIC_WOLF:
                return "Vitality";
            case HeroData.CLASS_GIANT_SPIDER:
                return "Agility";
            case HeroData.CLASS_BUTTERFLY:
                return "Agility";
            case HeroData.CLASS_TOAD:
                return "Luck";
            case HeroData.CLASS_BEAR:
                return "Strength";
            case HeroData.CLASS_LION:
                return "Vitality";
            case HeroData.CLASS_WEREWOLF:
                return "Vitality";
            case HeroData.CLASS_UNICORN:
                return "Vitality";
            case HeroData.CLASS_MUSHROOM:
                return "Luck";
            case HeroData.CLASS_COBRA:
                return "Agility";
            case HeroData.CLASS_COCKATRICE:
                return "Agility";

            case HeroData.CLASS_SKELETON_FOOT_SOLDIER:
                return "Vitality";
            case HeroData.CLASS_ZOMBIE:
                return "Vitality";
            case HeroData.CLASS_MUMMY:
                return "Spirit";
            case HeroData.CLASS_GHOST:
                return "Spirit";
            case HeroData.CLASS_LICH:
                return "Intelligence";
            case HeroData.CLASS_VAMPIRE:
                return "Charm";
            case HeroData.CLASS_BEHOLDER:
                return "Agility";
            case HeroData.CLASS_OVERMIND:
                return "Intelligence";
            case HeroData.CLASS_LASER_DRONE:
                return "Agility";
            case HeroData.CLASS_BATTLE_WALKER:
                return "Vitality";
            case HeroData.CLASS_SUPPLY_BOT:
                return "Luck";
            case HeroData.CLASS_GADGETEER:
                return "Intelligence";
            case HeroData.CLASS_CYBORG:
                return "Agility";
            case HeroData.CLASS_TANK:
                return "Vitality";

            case HeroData.CLASS_RED_DRAGON:
                return "Agility";
            case HeroData.CLASS_GREEN_DRAGON:
                return "Vitality";
            case HeroData.CLASS_HYDRA:
                return "Strength";
            case HeroData.CLASS_LIGHT_DRAGON:
                return "Intelligence";
            case HeroData.CLASS_DARK_DRAGON:
                return "Charm";
            case HeroData.CLASS_GHOST_DRAGON:
                return "Spirit";
            case HeroData.CLASS_METAL_DRAGON:
                return "Luck";
            case CLASS_CHICKEN:
                return "Charm";
            case CLASS_TREASURE_HUNTER:
                return "Luck";
            case CLASS_SEEKER:
                return "Spirit";
            case CLASS_BARBED_DRAKE:
                return "Strength";
            case CLASS_GOLEM:
                return "Vitality";
            case CLASS_JACKOLANTERN:
                return "Spirit";
            case CLASS_PUMPKINHEAD:
                return "Vitality";
            case CLASS_SANTA:
                return "Strength";
            case CLASS_TEDDY:
                return "Spirit";

            case CLASS_ASSASSIN:
                return "Strength";
            case CLASS_BARD:
                return "Charm";
            case CLASS_DRAGOON:
                return "Agility";
            case CLASS_HUNTER:
                return "Agility";
            case CLASS_ILLUSIONIST:
                return "Luck";
            case CLASS_RANGER:
                return "Agility";
            case CLASS_RUNE_MAGE:
                return "Intelligence";
            case CLASS_SCOUT:
                return "Vitality";
            case CLASS_SHADOW:
                return "Agility";
            default:
                return "Strength";
            case HeroData.CLASS_LIEUTENANT:
                return "Strength";
            case HeroData.CLASS_SOLDIER:
                return "Strength";
            case HeroData.CLASS_MEDIC:
                return "Spirit";
            case HeroData.CLASS_DARK_MAGE:
                return "Intelligence";
            case HeroData.CLASS_THIEF:
                return "Agility";
            case HeroData.CLASS_CHARMER:
                return "Charm";
            case HeroData.CLASS_MYSTIC:
                return "Spirit";
            case HeroData.CLASS_FIRE_DANCER:
                return "Agility";
            case HeroData.CLASS_HEAVY_KNIGHT:
                return "Vitality";
            case HeroData.CLASS_SAMURAI:
                return "Strength";
            case HeroData.CLASS_LEGIONNAIRE:
                return "Strength";
            case HeroData.CLASS_JESTER:
                return "Luck";
            case HeroData.CLASS_DRUIDESS:
                return "Spirit";
            case HeroData.CLASS_BLOOD_KNIGHT:
                return "Spirit";
            case HeroData.CLASS_MONK:
                return "Spirit";
            case HeroData.CLASS_BERSERKER:
                return "Vitality";
            case HeroData.CLASS_WIND_MAGE:
                return "Spirit";
            case HeroData.CLASS_DIMENSION_WIZARD:
                return "Luck";

        }
    }

    /// <summary>
    /// Sorts a class number into HUMAN, NATURE, UNDEAD, MACHINE, DRAGON or MAGIC. Numbers without a
    /// case, CLASS_TREASURE_HUNTER, CLASS_BODYBUILDER and CLASS_SLIME among them, fall to the
    /// default HUMAN. Cross-band results include CLASS_DRAGOON as DRAGON, CLASS_RANGER as NATURE
    /// and CLASS_GOLEM as MACHINE.
    /// </summary>
    public static int ClassType(int classnum)
    {
        switch (classnum)
        {
            case HeroData.CLASS_NATURE_ARCTIC_WOLF:
                return NATURE;
            case HeroData.CLASS_NATURE_BOAR:
                return NATURE;
            case HeroData.CLASS_NATURE_WOLF:
                return NATURE;
            case HeroData.CLASS_GIANT_SPIDER:
                return NATURE;
            case HeroData.CLASS_TOAD:
                return NATURE;
            case HeroData.CLASS_BEAR:
                return NATURE;
            case HeroData.CLASS_LION:
                return NATURE;
            case HeroData.CLASS_UNICORN:
                return NATURE;
            case HeroData.CLASS_WEREWOLF:
                return NATURE;
            case HeroData.CLASS_COBRA:
                return NATURE;
            case HeroData.CLASS_MUSHROOM:
                return NATURE;

            case HeroData.CLASS_SKELETON_FOOT_SOLDIER:
                return UNDEAD;
            case HeroData.CLASS_ZOMBIE:
                return UNDEAD;
            case HeroData.CLASS_MUMMY:
                return UNDEAD;
            case HeroData.CLASS_GHOST:
                return UNDEAD;
            case HeroData.CLASS_LICH:
                return UNDEAD;
            case HeroData.CLASS_VAMPIRE:
                return UNDEAD;
            case HeroData.CLASS_BEHOLDER:
                return UNDEAD;

            case HeroData.CLASS_OVERMIND:
                return MACHINE;
            case HeroData.CLASS_SUPPLY_BOT:
                return MACHINE;
            case HeroData.CLASS_LASER_DRONE:
                return MACHINE;
            case HeroData.CLASS_BATTLE_WALKER:
                return MACHINE;
            case HeroData.CLASS_GADGETEER:
                return MACHINE;
            case HeroData.CLASS_CYBORG:
                return MACHINE;
            case HeroData.CLASS_TANK:
                return MACHINE;

            case HeroData.CLASS_RED_DRAGON:
                return DRAGON;
            case HeroData.CLASS_GREEN_DRAGON:
                return DRAGON;
            case HeroData.CLASS_HYDRA:
                return DRAGON;
            case HeroData.CLASS_LIGHT_DRAGON:
                return DRAGON;
            case HeroData.CLASS_DARK_DRAGON:
                return DRAGON;
            case HeroData.CLASS_GHOST_DRAGON:
                return DRAGON;
            case HeroData.CLASS_METAL_DRAGON:
                return DRAGON;


            case CLASS_CHICKEN:
                return NATURE;

            case CLASS_SEEKER:
                return MACHINE;
            case CLASS_BARBED_DRAKE:
                return DRAGON;
            case CLASS_GOLEM:
                return MACHINE;

            case CLASS_JACKOLANTERN:
                return UNDEAD;
            case CLASS_PUMPKINHEAD:
                return UNDEAD;
            case CLASS_SANTA:
                return HUMAN;
            case CLASS_TEDDY:
                return NATURE;

            case CLASS_ASSASSIN:
                return HUMAN;
            case CLASS_BARD:
                return HUMAN;
            case CLASS_DRAGOON:
                return DRAGON;
            case CLASS_HUNTER:
                return HUMAN;
            case CLASS_ILLUSIONIST:
                return MAGIC;
            case CLASS_RANGER:
                return NATURE;
            case CLASS_RUNE_MAGE:
                return MAGIC;
            case CLASS_SCOUT:
                return HUMAN;
            case CLASS_SHADOW:
                return MAGIC;
            default:
                return HUMAN;
            case HeroData.CLASS_LIEUTENANT:
                return HUMAN;
            case HeroData.CLASS_SOLDIER:
                return HUMAN;
            case HeroData.CLASS_MEDIC:
                return HUMAN;
            case HeroData.CLASS_DARK_MAGE:
                return MAGIC;
            case HeroData.CLASS_THIEF:
                return HUMAN;
            case HeroData.CLASS_CHARMER:
                return HUMAN;
            case HeroData.CLASS_MYSTIC:
                return HUMAN;
            case HeroData.CLASS_FIRE_DANCER:
                return HUMAN;
            case HeroData.CLASS_HEAVY_KNIGHT:
                return HUMAN;
            case HeroData.CLASS_SAMURAI:
                return HUMAN;
            case HeroData.CLASS_LEGIONNAIRE:
                return HUMAN;
            case HeroData.CLASS_JESTER:
                return HUMAN;
            case HeroData.CLASS_DRUIDESS:
                return NATURE;
            case HeroData.CLASS_BLOOD_KNIGHT:
                return HUMAN;
            case HeroData.CLASS_MONK:
                return HUMAN;
            case HeroData.CLASS_BERSERKER:
                return HUMAN;
            case HeroData.CLASS_WIND_MAGE:
                return HUMAN;
            case HeroData.CLASS_DIMENSION_WIZARD:
                return HUMAN;

            case CLASS_BUTTERFLY:
                return MAGIC;
            case CLASS_COCKATRICE:
                return MAGIC;
        }
    }



    /// <summary>
    /// Lists allowed gear in six groups: weapons, shields, armour, helmets, boots and accessories.
    /// itemCounter restarts at zero for each group, so commas appear only between names within one
    /// group. With useLines, a newline closes each group, and two newlines close the shield group.
    /// </summary>
    public String CanEquipText(bool useLines)
    {
        String output = String.Empty;
        int itemCounter = 0;
        // Claws always come first when allowed, so they never need a leading comma.
        if (canEquipClaws)
        {
            output += "Claws";
            itemCounter++;
        }
        // Longswords are listed before shortswords, which is not the order the fields are declared
        // in.
        if (canEquipLongSwords)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Longswords";
            itemCounter++;
        }
        if (canEquipShortSwords)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Shortswords";
            itemCounter++;
        }
        if (canEquipAxes)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Axes";
            itemCounter++;
        }
        if (canEquipSpears)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Spears";
            itemCounter++;
        }
        if (canEquipMaces)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Maces";
            itemCounter++;
        }
        if (canEquipStaves)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Staves";
            itemCounter++;
        }
        if (canEquipWands)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Wands";
            itemCounter++;
        }
        if (canEquipBows)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Bows";
            itemCounter++;
        }
        if (useLines)
            output += "\n";
        itemCounter = 0;
        // Shields open a new group, heavy before light, with no comma before the first name
        // because itemCounter was just reset.
        if (canEquipHeavyShields)
        {
            output += "Heavy Shields";
            itemCounter++;
        }
        if (canEquipLightShields)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Light Shields";
            itemCounter++;
        }
        if (useLines)
            output += "\n\n";
        itemCounter = 0;
        // Armour is listed heavy to light, the reverse of the field order.
        if (canEquipHeavyArmour)
        {
            output += "Heavy Armour";
            itemCounter++;
        }
        if (canEquipMediumArmour)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Medium Armour";
            itemCounter++;
        }
        if (canEquipLightArmour)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Light Armour";
            itemCounter++;
        }
        if (useLines)
            output += "\n";
        itemCounter = 0;
        if (canEquipHeavyHelmets)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Heavy Helmets";
            itemCounter++;
        }
        if (canEquipLightHelmets)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Light Helmets";
            itemCounter++;
        }
        // Collars are added for beasts and for CLASS_BEHOLDER regardless of the helmet flags,
        // since no canEquip flag exists for collars.
        if (isBeast() || classNum == CLASS_BEHOLDER)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Collars";
            itemCounter++;
        }


        if (useLines)
            output += "\n";
        itemCounter = 0;
        if (canEquipHeavyBoots)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Heavy Boots";
            itemCounter++;
        }
        if (canEquipLightBoots)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Light Boots";
            itemCounter++;
        }
        if (useLines)
            output += "\n";
        itemCounter = 0;
        // Anything that is not a beast, CLASS_BUTTERFLY or CLASS_BEHOLDER gets "All Accessories".
        // Beasts and the beholder get "Rings". CLASS_BUTTERFLY fails both tests and gets no
        // accessory text.
        if (!isBeast() && classNum != CLASS_BUTTERFLY && classNum != CLASS_BEHOLDER)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "All Accessories";
            itemCounter++;
        }
        else if (classNum != CLASS_BUTTERFLY)
        {
            if (itemCounter > 0)
                output += ", ";
            output += "Rings";
            itemCounter++;
        }
        // Worked case with every default flag, useLines true, and a class that is none of beast,
        // butterfly or beholder: "Longswords, Shortswords, Axes, Spears, Maces, Staves, Wands,
        // Bows\nHeavy Shields, Light Shields\n\nHeavy Armour, Medium Armour, Light Armour\nHeavy
        // Helmets, Light Helmets\nHeavy Boots, Light Boots\nAll Accessories".
        return output;
    }

    /// <summary>
    /// XP needed for the next level: 50 + 32·(Level−1)², multiplied by curve^1.5 and by 2 for
    /// DRAGON-type classes. Worked case: a human at Level 10 needs 50 + 81·32 = 2,642.
    /// </summary>
    public IdleNumber XPToLevel()
    {
        double xpTypeMultiplier = 1;
        if (ClassType(classNum) == HeroData.DRAGON)
            xpTypeMultiplier = 2;
        // Level 1 skips the formula and returns a flat 10, or 20 for dragons.
        if (Level == 1)
            return new IdleNumber(10 * xpTypeMultiplier);

        // The int cast truncates, so the curve is 1 plus the whole hundreds in Level+1 and steps
        // up at Level 99, 199 and so on. Worked case: Level 98 needs 50 + 97²·32 = 301,138, while
        // Level 99 needs (50 + 98²·32)·2^1.5 = 307,378·2.83, about 869,400.
        double xpCurveMultiplier = 1 + (int) ((Level + 1) / 100);

        return new IdleNumber(xpTypeMultiplier * (50 + Math.Pow((Level - 1), 2) * 32) * Math.Pow(xpCurveMultiplier, 1.5));
    }

    /// <summary>
    /// Price grows with Level^1.85 times heroTier squared, plus 500·(tier−1)³. Worked cases: Level
    /// 1, tier 1 costs 300 + 200 + 0 = 500; Level 1, tier 2 costs 300 + 800 + 500 = 1,600.
    /// </summary>
    public IdleNumber HireCost()
    {
        return new IdleNumber(300 + 200 * Math.Pow(Level, 1.85) * Math.Pow(heroTier, 2) + Math.Pow(heroTier - 1, 3) * 500);
    }

    /// <summary>
    /// Gem price per class. It is 0 whenever HighLevel() is positive, and 0 for any class not in
    /// the table. Listed prices run from 50 for CLASS_BLOOD_KNIGHT to 300 for CLASS_METAL_DRAGON.
    /// </summary>
    public double GemCost()
    {
        if (HighLevel() > 0)
        {
            return 0;
        }
        switch (classNum)
        {
            case CLASS_WEREWOLF:
                return 75;
            case CLASS_OVERMIND:
                return 100;
            case CLASS_BLOOD_KNIGHT:
                return 50;
            case CLASS_ASSASSIN:
                return 200;
            case CLASS_LICH:
                return 150;
            case CLASS_CYBORG:
                return 150;
            case CLASS_UNICORN:
                return 200;
            case CLASS_COCKATRICE:
                return 200;
            case CLASS_METAL_DRAGON:
                return 300;
            case CLASS_LEGIONNAIRE:
                return 150;
            case CLASS_GOLEM:
                return 200;
            case CLASS_RUNE_MAGE:
                return 100;

        }

        return 0;
    }

    /// <summary>
    /// Calls LevelUp(true, false, true) until Level reaches lvl, so each call must raise Level or
    /// the loop never ends. Stats are recalculated and Refresh runs once after the loop, even when
    /// Level already met lvl and no level-up happened.
    /// </summary>
    public void LevelToLevel(int lvl)
    {
        while (Level < lvl)
        {
            LevelUp(true, false, true);
        }
        CalculateStats();
        Refresh();
    }

    public float XPMultiplier()
    {
        // Starts at 1, and each equipped item adds its prefix and suffix XP percent bonuses, so
        // equipment bonuses stack by addition.
        float xpMult = 1;
        
        foreach (Item i in AllEquipment())
        {
            xpMult += i.PrefixXPPercentBonus() + (float)i.SuffixXPPercentBonus();
        }
        
        // For dragons, each living hero in PrimaryData.HeroList with Dragon Mastery multiplies the
        // total by 1.2, this hero included; two such heroes give ×1.44. This step runs after
        // equipment and before tablets, so tablets are not scaled. Worked case: 1.3 from gear
        // becomes 1.56, then a 0.1 tablet makes 1.66.
        if (isDragon())
        {
            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive() && h.HasPassive("Dragon Mastery"))
                    xpMult *= 1.2f;
            }
        }

        // Tablets are read from the shared InventoryScript.inventory, not from this hero's slots.
        // Any item whose Name() contains "Ancient Tablet" adds its tier value for every hero. A
        // "Class Tablet", matched on _name exactly, adds only when its bonusLevel equals this
        // hero's classNum.
        foreach (Item i in InventoryScript.inventory)
        {
            if (i.Name().Contains("Ancient Tablet"))
            {
                xpMult += (float)i.tabletTierValue();
            }
            else if (i._name == "Class Tablet" && i.bonusLevel == classNum)
            {
                xpMult += (float)i.tabletTierValue();
            }
        }

        return xpMult;
    }

    /// <summary>
    /// Intelligence and Luck are each divided by Level⁴ and capped at 0.015, so add is at most
    /// 0.03. The result is uniform in [add/2, 1.5·add). Worked case: at Level 10, Intelligence 150
    /// gives 150/10,000 = 0.015 and Luck 50 gives 0.005, so add = 0.02 and the result falls between
    /// 0.01 and 0.03.
    /// </summary>
    public float SneakAmbushAddition()
    {
        double add = Math.Min(0.015, Intelligence().toDouble() / Math.Pow(Level, 4));
        add += Math.Min(0.015, Luck().toDouble() / Math.Pow(Level, 4));
        return (float)(add / 2 + PrimaryData.Rand.NextDouble() * add);
    }

    /// <summary>
    /// Charm and Spirit are each divided by Level³ and capped at 0.25, then summed into charmStat,
    /// which is at most 0.5.
    /// </summary>
    public double StatusEffectResistRoll()
    {
        double charmStat = Math.Min(0.25, Charm().toDouble() / Math.Pow(Level, 3));
        charmStat += Math.Min(0.25, Spirit().toDouble() / Math.Pow(Level, 3));

        // Two separate draws: half of one, plus the other scaled by charmStat. The roll therefore
        // lies in [0, 0.5 + charmStat) and stays under 1.0. Worked case: at Level 10, Charm 100
        // gives 0.1 and Spirit 300 gives 0.3, capped to 0.25, so charmStat is 0.35 and the roll
        // falls in [0, 0.85).
        return (PrimaryData.Rand.NextDouble() / 2) + PrimaryData.Rand.NextDouble() * charmStat;
    }
}
