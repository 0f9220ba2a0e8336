/*
 * Builds the enemies for battles. It chooses which enemy names appear for an area, level and
 * sub-level, spawns their prefabs under the EnemyPanel object, and fills in each enemy's sprites,
 * stats, rewards and ability flags. The spawn and boss helpers set up every enemy through SetData,
 * which layers its stat changes in a fixed order, so the same base numbers feed every later
 * multiplier. SetRandomEnemyGroup replaces the shared Battle.enemies list and fills it through the
 * MakeEnemyGroup overloads. SetMiniBoss, SetMajorBoss, SetIdleData and SetCarouselData instead
 * configure one EnemyScript that the caller supplies. The static state shared across calls is the
 * sprite cache, the enemy prefab held in PrimaryData and the PrimaryData.Rand draws, so the same
 * inputs can give different enemies from call to call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every member used from outside is static, so an instance made with the public constructor
/// carries no state of its own, and nothing here needs an instance.
/// </summary>
public class EnemyData
{
    public EnemyData()
    {

    }

    #region Sprites

    /// <summary>
    /// One cache entry per enemy name, holding both frames that EnemySprite and EnemySprite2 loaded
    /// for the regular form. Entries are only added on the non-miniboss paths, so miniboss art is
    /// never stored here.
    /// </summary>
    class CachedEnemySprite
    {
        /// <summary>
        /// This is the lookup key, compared with exact string equality, so "wolf" and "Wolf" would
        /// become separate entries.
        /// </summary>
        public string enemyName = string.Empty;
        public Sprite sprite;
        public Sprite sprite2;

        public CachedEnemySprite(string e, Sprite s, Sprite s2)
        {
            this.enemyName = e; this.sprite = s; this.sprite2 = s2;
        }
    }
    /// <summary>
    /// The list is static and shared by every caller. Entries are only appended, one per name on
    /// its first non-miniboss request, and nothing in this class removes them, so the list grows
    /// with the number of distinct names requested.
    /// </summary>
    static List<CachedEnemySprite> enemySprites = new List<CachedEnemySprite>();

    /// <summary>
    /// Returns the first animation frame for a name. Miniboss requests load from Resources on every
    /// call. Other requests scan the cache, and on a miss they load both frames at once, so a
    /// following GetEnemySprite2 for the same name finds the entry. SetData calls the two getters
    /// back to back, so for a regular name only the first call does any loading.
    /// </summary>
    public static Sprite GetEnemySprite(string e, bool miniboss)
    {
        // The miniboss check comes before the cache lookup because the cache holds only regular
        // art; looking up the name first would return the wrong frame for a miniboss.
        if (miniboss)
            return EnemySprite(e, true);

        // The cache is a plain list scanned linearly, and twice here: once to test for a match and
        // once to take it. Lookup cost therefore grows with the number of cached names.
        if (enemySprites.Where(x => { return x.enemyName == e; }).Count() > 0)
            return enemySprites.Where(x => { return x.enemyName == e; }).First().sprite;

        // Both frames are loaded even though only the first is returned, so the new entry is
        // complete for a later GetEnemySprite2 call on the same name.
        Sprite s = EnemySprite(e, false);
        Sprite s2 = EnemySprite2(e, false);

        // Appending only after a failed lookup keeps at most one entry per name.
        enemySprites.Add(new CachedEnemySprite(e, s, s2));
        return s;
    }


    /// <summary>
    /// Second-frame twin of GetEnemySprite with the same cache rules. It returns the sprite2 field
    /// on a hit, and on a miss it loads and stores both frames, then returns the second.
    /// </summary>
    public static Sprite GetEnemySprite2(string e, bool miniboss)
    {
        if (miniboss)
            return EnemySprite2(e, true);

        if (enemySprites.Where(x => { return x.enemyName == e; }).Count() > 0)
            return enemySprites.Where(x => { return x.enemyName == e; }).First().sprite2;

        // miniboss is always false at this point, because the true case returned above, so this
        // stores the same regular pair that GetEnemySprite would store.
        Sprite s = EnemySprite(e, miniboss);
        Sprite s2 = EnemySprite2(e, miniboss);

        enemySprites.Add(new CachedEnemySprite(e, s, s2));
        return s2;
    }
    #endregion


    /// <summary>
    /// Returns the same zone name whatever eName holds; the argument is not read.
    /// </summary>
    public static string FirstZone(string eName)
    {
        return "Figaro Forest";
    }

    /// <summary>
    /// Returns an empty string for every input, including null.
    /// </summary>
    public static string Description(string eName)
    {
        return string.Empty;
    }

    /// <summary>
    /// Maps a level number from 1 to 17 to one fixed enemy name and sets up e through SetData at
    /// level levelnum with a fixed sub-level of 5. Levels outside 1 to 17 match no case and leave e
    /// as it was. When miniBoss is true the second table is used; it also passes true to SetData,
    /// so the sprites come from the miniboss art and ApplyBossValues applies its miniboss
    /// multipliers. For example, level 8 gives a regular Drillbot or a miniboss MK-III.
    /// </summary>
    public static void SetIdleData(EnemyScript e, int level, int levelnum, bool miniBoss)
    {
        if (!miniBoss)
            switch (level)
            {
                // Levels mostly run in bands of three that share a name (1 to 3 Ent, 4 to 6
                // Serpent and so on); 16 and 17 stand alone. The labels are not in numeric order,
                // which does not matter because a switch matches by value.
                case 17:
                    SetData(e, "Firehawk", levelnum, 5);
                    break;
                case 1:
                    SetData(e, "Ent", levelnum, 5);
                    break;
                case 2:
                    SetData(e, "Ent", levelnum, 5);
                    break;
                case 3:
                    SetData(e, "Ent", levelnum, 5);
                    break;
                case 4:
                    SetData(e, "Serpent", levelnum, 5);
                    break;
                case 5:
                    SetData(e, "Serpent", levelnum, 5);
                    break;
                case 6:
                    SetData(e, "Serpent", levelnum, 5);
                    break;
                case 7:
                    // Levels 7, 8 and 9 all give Drillbot even though the case labels list 9
                    // before 8.
                    SetData(e, "Drillbot", levelnum, 5);
                    break;
                case 9:
                    SetData(e, "Drillbot", levelnum, 5);
                    break;
                case 8:
                    SetData(e, "Drillbot", levelnum, 5);
                    break;
                case 10:
                    SetData(e, "Elf", levelnum, 5);
                    break;
                case 11:
                    SetData(e, "Elf", levelnum, 5);
                    break;
                case 12:
                    SetData(e, "Elf", levelnum, 5);
                    break;
                case 13:
                    SetData(e, "Death Beast", levelnum, 5);
                    break;
                case 14:
                    SetData(e, "Death Beast", levelnum, 5);
                    break;
                case 15:
                    SetData(e, "Death Beast", levelnum, 5);
                    break;
                // In the regular table, 16 is the only Fire Crab level and 17 the only Firehawk
                // level.
                case 16:
                    SetData(e, "Fire Crab", levelnum, 5);
                    break;
            }
        else
            switch (level)
            {
                // Miniboss table: the level bands match the regular table but the names differ for
                // most bands. Death Beast is the one band with the same name in both tables.
                case 17:
                    SetData(e, "Firax Ram", levelnum, 5, true);
                    break;
                case 1:
                    SetData(e, "Bear", levelnum, 5, true);
                    break;
                case 2:
                    SetData(e, "Bear", levelnum, 5, true);
                    break;
                case 3:
                    SetData(e, "Bear", levelnum, 5, true);
                    break;
                case 4:
                    SetData(e, "Lich", levelnum, 5, true);
                    break;
                case 5:
                    SetData(e, "Lich", levelnum, 5, true);
                    break;
                case 6:
                    SetData(e, "Lich", levelnum, 5, true);
                    break;
                case 7:
                    SetData(e, "MK-III", levelnum, 5, true);
                    break;
                case 9:
                    SetData(e, "MK-III", levelnum, 5, true);
                    break;
                case 8:
                    SetData(e, "MK-III", levelnum, 5, true);
                    break;
                case 10:
                    SetData(e, "Mushroom Troll", levelnum, 5, true);
                    break;
                case 11:
                    SetData(e, "Mushroom Troll", levelnum, 5, true);
                    break;
                case 12:
                    SetData(e, "Mushroom Troll", levelnum, 5, true);
                    break;
                case 13:
                    SetData(e, "Death Beast", levelnum, 5, true);
                    break;
                case 14:
                    SetData(e, "Death Beast", levelnum, 5, true);
                    break;
                case 15:
                    SetData(e, "Death Beast", levelnum, 5, true);
                    break;
                case 16:
                    // In the miniboss table both 16 and 17 give Firax Ram.
                    SetData(e, "Firax Ram", levelnum, 5, true);
                    break;
            }
    }


    /// <summary>
    /// Loads the first frame for a name from the Resources EnemySprites folder. When miniBoss is
    /// true, a name with its own miniboss art returns that. Any other name falls through to the
    /// regular table, so a miniboss Cyclops gets EnemySprites/Cyclops. Names found in neither table
    /// get the Wolf sprite, and Unity's Resources.Load returns null when no Sprite asset exists at
    /// the path.
    /// </summary>
    static Sprite EnemySprite(string name, bool miniBoss)
    {
        if (miniBoss)
        {
            switch (name)
            {
                case "Ent":
                    return Resources.Load<Sprite>("EnemySprites/Ent_Miniboss_1");
                case "Bear":
                    return Resources.Load<Sprite>("EnemySprites/Bear_Miniboss_1");
                case "Floating Skull":
                    return Resources.Load<Sprite>("EnemySprites/Floating_Skull_Miniboss");
                case "Lich":
                    return Resources.Load<Sprite>("EnemySprites/Lich_Miniboss");
                case "Sea Viper":
                    return Resources.Load<Sprite>("EnemySprites/Water_Serpent_Miniboss");
                case "Water Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Water_Elemental_Miniboss");
                case "MK-III":
                    return Resources.Load<Sprite>("EnemySprites/Robot2_Miniboss");
                case "Drillbot":
                    return Resources.Load<Sprite>("EnemySprites/Robot1_Miniboss");
                case "Dragon":
                    return Resources.Load<Sprite>("EnemySprites/Dragon");
                case "Star Serpent":
                    return Resources.Load<Sprite>("EnemySprites/Star Serpent");
                case "Sea Drake":
                    return Resources.Load<Sprite>("EnemySprites/Water Drake");
                case "Santa":
                    return Resources.Load<Sprite>("EnemySprites/Santa");
                case "Magma Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Magma_Elemental_Miniboss");
                case "Firax Ram":
                    return Resources.Load<Sprite>("EnemySprites/Fire_Ram_Miniboss");
                case "Mushroom Troll":
                    return Resources.Load<Sprite>("EnemySprites/Mushroom_Troll_Miniboss");
                case "Plant Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Earth_Elemental_Miniboss");
            }
        }

        // Reached for every regular request and for miniboss requests whose name has no case
        // above.
        switch (name)
        {
            case "Wolf":
                return Resources.Load<Sprite>("EnemySprites/Wolf");
            case "Ent":
                return Resources.Load<Sprite>("EnemySprites/Ent");
            case "Troll":
                return Resources.Load<Sprite>("EnemySprites/Troll");
            case "Slime":
                return Resources.Load<Sprite>("EnemySprites/Slime");
            case "Bear":
                return Resources.Load<Sprite>("EnemySprites/Bear");
            case "Cyclops":
                return Resources.Load<Sprite>("EnemySprites/Cyclops");
            case "Graveyard Troll":
                return Resources.Load<Sprite>("EnemySprites/GraveyardTroll");
            // Some names share art: Serpent and Cave Viper both load Snake2. Dragon, Star Serpent,
            // Sea Drake and Santa load the same path whether or not miniBoss is set.
            case "Serpent":
                return Resources.Load<Sprite>("EnemySprites/Snake2");
            case "Skeleton":
                return Resources.Load<Sprite>("EnemySprites/Skeleton");
            case "Lich":
                return Resources.Load<Sprite>("EnemySprites/Lich");
            case "Goblin":
                return Resources.Load<Sprite>("EnemySprites/Goblin");
            case "Death Beast":
                return Resources.Load<Sprite>("EnemySprites/DeathBeast");
            case "Cave Viper":
                return Resources.Load<Sprite>("EnemySprites/Snake2");
            case "Cave Bat":
                return Resources.Load<Sprite>("EnemySprites/Bat1");
            case "Drillbot":
                return Resources.Load<Sprite>("EnemySprites/Robot1");
            case "MK-III":
                return Resources.Load<Sprite>("EnemySprites/Robot2");
            case "MK-IV":
                return Resources.Load<Sprite>("EnemySprites/Robot3");
            case "Elf":
                return Resources.Load<Sprite>("EnemySprites/Elf");
            case "Mushroom Troll":
                return Resources.Load<Sprite>("EnemySprites/MushroomTroll");
            case "Ogre":
                return Resources.Load<Sprite>("EnemySprites/Ogre");
            case "Firehawk":
                return Resources.Load<Sprite>("EnemySprites/FireHawk");
            case "Firax Ram":
                return Resources.Load<Sprite>("EnemySprites/FiraxRam");
            case "Malus":
                return Resources.Load<Sprite>("EnemySprites/Malus");
            case "Fire Crab":
                return Resources.Load<Sprite>("EnemySprites/FireCrab");
            case "Dragon":
                return Resources.Load<Sprite>("EnemySprites/Dragon");
            case "Pumpkin":
                return Resources.Load<Sprite>("EnemySprites/PumpkinEnemy1");
            case "Squash":
                return Resources.Load<Sprite>("EnemySprites/squashenemy");
            case "Santa":
                return Resources.Load<Sprite>("EnemySprites/Santa");
            case "Mrs. Clause":
                return Resources.Load<Sprite>("EnemySprites/MrsClause");
            case "Water Crab":
                return Resources.Load<Sprite>("EnemySprites/WaterCrab");
            case "Sea Viper":
                return Resources.Load<Sprite>("EnemySprites/WaterSnake");
            case "Frost Hawk":
                return Resources.Load<Sprite>("EnemySprites/Frost Hawk");
            case "Sea Drake":
                return Resources.Load<Sprite>("EnemySprites/Water Drake");
            case "Star Serpent":
                return Resources.Load<Sprite>("EnemySprites/Star Serpent");
            case "Floating Skull":
                return Resources.Load<Sprite>("EnemySprites/Floating-Skull");
            case "Flaming Skull":
                return Resources.Load<Sprite>("EnemySprites/FlameSkull");
            case "Enchanted Armor":
                return Resources.Load<Sprite>("EnemySprites/Enchanted-Armor");
            case "Living Armor":
                return Resources.Load<Sprite>("EnemySprites/Living-Armor");
            case "Plant Elemental":
                return Resources.Load<Sprite>("EnemySprites/Plant-Elemental");
            case "Magma Elemental":
                return Resources.Load<Sprite>("EnemySprites/Magma-Elemental");
            case "Water Elemental":
                return Resources.Load<Sprite>("EnemySprites/Water-Elemental");
            case "Corrupted Astronaut":
                return Resources.Load<Sprite>("EnemySprites/DeadAstronaut");
            case "Undead Astronaut":
                return Resources.Load<Sprite>("EnemySprites/UndeadAstronaut");
            case "Alien":
                return Resources.Load<Sprite>("EnemySprites/Martian");
            case "Goblin King":
                return Resources.Load<Sprite>("EnemySprites/Goblin-King");
            case "Dimensional Wizard":
                return Resources.Load<Sprite>("EnemySprites/Dimensional_Wizard");

        }

        // This fallback covers any name matched by neither switch, including an empty or
        // misspelled one. A null name also ends here, because a string switch on null matches no
        // case.
        return Resources.Load<Sprite>("EnemySprites/Wolf");
    }

    /// <summary>
    /// Second-frame counterpart of EnemySprite with the same fall-through order: miniboss art
    /// first, then regular art, then the Wolf fallback. Most paths add a _2 suffix to the
    /// first-frame path, but some entries reuse one file for both frames.
    /// </summary>
    static Sprite EnemySprite2(string name, bool miniBoss)
    {
        if (miniBoss)
        {
            switch (name)
            {
                case "Ent":
                    return Resources.Load<Sprite>("EnemySprites/Ent_Miniboss_2");
                case "Bear":
                    return Resources.Load<Sprite>("EnemySprites/Bear_Miniboss_2");
                case "Floating Skull":
                    // The Floating Skull and Lich miniboss second frames load the same files as
                    // their first frames, so those two minibosses show one image in both slots.
                    return Resources.Load<Sprite>("EnemySprites/Floating_Skull_Miniboss");
                case "Lich":
                    return Resources.Load<Sprite>("EnemySprites/Lich_Miniboss");
                case "Sea Viper":
                    return Resources.Load<Sprite>("EnemySprites/Water_Serpent_Miniboss_2");
                case "Water Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Water_Elemental_Miniboss_2");
                case "MK-III":
                    return Resources.Load<Sprite>("EnemySprites/Robot2_Miniboss_2");
                case "Drillbot":
                    return Resources.Load<Sprite>("EnemySprites/Robot1_Miniboss_2");
                case "Dragon":
                    return Resources.Load<Sprite>("EnemySprites/Dragon_2");
                case "Star Serpent":
                    return Resources.Load<Sprite>("EnemySprites/Star Serpent 2");
                case "Sea Drake":
                    return Resources.Load<Sprite>("EnemySprites/Water Drake_2");
                case "Santa":
                    return Resources.Load<Sprite>("EnemySprites/Santa_2");
                case "Magma Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Magma_Elemental_Miniboss_2");
                case "Firax Ram":
                    return Resources.Load<Sprite>("EnemySprites/Fire_Ram_Miniboss_2");
                case "Mushroom Troll":
                    return Resources.Load<Sprite>("EnemySprites/Mushroom_Troll_Miniboss_2");
                case "Plant Elemental":
                    return Resources.Load<Sprite>("EnemySprites/Earth_Elemental_Miniboss_2");
            }
        }

        switch (name)
        {
            case "Wolf":
                return Resources.Load<Sprite>("EnemySprites/Wolf_2");
            case "Ent":
                return Resources.Load<Sprite>("EnemySprites/Ent_2");
            case "Troll":
                return Resources.Load<Sprite>("EnemySprites/Troll_2");
            case "Slime":
                return Resources.Load<Sprite>("EnemySprites/Slime_2");
            case "Bear":
                return Resources.Load<Sprite>("EnemySprites/Bear_2");
            case "Cyclops":
                return Resources.Load<Sprite>("EnemySprites/Cyclops_2");
            case "Graveyard Troll":
                return Resources.Load<Sprite>("EnemySprites/GraveyardTroll_2");
            case "Serpent":
                return Resources.Load<Sprite>("EnemySprites/Snake2_2");
            case "Skeleton":
                return Resources.Load<Sprite>("EnemySprites/Skeleton_2");
            case "Lich":
                return Resources.Load<Sprite>("EnemySprites/Lich_2");
            case "Goblin":
                return Resources.Load<Sprite>("EnemySprites/Goblin_2");
            case "Death Beast":
                return Resources.Load<Sprite>("EnemySprites/DeathBeast_2");
            case "Cave Viper":
                return Resources.Load<Sprite>("EnemySprites/Snake2_2");
            case "Cave Bat":
                return Resources.Load<Sprite>("EnemySprites/Bat1_2");
            case "Drillbot":
                return Resources.Load<Sprite>("EnemySprites/Robot1_2");
            case "MK-III":
                return Resources.Load<Sprite>("EnemySprites/Robot2_2");
            case "MK-IV":
                return Resources.Load<Sprite>("EnemySprites/Robot3_2");
            case "Elf":
                return Resources.Load<Sprite>("EnemySprites/Elf_2");
            case "Mushroom Troll":
                return Resources.Load<Sprite>("EnemySprites/MushroomTroll_2");
            case "Ogre":
                return Resources.Load<Sprite>("EnemySprites/Ogre_2");
            case "Firehawk":
                return Resources.Load<Sprite>("EnemySprites/FireHawk_2");
            case "Firax Ram":
                return Resources.Load<Sprite>("EnemySprites/FiraxRam_2");
            case "Malus":
                return Resources.Load<Sprite>("EnemySprites/Malus_2");
            case "Fire Crab":
                return Resources.Load<Sprite>("EnemySprites/FireCrab_2");
            case "Dragon":
                return Resources.Load<Sprite>("EnemySprites/Dragon_2");
            case "Pumpkin":
                return Resources.Load<Sprite>("EnemySprites/PumpkinEnemy2");
            case "Squash":
                return Resources.Load<Sprite>("EnemySprites/squashenemy2");
            case "Santa":
                return Resources.Load<Sprite>("EnemySprites/Santa_2");
            case "Mrs. Clause":
                return Resources.Load<Sprite>("EnemySprites/MrsClause_2");
            case "Water Crab":
                return Resources.Load<Sprite>("EnemySprites/WaterCrab_2");
            case "Sea Viper":
                return Resources.Load<Sprite>("EnemySprites/WaterSnake_2");
            case "Frost Hawk":
                return Resources.Load<Sprite>("EnemySprites/Frost Hawk_2");
            case "Sea Drake":
                return Resources.Load<Sprite>("EnemySprites/Water Drake_2");
            case "Star Serpent":
                return Resources.Load<Sprite>("EnemySprites/Star Serpent 2");
            case "Floating Skull":
                return Resources.Load<Sprite>("EnemySprites/Floating-Skull_2");
            case "Flaming Skull":
                return Resources.Load<Sprite>("EnemySprites/FlameSkull_2");
            case "Enchanted Armor":
                return Resources.Load<Sprite>("EnemySprites/Enchanted-Armor_2");
            case "Living Armor":
                return Resources.Load<Sprite>("EnemySprites/Living-Armor_2");
            case "Plant Elemental":
                return Resources.Load<Sprite>("EnemySprites/Plant-Elemental_2");
            case "Magma Elemental":
                return Resources.Load<Sprite>("EnemySprites/Magma-Elemental_2");
            case "Water Elemental":
                return Resources.Load<Sprite>("EnemySprites/Water-Elemental_2");
            case "Corrupted Astronaut":
                return Resources.Load<Sprite>("EnemySprites/DeadAstronaut_2");
            case "Alien":
                return Resources.Load<Sprite>("EnemySprites/Martian_2");
            case "Goblin King":
                return Resources.Load<Sprite>("EnemySprites/Goblin-King_2");
            case "Undead Astronaut":
                return Resources.Load<Sprite>("EnemySprites/UndeadAstronaut_2");
            case "Dimensional Wizard":
                return Resources.Load<Sprite>("EnemySprites/Dimensional_Wizard_2");
        }

        // Fallback for unmatched names, giving the second Wolf frame so the pair stays consistent
        // with EnemySprite's Wolf fallback.
        return Resources.Load<Sprite>("EnemySprites/Wolf_2");
    }


    static Vector2 DefaultEnemySize = new Vector2(150, 150);

    /// <summary>
    /// Configures e as a miniboss for an area. Outside the castle level, an active Halloween or
    /// winter timeline replaces the area's choice with an event enemy and returns early. Area 17 is
    /// first folded onto one of six areas with its level tripled. Each area then either gives its
    /// stronger boss name, when the level sits on a 100-level step past that area's LevelAddition,
    /// or draws between two names. Areas with no branch here leave e unchanged.
    /// </summary>
    public static void SetMiniBoss(EnemyScript e, int area, int level, int subLevel)
    {
        //THE EVENT.

        if (Level.level != Level.CASTLE)
        {
            // Halloween is tested before winter, so when both timelines are active only the
            // Halloween pair can appear.
            if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
            {
                // A draw below 0.8 gives Pumpkin, otherwise Squash, so Pumpkin is the more
                // frequent event miniboss.
                if (PrimaryData.Rand.NextDouble() < 0.8)
                    SetData(e, "Pumpkin", level, subLevel, true);
                else
                    SetData(e, "Squash", level, subLevel, true);
                // Returning here skips all area logic, so during the event the area's own miniboss
                // never appears outside the castle level.
                return;
            }
            else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
            {

                if (PrimaryData.Rand.NextDouble() < 0.8)
                    SetData(e, "Santa", level, subLevel, true);
                else
                    SetData(e, "Mrs. Clause", level, subLevel, true);
                return;
            }
        }

        //END OF EVENT.

        if (area == 17) //Murkon's Tower
        {
            // Buckets the level into tens within a 60-level cycle. Level 1 gives (10 % 60) / 10 =
            // 1, level 25 gives 34 / 10 = 3, level 50 gives 59 / 10 = 5, and level 51 gives 60 %
            // 60 = 0. So a is 0 for the last ten levels of each cycle.
            int a = ((level + 9) % 60) / 10;
            // For non-negative levels the formula gives at most 5, so a 0 bucket or a negative
            // level falls to the random draw, and case 6 is only reached through that draw.
            if (a < 1 || a > 6)
                a = PrimaryData.Rand.Next(6) + 1;
            // Each index names the first area of a group of three, and those six areas are exactly
            // the ones the branches below handle with a 100-level boss step.
            switch (a)
            {
                case 1:
                    area = 1;
                    break;
                case 2:
                    area = 4;
                    break;
                case 3:
                    area = 7;
                    break;
                case 4:
                    area = 10;
                    break;
                case 5:
                    area = 13;
                    break;
                case 6:
                    area = 16;
                    break;
            }
            // The level is tripled after the area choice, so the stats and the 100-step test below
            // both use the tripled value. For example, tower level 25 becomes area 7 at level 75.
            level *= 3;
        }
        if (area == 1)
        {
            // A level a whole multiple of 100 above LevelAddition(1) gives the Cyclops, the area's
            // major-boss name, as a miniboss; any other level draws Bear or Ent. If
            // LevelAddition(1) returned 20, levels 20, 120 and 220 would qualify and level 121
            // would not.
            if ((level - Level.LevelAddition(1)) % 100 == 0)
                SetData(e, "Cyclops", level, subLevel, true);
            else switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "Bear", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Ent", level, subLevel, true);
                        break;
                }
        }
        else if (area == 4)
        {
            // Same pattern for area 4: Death Beast on each 100-level step past LevelAddition(4),
            // otherwise a draw between Lich and Floating Skull.
            if ((level - Level.LevelAddition(4)) % 100 == 0)
                SetData(e, "Death Beast", level, subLevel, true);
            else switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "Lich", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Floating Skull", level, subLevel, true);
                        break;
                }
        }
        else if (area == 7)
        {
            // Area 7 gives MK-IV on the 100-level step and otherwise MK-III or Drillbot, each of
            // which has its own miniboss sprites.
            if ((level - Level.LevelAddition(7)) % 100 == 0)
                SetData(e, "MK-IV", level, subLevel, true);
            else switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "MK-III", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Drillbot", level, subLevel, true);
                        break;
                }
        }
        else if (area == 10)
        {
            // Area 10 gives Ogre on the step; Plant Elemental and Mushroom Troll are drawn
            // otherwise.
            if ((level - Level.LevelAddition(10)) % 100 == 0)
                SetData(e, "Ogre", level, subLevel, true);
            else switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "Plant Elemental", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Mushroom Troll", level, subLevel, true);
                        break;
                }
        }
        else if (area == 13)
        {
            // Area 13 gives Malus on the step, otherwise Magma Elemental or Firax Ram.
            if ((level - Level.LevelAddition(13)) % 100 == 0)
                SetData(e, "Malus", level, subLevel, true);
            else switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "Magma Elemental", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Firax Ram", level, subLevel, true);
                        break;
                }
        }
        else if (area == 16)
        {
            // Area 16 uses the same three names as area 13 and differs only in passing its own
            // area number to LevelAddition.
            if ((level - Level.LevelAddition(16)) % 100 == 0)
                SetData(e, "Malus", level, subLevel, true);
            else
                switch (PrimaryData.Rand.Next(2))
                {
                    case 0:
                        SetData(e, "Magma Elemental", level, subLevel, true);
                        break;
                    case 1:
                        SetData(e, "Firax Ram", level, subLevel, true);
                        break;
                }
        }
        else if (area == 18)//Water Temple
        {
            // The Water Temple ignores randomness and alternates by level parity: even levels give
            // Water Elemental, odd levels Sea Viper. C# % keeps the sign of the left operand, so
            // an odd negative level gives -1 and matches no case.
            switch (level % 2)
            {
                case 0:
                    SetData(e, "Water Elemental", level, subLevel, true);
                    break;
                case 1:
                    SetData(e, "Sea Viper", level, subLevel, true);
                    break;
            }
        }
        else if (area == 20)
        {
            // Area 20 also alternates by parity, between Ogre and Death Beast, and has no
            // 100-level step.
            switch (level % 2)
            {
                case 0:
                    SetData(e, "Ogre", level, subLevel, true);
                    break;
                case 1:
                    SetData(e, "Death Beast", level, subLevel, true);
                    break;
            }
        }
        else if (area == 19)//The Outer Rim
        {
            // The Outer Rim draws between Floating Skull and MK-III on every call, with no level
            // dependence.
            switch (PrimaryData.Rand.Next(2))
            {
                case 0:
                    SetData(e, "Floating Skull", level, subLevel, true);
                    break;
                case 1:
                    SetData(e, "MK-III", level, subLevel, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive test for the nine names treated as major bosses when SetCarouselData
    /// builds a display enemy. It reads only the name, not any flag on an enemy object.
    /// </summary>
    public static bool IsMajorBoss(string name)
    {
        if (name == "Cyclops") return true;
        if (name == "Death Beast") return true;
        if (name == "MK-IV") return true;
        if (name == "Ogre") return true;
        if (name == "Malus") return true;
        if (name == "Dragon") return true;
        if (name == "Sea Drake") return true;
        if (name == "Goblin King") return true;
        if (name == "Star Serpent") return true;

        return false;
    }

    /// <summary>
    /// Builds a display enemy at a fixed level with sub-level 1. Names accepted by IsMajorBoss go
    /// through SetData as major bosses without the miniboss flag. Only Cyclops gets a computed
    /// level; the other major names stay at level 1. Non-boss names Wolf, Troll, Slime, Goblin, Ent
    /// and Bear use 1 + LevelAddition(1), and any other name gets level 1.
    /// </summary>
    public static void SetCarouselData(EnemyScript e, string name)
    {
        if (IsMajorBoss(name))
        {
            int area = 1;
            double levelAddition = 1;
            switch (name)
            {
                case "Cyclops":
                    area = 1;
                    // Adds TotalLevels(1) once on top of the area 1 offset. For example, an offset
                    // of 0 with 300 total levels puts the Cyclops at level 301.
                    levelAddition = 1 + Level.LevelAddition(area) + 1 * Level.TotalLevels(area);
                    break;
            }
            // The cast truncates toward zero, so a fractional sum such as 301.7 would become level
            // 301.
            SetData(e, name, (int)levelAddition, 1, false, true);
        }
        else
        {
            int area = 1;
            double levelAddition = 1;

            switch (name)
            {
                case "Wolf":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
                case "Troll":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
                case "Slime":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
                case "Goblin":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
                case "Ent":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
                case "Bear":
                    area = 1;
                    levelAddition = 1 + Level.LevelAddition(area); break;
            }

            // Regular names are built with both boss flags false, so ApplyBossValues returns at
            // once and the enemy keeps its plain stats, scaled only by the later modifiers in
            // SetData.
            SetData(e, name, (int)levelAddition, 1);
        }
    }


    /// <summary>
    /// Configures e as the boss for an area and sets WizardPowerXP as a base plus a per-warp step
    /// times PrimaryData.timesDimensionWarped; area 1 after 3 warps gives 50 + 5 * 3 = 65. Areas 1,
    /// 4, 7, 10, 13, 16, 18, 19, 20 and 23 use a major name with only the major flag. Areas 2, 3,
    /// 5, 6, 8, 9, 11, 12, 14, 15, 21 and 22 pass both flags, and the first ten of those force
    /// sub-level 10. Under the diamond timeline gems are added after SetData, so they stack on top
    /// of what SetData granted.
    /// </summary>
    public static void SetMajorBoss(EnemyScript e, int area, int level, int subLevel)
    {
        if (area == 1)
        {
            // isMajorBoss is assigned again after SetData. SetData clears the flag on its
            // 100-level reward step, and this assignment leaves it true either way when the method
            // returns.
            SetData(e, "Cyclops", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 50 + 5 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 2)
        {
            // With both flags set, ApplyBossValues takes its major branch (100x health, 7.5x
            // attack) and skips the miniboss multipliers. isMiniBoss is still stored, and the
            // sprites come from the miniboss art because SetData forwards the miniBoss argument to
            // the sprite getters.
            SetData(e, "Ent", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 25 + 5 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 3)
        {
            SetData(e, "Bear", level, 10, true, true);

            e.isMajorBoss = true;
            e.WizardPowerXP = 25 + 5 * PrimaryData.timesDimensionWarped;
        }

        // The area tests are split into separate if chains, but each tests a different value, so
        // at most one branch sets the enemy for a given area.
        if (area == 4)
        {
            SetData(e, "Death Beast", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 60 + 6 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 5)
        {
            SetData(e, "Lich", level, 10, true, true);

            e.isMajorBoss = true;
            e.WizardPowerXP = 30 + 5 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 6)
        {
            // Floating Skull as an area-6 boss gets the same XP formula as the Lich of area 5, 30
            // plus 5 per warp.
            SetData(e, "Floating Skull", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 30 + 5 * PrimaryData.timesDimensionWarped;
        }

        if (area == 7)
        {
            SetData(e, "MK-IV", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 70 + 7 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 8)
        {
            SetData(e, "MK-III", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 35 + 6 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 9)
        {
            SetData(e, "Drillbot", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 35 + 6 * PrimaryData.timesDimensionWarped;
        }

        if (area == 10)
        {
            SetData(e, "Ogre", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 70 + 7 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 11)
        {
            SetData(e, "Plant Elemental", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 38 + 6 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 12)
        {
            SetData(e, "Enchanted Armor", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 38 + 6 * PrimaryData.timesDimensionWarped;
        }

        if (area == 13)
        {
            SetData(e, "Malus", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 80 + 8 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 14)
        {
            SetData(e, "Firax Ram", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 40 + 7 * PrimaryData.timesDimensionWarped;
        }
        else if (area == 15)
        {
            SetData(e, "Magma Elemental", level, 10, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 40 + 7 * PrimaryData.timesDimensionWarped;
        }

        if (area == 16)
        {
            // Area 16 goes through a switch whose only case is 0 and sets no WizardPowerXP here,
            // so whatever value e already had is kept.
            switch (PrimaryData.Rand.Next(1))
            {
                case 0:
                    SetData(e, "Dragon", level, subLevel, false, true);
                    e.isMajorBoss = true;
                    break;
            }
        }

        // The Sea Drake boss shares the 80 plus 8 per warp formula with Malus, the highest apart
        // from the 100-base bosses of areas 19, 20 and 23.
        if (area == 18)
        {
            SetData(e, "Sea Drake", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 80 + 8 * PrimaryData.timesDimensionWarped;
        }

        if (area == 21)
        {
            SetData(e, "Water Elemental", level, subLevel, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 40 + 7 * PrimaryData.timesDimensionWarped;
        }

        if (area == 22)
        {
            SetData(e, "Sea Viper", level, subLevel, true, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 40 + 7 * PrimaryData.timesDimensionWarped;
        }

        if (area == 20)
        {
            SetData(e, "Goblin King", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 100 + 8 * PrimaryData.timesDimensionWarped;
        }

        if (area == 19)
        {
            SetData(e, "Star Serpent", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 100 + 8 * PrimaryData.timesDimensionWarped;
        }

        if (area == 23)
        {
            SetData(e, "Dimensional Wizard", level, subLevel, false, true);
            e.isMajorBoss = true;
            e.WizardPowerXP = 100 + 8 * PrimaryData.timesDimensionWarped;
        }
        
        // Under the diamond timeline every call adds one gem, plus 1 to 6 more chosen by the
        // global Level.level rather than by the area argument. For example, Level.level 10 adds 3
        // more for 4 in total, while levels not listed add only the base gem.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_DIAMOND))
        {
            e.gems.AddNumber(1);

            switch (Level.level)
            {
                // Each case adds to the gems SetData already set from ApplyBossValues, so a major
                // Lich at Level.level 4 carries 5 + 1 + 1 = 7 gems.
                case (4):   e.gems.AddNumber(1);    break;
                case (7):   e.gems.AddNumber(2);    break;
                case (10):  e.gems.AddNumber(3);    break;
                case (13):  e.gems.AddNumber(4);    break;
                case (18):  e.gems.AddNumber(5);    break;
                case (19):  e.gems.AddNumber(6);    break;
                default:                            break;
            }

        }
    }

    /// <summary>
    /// Builds a fresh Battle.enemies list for a normal fight. The sub-level picks a size bucket
    /// from 1 to 5, the level relative to LevelAddition picks one of three tiers, and most buckets
    /// then choose between two layouts with a 0.5 draw, spawning through MakeEnemyGroup. The bucket
    /// is a difficulty step rather than a head count: Figaro Forest tier 1 size 2 gives either two
    /// Trolls or one Wolf. Areas with no branch leave the list empty.
    /// </summary>
    public static void SetRandomEnemyGroup(int area, int level, int subLevel)
    {
        
        if (area == 17) //Murkon's Tower
        {
            // Same folding of area 17 as in SetMiniBoss, so a tower level maps to the same area in
            // both places, except that the random fallback is drawn separately here.
            int a = ((level + 9) % 60) / 10;
            if (a < 1 || a > 6)
                a = PrimaryData.Rand.Next(6) + 1;
            switch (a)
            {
                case 1:
                    area = 1;
                    break;
                case 2:
                    area = 4;
                    break;
                case 3:
                    area = 7;
                    break;
                case 4:
                    area = 10;
                    break;
                case 5:
                    area = 13;
                    break;
                case 6:
                    area = 16;
                    break;
            }
            // The tripled level is what the tier thresholds below compare against, so tower fights
            // tend to land in higher tiers than the untripled level would.
            level *= 3;
        }

        // The list is replaced rather than cleared before any spawn, and the MakeEnemyGroup
        // overloads only append, so the list holds exactly the enemies created by this call.
        Battle.enemies = new List<EnemyScript>();

        // Sub-levels up to 2 give size 1, 3 and 4 give 2, 5 and 6 give 3, 7 and 8 give 4, and 9 or
        // more give 5. A sub-level of 0 or below also gives 1.
        int size = 1;
        if (subLevel > 2)
            size++;
        if (subLevel > 4)
            size++;
        if (subLevel > 6)
            size++;
        if (subLevel > 8)
            size++;

        if (area == 1) //Figaro Forest
        {
            // Tier 1 covers levels below LevelAddition(1) + 3, tier 2 the next three levels and
            // tier 3 everything after. With an offset of 10, levels 10 to 12 are tier 1, 13 to 15
            // tier 2 and 16 onward tier 3; levels below the offset also count as tier 1.
            switch (level < Level.LevelAddition(1) + 3 ? 1 : level < Level.LevelAddition(1) + 6 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Slime", level, subLevel);
                            break;
                        case 2:
                            // A draw below 0.5 gives two Trolls, otherwise one Wolf, so the same
                            // bucket can mean one or two enemies.
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Troll", level, subLevel);
                            else MakeEnemyGroup(1, "Wolf", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Slime", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Troll", "Wolf" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Troll", level, subLevel);
                            else MakeEnemyGroup(3, "Wolf", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>() { "Wolf", "Troll", "Wolf", "Wolf", "Wolf" }, level, subLevel);
                            else MakeEnemyGroup(4, "Wolf", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Wolf", level, subLevel);
                            else MakeEnemyGroup(1, "Slime", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Ent", level, subLevel);
                            else MakeEnemyGroup(2, "Wolf", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string> { "Goblin", "Goblin" }, level, subLevel);
                            else MakeEnemyGroup(new List<string>() { "Slime", "Wolf", "Troll", "Wolf" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Wolf", level, subLevel);
                            else MakeEnemyGroup(1, "Bear", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Wolf", level, subLevel);
                            else MakeEnemyGroup(2, "Bear", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string> { "Goblin", "Slime", "Goblin" }, level, subLevel);
                            else MakeEnemyGroup(2, "Wolf", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(2, "Ent", level, subLevel);
                            else MakeEnemyGroup(5, "Wolf", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string> { "Goblin", "Goblin", "Goblin" }, level, subLevel);
                            else MakeEnemyGroup(3, "Ent", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(4, "Ent", level, subLevel);
                            else MakeEnemyGroup(3, "Bear", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>() { "Wolf", "Ent", "Wolf", "Wolf", "Wolf" }, level, subLevel);
                            else MakeEnemyGroup(3, "Bear", level, subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 4) //Death mountain
        {
            // Death Mountain and the areas after it compute tiers with the parameterless
            // LevelAddition(), while Figaro Forest passes its area number. The thresholds are
            // again 3 and 6 levels past the offset.
            switch (level < Level.LevelAddition() + 3 ? 1 : level < Level.LevelAddition() + 6 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Skeleton", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(1, "Graveyard Troll", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Floating Skull", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Skeleton", "Graveyard Troll" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Floating Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Graveyard Troll", level, subLevel);
                            break;
                        case 5:
                            // Even the largest bucket here can give only three enemies, while the
                            // other draw gives four Graveyard Trolls.
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>() { "Skeleton", "Floating Skull", "Skeleton" }, level,
                                subLevel);
                            else MakeEnemyGroup(4, "Graveyard Troll", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(1, "Graveyard Troll", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Skeleton", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Floating Skull", "Skeleton", "Floating Skull" }, level,
                                subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(3, "Graveyard Troll", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Skeleton", "Skeleton", "Skeleton" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(3, "Floating Skull", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(3, "Floating Skull", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            // Tier 3 starts with multi-enemy groups even at size 1: two Floating
                            // Skulls or three Skeletons.
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Floating Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Skeleton", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(5, "Graveyard Troll", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Lich", level, subLevel);
                            else MakeEnemyGroup(4, "Floating Skull", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Skeleton", level, subLevel);
                            else MakeEnemyGroup(3, "Lich", level, subLevel);
                            break;
                        case 5:
                            // Size 5 in tier 3 has no draw and always gives this five-enemy
                            // line-up, with the Lich in the (300, 0) slot.
                            MakeEnemyGroup(new List<string>() { "Skeleton", "Lich", "Skeleton", "Skeleton", "Skeleton" }, level,
                            subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 7) //Mine
        {
            // The Mine widens the tier bands to 5 and 10 levels past the offset, so each tier
            // lasts longer than in the first two areas.
            switch (level < Level.LevelAddition() + 5 ? 1 : level < Level.LevelAddition() + 10 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Drillbot", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(1, "Cave Bat", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Cave Viper", level, subLevel);
                            else MakeEnemyGroup(new List<string>() { "Drillbot", "Cave Bat" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(3, "Cave Bat", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Drillbot", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(1, "Cave Bat", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(2, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(2, "Cave Bat", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Cave Bat", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Drillbot", "MK-III", "Cave Viper" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(3, "MK-III", level, subLevel);
                            break;
                        case 5:
                            // In tiers 2 and 3 of the Mine, size 5 has no draw and always spawns
                            // five Cave Bats.
                            MakeEnemyGroup(5, "Cave Bat", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(3, "MK-III", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Cave Viper", level, subLevel);
                            else MakeEnemyGroup(5, "Cave Bat", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Cave Viper", level, subLevel);
                            else MakeEnemyGroup(4, "MK-III", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Drillbot", level, subLevel);
                            else MakeEnemyGroup(3, "Cave Viper", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Cave Bat", level, subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 10) //Elf Glades
        {
            // Elf Glades bands are 7 and 14 levels past the offset.
            switch (level < Level.LevelAddition() + 7 ? 1 : level < Level.LevelAddition() + 14 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Serpent", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(2, "Plant Elemental", level, subLevel);
                            else MakeEnemyGroup(1, "Elf", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Mushroom Troll", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Elf", "Elf" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(4, "Mushroom Troll", level, subLevel);
                            else MakeEnemyGroup(3, "Plant Elemental", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Mushroom Troll", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Enchanted Armor", level, subLevel);
                            else MakeEnemyGroup(1, "Mushroom Troll", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Elf", level, subLevel);
                            else MakeEnemyGroup(2, "Plant Elemental", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Elf", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Serpent", "Mushroom Troll", "Elf" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Elf", level, subLevel);
                            else MakeEnemyGroup(3, "Mushroom Troll", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Elf", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Mushroom Troll", level, subLevel);
                            else MakeEnemyGroup(3, "Serpent", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Enchanted Armor", level, subLevel);
                            else MakeEnemyGroup(5, "Elf", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Mushroom Troll", level, subLevel);
                            else MakeEnemyGroup(4, "Plant Elemental", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Plant Elemental", level, subLevel);
                            else MakeEnemyGroup(4, "Elf", level, subLevel);
                            break;
                        case 5:
                            // Fixed top-tier line-up: Elves in the centre and both side slots,
                            // Plant Elementals in the two rear slots.
                            MakeEnemyGroup(new List<string>() { "Elf", "Elf", "Elf", "Plant Elemental", "Plant Elemental" },
                            level,
                            subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 13) //Aridia Village
        {
            // Aridia Village and the area-18 branch below both use 10 and 20 levels past the
            // offset.
            switch (level < Level.LevelAddition() + 10 ? 1 : level < Level.LevelAddition() + 20 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Magma Elemental", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Magma Elemental", level, subLevel);
                            else MakeEnemyGroup(1, "Firehawk", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Firax Ram", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Firehawk", "Flaming Skull" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Firax Ram", level, subLevel);
                            else MakeEnemyGroup(3, "Magma Elemental", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Firax Ram", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Magma Elemental", level, subLevel);
                            else MakeEnemyGroup(1, "Firax Ram", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(2, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(2, "Magma Elemental", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(3, "Flaming Skull", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Magma Elemental", "Firax Ram", "Firehawk" }, level,
                                subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(3, "Firax Ram", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(4, "Firax Ram", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Firax Ram", level, subLevel);
                            else MakeEnemyGroup(3, "Firehawk", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Magma Elemental", level, subLevel);
                            else MakeEnemyGroup(4, "Firehawk", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Firax Ram", level, subLevel);
                            else MakeEnemyGroup(5, "Magma Elemental", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(4, "Magma Elemental", level, subLevel);
                            else MakeEnemyGroup(5, "Flaming Skull", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(5, "Magma Elemental", level, subLevel);
                            else MakeEnemyGroup(5, "Flaming Skull", level, subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 18)
        {
            // Area 18 draws from water enemies only: Water Crab, Frost Hawk, Sea Viper and Water
            // Elemental.
            switch (level < Level.LevelAddition() + 10 ? 1 : level < Level.LevelAddition() + 20 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Water Crab", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Water Crab", level, subLevel);
                            else MakeEnemyGroup(1, "Frost Hawk", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Sea Viper", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Frost Hawk", "Water Elemental" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Sea Viper", level, subLevel);
                            else MakeEnemyGroup(3, "Water Crab", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>() { "Frost Hawk", "Water Elemental", "Frost Hawk" }, level,
                                subLevel);
                            else MakeEnemyGroup(3, "Water Crab", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Water Crab", level, subLevel);
                            else MakeEnemyGroup(1, "Sea Viper", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Frost Hawk", level, subLevel);
                            else MakeEnemyGroup(2, "Water Crab", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(3, "Water Elemental", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Water Crab", "Sea Viper", "Frost Hawk" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(4, "Water Elemental", level, subLevel);
                            else MakeEnemyGroup(3, "Sea Viper", level, subLevel);
                            break;
                        case 5:
                            MakeEnemyGroup(5, "Water Elemental", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Sea Viper", level, subLevel);
                            else MakeEnemyGroup(3, "Frost Hawk", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Water Crab", level, subLevel);
                            else MakeEnemyGroup(5, "Frost Hawk", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Sea Viper", level, subLevel);
                            else MakeEnemyGroup(4, "Water Crab", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Water Crab", level, subLevel);
                            else MakeEnemyGroup(5, "Water Elemental", level, subLevel);
                            break;
                        case 5:
                            // The five-name list gives Water Crabs in the centre and left slot,
                            // the Sea Viper on the right and Water Elementals in both rear slots.
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>()
                            {
                                "Water Crab", "Sea Viper", "Water Crab", "Water Elemental", "Water Elemental"
                            }, level, subLevel);
                            else MakeEnemyGroup(5, "Water Elemental", level, subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 20)
        {
            // Area 20 has no tier split; its groups depend only on the size bucket, and its size-3
            // branch can bring in a lone Sea Viper.
            switch (size)
            {
                case 1:
                    MakeEnemyGroup(1, "Floating Skull", level, subLevel);
                    break;
                case 2:
                    if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Floating Skull", level, subLevel);
                    else MakeEnemyGroup(4, "Goblin", level, subLevel);
                    break;
                case 3:
                    if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Sea Viper", level, subLevel);
                    else
                        MakeEnemyGroup(new List<string>() { "Living Armor", "Enchanted Armor" }, level, subLevel);
                    break;
                case 4:
                    // Size 4 here can spawn five Living Armors, more enemies than the bucket
                    // number suggests.
                    if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Living Armor", level, subLevel);
                    else MakeEnemyGroup(3, "Floating Skull", level, subLevel);
                    break;
                case 5:
                    if (PrimaryData.Rand.NextDouble() < 0.5)
                        MakeEnemyGroup(new List<string>()
                        {
                            "Living Armor", "Enchanted Armor", "Living Armor", "Enchanted Armor", "Living Armor"
                        }, level, subLevel);
                    else MakeEnemyGroup(4, "Floating Skull", level, subLevel);
                    break;
            }
        }
        else if (area == 16) //The Volcano
        {
            // The Volcano and area 19 use 10 and 25 levels past the offset, giving a longer middle
            // tier than the other areas.
            switch (level < Level.LevelAddition() + 10 ? 1 : level < Level.LevelAddition() + 25 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Firehawk", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(1, "Firehawk", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Fire Crab", level, subLevel);
                            else MakeEnemyGroup(new List<string>() { "Firehawk", "Firehawk" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Cave Viper", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Cave Viper", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Fire Crab", level, subLevel);
                            else MakeEnemyGroup(1, "Flaming Skull", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(2, "Cave Viper", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Firehawk", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Fire Crab", "Cave Viper", "Fire Crab" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(3, "Flaming Skull", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            else MakeEnemyGroup(5, "Flaming Skull", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Firehawk", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(3, "Cave Viper", level, subLevel);
                            else MakeEnemyGroup(4, "Fire Crab", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Fire Crab", level, subLevel);
                            else MakeEnemyGroup(4, "Cave Viper", level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Fire Crab", level, subLevel);
                            else MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>()
                                {
                                    "Firehawk", "Cave Viper", "Firehawk", "Fire Crab", "Fire Crab"
                                }, level, subLevel);
                            else MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            break;
                    }
                    break;
            }
        }
        else if (area == 19)
        {
            // Area 19 mixes astronauts and aliens with skulls and armors from earlier areas.
            switch (level < Level.LevelAddition() + 10 ? 1 : level < Level.LevelAddition() + 25 ? 2 : 3)
            {
                case 1:
                    switch (size)
                    {
                        case 1:
                            MakeEnemyGroup(1, "Corrupted Astronaut", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(1, "Floating Skull", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(1, "Alien", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Flaming Skull", "Floating Skull" }, level, subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(3, "Corrupted Astronaut", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>() { "Flaming Skull", "Floating Skull", "Flaming Skull" }, level,
                                subLevel);
                            else MakeEnemyGroup(3, "Corrupted Astronaut", level, subLevel);
                            break;
                    }
                    break;
                case 2:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(1, "Corrupted Astronaut", level, subLevel);
                            else MakeEnemyGroup(1, "Alien", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Flaming Skull", level, subLevel);
                            else MakeEnemyGroup(2, "Floating Skull", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(3, "Corrupted Astronaut", level, subLevel);
                            else
                                MakeEnemyGroup(new List<string>() { "Enchanted Armor", "Alien", "Enchanted Armor" }, level,
                                subLevel);
                            break;
                        case 4:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(4, "Enchanted Armor", level, subLevel);
                            else
                                MakeEnemyGroup(
                                new List<string>()
                                { "Corrupted Astronaut", "Undead Astronaut", "Corrupted Astronaut" }, level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>()
                                { "Enchanted Armor", "Alien", "Enchanted Armor", "Flaming Skull", "Floating Skull" }, level,
                                subLevel);
                            else MakeEnemyGroup(4, "Flaming Skull", level, subLevel);
                            break;
                    }
                    break;
                case 3:
                    switch (size)
                    {
                        case 1:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(2, "Alien", level, subLevel);
                            else MakeEnemyGroup(3, "Undead Astronaut", level, subLevel);
                            break;
                        case 2:
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(4, "Floating Skull", level, subLevel);
                            else MakeEnemyGroup(4, "Corrupted Astronaut", level, subLevel);
                            break;
                        case 3:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(
                                new List<string>()
                                { "Corrupted Astronaut", "Undead Astronaut", "Corrupted Astronaut" }, level, subLevel);
                            else MakeEnemyGroup(5, "Alien", level, subLevel);
                            break;
                        case 4:
                            // The top tier of area 19 at size 4 reuses Volcano enemies: five Fire
                            // Crabs or five Firehawks.
                            if (PrimaryData.Rand.NextDouble() < 0.5) MakeEnemyGroup(5, "Fire Crab", level, subLevel);
                            else MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            break;
                        case 5:
                            if (PrimaryData.Rand.NextDouble() < 0.5)
                                MakeEnemyGroup(new List<string>()
                                {
                                    "Floating Skull", "Alien", "Floating Skull", "Undead Astronaut", "Flaming Skull"
                                }, level, subLevel);
                            else MakeEnemyGroup(5, "Firehawk", level, subLevel);
                            break;
                    }
                    break;
            }
        }
    }

    //Generates an enemy group based on a list of inputted strings.
    static void MakeEnemyGroup(List<string> names, int level, int subLevel)
    {
        // The loop index is the slot: 0 at the panel origin, 1 and 2 at 300 to either side, 3 and
        // 4 lower and closer in. A list longer than five puts every extra enemy at the origin,
        // because v keeps its zero default.
        for (int i = 0; i < names.Count; ++i)
        {
            Vector2 v = new Vector2();
            switch (i)
            {
                case 0:
                    break;
                case 1:
                    v = new Vector2(300, 0);
                    break;
                case 2:
                    v = new Vector2(-300, 0);
                    break;
                case 3:
                    v = new Vector2(-150, -100);
                    break;
                case 4:
                    v = new Vector2(150, -100);
                    break;
            }

            // The prefab is loaded lazily into the shared PrimaryData field, so only the first
            // spawn pays for the Resources load. If the load finds nothing, the field stays null
            // and the check repeats on the next spawn.
            if (PrimaryData.enemyPrefabObject == null)
                PrimaryData.enemyPrefabObject = (GameObject)Resources.Load("EnemySprites/EnemyPrefabBasic");

            GameObject e = UnityEngine.Object.Instantiate(PrimaryData.enemyPrefabObject, v, Quaternion.Euler(0, 0, 0));
            // SetData looks up the Image, Image2 and TextName children by name, so the prefab must
            // provide them; it runs before the enemy is added to the list or parented.
            SetData(e.transform.GetComponent<EnemyScript>(), names[i], level, subLevel);
            Battle.enemies.Add(e.transform.GetComponent<EnemyScript>());
            // SetParent with worldPositionStays false keeps the slot vector as the local position,
            // so the offsets are measured from EnemyPanel rather than from the world origin.
            e.transform.SetParent(GameObject.Find("EnemyPanel").transform, false);
        }
    }
    /// <summary>
    /// Spawns extra enemies with slots shifted by one compared with MakeEnemyGroup: the first name
    /// goes to (300, 0) and the origin is left free. Only four slots are defined, so a fifth or
    /// later name lands at the origin. The prefab is loaded once before the loop rather than
    /// checked on each spawn.
    /// </summary>
    static void AddToBoss(List<string> names, int level, int subLevel)
    {
        if (PrimaryData.enemyPrefabObject == null)
            PrimaryData.enemyPrefabObject = (GameObject)Resources.Load("EnemySprites/EnemyPrefabBasic");
        for (int i = 0; i < names.Count; ++i)
        {
            Vector2 v = new Vector2();
            switch (i)
            {
                case 0:
                    v = new Vector2(300, 0);
                    break;
                case 1:
                    v = new Vector2(-300, 0);
                    break;
                case 2:
                    v = new Vector2(-150, -100);
                    break;
                case 3:
                    v = new Vector2(150, -100);
                    break;
            }
            GameObject e = UnityEngine.Object.Instantiate(PrimaryData.enemyPrefabObject, v, Quaternion.Euler(0, 0, 0));
            SetData(e.transform.GetComponent<EnemyScript>(), names[i], level, subLevel);
            Battle.enemies.Add(e.transform.GetComponent<EnemyScript>());
            e.transform.SetParent(GameObject.Find("EnemyPanel").transform, false);
        }
    }

    /// <summary>
    /// Spawns count copies of one name in the same slot layout as the list overload; a count of 0
    /// or less spawns nothing.
    /// </summary>
    static void MakeEnemyGroup(int count, string name, int level, int subLevel)
    {
        // In the endless dungeon a draw below 0.2 swaps the name for one of five alternatives. The
        // swap happens once before the loop, so every copy in the group shares the replacement
        // name.
        if (Level.level == Level.ENDLESSDUNGEON && PrimaryData.Rand.NextDouble() < 0.2)
        {
            switch (PrimaryData.Rand.Next(5))
            {
                case 0:
                    name = "Firehawk";
                    break;
                case 1:
                    name = "Serpent";
                    break;
                case 2:
                    name = "Lich";
                    break;
                case 3:
                    name = "Ent";
                    break;
                case 4:
                    name = "Mushroom Troll";
                    break;
            }
        }
        // Slots past index 4 keep the zero vector, so a count above five stacks the extra enemies
        // at the centre.
        for (int i = 0; i < count; ++i)
        {
            Vector2 v = new Vector2();
            switch (i)
            {
                case 0:
                    break;
                case 1:
                    v = new Vector2(300, 0);
                    break;
                case 2:
                    v = new Vector2(-300, 0);
                    break;
                case 3:
                    v = new Vector2(-150, -100);
                    break;
                case 4:
                    v = new Vector2(150, -100);
                    break;
            }
            if (PrimaryData.enemyPrefabObject == null)
                PrimaryData.enemyPrefabObject = (GameObject)Resources.Load("EnemySprites/EnemyPrefabBasic");

            GameObject e = UnityEngine.Object.Instantiate(PrimaryData.enemyPrefabObject, v, Quaternion.Euler(0, 0, 0));
            SetData(e.transform.GetComponent<EnemyScript>(), name, level, subLevel);
            Battle.enemies.Add(e.transform.GetComponent<EnemyScript>());
            e.transform.SetParent(GameObject.Find("EnemyPanel").transform, false);
        }
    }


    /// <summary>
    /// Sets the per-level base stats for an enemy, then scales health and attack by the growth
    /// curve 1.2 ^ (level ^ 0.53). minAttack is 1 + multiplier * level, while health is multiplier
    /// * level with no constant term. For a Wolf at level 10 the curve is about 1.86, so health is
    /// 6.5 * 10 * 1.86 ≈ 121 and minimum attack is (1 + 0.5 * 10) * 1.86 ≈ 11.1.
    /// </summary>
    static void SetBaseStats(EnemyScript e, int level, double minAttackMultiplier,
    double maxAttackMultiplier, int element, double goldMultiplier, double xpMultiplier, double maxhealthMultiplier, float agilityMultiplier,
    Vector2 eSize, double gems = 0, double tm = 0)
    {
        e.enemyLevel = level;
        e.minAttack = new IdleNumber(1 + minAttackMultiplier * level);
        e.maxAttack = new IdleNumber(1 + maxAttackMultiplier * level);
        e.SetElement(element);
        // The random part adds between nothing and (goldMultiplier / 3) * level to the linear
        // gold; a multiplier of 4 at level 9 gives 37 plus up to 12.
        e.gold = new IdleNumber(1 + goldMultiplier * level + (PrimaryData.Rand.NextDouble() * ((goldMultiplier / 3) * level)));
        e.xpReward = 2 + level * xpMultiplier;
        e.maxHealth = new IdleNumber(level * maxhealthMultiplier);

        // rate scales the shared agility curve. A Wolf at level 1 gets 3.2 * 3.53 ≈ 11.3, which
        // the low-level softening below cuts to about 7.5.
        e.Agility = new IdleNumber(eAgility(level, agilityMultiplier).toDouble());
        // A zero size leaves the 310 by 310 size that SetData applied just before, and every call
        // in this class passes zero.
        if (eSize != Vector2.zero)
        {
            e.SetESize(eSize);
        }
        // gems and timeMana are replaced rather than added to, so the zeros SetData set earlier
        // are overwritten with these arguments. Pumpkin and Squash are the only names that pass a
        // non-zero tm, 2.
        e.gems = new IdleNumber(gems);
        e.timeMana = new IdleNumber(tm);

        // Health and attack share one curve. Level 1 gives 1.2, level 10 about 1.86 and level 100
        // about 1.2 ^ 11.5 ≈ 8.1, so stats grow faster than linearly.
        double maxHealthExpoMult = Math.Pow(1.20, Math.Pow(e.enemyLevel, 0.53));
        double attackExpoMult = Math.Pow(1.20, Math.Pow(e.enemyLevel, 0.53));

        // Levels below 2 are softened: at level 1 the health curve becomes 1.2 * 0.75 = 0.9, the
        // attack curve 1.2 * 0.66 ≈ 0.79, and agility drops to 66 percent.
        if (level < 2)
        {
            maxHealthExpoMult *= 0.75;
            attackExpoMult *= 0.66;
            e.Agility.MultiplyBy(0.66);
        }

        e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * maxHealthExpoMult);
        e.minAttack = new IdleNumber(e.minAttack.toDouble() * attackExpoMult);
        e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * attackExpoMult);
    }

    /// <summary>
    /// Applies boss-only changes after SetBaseStats; when neither flag is set it returns at once.
    /// The per-name reward factors and size come first, then the per-name attack and health
    /// modifiers, then the fixed major or miniboss multipliers, so a major boss's health ends at
    /// base * maxHealthMod * 100. With both flags set only the major branch runs, though isMiniBoss
    /// is still stored.
    /// </summary>
    static void ApplyBossValues(EnemyScript e, bool mini, bool major, double gems, double timemana, double xprewardmult,
        double goldrewardmult, Vector2 esize, double minAttackMod, double maxAttackMod, double maxHealthMod)
    {
        if (!major && !mini) return;

        e.isMajorBoss = major;
        e.isMiniBoss = mini;

        if (major)
        {
            // The gems and time mana arguments are granted only to major bosses. A miniboss gets
            // time mana only through the time-mana branch below.
            e.gems.AddNumber(gems);
            e.timeMana.AddNumber(timemana);
        }

        e.xpReward *= xprewardmult;
        e.gold.MultiplyBy(goldrewardmult);
        // Bosses without an explicit size get 940 by 470, replacing the 310 by 310 that SetData
        // set.
        if (esize != Vector2.zero) e.SetESize(esize);
        else e.SetESize(new Vector2(940, 470));

        e.minAttack.MultiplyBy(minAttackMod);
        e.maxAttack.MultiplyBy(maxAttackMod);
        e.maxHealth.MultiplyBy(maxHealthMod);

        if (major)
        {
            e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 100); //100
            e.minAttack = new IdleNumber(e.minAttack.toDouble() * 7.5);
            e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 7.5);

            //Majors do lower damage.
            e.MaxPoisonPercent = 0.2f;
            // e.name already holds the enemy name, because SetData assigns it before calling here,
            // so these overrides see the right value. Contains matches substrings, so any name
            // that includes Malus or Sea Drake gets the lower cap.
            if (e.name.Contains("Malus"))
                e.MaxPoisonPercent = 0.1f;
            else if (e.name.Contains("Sea Drake"))
                e.MaxPoisonPercent = 0.033f;

            // The major xp factor applies after the per-name xprewardmult, so a Cyclops major boss
            // ends at 20 * 2.5 = 50 times its base xp.
            e.xpReward *= 2.5;

        }
        else if (mini)
        {
            // A miniboss gets 5x health and 2x attack on top of the per-name modifiers, with a
            // poison cap above any major boss's.
            e.MaxPoisonPercent = 0.33f;
            e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 5);
            e.minAttack = new IdleNumber(e.minAttack.toDouble() * 2);
            e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 2);

            // Time-mana minibosses gain another 33 percent, for 6.65x health and 2.66x attack
            // overall. Their time mana is replaced by timesDimensionWarped scaled by the current
            // level: two warps on the FACTORY level give 2 * 1.33 = 2.66, and with no warps the
            // reward is 0.
            if (PrimaryData.isTimeManaMiniBoss())
            {
                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() + e.maxHealth.toDouble() * 0.33);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() + e.minAttack.toDouble() * 0.33);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() + e.maxAttack.toDouble() * 0.33);

                double tmrand = PrimaryData.timesDimensionWarped;

                // Levels not listed keep the factor at 1. LAKE and VOLCANO share 1.66, and SPACE
                // and DRAGON share 1.85.
                if (Level.level == Level.GRAVEYARD)
                    tmrand *= 1.2;
                else if (Level.level == Level.FACTORY)
                    tmrand *= 1.33;
                else if (Level.level == Level.MUSHROOM)
                    tmrand *= 1.5;
                else if (Level.level == Level.LAKE)
                    tmrand *= 1.66;
                else if (Level.level == Level.VOLCANO)
                    tmrand *= 1.66;
                else if (Level.level == Level.CASTLE)
                    tmrand *= 1.75;
                else if (Level.level == Level.SPACE)
                    tmrand *= 1.85;
                else if (Level.level == Level.DRAGON)
                    tmrand *= 1.85;

                e.timeMana = new IdleNumber(tmrand);
                e.SetToTimeManaMiniBoss();
            }
        }

        // Because of the early return, only bosses reach this line, so regular enemies on the
        // dragon level keep their gold.
        if (Level.level == Level.DRAGON) e.gold = new IdleNumber(e.gold.toDouble() * 1.33);
    }
    /// <summary>
    /// Adjusts rewards by the collection rank that CollectionData.Rank(1, name) reports for this
    /// enemy name. Rank 2 or more adds 20 percent to gold and xp. Rank 4 or more gives a 5 percent
    /// chance of turning the enemy into a time-mana enemy.
    /// </summary>
    static void ApplyRankData(EnemyScript e)
    {
        int rank = CollectionData.Rank(1, e.name);
        if (rank > 1)
        {
            e.gold.MultiplyBy(1.2);
            e.xpReward *= 1.2;
        }

        // The time mana here is half the level-scaled warp count, floored at 1. Three warps on the
        // LAKE level give 3 * 1.66 / 2 = 2.49, and no warps still give 1.
        if (rank > 3 && PrimaryData.Rand.NextDouble() < 0.05)
        {
            double tmrand = PrimaryData.timesDimensionWarped;

            if (Level.level == Level.GRAVEYARD)
                tmrand *= 1.2;
            else if (Level.level == Level.FACTORY)
                tmrand *= 1.33;
            else if (Level.level == Level.MUSHROOM)
                tmrand *= 1.5;
            else if (Level.level == Level.LAKE)
                tmrand *= 1.66;
            else if (Level.level == Level.VOLCANO)
                tmrand *= 1.66;
            else if (Level.level == Level.CASTLE)
                tmrand *= 1.75;
            else if (Level.level == Level.SPACE)
                tmrand *= 1.85;
            else if (Level.level == Level.DRAGON)
                tmrand *= 1.85;

            // Halving and then taking at least 1 means a time-mana enemy always gives some reward,
            // even before the first dimension warp.
            tmrand = Math.Max(tmrand / 2, 1);
            // This adds to any existing time mana, unlike the miniboss branch of ApplyBossValues,
            // which replaces it, so a boss's base time mana is kept.
            if (e.timeMana == null) e.timeMana = new IdleNumber(tmrand);
            else e.timeMana.AddNumber(tmrand);

            e.SetToTimeManaMiniBoss();
        }
    }
    /// <summary>
    /// Outside the endless dungeon, and only when PrimaryData.Dimension() exceeds 1, scales stats
    /// by applier = w * 2 ^ (1.5w - 0.5), where w is the warp count. One warp gives 2, raising
    /// health and maximum attack by 2 ^ 1.33 ≈ 2.51, minimum attack by 2 ^ 1.2 ≈ 2.30 and agility
    /// by 1 + 2 ^ 0.33 ≈ 2.26. Two warps give 2 * 2 ^ 2.5 ≈ 11.3.
    /// </summary>
    static void ApplyDimensionModifiers(EnemyScript e)
    {
        if (PrimaryData.Dimension() > 1 && Level.level != Level.ENDLESSDUNGEON)
        {
            double applier = PrimaryData.timesDimensionWarped * Math.Pow(2, (0.5 + ((PrimaryData.timesDimensionWarped * 1.5) - 1)));

            e.maxHealth.MultiplyBy(Math.Pow(applier, 1.33));
            e.minAttack.MultiplyBy(Math.Pow(applier, 1.2));
            e.maxAttack.MultiplyBy(Math.Pow(applier, 1.33));
            e.Agility.MultiplyBy(1 + Math.Pow(applier, 0.33));
            // Time mana grows by 30 percent per warp of the value set so far, so an enemy whose
            // earlier steps gave it zero time mana still has zero.
            e.timeMana = new IdleNumber(e.timeMana.toDouble() + (e.timeMana.toDouble() * (PrimaryData.timesDimensionWarped * 0.3)));
        }
    }
    /// <summary>
    /// In the endless dungeon only, scales by the enemy's own level: applier = 2 ^ (1.33 * level /
    /// 100 - 0.5). At level 0 this is about 0.71, so health still rises to 1.41x but attack falls.
    /// At level 100 it is 2 ^ 0.83 ≈ 1.78, giving 3.56x health. Agility grows only by applier /
    /// 1000.
    /// </summary>
    static void ApplyEndlessDungeonModifiers(EnemyScript e)
    {
        if (Level.level == Level.ENDLESSDUNGEON)
        {
            // The 100d literal forces floating-point division, so level 50 gives 0.5 instead of 0.
            double applier = Math.Pow(2, (0.5 + ((e.enemyLevel / 100d * 1.33) - 1)));

            e.maxHealth.MultiplyBy(applier * 2);
            e.minAttack.MultiplyBy(applier);
            e.maxAttack.MultiplyBy(applier);
            e.Agility.MultiplyBy(1 + applier / 1000d);
            e.timeMana = new IdleNumber(e.timeMana.toDouble() + (e.timeMana.toDouble() * (e.enemyLevel / 125d * 0.3)));
        }
    }

    /// <summary>
    /// Scales by the global Level.level rather than by any area argument. Levels 4, 7, 10, 13, 16,
    /// 18 and 19 raise gold, xp, pumpkins, health and attack by fixed factors, and any other value
    /// falls to default with no change. Gold rises from 1.5x at level 4 to 4.5x at level 19.
    /// </summary>
    static void ApplyLevelModifiers(EnemyScript e)
    {
        switch (Level.level)
        {
            case (4):
                e.gold = new IdleNumber(e.gold.toDouble() * 1.5);
                e.xpReward = e.xpReward * 1.5;
                e.pumpkins *= 2;

                // Health factors rise faster than attack factors across the levels: 1.2, 1.5, 2,
                // 3, 4, 5 and 5.5 for health against 1.2, 1.33, 1.5, 2, 3, 4 and 4.5 for attack.
                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 1.2);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 1.2);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 1.2);
                break;
            case (7):
                e.gold = new IdleNumber(e.gold.toDouble() * 2.25);
                e.xpReward = e.xpReward * 2.25;
                e.pumpkins *= 3;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 1.5);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 1.33);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 1.33);

                break;
            case (10):
                e.gold = new IdleNumber(e.gold.toDouble() * 2.75);
                e.xpReward = e.xpReward * 2.75;
                e.pumpkins *= 4;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 2);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 1.5);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 1.5);
                break;
            case (13):
                e.gold = new IdleNumber(e.gold.toDouble() * 3.5);
                e.xpReward = e.xpReward * 3.5;
                e.pumpkins *= 5;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 3);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 2);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 2);
                break;
            case (16):
                e.gold = new IdleNumber(e.gold.toDouble() * 3.75);
                e.xpReward = e.xpReward * 3.75;
                e.pumpkins *= 6;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 4);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 3);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 3);
                break;

            case (18):
                // Levels 18 and 19 are the only ones where the gold and xp factors differ: 4.1
                // against 3.9, and 4.5 against 4.25.
                e.gold = new IdleNumber(e.gold.toDouble() * 4.1);
                e.xpReward = e.xpReward * 3.9;
                e.pumpkins *= 6.5;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 5);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 4);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 4);
                break;
            case (19):
                e.gold = new IdleNumber(e.gold.toDouble() * 4.5);
                e.xpReward = e.xpReward * 4.25;
                e.pumpkins *= 7;

                e.maxHealth = new IdleNumber(e.maxHealth.toDouble() * 5.5);
                e.minAttack = new IdleNumber(e.minAttack.toDouble() * 4.5);
                e.maxAttack = new IdleNumber(e.maxAttack.toDouble() * 4.5);
                break;

            default:
                break;
        }
    }
    #region Set data
    /// <summary>
    /// Fully rebuilds an EnemyScript for a name, level and sub-level, and every spawn and boss
    /// helper in this class sets enemies up through it. The order is fixed: reset the reward
    /// counters and name, swap the sprites, set per-name stats and boss values, then apply
    /// dimension, endless-dungeon, level and rank modifiers, timeline boosts, hero reductions and
    /// the gold multiplier, and last set max health and element. Most steps multiply what earlier
    /// ones produced, so moving a step changes the results. A null e is logged and ignored.
    /// </summary>
    public static void SetData(EnemyScript e, string enemyName, int level, int subLevel, bool miniBoss = false, bool majorBoss = false)
    {
        if (e == null) { Debug.Log("OK"); return; }

        // The counters are reset first so values from an earlier SetData on the same object do not
        // carry over. The Mrs. Clause and Santa cases depend on this, because they add to timeMana
        // without calling SetBaseStats.
        e.timeMana = new IdleNumber(0);
        e.gems = new IdleNumber(0);
        e.ascensionTokens = new IdleNumber(0);
        // The name is set before any modifier because ApplyBossValues and ApplyRankData read
        // e.name.
        e.name = enemyName;

        if (e.gameObject != null)
        {

            // For regular names the first getter call fills the cache with both frames and the
            // second reads the cache; miniboss frames are loaded from Resources on both calls.
            e.transform.Find("Image").transform.GetComponent<Image>().sprite = GetEnemySprite(enemyName, miniBoss);
            e.transform.Find("Image2").transform.GetComponent<Image>().sprite = GetEnemySprite2(enemyName, miniBoss);
            // Every enemy starts at 310 by 310. ApplyBossValues, the Mrs. Clause and Santa cases
            // and the giants timeline change it later.
            e.SetESize(new Vector2(310, 310));
        }

        // Each case passes attack multipliers, element, gold, xp, health and agility rates to
        // SetBaseStats, then gems, time mana, reward factors and modifiers to ApplyBossValues,
        // which does nothing unless a boss flag is set. The flags set after those calls are
        // ability switches on EnemyScript. A name with no case keeps the stats e already had
        // before the modifiers below apply.
        switch (enemyName)
        {
            case "Wolf":
                // A regular level-10 Wolf on a level with no modifiers, no timelines and no hero
                // reductions reaches SetMaxHealth with about 121 health, exactly what SetBaseStats
                // produced.
                SetBaseStats(e, level, 0.5, 1.2, 7, 4, 0.6, 6.5, 3.2f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 0, 4, 4, Vector2.zero, 1, 1, 1);
                break;
            case "Ent":
                SetBaseStats(e, level, 0.35, 1.1, 7, 3, 0.6, 11, 1.5f, Vector2.zero);
                // Ent grants 10 gems as a major boss before the first rebirth and 3 afterwards;
                // the gems take effect only with the major flag.
                ApplyBossValues(e, miniBoss, majorBoss, PrimaryData.timesRebirthed < 1 ? 10 : 3, 0, 4, 4, Vector2.zero, 1, 1, 1);
                break;
            case "Troll":
                SetBaseStats(e, level, 0.25, 1, 1, 3, 0.35, 6, 2.35f, Vector2.zero);
                // Troll and Slime use identical numbers and differ only in their sprites.
                ApplyBossValues(e, miniBoss, majorBoss, 0, 25, 4, 4, Vector2.zero, 1, 1, 1);
                break;
            case "Slime":
                SetBaseStats(e, level, 0.25, 1, 1, 3, 0.35, 6, 2.35f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 25, 4, 4, Vector2.zero, 1, 1, 1);
                break;
            case "Bear":
                SetBaseStats(e, level, 0.55, 1.35, 7, 3, 0.6, 10, 2.45f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 25, 4, 4, Vector2.zero, 1, 1, 1);
                break;

            case "Cyclops":
                SetBaseStats(e, level, 1.42, 1.95, 7, 3, 0.85, 10.6, 2.9f, Vector2.zero);
                // As a major boss the Cyclops gets 75 time mana, 20x xp and 10x gold before the
                // fixed major multipliers, and DoubleAttack is set for every Cyclops, boss or not.
                ApplyBossValues(e, miniBoss, majorBoss, 0, 75, 20, 10, Vector2.zero, 1, 1, 1);
                e.DoubleAttack = true;
                break;
            case "Floating Skull":
                SetBaseStats(e, level, 1.15, 2, 3, 3, 0.9, 6, 4, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 25, 10, 10, Vector2.zero, 1, 1, 1);
                // Floating Skull combines HiDodge and Regen, and Skeleton, Lich and Death Beast
                // also regenerate.
                e.HiDodge = true;
                e.Regen = true;
                break;
            case "Graveyard Troll":
                SetBaseStats(e, level, 1.25, 2.25, 3, 3, 0.75, 8.5, 2.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 25, 10, 10, Vector2.zero, 1, 1, 1);
                break;
            case "Serpent":
                SetBaseStats(e, level, 2, 2.75, 7, 3, 0.8, 12, 3.4f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 100, 10, 10, Vector2.zero, 1, 1, 1);
                e.Poisoner = true;
                break;
            case "Skeleton":
                SetBaseStats(e, level, 1.5, 2, 3, 3, 0.65, 9.25, 2.3f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 75, 10, 10, Vector2.zero, 1, 1, 1);
                e.Regen = true;
                break;
            case "Lich":
                SetBaseStats(e, level, 2, 3, 3, 3, 1, 10, 2.1f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 5, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.Regen = true;
                break;
            case "Death Beast":
                SetBaseStats(e, level, 3.5, 4.5, 3, 3, 1.85, 12, 2.9f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 5, 100, 20, 10, Vector2.zero, 1, 1, 1);
                e.Regen = true;
                break;

            case "Cave Viper":
                SetBaseStats(e, level, 3, 4, 7, 3, 1.84, 14, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 100, 10, 10, Vector2.zero, 1, 1, 1);
                e.Poisoner = true;
                break;
            case "Cave Bat":
                SetBaseStats(e, level, 2.75, 4, 6, 3, 1.65, 11, 4.75f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 6, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDodge = true;
                break;
            case "Drillbot":
                SetBaseStats(e, level, 4, 5.5, 4, 4, 1.7, 16, 2.3f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 50, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDef = true;
                break;
            case "MK-III":
                SetBaseStats(e, level, 3.75, 5, 4, 4, 2, 15, 2.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 6, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDef = true;
                break;
            case "MK-IV":
                SetBaseStats(e, level, 3.8, 4.5, 4, 4, 2.5, 17, 2.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 50, 10, 10, Vector2.zero, 1, 1, 1);
                e.PhysImmune = true;
                e.TripleTurn = true;
                break;

            case "Goblin":
                SetBaseStats(e, level, 1, 2, 2, 3.5, 1, 7, 2.8f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 250, 10, 10, Vector2.zero, 1, 1, 1);
                break;
            case "Elf":
                SetBaseStats(e, level, 5, 7.5, 2, 3.5, 3, 15, 4.75f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 7, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiMagDef = true;
                break;
            case "Enchanted Armor":
                SetBaseStats(e, level, 5, 7.5, 2, 5, 3.5, 13, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 80, 10, 10, Vector2.zero, 1, 1, 1);
                e.MagImmune = true;
                break;
            case "Plant Elemental":
                SetBaseStats(e, level, 5, 7.5, 7, 5, 3.5, 20, 3f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 8, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiMagDef = true;
                e.Regen = true;
                break;
            case "Mushroom Troll":
                SetBaseStats(e, level, 5.5, 7.5, 2, 3.5, 3.5, 14.5, 4.75f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 7, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiMagDef = true;
                break;
            case "Ogre":
                SetBaseStats(e, level, 6, 7.75, 1, 4, 4, 24, 2.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 500, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiMagDef = true;
                break;

            case "Firehawk":
                SetBaseStats(e, level, 6, 7.9, 2, 4, 4.5, 12, 5.25f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 400, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDodge = true;
                e.HiInit = true;
                break;
            case "Firax Ram":
                SetBaseStats(e, level, 7, 8, 6, 4, 4, 17, 4.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 8, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.Thorns = true;
                e.SlowEffect = true;
                break;
            case "Flaming Skull":
                SetBaseStats(e, level, 7, 8, 2, 4, 4.5, 16, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 100, 10, 10, Vector2.zero, 1, 1, 1);
                e.Thorns = true;
                e.DoubleAttack = true;
                break;
            case "Magma Elemental":
                SetBaseStats(e, level, 7.5, 9, 2, 4, 6, 25, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 8, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.Thorns = true;
                e.SlowEffect = true;
                break;
            case "Malus":
                SetBaseStats(e, level, 10, 15, 6, 5, 5, 35, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 750, 20, 20, Vector2.zero, 1, 1, 1);
                e.Thorns = true;
                e.DoubleAttack = true;
                e.HiMagDef = true;
                break;
            case "Fire Crab":
                SetBaseStats(e, level, 7.5, 9, 2, 5, 5, 15, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 9, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.Thorns = true;
                e.HiDef = true;
                e.DoubleAttack = true;
                break;
            case "Water Crab":
                SetBaseStats(e, level, 7.5, 9, 7, 5, 5, 15, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 9, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDef = true;
                e.DoubleAttack = true;
                break;
            case "Sea Viper":
                SetBaseStats(e, level, 5, 7, 7, 5, 8, 15, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 500, 10, 10, Vector2.zero, 1, 1, 1);
                e.StrongPoisoner = true;
                break;
            case "Frost Hawk":
                SetBaseStats(e, level, 5, 7, 2, 5, 8, 15, 5.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 9, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.SlowEffect = true;
                break;
            case "Dragon":
                // Dragon uses a health rate of 200 per level, against 6 to 35 for most names;
                // Goblin King uses 175, and Star Serpent and Dimensional Wizard use 400.
                SetBaseStats(e, level, 5, 7, 2, 10, 15, 200, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 1500, 10, 10, Vector2.zero, 1, 1, 1);
                e.PartySweep = true;
                e.HiDef = true;
                e.HiMagDef = true;
                break;
            case "Sea Drake":
                // Sea Drake's gold and xp rates of 50 are far above the other names while its
                // health rate is only 35; as a major boss ApplyBossValues caps its poison at
                // 0.033.
                SetBaseStats(e, level, 16, 22, 8, 50, 50, 35, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 1500, 10, 10, Vector2.zero, 1, 1, 1);
                e.StrongPoisoner = true;
                e.PartySweep = true;
                break;
            case "Water Elemental":
                SetBaseStats(e, level, 7.5, 9, 2, 4, 6, 25, 5, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 125, 10, 10, Vector2.zero, 1, 1, 1);
                e.PartySweep = true;
                e.SlowEffect = true;
                break;
            case "Living Armor":
                SetBaseStats(e, level, 5, 7.5, 2, 5, 3.5, 13, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 7, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.PhysImmune = true;
                break;
            case "Goblin King":
                SetBaseStats(e, level, 5, 7, 8, 10, 15, 175, 3.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 1500, 10, 10, Vector2.zero, 1, 1, 1);
                e.PartySweep = true;
                e.HiDef = true;
                e.HiMagDef = true;
                break;
            case "Corrupted Astronaut":
                SetBaseStats(e, level, 10, 15, 8, 5, 7, 30, 6, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiDef = true;
                break;
            case "Undead Astronaut":
                SetBaseStats(e, level, 10, 15, 3, 5, 7, 30, 6, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.HiMagDef = true;
                e.Poisoner = true;
                break;
            case "Alien":
                SetBaseStats(e, level, 10, 15, 8, 5, 7, 27, 7, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 0, 0, 10, 10, Vector2.zero, 1, 1, 1);
                e.StrongPoisoner = true;
                break;
            case "Star Serpent":
                SetBaseStats(e, level, 20, 30, 8, 30, 45, 400, 7.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 10, 2000, 10, 10, Vector2.zero, 1, 1, 1);

                e.PartySweep = true;
                e.HiDef = true;
                e.HiMagDef = true;
                e.HiInit = true;
                e.SlowEffect = true;
                e.StrongPoisoner = true;
                break;
            case "Dimensional Wizard":
                // Dimensional Wizard copies Star Serpent's numbers and shares its flags, except
                // that it has no SlowEffect or StrongPoisoner and adds DW.
                SetBaseStats(e, level, 20, 30, 8, 30, 45, 400, 7.5f, Vector2.zero);
                ApplyBossValues(e, miniBoss, majorBoss, 10, 2000, 10, 10, Vector2.zero, 1, 1, 1);

                e.PartySweep = true;
                e.HiDef = true;
                e.HiMagDef = true;
                e.HiInit = true;
                e.DW = true;

                // Turns on the DWPhase child under both image children. The two Find paths are
                // spelled differently but resolve to Image/DWPhase and Image2/DWPhase, so the
                // prefab needs both.
                e.transform.Find("Image" + "/DWPhase").gameObject.SetActive(true);
                e.transform.Find("Image2/DWPhase").gameObject.SetActive(true);
                break;
            case "Pumpkin":
                {
                    // pumpkins is set here and SetBaseStats does not touch it, so
                    // ApplyLevelModifiers later multiplies this count. As a boss, the attack
                    // modifier of 3 and health modifier of 1000 combine with the fixed
                    // multipliers: a Pumpkin miniboss ends at 3 * 2 = 6x attack and 1000 * 5 =
                    // 5000x health before the later modifiers.
                    e.pumpkins = 1;
                    SetBaseStats(e, level, 6, 7, 3, 5, 15, 40, 3f, Vector2.zero, 0, 2);
                    ApplyBossValues(e, miniBoss, majorBoss, 4, 10, 50, 50, new Vector2(310, 310), 3, 3, 1000);
                    break;
                }
            case "Squash":
                {
                    e.pumpkins = 2;
                    // Squash differs from Pumpkin in higher attack and health rates, two pumpkins,
                    // no major-boss gems and 80 instead of 10 major time mana.
                    SetBaseStats(e, level, 9, 12, 3, 5, 15, 60, 4f, Vector2.zero, 0, 2);
                    ApplyBossValues(e, miniBoss, majorBoss, 0, 80, 50, 50, new Vector2(310, 310), 3, 3, 1000);
                    break;
                }
            case "Mrs. Clause":
                {
                    // Mrs. Clause and Santa build their stats by hand instead of using
                    // SetBaseStats and ApplyBossValues. They get no 1.2 ^ (level ^ 0.53) curve and
                    // no gems, and this case does not set the boss flags on e. minAttack is 5.5 *
                    // level + level = 6.5 * level, which is 65 at level 10.
                    e.enemyLevel = level;
                    e.minAttack = new IdleNumber(5.5 * level + level);
                    e.maxAttack = new IdleNumber(6.5 * level + level);
                    e.SetElement(3);
                    // The random bound uses integer division: level 14 gives 140 / 7 + 3 = 23, and
                    // level 3 gives 30 / 7 + 3 = 7.
                    e.gold = new IdleNumber(3 * level + PrimaryData.Rand.Next(10 * level / 7 + 3));
                    e.Agility = eAgility(level, 3.5f);
                    e.xpReward = 4 + level * 15;
                    e.SetESize(Vector2.zero);
                    e.maxHealth = new IdleNumber(45 * level);
                    e.pumpkins = 1;
                    //50x Rewards!
                    if (miniBoss || majorBoss)
                    {
                        // Boss versions multiply xp and gold by 50. On a 100-level step past
                        // LevelAddition() they also add 80 time mana to the zero set at the top of
                        // SetData.
                        e.xpReward *= 50;
                        e.gold.MultiplyBy(50);
                        e.SetESize(Vector2.zero);
                        if ((level - Level.LevelAddition()) % 100 == 0)
                            e.timeMana.AddNumber(80);
                    }
                    break;
                }
            case "Santa":
                {
                    // Santa follows the same hand-built formula as Mrs. Clause with higher
                    // numbers: attack from 8.5 to 10.5 per level, 60 health per level, an agility
                    // rate of 10 and two pumpkins.
                    e.enemyLevel = level;
                    e.minAttack = new IdleNumber(7.5 * level + level);
                    e.maxAttack = new IdleNumber(9.5 * level + level);
                    e.SetElement(3);
                    e.gold = new IdleNumber(3.5 * level + PrimaryData.Rand.Next(10 * level / 7 + 3));
                    e.Agility = eAgility(level, 10f);
                    e.xpReward = 4 + level * 15;
                    e.SetESize(Vector2.zero);
                    e.maxHealth = new IdleNumber(60 * level);
                    e.pumpkins = 2;
                    //50x Rewards!
                    if (miniBoss || majorBoss)
                    {
                        e.xpReward *= 50;
                        e.gold.MultiplyBy(50);
                        e.SetESize(Vector2.zero);
                        if ((level - Level.LevelAddition()) % 100 == 0)
                            e.timeMana.AddNumber(80);
                    }
                    break;
                }
        }

        // DIMENSIONAL STUFF
        ApplyDimensionModifiers(e);
        // ENDLESS DUNGEON STUFF
        ApplyEndlessDungeonModifiers(e);
        // LEVEL SPECIFIC STUFF
        ApplyLevelModifiers(e);

        // RANK STUFF.
        ApplyRankData(e);

        //ALTERNATE TIMELINE MODIFIERS
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_GIANTS) && Level.level != Level.ENDLESSDUNGEON)
        {
            // Outside the endless dungeon the giants timeline enlarges the visible rect by 1.55x,
            // raises attack by 50 percent and health by 250 percent (3.5x in all). It comes after
            // the level and rank modifiers, so it scales their result.
            e.gameObject.transform.GetComponent<RectTransform>().sizeDelta *= 1.55f;
            e.minAttack = new IdleNumber(e.minAttack.toDouble() + e.minAttack.toDouble() * 0.5);
            e.maxAttack = new IdleNumber(e.maxAttack.toDouble() + e.maxAttack.toDouble() * 0.5);
            e.maxHealth = new IdleNumber(e.maxHealth.toDouble() + e.maxHealth.toDouble() * 2.5);
        }

        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON) && e.element.trait == 3)
        {
            // Enemies whose element trait is 3 gain 150 percent on attack and health under the
            // full-moon timeline. With the giants boost as well, the stats reach 1.5 * 2.5 = 3.75x
            // attack and 3.5 * 2.5 = 8.75x health.
            e.minAttack = new IdleNumber(e.minAttack.toDouble() + e.minAttack.toDouble() * 1.5);
            e.maxAttack = new IdleNumber(e.maxAttack.toDouble() + e.maxAttack.toDouble() * 1.5);
            e.maxHealth = new IdleNumber(e.maxHealth.toDouble() + e.maxHealth.toDouble() * 1.5);
        }

        // Reductions from heroes multiply together. The tests are substring matches, so a skill
        // named Dimensional Manipulation III also contains both shorter names and applies 0.9 *
        // 0.5 * 0.1 = 0.045, while Dimensional Manipulation II applies 0.45. A class-18 hero
        // without the skill adds 0.9, and two such heroes give 0.81.
        float dimensionalmult = 1;
        // +10% Weaker
        // DIMENSION BUFF
        for (int i = 0; i < PrimaryData.AllHeroesList().Count; ++i)
        {
            if (PrimaryData.AllHeroesList()[i].classNum == 18 || PrimaryData.AllHeroesList()[i].GemSkillName().Contains("Dimensional Manipulation"))
                dimensionalmult *= 0.9f;
            if (PrimaryData.AllHeroesList()[i].GemSkillName().Contains("Dimensional Manipulation II"))
                dimensionalmult *= 0.5f;
            if (PrimaryData.AllHeroesList()[i].GemSkillName().Contains("Dimensional Manipulation III"))
                dimensionalmult *= 0.1f;
        }

        // Each reduced stat is floored at 1, so even a strong combined reduction cannot bring
        // attack, health or agility below 1. Agility is reduced too, unlike in the timeline boosts
        // above.
        if (dimensionalmult != 1)
        {
            e.minAttack = new IdleNumber(Math.Max(1, e.minAttack.toDouble() * dimensionalmult));
            e.maxAttack = new IdleNumber(Math.Max(1, e.maxAttack.toDouble() * dimensionalmult));
            e.maxHealth = new IdleNumber(Math.Max(1, e.maxHealth.toDouble() * dimensionalmult));
            e.Agility = new IdleNumber(Math.Max(1, e.Agility.toDouble() * dimensionalmult));
        }

        // Each hero in HeroList with the Undead, Spooky passive cuts stats by another 10 percent,
        // compounding: two such heroes give 0.81. This loop reads HeroList, while the loop above
        // reads AllHeroesList.
        float tombmulti = 1;
        for (int i = 0; i < PrimaryData.HeroList().Count; ++i)
        {
            if (PrimaryData.HeroList()[i].HasPassive("Undead, Spooky"))
            {
                tombmulti *= 0.9f;
            }
        }

        if (tombmulti != 1)
        {
            e.minAttack = new IdleNumber(Math.Max(1, e.minAttack.toDouble() * tombmulti));
            e.maxAttack = new IdleNumber(Math.Max(1, e.maxAttack.toDouble() * tombmulti));
            e.maxHealth = new IdleNumber(Math.Max(1, e.maxHealth.toDouble() * tombmulti));
            e.Agility = new IdleNumber(Math.Max(1, e.Agility.toDouble() * tombmulti));
        }

        // Gold gets the global multiplier last. None of the hero reductions above touch gold, so
        // it keeps every earlier gold factor.
        e.gold = new IdleNumber(e.gold.toDouble() * PrimaryData.GoldMultiplier());

        // The name is assigned again so the label matches enemyName. The label reads, for example,
        // Wolf, Lv. 10, using enemyLevel, which SetBaseStats and the hand-built cases set to
        // level.
        e.name = enemyName;
        e.transform.Find("TextName").transform.GetComponent<Text>().text = e.name + ", Lv. " + e.enemyLevel;

        // The hero reductions floor health at 1, but a zero health rate or an unknown name can
        // still leave it below 1, so SetMaxHealth always receives at least 1.
        if (!e.maxHealth.IsGreaterThanOrEqualTo(1))
            e.maxHealth = new IdleNumber(1);

        e.SetMaxHealth(level, subLevel, e.maxHealth);

        // The element is applied again with its own current trait after all stat changes; the
        // element itself stays the same.
        e.SetElement(e.element.trait);

        // This step reads isMajorBoss as ApplyBossValues set it in this call. The Mrs. Clause and
        // Santa cases skip that call, so for them the test sees whatever flag e already carried.
        if (e.isMajorBoss)
        {
            //Every X levels, we reward early mining stuff!
            if ((level - Level.LevelAddition()) % 100 == 0 && (((level - Level.LevelAddition())) % (Level.totalLevels)) != 0)
            {
                // On a 100-level step past LevelAddition() that is not also a multiple of
                // Level.totalLevels, the boss loses its major flag and its time mana is replaced
                // by a level-based reward, discarding any time mana granted earlier in this call.
                // A boss exactly at the offset gives 0 for both remainders, so it keeps its flag.
                e.isMajorBoss = false; //REMOVES BOSS FLAG.

                //Determine multiplier based of level!
                float multi = 1;
                // Levels not listed in this switch keep multi at 1; 13 and 18 share 2.
                switch (Level.level)
                {
                    case (1):
                        multi = 0.75f;
                        break;
                    case (4):
                        multi = 1.1f;
                        break;
                    case (7):
                        multi = 1.4f;
                        break;
                    case (10):
                        multi = 1.75f;
                        break;
                    case (13):
                        multi = 2f;
                        break;
                    case (18):
                        multi = 2f;
                        break;

                    case (19):
                        multi = 2.5f;
                        break;
                }

                // For example, with an offset of 0 and 300 total levels, level 200 on Level.level
                // 4 gives 1.1 * (200 / 100) = 2.2 time mana, while level 300 skips this branch and
                // can reach the castle branch below.
                e.timeMana = new IdleNumber(multi * ((level - Level.LevelAddition()) / 100));
            } //ASCENSION TOKEN DATA!
            else if (Level.level == Level.CASTLE && (level - Level.LevelAddition()) % Level.totalLevels == 0)
            {
                // On the castle level, a boss whose level is a whole multiple of totalLevels past
                // LevelAddition() grants ascension tokens. It gets 3 when the warp count is at
                // least the highest dimension minus 1 and the Boss7 story has not been shown,
                // otherwise 1.
                if (PrimaryData.timesDimensionWarped >= PrimaryData.highestDimension - 1 && !StoryScript.Boss7StoryShown)
                    e.ascensionTokens.AddNumber(3);
                else
                    e.ascensionTokens.AddNumber(1);
            }
        }
    }
    #endregion
    /// <summary>
    /// Agility curve 2.5 * 1.5 ^ ((level - 0.25) ^ 0.55), scaled by rate. Level 1 gives about 3.53
    /// and level 10 about 10.3 before the rate. For a level below 0.25 the inner base is negative,
    /// and Math.Pow returns NaN for a negative base with a fractional exponent.
    /// </summary>
    static IdleNumber eAgility(int level, float rate)
    {
        double baseAgility = 2.5 * Math.Pow(1.5, Math.Pow(level - 0.25, 0.55));
        return new IdleNumber(rate * baseAgility);
    }
}
