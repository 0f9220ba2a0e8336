/*
 * Holds one named skill for a hero and carries out everything a battle does with it. Name lookups
 * decide whether the skill is passive or active, whether it takes power scaling, which target kind
 * it has, and what tooltip text and cooldown it shows. A use starts in Activate. Activate either
 * resolves the skill at once through one of the three Process overloads, or sets
 * Battle.CurrentState to 0 and Battle.usingSkill so the player can pick a target. Each Process
 * overload first sets turnsToCooldown from Cooldown, then applies the named effect. SkillPower
 * turns the owner's stats, equipment bonuses and skill level into the single IdleNumber behind
 * damage, heals and tooltip figures. Every lookup compares skillname exactly, so a name must be
 * spelled the same way in each method to behave consistently.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// An instance ties one skill name to its owning HeroData. The battle-scene HeroScript is attached
/// separately through setHeroObject. Every Process overload ends with heroobject.SetHealthText, and
/// most branches animate or attack through heroobject, so the link must be set before any Process
/// call.
/// </summary>
public class SkillScript
{
    //fields pt. 1, general data/skills
    public string skillname = null;
    /// <summary>
    /// Source of every figure the formulas read: Spirit, Charm, Luck, Intelligence, MaxMana,
    /// equipment, FlatDefense and SkillPowerA/B. Self-buffs such as Frenzy and Rage are added to
    /// its statusEffects, and its GemSkill reference decides which power level SkillPower uses.
    /// </summary>
    public HeroData skillowner;
    /// <summary>
    /// Stays null until setHeroObject is called. Animations, Attack, HealHero, DamageHero, button
    /// hiding, the morph bookkeeping fields and flags such as protecting or hasSpores are all
    /// reached through this reference.
    /// </summary>
    public HeroScript heroobject;

    //skilltypes
    public const int TYPE_HEALING = 0;
    /// <summary>
    /// Values of skillType. SetType picks one of them per name, and TYPE_SINGLE_ATTACK is the
    /// default for every name SetType does not list.
    /// </summary>
    public const int TYPE_SINGLE_ATTACK = 1;
    public const int TYPE_MULTI_ATTACK = 2;
    public const int TYPE_MISC = 3;
    /// <summary>
    /// Only SetType, run from the constructor, changes this value. Every passive and every active
    /// name missing from SetType's switch therefore stays TYPE_SINGLE_ATTACK.
    /// </summary>
    public int skillType = TYPE_SINGLE_ATTACK;  //healing, 1 target physical, multi target physical, or misc
    /// <summary>
    /// A value of -1 means no preferred status. SetType sets it only for Howl, Charm and Web.
    /// getTarget reads it when Web or Charm auto-pick a target, so it can prefer an enemy that
    /// lacks that status.
    /// </summary>
    public int StatusEffectNumber = -1;

    /// <summary>
    /// Defaults to false. When true, each targeting branch in Activate skips the menu and picks a
    /// target automatically. Process also skips the owner's Animator trigger, while sounds, damage
    /// and status effects still happen.
    /// </summary>
    public bool WeaponSkill;
    /// <summary>
    /// Loaded in the constructor from a path built from the skill name. Passives leave it null, and
    /// so does an active name with no matching sprite, since Resources.Load returns null when
    /// nothing is found.
    /// </summary>
    public Sprite skillImage;    //only for when considered an ACTIVE skill

    /// <summary>
    /// Starts at 0, so a new skill is ready at once. Each Process overload overwrites it with
    /// Cooldown() when the skill is used, and SkillIsReady treats any value of 0 or below as ready.
    /// </summary>
    public int turnsToCooldown = 0;

    /// <summary>
    /// The order matters here. SetType and the isActiveSkill check both read skillname, so the name
    /// must be assigned first. heroobject is left null, so the caller must still call setHeroObject
    /// before the skill can be used in battle.
    /// </summary>
    public SkillScript(HeroData owner, string name)
    {
        skillname = name;
        skillowner = owner;
        SetType();

        if(this.isActiveSkill())
        {
            // The path is "Skills/" followed by the exact name, for example "Skills/Bash" or
            // "Skills/Horn's Enchantment". The sprite under a Resources folder must carry the name
            // verbatim, spaces and apostrophes included.
            skillImage = Resources.Load<Sprite>("Skills/"+name);
        }
    }

    /// <summary>
    /// Decides whether SkillPower applies the exponent scaling from the owner's SkillPowerA or
    /// SkillPowerB. Passives always return false. Among actives, the names listed below return
    /// false, and every other active name returns true, including names unknown elsewhere in this
    /// class.
    /// </summary>
    public bool isPowerScalable()
    {
        // Passives fail here before the list is reached. A name only needs listing below if it is
        // active and must be kept out of scaling.
        if(!isActiveSkill(skillname))
        {
            return false;
        }

        /*   Weapon skill exceptions to non-power scaling: */
        if (skillname == "Bash")
        {
            // Each branch of this chain returns false, and names are compared exactly with no
            // repeats, so the order of the entries changes nothing.
            return false;
        }
        else if (skillname == "Shield Bash")
        {
            return false;
        }
        else if (skillname == "Body Blow")
        {
            return false;
        }
        else if (skillname == "Sweeping Strike")
        {
            return false;
        }
        else if (skillname == "Call to Arms")
        {
            return false;
        }
        /*   Beast exceptions to non-power scaling: */
        else if (skillname == "Bite")
        {
            return false;
        }
        else if (skillname == "Howl")
        {
            return false;
        }
        else if (skillname == "Tusks")
        {
            return false;
        }
        else if (skillname == "Web")
        {
            return false;
        }
        /*   Undead exceptions to non-power scaling: */
        else if (skillname == "Bone Throw")
        {
            return false;
        }
        else if (skillname == "Frenzy")
        {
            return false;
        }
        /*   Ghost exceptions to non-power scaling: */
        else if (skillname == "Ghostly Wail")
        {
            return false;
        }
        else if (skillname == "Mating Call")
        {
            return false;
        }
        /*   Miscellaneous exceptions to non-power scaling: */
        else if (skillname == "Maul")
        {
            return false;
        }
        else if (skillname == "Rapid Fire")
        {
            return false;
        }
        else if (skillname == "Advanced Medicine")
        {
            return false;
        }
        else if (skillname == "Pulse Cannon")
        {
            return false;
        }
        else if (skillname == "Superior Intellect")
        {
            return false;
        }
        else if (skillname == "Draining Blow")
        {
            return false;
        }
        else if (skillname == "Natural Morph")
        {
            return false;
        }
        else if (skillname == "Roulette")
        {
            return false;
        }
        else if (skillname == "Rage")
        {
            return false;
        }
        else if (skillname == "Roundhouse")
        {
            return false;
        }
        else if (skillname == "Greedy Gouge")
        {
            return false;
        }
        else if (skillname == "Gaze")
        {
            return false;
        }
        else if (skillname == "Blood Drain")
        {
            return false;
        }
        else if (skillname == "Raise the Dead")
        {
            return false;
        }
        else if (skillname == "Spores")
        {
            return false;
        }
        else if (skillname == "Venemous Bite")
        {
            return false;
        }
        else if (skillname == "Deadly Stare")
        {
            return false;
        }
        else if (skillname == "Horn's Enchantment")
        {
            return false;
        }
        else if (skillname == "Lycanthropy")
        {
            return false;
        }
        else if (skillname == "Robotic Precision")
        {
            return false;
        }
        else if (skillname == "Mark Target")
        {
            return false;
        }
        else if (skillname == "Sever")
        {
            return false;
        }
        else if (skillname == "Toxic Breath")
        {
            return false;
        }
        else if (skillname == "Soul to Flesh")
        {
            return false;
        }
        else if (skillname == "Protect")
        {
            return false;
        }
        else if (skillname == "Display of Strength")
        {
            return false;
        }
        else if (skillname == "Iron Wall")
        {
            return false;
        }
        else if (skillname == "Wall of Thorns")
        {
            return false;
        }
        else if (skillname == "Pumpkin Smash")
        {
            return false;
        }
        else if (skillname == "Incinerate")
        {
            // SkillPower returns MaxMana for Incinerate before it multiplies in the scaling
            // factor, so Incinerate's value is the owner's MaxMana either way.
            return false;
        }
        else if (skillname == "Holiday Cheer")
        {
            return false;
        }
        else if (skillname == "Cuddle")
        {
            return false;
        }
        // Reached by any active name not listed above, for example Heal, Storm, Rift, Multi-Heal
        // or Sacred Light. For these, SkillPower raises (level × 0.66) to the power 3.7 once the
        // level exceeds 1.
        return true;
    }

    /// <summary>
    /// Sorts a name into passive (false) by listing every passive name. Anything else counts as
    /// active: names this class does not know, and a null name too, since every == test against
    /// null is false. It is static, so callers can classify a bare name without building a
    /// SkillScript.
    /// </summary>
    public static bool isActiveSkill(string skillname)
    {
        // Each clause returns false, so any name that appears anywhere in this chain is treated as
        // passive by the constructor's sprite loading and by isPowerScalable.
        if (skillname == "He Knows" || skillname == "Spirit of the Season")
        {
            return false;
        }

        else if (skillname == "Machine, Iron Will" ||
            skillname == "Pump Up" || skillname == "Pump Up II" ||
            skillname == "Adamant Spikes" || skillname == "Machine, Molecular Runes")
        {
            return false;
        }

        else if(skillname == "Dimensional Manipulation" || skillname == "Dimensional Manipulation II" ||
            skillname == "Dimensional Manipulation III")
        {
            return false;
        }
        else if(skillname == "Willpower" || skillname == "Willpower II")
        {
            return false;
        }
        else if(skillname == "Tactics")
        {
            return false;
        }
        else if(skillname == "Quick Hands")
        {
            return false;
        }
        else if(skillname == "Dark Meditation")
        {
            return false;
        }
        else if(skillname == "Artful Dodger")
        {
            return false;
        }
        else if(skillname == "Pack Animal")
        {
            return false;
        }
        else if(skillname == "Thick Coat")
        {
            return false;
        }
        else if(skillname == "Nimble Training")
        {
            return false;
        }

        else if(skillname == "Attraction")
        {
            return false;
        }
        else if(skillname == "Intimidating")
        {
            return false;
        }
        else if(skillname == "Fortification" || skillname == "Fortification II")
        {
            return false;
        }
        else if (skillname == "Spiritual Resonance" || skillname == "Spiritual Resonance II")
        {
            return false;
        }
        else if(skillname == "Sword Expert")
        {
            return false;
        }
        else if(skillname == "Spear Expert")
        {
            return false;
        }
        else if(skillname == "Poisoned Fangs")
        {
            return false;
        }
        else if(skillname == "Wind Dancer")
        {
            return false;
        }
        else if(skillname == "Leaper")
        {
            return false;
        }
        else if(skillname == "Courage")
        {
            return false;
        }
        else if(skillname == "Insulation")
        {
            return false;
        }
        else if(skillname == "Spirit Aura")
        {
            return false;
        }
        else if(skillname == "Nature's Blessing")
        {
            return false;
        }
        else if(skillname == "Lucky Looter")
        {
            return false;
        }
        else if(skillname == "Chi")
        {
            return false;
        }
        else if(skillname == "Eyes on the Prize" || skillname == "Eyes on the Prize II")
        {
            return false;
        }
        else if (skillname == "Axe Expert")
        {
            return false;
        }
        else if(skillname == "Undead, Skeletal Dodging")
        {
            return false;
        }
        else if(skillname == "Undead, Brain Hungry")
        {
            return false;
        }
        else if(skillname == "Undead, Ethereal Touch")
        {
            return false;
        }
        else if(skillname == "Undead, Mummy's Curse")
        {
            return false;
        }
        else if(skillname == "Undead, Eye of the Beholder")
        {
            return false;
        }
        else if(skillname == "Undead, Bat Form")
        {
            return false;
        }
        else if(skillname == "Undead, Ancient Knowledge")
        {
            return false;
        }
        else if (skillname == "Undead, Halloween Spirit")
        {
            return false;
        }
        else if (skillname == "Undead, Spooky")
        {
            return false;
        }
        else if(skillname == "Machine, Self-Repairing")
        {
            return false;
        }
        else if(skillname == "Machine, Recharger")
        {
            return false;
        }
        else if(skillname == "Machine, Advanced Scouting")
        {
            return false;
        }
        else if(skillname == "Machine, Superior Intellect")
        {
            return false;
        }
        else if(skillname == "Machine, Heavy Plating")
        {
            return false;
        }
        else if(skillname == "Robotic Armor")
        {
            return false;
        }
        else if(skillname == "Mechanical Tweaking")
        {
            return false;
        }
        else if(skillname == "Natural Growth")
        {
            return false;
        }
        else if(skillname == "Molting Skin")
        {
            return false;
        }
        else if(skillname == "Firey Breath" || skillname == "Firey Breath II" || skillname == "Firey Breath III")
        {
            // Tiered passives must list every tier separately, because no prefix matching is used
            // here. A new "Firey Breath IV" would be treated as active unless it is added.
            return false;
        }
        else if(skillname == "Galloping" || skillname == "Galloping II")
        {
            return false;
        }
        else if(skillname == "Night Vision")
        {
            return false;
        }
        else if(skillname == "Wind Shield")
        {
            return false;
        }
        else if(skillname == "Unnatural Haste")
        {
            return false;
        }
        else if(skillname == "Poison Immunity")
        {
            return false;
        }
        else if(skillname == "Multi-Headed")
        {
            return false;
        }
        else if(skillname == "Ghostly Energy")
        {
            return false;
        }
        else if(skillname == "Reflective Scales")
        {
            return false;
        }
        else if(skillname == "Illumination")
        {
            return false;
        }
        else if(skillname == "Shroud of Darkness")
        {
            return false;
        }
        else if(skillname == "Time Spinner")
        {
            return false;
        }
        else if(skillname == "Camping")
        {
            return false;
        }
        else if(skillname == "Lookout")
        {
            return false;
        }
        else if(skillname == "Stealth")
        {
            return false;
        }
        else if(skillname == "Friend of the Forest")
        {
            return false;
        }
        else if(skillname == "Dragon Mastery")
        {
            return false;
        }
        else if(skillname == "Doppelganger")
        {
            return false;
        }
        else if(skillname == "Arcane Diviner")
        {
            return false;
        }
        else if(skillname == "Night Mastery")
        {
            return false;
        }
        // A passive missing from the list above falls through to here. It would get a sprite
        // lookup in the constructor and be eligible for power scaling in SkillPower.
        return true;
    }

    /// <summary>
    /// Instance form of the static check, applied to this skill's own name.
    /// </summary>
    public bool isActiveSkill()
    {
        return isActiveSkill(skillname);
    }

    /// <summary>
    /// Compares object references, not names. Two SkillScript instances with the same name are
    /// distinct, and only the exact object stored as the owner's GemSkill counts. SkillPower uses
    /// this to choose SkillPowerB over SkillPowerA, and Activate passes it to HideNonSkillbuttons.
    /// </summary>
    bool isGemSkill()
    {
        return this == skillowner.GemSkill;
    }

    /// <summary>
    /// Only the names listed here change skillType away from TYPE_SINGLE_ATTACK. An unknown name
    /// simply matches no case, since the switch has no default. The same switch sets
    /// StatusEffectNumber for three names.
    /// </summary>
    void SetType()
    {
        switch(skillname)
        {
            //healing class
            case "Heal":
                skillType = TYPE_HEALING;
                break;
            case "Soul Cyclone":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Sweeping Strike":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Multi-Heal":
                skillType = TYPE_HEALING;
                break;
            //other classes
            case "Howl":
                // Howl is the one multi-target entry that also sets a status number. Its own
                // Process branch does not call getTarget, though.
                skillType = TYPE_MULTI_ATTACK;
                StatusEffectNumber = 1;
                break;
            case "Call to Arms":
                skillType = TYPE_MISC;
                break;
            case "Pickpocket":
                skillType = TYPE_MISC;
                break;
            case "Charm":
                skillType = TYPE_MISC;
                StatusEffectNumber = 6;
                break;
            case "Web":
                skillType = TYPE_MISC;
                StatusEffectNumber = 1;
                break;
            case "Frenzy":
                skillType = TYPE_MISC;
                break;
            case "Ghostly Wail":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Spider Swarm":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Rapid Fire":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Pulse Cannon":
                skillType = TYPE_SINGLE_ATTACK;
                break;
            case "Advanced Medicine":
                skillType = TYPE_MISC;
                break;
            case "Superior Intellect":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Natural Morph":
                skillType = TYPE_MISC;
                break;
            case "Rage":
                skillType = TYPE_MISC;
                break;
            case "Roundhouse":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Raise the Dead":
                skillType = TYPE_MISC;
                break;
            case "Mechanical Repair":
                skillType = TYPE_HEALING;
                break;
            case "Spores":
                skillType = TYPE_MISC;
                break;
            case "Deadly Stare":
                skillType = TYPE_MISC;
                break;
            case "Horn's Enchantment":
                skillType = TYPE_MISC;
                break;
            case "Lycanthropy":
                skillType = TYPE_MISC;
                break;
            case "Roar":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Storm":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Storm II":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Gaze":
                skillType = TYPE_SINGLE_ATTACK;
                break;
            case "Draining Blow":
                skillType = TYPE_SINGLE_ATTACK;
                break;
            case "Soul to Flesh":
                skillType = TYPE_HEALING;
                break;
            case "Toxic Breath":
                skillType = TYPE_MULTI_ATTACK;
                break;         
            case "Protect":
                skillType = TYPE_MISC;
                break;
            case "Sacred Light":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Wall of Thorns":
                skillType = TYPE_MISC;
                break;
            case "Electric Field":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Iron Wall":
                skillType = TYPE_MISC;
                break;
            case "Display of Strength":
                skillType = TYPE_MISC;
                break;
            case "Rift":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Pumpkin Smash":
                skillType = TYPE_SINGLE_ATTACK;
                break;
            case "Pumpkin Bomb":
                skillType = TYPE_MULTI_ATTACK;
                break;
            case "Holiday Cheer":
                skillType = TYPE_MISC;
                break;
            case "Song of Heroes":
                skillType = TYPE_MISC;
                break;
            case "Terrain Advantage":
                skillType = TYPE_MISC;
                break;
            case "Scavenge":
                skillType = TYPE_MISC;
                break;
            case "Elemental Fury":
                skillType = TYPE_MULTI_ATTACK;
                break;
        }
    }

    /// <summary>
    /// Builds tooltip text from the exact skillname through one long if/else-if chain. Passive
    /// entries return fixed text. Active entries start with "Active Skill, Cooldown: " plus
    /// Cooldown(), and skills with a numeric effect insert SkillPower().StringVersionC().
    /// SkillPower reads current stats and equipment, so the text follows the owner's present state
    /// on every call.
    /// </summary>
    public string Description()
    {
        /*********************************************************************************************
         Global Skills
        **********************************************************************************************/
        if (skillname == "Dimensional Manipulation")
        {
            // Fixed strings: the percentages and chances in these passive texts are display text
            // only. Nothing in this class applies them.
            return "Regardless of whether this Hero is in your active party, all enemies lose 10% Maximum HP and 10% Attack.";
        }

        else if (skillname == "Dimensional Manipulation II")
        {
            return "Regardless of whether this Hero is in your active party, all enemies lose 50% Maximum HP and 50% Attack.";
        }

        else if (skillname == "Dimensional Manipulation III")
        {
            return "Regardless of whether this Hero is in your active party, all enemies lose 90% Maximum HP and 90% Attack.";
        }

        else if (skillname == "Willpower")
        {
            return "When taking a fatal blow, this character has a 50% chance to survive with 1 HP.";
        }

        else if (skillname == "Willpower II")
        {
            return "When taking a fatal blow, this character has a 75% chance to survive with 1 HP.";
        }

        else if(skillname == "Tactics")
        {
            return "All of your characters gain 25% initiative.";
        }

        else if(skillname == "Quick Hands")
        {
            return "This character has a 33% chance to act again after using an item.";
        }

        else if(skillname == "Dark Meditation")
        {
            return "When this character or any ally defends, that character has a 50% chance to advance skill cooldown timers by 1.";
        }

        else if(skillname == "Artful Dodger")
        {
            return "This character has 2x chance to dodge normal attacks.";
        }

        else if(skillname == "Pack Animal")
        {
            return "For each wolf in the party beyond the first, each wolf gains 15% Strength and Agility.";
        }

        else if (skillname == "Thick Coat")
        {
            return "This beast gains additional Defense equal to its level.";
        }

        else if(skillname == "Nimble Training")
        {
            return "All other characters in your party gain 20% Agility.";
        }

        else if(skillname == "Attraction")
        {
            return "Enemies are 50% less likely to target this character, first.";
        }

        else if(skillname == "Intimidating")
        {
            return "Has a slight chance to inflict <Stun> at the beginning of battle.";
        }

        else if(skillname == "Fortification")
        {
            return "All other characters in your party gain 20% Defense.";
        }

        else if(skillname == "Fortification II")
        {
            return "All other characters in your party gain 40% Defense.";
        }

        else if(skillname == "Spiritual Resonance")
        {
            return "All other characters in your party gain 20% Spirit.";
        }
        else if (skillname == "Spiritual Resonance II")
        {
            return "All other characters in your party gain 40% Spirit.";
        }

        else if(skillname == "Sword Expert")
        {
            return "Gains 33% attack when wielding Longswords.";
        }

        else if(skillname == "Spear Expert")
        {
            return "Gains 33% attack when wielding Spears.";
        }

        else if(skillname == "Poisoned Fangs")
        {
            return "Normal attacks have a chance to poison foes.";
        }

        else if(skillname == "Wind Dancer")
        {
            return "This character has a very high chance to dodge attacks.";
        }

        else if(skillname == "Leaper")
        {
            return "This character receives an additional 50% bonus to initiative.";
        }

        else if(skillname == "Courage")
        {
            return "This character and all allies are immune to <STUN>.";
        }

        else if(skillname == "Insulation")
        {
            return "This character receives 50% resistance to <MAGIC> damage.";
        }

        else if (skillname == "Wind Shield")
        {
            return "Grants this character and each ally additional chance to dodge, based upon their Spirit.";
        }

        else if(skillname == "Spirit Aura")
        {
            return "Enemies attacking this character take damage based upon the party's Spirit.";
        }

        else if(skillname == "Nature's Blessing")
        {
            return "All <NATURE> allies regenerate health at the start of this character's turn.";
        }

        else if(skillname == "Lucky Looter")
        {
            return "This character grants an increased chance to find Rare and Legendary loot.";
        }

        else if(skillname == "Chi")
        {
            return "This character has reduced skill cooldown, and gains 50% attack when fighting with no Weapon or Shield.";
        }

        else if(skillname == "Eyes on the Prize")
        {
            return "This character grants +25% to Gold won.";
        }

        else if(skillname == "Eyes on the Prize II")
        {
            return "This character grants +50% to Gold won.";
        }

        else if (skillname == "Axe Expert")
        {
            return "Gains 33% attack when wielding Axes.";
        }

        /*********************************************************************************************
         Undead Skills
        *********************************************************************************************/
        if (skillname == "Undead, Skeletal Dodging")
        {
            // Each "Undead, ..." and "Machine, ..." passive ends with a shared type paragraph
            // after a blank line. The chain restarts with a plain if at this point, but every
            // earlier branch returns, so the result is the same as an else-if.
            return "This character has 2x chance to dodge normal attacks." + 
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Brain Hungry")
        {
            return "This character deals 33% additional damage against <NATURE> and <NORMAL> types." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Ethereal Touch")
        {
            return "When attacking without a weapon, this character has a chance to inflict <STUN>." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Mummy's Curse")
        {
            return "Enemies take an additional 25% damage from <MAGIC> and <DARK> attacks and skills." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Eye of the Beholder")
        {
            return "This character's attacks deal additional <MAGIC> damage based upon Intelligence." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Bat Form")
        {
            return "Upon death, this character will at first survive, morphing into a bat." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Ancient Knowledge")
        {
            return "All allies gain 20% bonus to Intelligence." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if (skillname == "Undead, Spooky")
        {
            return "All enemies have -10% to all stats." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        else if(skillname == "Undead, Halloween Spirit")
        {
            return "All Undead allies gain 20% bonus to all stats." +
                "\n\nUndead" +
                "\nThis character cannot be healed by normal means.  Instead, it regains health each turn.";
        }

        /*********************************************************************************************
         Machine Skills
        *********************************************************************************************/
        else if(skillname == "Machine, Self-Repairing")
        {
            // Passive Machine text can still show SkillPower. Self-Repairing matches no SkillPower
            // branch and uses multiplier 1. Recharger matches the Contains("Recharger") branch,
            // giving 0.2 × HealingSkillMultiplier. Both are passives, so no exponent scaling
            // applies. Equipment bonuses still do.
            return "When this character defends, it restores "+SkillPower().StringVersionC()+" HP." +
                "\n\nMachine" +
                "\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }

        else if(skillname == "Machine, Recharger")
        {
            return "Each turn, this character restores "+SkillPower().StringVersionC()+" MP to each <TECH> ally." +
                "\n\nMachine" +
                "\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }
        
        else if(skillname == "Machine, Advanced Scouting")
        {
            return "This character has very advanced initiative." +
                "\n\nMachine" + 
                "\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }
         
        else if(skillname == "Machine, Superior Intellect")
        {
            return "This character and all allies are immune to <CHARM>." +
                "\n\nMachine" +
                "\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }

        else if(skillname == "Machine, Heavy Plating")
        {
            return "This character and all allies gain additional Defense." +
                "\n\nMachine" +
                "\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }
        
        else if(skillname == "Robotic Armor")
        {
            return "This character gains additional Agility and Defense with each level.";
        }
         
        else if(skillname == "Mechanical Tweaking")
        {
            return "All Machine allies gain 10% to all Stats.";
        }

        else if(skillname == "Natural Growth")
        {
            return "While this character fights in either the Forests or the Magic Realm, it and all allies"+
                " regenerate health each turn.";
        }
         
        else if(skillname == "Molting Skin")
        {
            return "This character has increased defense, which lowers with its current HP.";
        }

        else if(skillname == "Firey Breath")
        {
            return "When this character performs a normal attack, all other enemies take 33% of its attack damage.";
        }

        else if(skillname == "Firey Breath II")
        {
            return "When this character performs a normal attack, all other enemies take 66% of its attack damage.";
        }

        else if(skillname == "Firey Breath III")
        {
            return "When this character performs a normal attack, all other enemies take 100% of its attack damage.";
        }

        else if(skillname == "Galloping")
        {
            return "The party has a 10% chance to skip normal stages.";
        }

        else if(skillname == "Galloping II")
        {
            return "The party has a 15% chance to skip normal stages.";
        }

        else if(skillname == "Night Vision")
        {
            return "This character gain's 100% Agility and Strength while fighting in the Caves.";
        }
         
        else if(skillname == "Unnatural Haste")
        {
            return "This character grants a 15% bonus to all allies' Agility and Spirit.";
        }
         
        else if(skillname == "Poison Immunity")
        {
            return "This character grants all allies immunity to <POISON>.";
        }
         
        else if(skillname == "Multi-Headed")
        {
            return "When this character survives an attack which brings its HP below 33% of its maximum HP, it regains some health, and"+
" gains an additional normal attack, to a maximum of 7 attacks.";
        }
         
        else if(skillname == "Ghostly Energy")
        {
            return "Reduces the Skill Cooldown of all Undead allies.";
        }
         
        else if(skillname == "Reflective Scales")
        {
            return "This character has a 25% chance to take no damage from normal attacks, and instead reflect that damage to the enemy.";
        }
         
        else if(skillname == "Illumination")
        {
            return "This character grants all allies immunity to <BLINDNESS>.";
        }
         
        else if(skillname == "Shroud of Darkness")
        {
            return "All allies gain an additional 10% chance to dodge attacks.";
        }

        else if (skillname == "Machine, Iron Will")
        {
            return "This character has an increased chance to be targeted, and takes 25% reduced damage from normal attacks." +
                "\n\nMachine\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }

        else if (skillname == "Pump Up")
        {
            return "All allies gain +15% Strength and +15% Vitality.";
        }

        else if (skillname == "Pump Up II")
        {
            return "All allies gain +30% Strength and +30% Vitality.";
        }

        else if (skillname == "Adamant Spikes")
        {
            return "Reflects up to 20% of incoming damage.";
        }

        else if (skillname == "Machine, Molecular Runes")
        {
            return "This character gains additional Agility and Spirit each level." +
                "\n\nMachine\nThis character cannot use consumable items.  However, this character is immune to <POISON>,"+
                " and gains Defense each level.";
        }

        else if (skillname == "He Knows")
        {
            return "Reveals the health data for all enemies encountered.";
        }

        else if (skillname == "Spirit of the Season")
        {
            return "All allies gain +15% Spirit, +15% Charm, +15% Vitality.  Grants an increased chance to find Rare"+
                " and Legendary loot.";
        }

        else if (skillname == "Time Spinner")
        {
            return "The speed bonus from the Wheel Boost for idle battle increases by 20%.";
        }

        else if(skillname == "Camping")
        {
            return "After every mini-boss battle, all heroes are healed, and all skill cooldowns are reset.";
        }

        else if(skillname == "Lookout")
        {
            return "Enemies are unable to surprise your party.";
        }

        else if(skillname == "Stealth")
        {
            return "Enemies are very unlikely to target this character before others.";
        }

        else if(skillname == "Friend of the Forest")
        {
            return "When adventuring in the forest, this character gains 50% to all stats.";
        }

        else if(skillname == "Dragon Mastery")
        {
            return "All dragon allies gain 20% additional experience from battle.";
        }

        else if(skillname == "Doppelganger")
        {
            return "When attacked, if this character has less than 3 turns of skill cooldown, there is a 90% chance to dodge." +
                "  Adds 1 turn to skill cooldown.";
        }

        else if(skillname == "Arcane Diviner")
        {
            return "Attacks by party members against an enemy's elemental weakness will deal 2x damage.";
        }

        else if(skillname == "Night Mastery")
        {
            return "When adventuring in the caves, this character gains 50% to all stats.";
        }

        else if (skillname == "Rift")
        {
            // Rift is not in Cooldown's switch, so the text reads "Active Skill, Cooldown: 2". The
            // damage figure is the same SkillPower value that Process() later passes to
            // DamageEnemy, using Rift's multiplier of 2.85.
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nInflicts " +
                SkillPower().StringVersionC() + " <Void> damage to all enemies.";
        }
        else if (skillname == "Bash")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy for 2x Attack damage." +
                "  Has a chance to inflict <Stun>.";
        }

        else if (skillname == "Shield Bash")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy for damage based upon" +
                " the user's Shield.  Has a chance to inflict <Stun>.";
        }
        
        else if (skillname == "Body Blow")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy for damage based upon" +
                " the user's Defense.";
        }
        
        else if (skillname == "Sweeping Strike")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms a normal attack against all enemies.";
        }
        
        else if (skillname == "Multi-Heal")
        {
            // Worked figure: with Spirit and Intelligence both 100, HealingSkillMultiplier 2, no
            // item bonuses and SkillPowerA at 1 or below, SkillPower gives (5 + 12.59 + 12.59) ×
            // (0.5 × 2) ≈ 30. That is the per-ally heal shown.
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRestores " + SkillPower().StringVersionC() + " HP to" +
                " all allies.";
        }
        
        else if (skillname == "Heal")
        {
            // Heal's SkillPower multiplier is 2 + HealingSkillMultiplier. With the same stats and
            // a multiplier of 1 the figure is about 30.18 × 3 ≈ 90, before any scaling.
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one ally and heals for " + 
                SkillPower().StringVersionC() + " HP.";
        }
        
        else if (skillname == "Call to Arms")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets all allies and boosts their Strength and" +
                " Agility by 33% for 6 turns.";
        }
        
        else if (skillname == "Soul Cyclone")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets all enemies, dealing " +
                SkillPower().StringVersionC() + " <Dark> damage, and restores some health to the user.";
        }

        else if (skillname == "Storm")
        {
            return "Active Skill, Cooldown: "+ Cooldown() + "\n\nTargets all enemies, dealing " +
                SkillPower().StringVersionC()+" <Magic> damage and inflicting <Weakness>.  Grants <Agility "+
                "Up> to each <Magic> or <Dark> ally.";
        }

        else if (skillname == "Storm II")
        {
            return "Active Skill, Cooldown: "+ Cooldown() + "\n\nTargets all enemies, dealing " +
                SkillPower().StringVersionC()+" <Magic> damage and inflicting <Weakness>.  Grants <Agility "+
                "Up> to each <Magic> or <Dark> ally.";
        }
        
        else if (skillname == "Flame Toss")
        {
            return "Active Skill, Cooldown: "+Cooldown()+"\n\nTargets one enemies, dealing "+
                SkillPower().StringVersionC()+" <Magic> damage.";
        }
        
        else if (skillname == "Bite")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy for 2x Attack damage.  "+
                "Has a chance to inflict <Bleed>.";
        }
        
        else if (skillname == "Howl")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHas a chance to inflict <Stun> upon all enemies.";
        }
        
        else if (skillname == "Pickpocket")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHas a chance to guarantee loot from the targeted enemy.";
        }
        
        else if (skillname == "Charm")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHas a chance to inflict <Charm> upon one enemy.";
        }
        
        else if (skillname == "Tusks")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms a double attack against one enemy.";
        }
        
        else if (skillname == "Web")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets 1 enemy with a high chance to inflict <Stun>.";
        }
        
        else if (skillname == "Bone Throw")
        {
           return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy, dealing <Normal> damage " +
                "based upon current health, and damages this character moderately.";
        }
        
        else if (skillname == "Frenzy")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nIncreases this character's Strength and Agility by " +
                "66% for 3 turns.";
        }
        
        else if (skillname == "Ghostly Wail")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHas a chance to inflict <STUN> or <WEAKNESS> " +
                "upon all enemies.";
        }
        
        else if (skillname == "Spider Swarm")
        {
            return "Active Skill, Cooldown: "+Cooldown()+"\n\nTargets all enemies, dealing "+
                SkillPower().StringVersionC()+" <NATURE> damage, and has a chance to inflict <POISON>.";
        }
        
        else if (skillname == "Mating Call")
        {
            return "Active Skill,Cooldown: " + Cooldown() + "\n\nHas a chance to inflict <CHARM> upon one enemy.  "+
                "Upon failure, has a chance to inflict <POISON>.";
        }
        
        else if (skillname == "Calming Breeze")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets all enemies, with a chance to inflict <CHARM>.  "+
                "Advances allies' skill cooldown timers by 1.";
        }
        
        else if (skillname == "Roar")
        {
            return "Active Skill, Cooldown: "+Cooldown()+"\n\nTargets all enemies, dealing "+
                SkillPower().StringVersionC()+" <NATURE> damage, and has a chance to inflict <WEAKNESS>.";
        }
        
        else if (skillname == "Maul")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTargets one enemy for 3x Attack damage, and has" +
                " a slight chance to inflict <BLEED>.";
        }
        
        else if (skillname == "Rapid Fire")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks enemies, randomly, between 1 and 5 times.";
        }
        
        else if (skillname == "Advanced Medicine")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRemoves all status ailments from one ally.";
        }
        
        else if (skillname == "Pulse Cannon")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nCharges, causing the next attack to deal 4x its usual damage.";
        }
        
        else if (skillname == "Superior Intellect")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHas a high probability to inflict <CHARM> upon all " +
               "enemies.";
        }
        
        else if (skillname == "Draining Blow")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks one enemy for 2x damage, and restores some" +
               " of this user's HP.";
        }
        
        else if (skillname == "Natural Morph")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTemporarily mutates the user into a random Beast.";
        }
        
        else if (skillname == "Roulette")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals damage based on Luck and of a random element to"
                + " a random opponent.  Has a 5% chance to deal damage to an ally, instead.";
        }
        
        else if (skillname == "Rage")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTemporarily increases this character's Attack, and "+
               "lowers his Defense.";
        }
        
        else if (skillname == "Roundhouse")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals damage to all enemies based upon this "+
               "character's Boots.";
        }
        
        else if (skillname == "Greedy Gouge")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals damage to one enemy based upon the GP collected"
                + " during the current run.";
        }
        
        else if (skillname == "Gaze")
        {
            return "Active Skill, Cooldown: "+Cooldown()+"\n\nHas a chance to inflict <WEAKNESS>, <STUN>, or "+
               "<CHARM> upon one enemy.";
        }
        
        else if (skillname == "Blood Drain")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals damage to one enemy, restoring health to the "+
                "user, and inflicts <BLEED>.";
        }
        
        else if (skillname == "Raise the Dead")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRestores to life each Undead ally.";
        }
        
        else if (skillname == "Spores")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nFor the remainder of the battle, attacking enemies" +
               " have a chance to be inflicted with <POISON>.";
        }
        
        else if (skillname == "Venemous Bite")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks an opponent, with a chance to inflict <POISON>.  " +
               "If the opponent already had <POISON>, the attack damage is increased.";
        }
        
        else if (skillname == "Deadly Stare")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nThe next opponent to target this character has"+
               " a very high chance to be inflicted with <STUN>.";
        }
        
        else if (skillname == "Horn's Enchantment")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRemoves negative status effects from this character and all allies.";
        }
        
        else if (skillname == "Lycanthropy")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nTemporarily morphs this character into a Werewolf, " +
               "increasing its stats, but rendering it uncontrollable.";
        }
        
        else if (skillname == "Mechanical Repair")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nHeals one <TECH> ally for "+
                SkillPower().StringVersionC() + " HP.";
        }
        
        else if (skillname == "Robotic Precision")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms an attack with a high chance to hit, and "+
               "a high Critical Hit chance.";
        }
        
        else if (skillname == "Mark Target")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nMarks the target enemy, increasing attack damage against that opponent.";
        }

        else if (skillname == "Incinerate")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " <MAGIC> damage to one enemy.";
        }

        else if (skillname == "Acidic Spray")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " <NORMAL> damage to one enemy, and inflicts <Weakness>.";
        }

        else if (skillname == "Sever")
        {
            // In Process(EnemyScript), the amount passed to DamageEnemy is half the target's
            // current health. For an enemy whose name contains "Malus" it is an eighth.
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nReduces an enemies current HP by 1/2.  (Reduced effectiveness against Bosses.)";
        }

        else if (skillname == "Toxic Breath")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nInflicts all enemies with a strong amount of <POISON>.";
        }

        else if (skillname == "Soul to Flesh")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRestores HP to all allies based upon their Spirit.";
        }

        else if (skillname == "Protect")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nIntercepts the next normal attack from an enemy.";
        }

        else if (skillname == "Sacred Light")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " <LIGHT> damage to all enemies.";
        }

        else if (skillname == "Display of Strength")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms a normal attack three times against one opponenent.";
        }

        else if (skillname == "Iron Wall")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAdds 100% to Defense for one turn, and heals for 10% of Maximum HP.";
        }

        else if (skillname == "Wall of Thorns")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAdds 50% to Defense for 3 turns, and draws all enemy" + 
                " attention.  Character may only defend during this effect.";
        }

        else if (skillname == "Electric Field")
        {
            return "Active Skill,Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " <TECH> damage to all enemies, with a low chance to inflict <STUN>.";
        }

        else if (skillname == "Pumpkin Bomb")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " <SPIRIT> damage to all enemies.";
        }

        else if (skillname == "Pumpkin Smash")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks for 2x damage against one enemy.  " +
                "If the enemy is hit, grants +20% to earned resources (applicable once).";
        }

        else if (skillname == "Cuddle")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks for 2x damage against one enemy.  " +
                "If the enemy is hit, has a chance to inflict <CHARM> and <STUN>.";
        }

        else if (skillname == "Holiday Cheer")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nGrants all allies +100% to all statistics for 3 turns.";
        }

        else if (skillname == "Song of Heroes")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nGrants all allies +50% to all statistics for 4 turns.";
        }

        else if (skillname == "Sharpshot")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms a guaranteed critical hit against the target enemy.";
        }

        else if (skillname == "Terrain Advantage")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRaises all allies' dodge rate by 50% for 1 battle.";
        }

        else if (skillname == "Toxic Blade")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nAttacks an opponent, with a chance to inflict <POISON> and <STUN>.";
        }

        else if (skillname == "Scavenge")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nIf the attack kills the target, has a high chance for enemy's loot to be dropped.";
        }

        else if (skillname == "Thrust")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms an attack which ignores enemy defenses.";
        }

        else if (skillname == "Phantom Images")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nRaises all allies' dodge rate by 50% for 3 turns.";
        }

        else if (skillname == "Elemental Fury")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nDeals " + SkillPower().StringVersionC() +
                " damage to all enemies, attacking their elemental weaknesses, if possible.  "+
                "Deals no damage if no elemental weakness exists.";
        }

        else if (skillname == "Blinding Blade")
        {
            return "Active Skill, Cooldown: " + Cooldown() + "\n\nPerforms an attack with a strong chance to inflict <BLINDNESS>.";
        }

        // Fallback for any name without an entry above, whether active or passive.
        return "...";
    }

    /// <summary>
    /// Returns true for every name. Target restrictions are expressed only through CanTargetAlly.
    /// </summary>
    public bool CanTargetEnemy()
    {
        return true;
    }

    /// <summary>
    /// Lists the skills that may be aimed only at enemies. Every other name reports true here,
    /// including heals, party buffs and passives. Each check returns at once, so the order of the
    /// checks is irrelevant.
    /// </summary>
    public bool CanTargetAlly()
    {
        if(skillname == "Display of Strength")
        {
            return false;
        }

        if(skillname == "Cuddle")
        {
            return false;
        }
        
        if(skillname == "Bash")
        {
            return false;
        }
        
        if(skillname == "Shield Bash")
        {
            return false;
        }
        
        if(skillname == "Sweeping Strike")
        {
            return false;
        }
        
        if(skillname == "Body Blow")
        {
            return false;
        }
        
        if(skillname == "Bite")
        {
            return false;
        }
        
        if(skillname == "Pickpocket")
        {
            return false;
        }
        
        if(skillname == "Charm")
        {
            return false;
        }
        
        if(skillname == "Tusks")
        {
            return false;
        }

        if(skillname == "Flame Toss")
        {
            return false;
        }
        
        if(skillname == "Web")
        {
            return false;
        }
        
        if(skillname == "Maul")
        {
            return false;
        }

        if(skillname == "Mating Call")
        {
            return false;
        }

        if(skillname == "Draining Blow")
        {
            return false;
        }

        if(skillname == "Greedy Gouge")
        {
            return false;
        }

        if(skillname == "Blood Drain")
        {
            return false;
        }

        if(skillname == "Gaze")
        {
            return false;
        }

        if(skillname == "Mark Target")
        {
            return false;
        }

        if(skillname == "Venemous Bite")
        {
            return false;
        }

        if(skillname == "Robotic Precision")
        {
            return false;
        }

        if(skillname == "Sever")
        {
            return false;
        }

        if(skillname == "Acidic Spray")
        {
            return false;
        }

        if(skillname == "Incinerate")
        {
            return false;
        }
        if (skillname == "Pumpkin Smash")
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Must be called after construction, and again for any new SkillScript that replaces an old
    /// one. Lycanthropy and Natural Morph do this for the owner's new active skill. Every Process
    /// overload reaches the battle scene only through this reference.
    /// </summary>
    public void setHeroObject(HeroScript go)
    {
        heroobject = go;
    }

    /// <summary>
    /// Values below zero also count as ready, so a counter pushed past zero still leaves the skill
    /// usable.
    /// </summary>
    public bool SkillIsReady()
    {
        return turnsToCooldown <= 0;
    }

    /// <summary>
    /// Returns an index into Battle.livingEnemies(), not an enemy. With StatusEffectNumber at -1 it
    /// returns one random index. Otherwise it draws up to 20 new random indices and stops at the
    /// first enemy that has no status effect with that number. If all 20 draws land on affected
    /// enemies, the last draw is returned anyway.
    /// </summary>
    int getTarget()
    {
        int i = PrimaryData.Rand.Next(Battle.livingEnemies().Count);
        if (StatusEffectNumber != -1)
        {
            for (int ii = 0; ii < 20; ii++)
            {
                i = PrimaryData.Rand.Next(Battle.livingEnemies().Count);
                // The living list is fetched again on each use rather than cached, so the count
                // and the indexed enemy both come from the current battle state.
                if (Battle.livingEnemies()[i].statusEffects.Where(x => x.effectNumber == StatusEffectNumber).Count() == 0)
                {
                    ii = 20;
                    break;
                }
            }
        }
        return i;
    }

    //targetless skill activation:
    public void Activate()
    {
        // Nothing happens unless the skill is off cooldown. Each named branch below either
        // resolves at once through a Process overload or prepares the player's target menu. The
        // chain is split into several separate if statements, but names are compared exactly and
        // are distinct, so at most one branch matches.
        if (SkillIsReady())
        {
            // Set on the shared Battle state before any branch runs. It therefore already names
            // this skill whether the branch resolves now or leaves the battle waiting for a target
            // choice.
            Battle.skillBeingUsed = this;

            /*******************
             Single Target
            *******************/
            //single target attacks
            if (skillname == "Bash")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    // With one enemy left there is nothing to choose, so the buttons are hidden
                    // and the skill resolves on that enemy. This test comes first, so it applies
                    // even in auto mode.
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    // Auto mode, one-time hires and weapon skills never open a menu. The owner's
                    // AI picks from the living enemies and the skill resolves immediately.
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    // Player path: only skill-related buttons stay visible, and the battle is set
                    // to state 0 with usingSkill raised. No Process call happens here, so
                    // turnsToCooldown is not reset until a Process overload runs with the chosen
                    // target.
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Cuddle")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            // The chain restarts here with plain if statements. Each one uses the same three-way
            // choice of sole enemy, automatic pick or player menu.
            if (skillname == "Robotic Precision")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Mark Target")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Gaze")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Blood Drain")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            // On the automatic path the owner's AI receives the current living list through
            // SkillTarget. getTarget, used by Web and Charm, plays no part for this skill.
            if (skillname == "Venemous Bite")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Toxic Blade")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Scavenge")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Thrust")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Blinding Blade")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Sharpshot")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            // On the player path, isGemSkill is passed to HideNonSkillbuttons. That is the only
            // use Activate makes of which skill slot this object fills.
            if (skillname == "Greedy Gouge")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            if (skillname == "Draining Blow")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Beast
            *******************/
            if (skillname == "Bone Throw")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    // Bone Throw begins one long else-if chain. It runs through the single-target
                    // skills, the hero-targeted heals and every targetless skill, and ends with
                    // Iron Wall.
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Web")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    // Web picks its automatic target through getTarget instead of the AI.
                    // getTarget prefers an enemy without the status number SetType gave Web,
                    // trying up to 20 random draws.
                    Process(Battle.livingEnemies()[getTarget()]);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Undead
            *******************/
            else if (skillname == "Pumpkin Smash")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    // getTarget is used here as well, but Pumpkin Smash keeps StatusEffectNumber
                    // at -1. The automatic target is therefore a single random pick among living
                    // enemies.
                    Process(Battle.livingEnemies()[getTarget()]);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Guardian
            *******************/
            else if (skillname == "Shield Bash")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Body Blow")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Monster
            *******************/
            else if (skillname == "Bite")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    // Lycanthropy and one Natural Morph outcome switch the owner's active skill to
                    // Bite. The new Bite object then comes through this same branch when it is
                    // activated.
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Maul")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Tusks")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Display of Strength")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Pickpocket")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    // Takes the first living enemy whose stolen flag is still false, so repeated
                    // automatic uses work down the list. Only when every living enemy has been
                    // robbed does it fall back to a random one. Process then shows the
                    // already-stolen label for that enemy.
                    bool found = false;
                    for(int i = 0; i < Battle.livingEnemies().Count; i++)
                    {
                        if(!Battle.livingEnemies()[i].stolen && !found)
                        {
                            Process(Battle.livingEnemies()[i]);
                            found = true;
                            break;
                        }
                    }
                    if(!found)
                    {
                        Process(Battle.livingEnemies()[PrimaryData.Rand.Next(Battle.livingEnemies().Count)]);
                    }
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Charm")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    // Charm's automatic target comes from getTarget, which tries to avoid enemies
                    // already carrying Charm's status number.
                    Process(Battle.livingEnemies()[getTarget()]);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Mating Call")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    // Mating Call keeps StatusEffectNumber at -1, so getTarget returns one random
                    // living enemy.
                    Process(Battle.livingEnemies()[getTarget()]);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Healer
            *******************/
            else if (skillname == "Heal")
            {
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    //heal the hero with the lowest HP
                    HeroScript target = Battle.livingHeroes()[0];
                    // Heal has no single-enemy shortcut because it targets heroes. This loop scans
                    // all living heroes, the caster included, for the lowest HealthPercentage. It
                    // starts from the first hero and switches only on a strictly lower value, so
                    // ties keep the earlier hero.
                    foreach (HeroScript h in Battle.livingHeroes())
                    {
                        if (h.heroData.HealthPercentage() < target.heroData.HealthPercentage())
                        {
                            target = h;
                        }
                    }
                    heroobject.HideButtons();
                    Process(target);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Mechanical Repair")
            {
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    //target the mechanical hero with the fewest HP
                    HeroScript target = Battle.livingHeroes()[0];
                    foreach (HeroScript h in Battle.livingHeroes())
                    {
                        // A hero replaces the current pick when its trait is 4 and either the
                        // pick's trait is not 4 or its currentHealth is lower. Example: A (trait
                        // 2, 50 HP), B (trait 4, 300), C (trait 4, 120) gives A, then B, then C.
                        // The result is the lowest absolute HP, not percentage. With no trait-4
                        // hero, the first hero stays and Process shows the unable-to-repair label.
                        if (h.heroData.element.trait == 4)
                        {
                            if (target.heroData.element.trait != 4 || !h.heroData.currentHealth.IsGreaterThanOrEqualTo(target.heroData.currentHealth))
                            {
                                target = h;
                            }
                        }
                    }
                    heroobject.HideButtons();
                    Process(target);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Advanced Medicine")
            {
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    //play is likely to target a status
                    HeroScript target = Battle.livingHeroes()[0];
                    foreach (HeroScript h in Battle.livingHeroes())
                    {
                        // Every match overwrites the pick, so the last living hero with poison or
                        // stun wins. With none, the first living hero is chosen, and Process still
                        // shows the cured label for them.
                        if (h.hasStatusEffect(StatusEffect.POISON) || h.hasStatusEffect(StatusEffect.STUN))
                        {
                            target = h;
                        }
                    }
                    heroobject.HideButtons();
                    Process(target);
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }

            /*******************
             Other, no target needed
            *******************/
            else if (skillname == "Call to Arms")
            {
                // Targetless skills never open a menu, whatever the auto-mode setting. The buttons
                // are hidden and the parameterless Process resolves the skill at once.
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Phantom Images")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Song of Heroes")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Holiday Cheer")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Howl")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Roar")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Calming Breeze")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Frenzy")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Roulette")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Natural Morph")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Ghostly Wail")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Spider Swarm")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Elemental Fury")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Soul Cyclone")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Pumpkin Bomb")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Toxic Breath")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Protect")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Soul to Flesh")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Sacred Light")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Storm")
            {
                 heroobject.HideButtons();
                 Process();
            }
            else if (skillname == "Storm II")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Multi-Heal")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Sweeping Strike")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Rift")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Rapid Fire")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Pulse Cannon")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Superior Intellect")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Rage")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Roundhouse")
            {
                heroobject.HideButtons();
                Process();
            }
            else if(skillname == "Raise the Dead")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Spores")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Deadly Stare")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Horn's Enchantment")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Lycanthropy")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Terrain Advantage")
            {
                heroobject.HideButtons();
                Process();
            }
            /*******************
             Wolf
            *******************/
            else if (skillname == "Flame Toss")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    // Flame Toss, Incinerate, Sever and Acidic Spray use the same three-way
                    // targeting as the attack skills. Their Process branches deal damage through
                    // DamageEnemy rather than Attack.
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Incinerate")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Sever")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Acidic Spray")
            {
                //if only one enemy remains, skip menus
                if (Battle.livingEnemies().Count == 1)
                {
                    heroobject.HideButtons();
                    Process(Battle.livingEnemies()[0]);
                }
                //shortcircuit, autoselect for AUTO MODE or OTHP characters
                else if (PrimaryData.AUTO_ON || skillowner.OneTimeHire || WeaponSkill)
                {
                    heroobject.HideButtons();
                    Process(skillowner.ai.SkillTarget(Battle.livingEnemies()));
                }
                //normal player user path
                else
                {
                    heroobject.HideNonSkillbuttons(isGemSkill());
                    Battle.CurrentState = 0;
                    Battle.usingSkill = true;
                }
            }
            else if (skillname == "Wall of Thorns")
            {
                // Wall of Thorns, Electric Field and Iron Wall resolve immediately, like the other
                // targetless skills in this chain.
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Electric Field")
            {
                heroobject.HideButtons();
                Process();
            }
            else if (skillname == "Iron Wall")
            {
                heroobject.HideButtons();
                Process();
            }

            // Shown for every ready skill, including one left waiting for a target. Its display
            // time shrinks as battle speed rises: 1.25 seconds at speed 1, 0.625 at speed 2.
            TextScript.ShowTempLabel(skillname, 1.25f / PrimaryData.SpeedMultiplier);
        }
    }

    /// <summary>
    /// Resolves skills that need no chosen target. Most branches set Battle.delayToNextAction,
    /// usually 2 seconds divided by SpeedMultiplier, and Battle.CurrentState to 4. Unless
    /// WeaponSkill is set, they trigger the caster's Spell1 or Attack animation before applying the
    /// effect. A name with no branch still has its cooldown reset and its health text refreshed.
    /// </summary>
    public void Process()
    {
        // The cooldown is applied at the moment of use. For Call to Arms, turnsToCooldown is 10
        // right after this line.
        turnsToCooldown = Cooldown();

        /*******************
         Call to Arms
        *******************/
        if (skillname == "Call to Arms")
        {
            // Delay example: at SpeedMultiplier 1 the next action waits 2 seconds, and at 4 it
            // waits 0.5.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Walks the whole PrimaryData.HeroList and checks IsAlive on each HeroData, rather
            // than using Battle.livingHeroes. CalculateStats runs right after each hero receives
            // its two buffs, so the new values apply at once.
            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    h.statusEffects.Add(new StatusEffect(StatusEffect.STR_UP));
                    h.statusEffects.Add(new StatusEffect(StatusEffect.AGI_UP));
                    h.CalculateStats();
                }
            }
        }

        /*******************
         Song of Heroes
        *******************/
        else if (skillname == "Song of Heroes")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    // One combined status entry per living hero, followed by a stat recalculation,
                    // in the same pattern as Call to Arms.
                    h.statusEffects.Add(new StatusEffect(StatusEffect.SONG_OF_HEROES));
                    h.CalculateStats();
                }
            }
        }

        /*******************
         Holiday Cheer
        *******************/
        else if (skillname == "Holiday Cheer")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    h.statusEffects.Add(new StatusEffect(StatusEffect.HOLIDAY_CHEER));
                    h.CalculateStats();
                }
            }
        }

        /*******************
         Terrain Advantage
        *******************/
        else if (skillname == "Terrain Advantage")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Raises a single global flag on PrimaryData. No hero or status list is changed in
            // this branch.
            PrimaryData.terrainAdvantage = true;
        }

        /*******************
         Phantom Images
        *******************/
        else if (skillname == "Phantom Images")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    // Adds one PHANTOM_IMAGE entry to each living HeroData from
                    // PrimaryData.HeroList. Unlike the branches above, no CalculateStats call
                    // follows.
                    h.statusEffects.Add(new StatusEffect(StatusEffect.PHANTOM_IMAGE));
                }
            }
        }

        /*******************
         Horn's Enchantment
        *******************/
        else if (skillname == "Horn's Enchantment")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Removes poison and stun entries from each living hero's status list by index. Poison
            // is kept while the poison alternate timeline is active. The index steps back after
            // RemoveAt so the entry that slides into the freed slot is still checked: [STUN, STUN,
            // X] loses both stuns.
            foreach (HeroScript h in Battle.livingHeroes())
            {
                for (int i = 0; i < h.heroData.statusEffects.Count; i++)
                {
                    if ((h.heroData.statusEffects[i].effectNumber == StatusEffect.POISON && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON)) || h.heroData.statusEffects[i].effectNumber == StatusEffect.STUN)
                    {
                        h.heroData.statusEffects.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /*******************
         Raise the Dead
        *******************/
        else if (skillname == "Raise the Dead")
        {
            Battle.delayToNextAction = 2.5f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Scans Battle.heroes, whose dead members are checked here, and skips the caster. A
            // dead hero qualifies when ClassType of its classNum is 3 or its gem skill name
            // contains "Undead". It is restored to 33% of maximum health, for example 198 of 600,
            // and plays the Revive trigger. Health text is refreshed for everyone afterwards.
            foreach (HeroScript h in Battle.heroes)
            {
                if (h.heroData != skillowner)
                {
                    if (!h.heroData.IsAlive() && (HeroData.ClassType(h.heroData.classNum) == 3
                        || h.heroData.GemSkillName().Contains("Undead")))
                    {
                        h.heroData.currentHealth = new IdleNumber(h.heroData.MaxHealth().toDouble() * 0.33);
                        h.transform.GetComponent<Animator>().SetTrigger("Revive");
                    }
                }
            }

            Battle.SetHeroHealthText();
        }

        /*******************
         Spores
        *******************/
        else if (skillname == "Spores")
        {
            Battle.delayToNextAction = 2.5f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Only marks the caster's HeroScript. No enemy is touched in this branch.
            heroobject.hasSpores = true;

            Battle.SetHeroHealthText();
        }

        /*******************
         Lycanthropy
        *******************/
        else if (skillname == "Lycanthropy")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            // Resets the morph counter and saves the original sprite name and both current skill
            // objects on the HeroScript before the swap below. The pre-morph state therefore stays
            // available afterwards.
            heroobject.turnsmorphed = 0;
            heroobject.originalSprite = heroobject.heroData.spriteSheetName;
            heroobject.morphSkillA = heroobject.heroData.Skill;
            heroobject.morphSkillB = heroobject.heroData.SkillB;

            heroobject.SetSprite("Werewolf");
            heroobject.heroData.SetActiveSkill("Bite");
            heroobject.heroData.SetPassiveSkill("Pack Animal");
            // The active skill read back after the swap receives this heroobject, because a
            // SkillScript cannot Process without one. The weapon image is then set again with
            // Color.clear, and stats are recalculated last.
            heroobject.heroData.Skill.setHeroObject(heroobject);
            if (heroobject.heroData.weapon != null)
            {
                heroobject.SetWeapon(heroobject.heroData.weapon.BattleImageName(), heroobject.heroData.weapon.ImageName(), Color.clear);
            }

            heroobject.heroData.CalculateStats();
        }

        /*******************
         Rapid Fire action function
        *******************/
        else if (skillname == "Rapid Fire")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Attack");
            }
            // The bound 1 + Rand.Next(5) is evaluated afresh before each pass. The loop stops the
            // first time i is not below a new roll from 1 to 5, so the first pass always runs and
            // at most five can. Each hit re-fetches the living list and picks a random enemy, so
            // one enemy may be hit more than once.
            for (int i = 0; i < 1 + PrimaryData.Rand.Next(5); i++)
            {
                heroobject.Attack(Battle.livingEnemies()[PrimaryData.Rand.Next(Battle.livingEnemies().Count())], 1, 1.2f);
            }
        }

        /*******************
         Frenzy action function
        *******************/
        else if (skillname == "Frenzy")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Each buff is added twice, giving the owner two separate STR_UP and two separate
            // AGI_UP entries from one use.
            skillowner.statusEffects.Add(new StatusEffect(StatusEffect.STR_UP));
            skillowner.statusEffects.Add(new StatusEffect(StatusEffect.AGI_UP));
            skillowner.statusEffects.Add(new StatusEffect(StatusEffect.STR_UP));
            skillowner.statusEffects.Add(new StatusEffect(StatusEffect.AGI_UP));
        }

        /*******************
         Protect
        *******************/
        else if (skillname == "Protect")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();
            // Only sets protecting on the caster's HeroScript. Nothing is intercepted within this
            // branch.
            heroobject.protecting = true;
        }

        /*******************
         Rage action function
        *******************/
        else if (skillname == "Rage")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();
            skillowner.statusEffects.Add(new StatusEffect(StatusEffect.RAGE));
        }

        /*******************
         Soul Cyclone action function
        *******************/
        else if (skillname == "Soul Cyclone")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Every living enemy takes SkillPower with trait 6, then the caster heals by one
            // SkillPower. The heal does not depend on how many enemies were hit. SkillPower is
            // recomputed on every call inside the loop.
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.blue, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(6), heroobject);
            }
            heroobject.HealHero(SkillPower(), true);
        }

        /*******************
         Elemental Fury action function
        *******************/
        else if (skillname == "Elemental Fury")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // For each enemy, eight traits are tried in a fixed order. Each trait whose
            // AttackModifierAgainst the enemy's element exceeds 1 deals a full SkillPower hit. An
            // enemy weak to two traits takes two hits, and one weak to none takes nothing.
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                if(new ElementalTrait(1).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(1).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(1), heroobject);
                }

                if (new ElementalTrait(6).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(6).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(6), heroobject);
                }

                if (new ElementalTrait(5).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(5).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(5), heroobject);
                }

                if (new ElementalTrait(7).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(7).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(7), heroobject);
                }

                if (new ElementalTrait(4).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(4).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(4), heroobject);
                }

                if (new ElementalTrait(8).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(8).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(8), heroobject);
                }

                if (new ElementalTrait(3).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(3).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(3), heroobject);
                }

                if (new ElementalTrait(2).AttackModifierAgainst(target.element) > 1)
                {
                    GraphicFunctions.ShowDamageAnimation4(target.transform, new ElementalTrait(2).color(), new Vector2(200, 200));
                    target.DamageEnemy(SkillPower(), new ElementalTrait(2), heroobject);
                }
            }
        }

        /*******************
         Pumpkin Bomb action function
        *******************/
        else if (skillname == "Pumpkin Bomb")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                // Pumpkin Bomb's SkillPower multiplier is 2 × 1.5 = 3, matched in SkillPower by
                // Contains.
                GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(1, 0.6f, 0), new Vector2(350, 350));
                target.DamageEnemy(SkillPower(), new ElementalTrait(3), heroobject);
            }
        }

        /*******************
         Rift action function
        *******************/
        else if (skillname == "Rift")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.blue, new Vector2(340, 340));
                // Rift's SkillPower multiplier is 2.85, matched in SkillPower by Contains.
                target.DamageEnemy(SkillPower(), new ElementalTrait(8), heroobject);
            }
        }

        /*******************
         Storm action function
        *******************/
        else if (skillname == "Storm")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.blue, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(2), heroobject);

                // Base chance 0.33, halved for mini-bosses, plus the owner's Spirit raised to
                // 0.333 and divided by 100. Example: Spirit 1000 gives about 9.98, so a normal
                // enemy faces about 0.43 and a mini-boss about 0.26.
                float chance = 0.33f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                // StatusEffectResisted returns true when the enemy resists, so the status is added
                // only when it returns false.
                if (!target.StatusEffectResisted(7, chance))
                {
                    target.AddStatusEffect(7);
                }
            }

            // After the enemy pass, every living hero in HeroList whose element trait is 6 or 2
            // gains one AGI_UP entry. The caster is included if its trait matches.
            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    if (h.element.trait == 6 || h.element.trait == 2)
                    {
                        h.statusEffects.Add(new StatusEffect(StatusEffect.AGI_UP));
                    }
                }
            }
        }

        /*******************
         Storm II action function
        *******************/
        else if (skillname == "Storm II")
        {
            // Storm II runs the same steps as Storm. Neither name has a SkillPower branch, so both
            // use multiplier 1. Cooldown gives Storm 3 but Storm II the default of 2.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.blue, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(2), heroobject);

                float chance = 0.33f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(7, chance))
                {
                    target.AddStatusEffect(7);
                }
            }

            foreach (HeroData h in PrimaryData.HeroList())
            {
                if (h.IsAlive())
                {
                    if (h.element.trait == 6 || h.element.trait == 2)
                    {
                        h.statusEffects.Add(new StatusEffect(StatusEffect.AGI_UP));
                    }
                }
            }
        }

        /*******************
         Roulette action function
        *******************/
        else if (skillname == "Roulette")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            // A 5% roll turns the hit onto a random living hero through DamageHero; otherwise a
            // random living enemy takes it. Both use a random element and SkillPower's Luck
            // formula: Luck 100 gives 5 + 100^0.8 ≈ 44.8 before multipliers. Roulette is excluded
            // from exponent scaling.
            if (PrimaryData.Rand.NextDouble() < 0.05)
            {
                HeroScript target = Battle.livingHeroes()[PrimaryData.Rand.Next(Battle.livingHeroes().Count)];
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.blue, new Vector2(200, 200));
                target.DamageHero(SkillPower(), ElementalTrait.RandomElement(), false);
            }
            else
            {
                EnemyScript target = Battle.livingEnemies()[PrimaryData.Rand.Next(Battle.livingEnemies().Count)];
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.magenta, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), ElementalTrait.RandomElement(), heroobject);
            }
        }

        /*******************
         Spider Swarm action function
        *******************/
        else if (skillname == "Spider Swarm")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            // Damage and the status-2 roll happen for the same enemy within one pass. The roll
            // uses base 0.33, halved for mini-bosses, plus the Spirit bonus. SkillPower's
            // multiplier for this name is 0.5.
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.green, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(7), heroobject);

                float chance = 0.33f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(2, chance))
                {
                    target.AddStatusEffect(2);
                }
            }
        }

        /*******************
         Sacred Light action function
        *******************/
        else if (skillname == "Sacred Light")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.yellow, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(5), heroobject);
            }
        }

        /*******************
         Toxic Breath action function
        *******************/
        else if (skillname == "Toxic Breath")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            // No damage is dealt. Base chance is 0.75, and a successful roll adds status 2 twice
            // to the same enemy. Example: Spirit 1000 against a normal enemy gives about 0.85, and
            // against a mini-boss about 0.475.
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.green, new Vector2(200, 200));

                float chance = 0.75f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(2, chance))
                {
                    target.AddStatusEffect(2);
                    target.AddStatusEffect(2);
                }
            }
        }

        /*******************
         Calming Breeze action function
        *******************/
        else if (skillname == "Calming Breeze")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            // Each enemy rolls once for status 6 at base 0.33. Afterwards every living hero, the
            // caster included, receives CooldownSkills(1, 1).
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                float chance = 0.33f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(6, chance))
                {
                    target.AddStatusEffect(6);
                }
            }

            foreach (HeroScript h in Battle.livingHeroes())
            {
                h.CooldownSkills(1, 1);
            }
        }

        /*******************
         Superior Intellect action function
        *******************/
        else if (skillname == "Superior Intellect")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                // Higher base of 0.66 than Calming Breeze's 0.33, with the same mini-boss halving
                // and Spirit bonus. The status is added only on an unresisted roll.
                float chance = 0.66f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(6, chance))
                {
                    target.AddStatusEffect(6);
                }
            }
        }

        /*******************
         Pulse Cannon action
        *******************/
        else if (skillname == "Pulse Cannon")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Only sets pulsing on the owner's HeroData. No attack or damage happens this turn.
            skillowner.pulsing = true;
        }

        /*******************
         Deadly Stare action function
        *******************/
        else if (skillname == "Deadly Stare")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            // Only sets hasDeadlyStare on the caster's HeroScript. Nothing is rolled against
            // enemies in this branch.
            heroobject.hasDeadlyStare = true;
        }

        /*******************
         Sweeping Strike action
        *******************/
        else if (skillname == "Sweeping Strike")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Attack");
            }

            // One Attack per living enemy with arguments 1 and 1.2. The list is taken once, when
            // the loop starts.
            foreach (EnemyScript enemy in Battle.livingEnemies())
            {
                heroobject.Attack(enemy, 1f, 1.2f);
            }
        }

        /*******************
         Roundhouse action
        *******************/
        else if (skillname == "Roundhouse")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Attack");
            }

            // Builds the attack multiplier as 1 / weapon NetOffense × boots Defense × 1.75, using
            // 1 for a null item. Example: weapon 50 and boots 20 give 0.7. No weapon and boots 20
            // give 35.
            double baseOff = 1;
            if (skillowner.weapon != null)
            {
                baseOff = skillowner.weapon.NetOffense().toDouble();
            }
            double baseD = 1;
            if (skillowner.boots != null)
            {
                baseD = skillowner.boots.Defense().toDouble();
            }
            float modifier = ((1 / (float)baseOff) * (float)baseD) * 1.75f;
            foreach (EnemyScript enemy in Battle.livingEnemies())
            {
                heroobject.Attack(enemy, modifier, 1.2f);
            }
        }

        /*******************
         Natural Morph action function
        *******************/
        else if (skillname == "Natural Morph")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            heroobject.turnsmorphed = 0;
            heroobject.originalSprite = heroobject.heroData.spriteSheetName;
            heroobject.morphSkillA = heroobject.heroData.Skill;
            heroobject.morphSkillB = heroobject.heroData.SkillB;

            // Rand.Next(6) yields 0 through 5, and each value has its own case, so one of the six
            // beasts is always chosen.
            int beast = PrimaryData.Rand.Next(6); //0 wolf, 4 lion, 5 butterfly
            switch (beast)
            {
                case 0:
                    heroobject.SetSprite("Wolf1");
                    heroobject.heroData.SetActiveSkill("Bite");
                    heroobject.heroData.SetPassiveSkill("Pack Animal");
                    break;
                case 1:
                    heroobject.SetSprite("Boar");
                    heroobject.heroData.SetActiveSkill("Tusks");
                    heroobject.heroData.SetPassiveSkill("Intimidating");
                    break;
                case 2:
                    heroobject.SetSprite("Spider");
                    heroobject.heroData.SetActiveSkill("Web");
                    heroobject.heroData.SetPassiveSkill("Poisoned Fangs");
                    break;
                case 3:
                    heroobject.SetSprite("Bear1");
                    heroobject.heroData.SetActiveSkill("Maul");
                    heroobject.heroData.SetPassiveSkill("Insulation");
                    break;
                case 4:
                    heroobject.SetSprite("Lion");
                    heroobject.heroData.SetActiveSkill("Roar");
                    heroobject.heroData.SetPassiveSkill("Courage");
                    break;
                case 5:
                    heroobject.SetSprite("Butterfly");
                    heroobject.heroData.SetActiveSkill("Calming Breeze");
                    heroobject.heroData.SetPassiveSkill("Wind Dancer");
                    break;

            }
            heroobject.heroData.Skill.setHeroObject(heroobject);
            if (heroobject.heroData.weapon != null)
            {
                heroobject.SetWeapon(heroobject.heroData.weapon.BattleImageName(), heroobject.heroData.weapon.ImageName(), Color.clear);
            }

            heroobject.heroData.CalculateStats();
        }

        /*******************
         Multi-Heal action
        *******************/
        else if (skillname == "Multi-Heal")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            // Each living hero is healed by a freshly computed SkillPower. The second argument is
            // false here, as with single-target Heal, while Soul to Flesh, Iron Wall and the
            // self-heals pass true.
            foreach (HeroScript h in Battle.livingHeroes())
            {
                h.HealHero(SkillPower(), false);
            }
        }

        /*******************
         Soul to Flesh
        *******************/
        else if (skillname == "Soul to Flesh")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            foreach (HeroScript h in Battle.livingHeroes())
            {
                // Each living hero heals by half of its own Spirit, not the caster's: Spirit 80
                // heals 40. The log line prints that same figure.
                Debug.Log("here "+(h.heroData.Spirit().toDouble()/2f));
                h.HealHero(new IdleNumber(h.heroData.Spirit().toDouble() / 2f), true);
            }
        }

        /*******************
         Howl action
        *******************/
        else if (skillname == "Howl")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                // No damage is dealt. One roll per enemy for status 1 at base 0.5, halved for
                // mini-bosses, plus the Spirit bonus.
                float chance = 0.5f;
                if(target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        /*******************
         Roar action function
        *******************/
        else if (skillname == "Roar")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.green, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(7), heroobject);
            }

            // The living list is fetched again after the damage pass, so the status rolls use the
            // battle state left by that damage. Base chance 0.5, halved for mini-bosses.
            foreach (EnemyScript target in Battle.livingEnemies())
            {
                float chance = 0.5f;
                if(target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(7, chance))
                {
                    target.AddStatusEffect(7);
                }
            }
        }

        /*******************
         Ghostly Wail action function
        *******************/
        else if (skillname == "Ghostly Wail")
        {
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                // Two independent rolls per enemy at base 0.37. Mini-bosses use a factor of 0.4
                // here instead of 0.5, giving 0.148 before the Spirit bonus. An enemy may receive
                // both statuses, one or neither.
                float chance = 0.37f;
                if (target.isMiniBoss)
                {
                    chance *= 0.4f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }

                chance = 0.37f;
                if (target.isMiniBoss)
                {
                    chance *= 0.4f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(7, chance))
                {
                    target.AddStatusEffect(7);
                }
            }
        }

        /*******************
         Electric Field action function
        *******************/
        else if (skillname == "Electric Field")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            foreach (EnemyScript target in Battle.livingEnemies())
            {
                GraphicFunctions.ShowDamageAnimation4(target.transform, Color.yellow, new Vector2(200, 200));
                target.DamageEnemy(SkillPower(), new ElementalTrait(4), heroobject);

                // Damage first, using SkillPower with Electric Field's 2.25 multiplier, then a
                // status-1 roll at base 0.3 with the usual mini-boss halving and Spirit bonus.
                float chance = 0.3f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        /*******************
         Iron Wall action function
        *******************/
        else if (skillname == "Iron Wall")
        {
            Battle.delayToNextAction = 2.5f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            // DEF_UP goes through the HeroScript's AddStatusEffect rather than straight onto the
            // HeroData list. The caster then heals a tenth of maximum health, for example 50 of
            // 500.
            heroobject.AddStatusEffect(new StatusEffect(StatusEffect.DEF_UP));
            heroobject.HealHero(new IdleNumber(heroobject.heroData.MaxHealth().toDouble()/10f), true);
            Battle.SetHeroHealthText();
        }

        /*******************
         Wall of Thorns action function
        *******************/
        else if (skillname == "Wall of Thorns")
        {
            Battle.delayToNextAction = 2.5f / PrimaryData.SpeedMultiplier;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();
            // Like Iron Wall, the WALL status is added through the HeroScript, and the delay is
            // 2.5 seconds divided by SpeedMultiplier.
            heroobject.AddStatusEffect(new StatusEffect(StatusEffect.WALL));
            Battle.SetHeroHealthText();
        }

        //show turns on status effects
        heroobject.SetHealthText();
    }

    /*******************
     Skill Action functions take a target enemy with a turn based system.
    *******************/
    //single target action, on enemies
    public void Process(EnemyScript target)
    {
        // Resolves skills aimed at one enemy, whether the target came from the player, the AI,
        // getTarget or the sole-enemy shortcut. Attack-based branches use Attack's bool result:
        // status rolls and side effects run only when it returns true. Several of those branches
        // leave Battle.delayToNextAction and CurrentState untouched here.
        turnsToCooldown = Cooldown();

        /*******************
         Heal action
        *******************/
        if (skillname == "Heal")
        {
            // Heals the enemy passed in by SkillPower. The 1.66-second delay is a fixed value not
            // divided by SpeedMultiplier.
            target.HealEnemy(new IdleNumber(SkillPower()));
            Battle.delayToNextAction = 1.66f;
            Battle.CurrentState = 4;

            if (!WeaponSkill)
            {
                if(!WeaponSkill)
                {
                    heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
                }
            }
            SoundEffectScript.PlayCastSpell();
        }

        /*******************
         Bash action
        *******************/
        else if (skillname == "Bash")
        {
            // Attack with 2 and 1.5. On a hit, status 1 rolls at base 0.5, halved for mini-bosses
            // and quartered for major bosses; both factors apply if both flags are set. The Spirit
            // bonus is added last. Example: Spirit 1000 against a major boss gives 0.125 + 0.1 ≈
            // 0.225.
            if (heroobject.Attack(target, 2, 1.5f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        else if (skillname == "Robotic Precision")
        {
            // Attack with 1 and 4. The empty body means the hit result is not used further.
            if (heroobject.Attack(target, 1, 4))
            {

            }
        }

        else if (skillname == "Scavenge")
        {
            // The static HeroScript.UsingScavenge flag is raised before the attack and is not
            // lowered in this class. Sharpshot, by contrast, resets its flag right after its own
            // attack.
            HeroScript.UsingScavenge = true;
            if (heroobject.Attack(target, 1, 1))
            {

            }
        }

        else if (skillname == "Thrust")
        {
            // Same pattern as Scavenge: the static UsingThrust flag is set before an Attack with 1
            // and 1, and it is not cleared here.
            HeroScript.UsingThrust = true;
            if (heroobject.Attack(target, 1, 1))
            {

            }
        }

        else if (skillname == "Blinding Blade")
        {
            if (heroobject.Attack(target, 1, 1.5f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(12, chance))
                {
                    target.AddStatusEffect(12);
                }
            }
        }

        else if (skillname == "Venemous Bite")
        {
            // The multiplier triples to 3 when the target already carries POISON. The check runs
            // before the attack, so this hit's own poison roll cannot raise its damage.
            float damage = 1;
            if (target.HasStatusEffect(StatusEffect.POISON))
            {
                damage *= 3;
            }
            if (heroobject.Attack(target, damage, 1.25f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(2, chance))
                {
                    target.AddStatusEffect(2);
                }
            }
        }

        else if (skillname == "Toxic Blade")
        {
            // The chance is computed once and used for both the status-2 and status-1 rolls. The
            // two outcomes are independent.
            if (heroobject.Attack(target, 1.25f, 1.25f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(2, chance))
                {
                    target.AddStatusEffect(2);
                }

                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        else if (skillname == "Sharpshot")
        {
            // usingSharpshot is raised only for this one Attack and lowered straight after, so
            // later attacks are unaffected. 100 is passed as Attack's second argument.
            heroobject.heroData.usingSharpshot = true;
            heroobject.Attack(target, 1, 100);
            heroobject.heroData.usingSharpshot = false;
        }

        else if (skillname == "Cuddle")
        {
            // Both rolls recompute the same chance: base 0.5, boss factors 0.5 and 0.25, plus the
            // Spirit bonus. Charm and stun can land together, singly or not at all.
            if (heroobject.Attack(target, 2, 1.25f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(6, chance))
                {
                    target.AddStatusEffect(6);
                }

                chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);

                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        else if (skillname == "Draining Blow")
        {
            if (heroobject.Attack(target, 2, 1.5f))
            {
                // Only after a hit, the caster heals HealingSkillMultiplier × CurrentBaseAttack /
                // 3. For example, 1.5 × 90 / 3 = 45.
                heroobject.HealHero(new IdleNumber(heroobject.heroData.HealingSkillMultiplier() * heroobject.heroData.CurrentBaseAttack().toDouble() / 3), true);
            }
        }

        else if (skillname == "Pumpkin Smash")
        {
            if (heroobject.Attack(target, 2, 1.5f))
            {
                // Marks the enemy with PumpkinSmashed on a hit and shows a two-second label. A
                // miss leaves the enemy unmarked.
                target.PumpkinSmashed = true;
                TextScript.ShowTempLabel("Pumpkin Smashed!", 2);
            }
        }

        else if (skillname == "Gaze")
        {
            // No damage is dealt. Three separate rolls for statuses 1, 6 and 7, each recomputed at
            // base 0.6, with gentler boss factors of 0.75 and 0.5. Example: a major boss with
            // Spirit 1000 gives 0.3 + 0.1 ≈ 0.4 per roll.
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            float chance = 0.6f;
            if (target.isMiniBoss)
            {
                chance *= 0.75f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.5f;
            }
            chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(1, chance))
            {
                target.AddStatusEffect(1);
            }

            chance = 0.6f;
            if (target.isMiniBoss)
            {
                chance *= 0.75f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.5f;
            }
            chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(6, chance))
            {
                target.AddStatusEffect(6);
            }

            chance = 0.6f;
            if (target.isMiniBoss)
            {
                chance *= 0.75f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.5f;
            }
            chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(7, chance))
            {
                target.AddStatusEffect(7);
            }
        }

        else if (skillname == "Blood Drain")
        {
            // Attack with 1.1 and 1.5. On a hit the caster heals by the same formula as Draining
            // Blow, then status 5 rolls at base 0.8 with boss factors 0.75 and 0.5. A resisted
            // roll shows a label.
            if (heroobject.Attack(target, 1.1f, 1.5f))
            {
                heroobject.HealHero(new IdleNumber(heroobject.heroData.HealingSkillMultiplier() * heroobject.heroData.CurrentBaseAttack().toDouble() / 3), true);
                float chance = 0.8f;
                if (target.isMiniBoss)
                {
                    chance *= 0.75f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(5, chance))
                {
                    target.AddStatusEffect(5);
                }
                else
                {
                    TextScript.ShowTempLabel("Bleed resisted!", 1.5f);
                }
            }
        }

        /*******************
         Beast
        *******************/
        else if (skillname == "Web")
        {
            // Base 0.8 with boss factors 0.75 and 0.5, plus the Spirit bonus. A resisted roll
            // shows a label instead of passing silently.
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;

            float chance = 0.8f;
            if (target.isMiniBoss)
            {
                chance *= 0.75f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.5f;
            }
            chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(1, chance))
            {
                target.AddStatusEffect(1);
            }
            else
            {
                TextScript.ShowTempLabel("Stun resisted!", 1.5f);
            }
        }

        /*******************
         Guardian
        *******************/
        else if (skillname == "Shield Bash")
        {
            // Multiplier = shield Defense / weapon NetOffense × 2, using 1 for a null item. Shield
            // 60 with weapon 40 gives 3. No shield with weapon 40 gives 0.05. The stun roll
            // follows only on a hit.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            double baseOff = 1;
            if (skillowner.weapon != null)
            {
                baseOff = skillowner.weapon.NetOffense().toDouble();
            }
            double baseD = 1;
            if (skillowner.shield != null)
            {
                baseD = skillowner.shield.Defense().toDouble();
            }
            float damage = ((1 / (float)baseOff) * (float)baseD)*2;
            if (heroobject.Attack(target, damage, 1.5f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(1, chance))
                {
                    target.AddStatusEffect(1);
                }
            }
        }

        else if (skillname == "Body Blow")
        {
            // Multiplier = owner FlatDefense / weapon NetOffense, with no doubling. Defense 200
            // with weapon 50 gives 4. With no weapon, the raw FlatDefense is used.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            double baseOff = 1;
            if (skillowner.weapon != null)
            {
                baseOff = skillowner.weapon.NetOffense().toDouble();
            }
            double baseD = skillowner.FlatDefense().toDouble();
            float damage = ((1 / (float)baseOff) * (float)baseD);
            if (heroobject.Attack(target, damage, 1.25f))
            {
            }
        }

        else if (skillname == "Greedy Gouge")
        {
            // Multiplier = gold collected this run raised to 0.6, divided by weapon NetOffense.
            // 10,000 gold gives about 251, so a weapon of 50 makes it about 5.0. Zero gold gives a
            // multiplier of 0.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            double baseOff = 1;
            if (skillowner.weapon != null)
            {
                baseOff = skillowner.weapon.NetOffense().toDouble();
            }
            double gp = PrimaryData._currentRunGold.toDouble();
            float damage = ((1 / (float)baseOff) * (float)Math.Pow(gp,0.6));
            if (heroobject.Attack(target, damage, 1.5f))
            {
            }
        }

        /*******************
         Beast
        *******************/
        else if (skillname == "Bone Throw")
        {
            // Damage equals the owner's current health, read before the self-cost, so a hero at
            // 250 of 300 HP deals 250 and then takes 50. The cost is a sixth of maximum health,
            // with a floor of 1.
            double bDamage = skillowner.currentHealth.toDouble();
            GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(0.5f, 0.5f, 0.5f), new Vector2(330, 330));
            target.DamageEnemy(new IdleNumber(bDamage), new ElementalTrait(1), heroobject);
            IdleNumber cost = new IdleNumber(skillowner.MaxHealth().GetDividedBy(6));
            if(!cost.IsGreaterThanOrEqualTo(1))
            {
                cost = new IdleNumber(1);
            }
            heroobject.DamageHero(cost, new ElementalTrait(1), false);

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();
            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
        }

        else if (skillname == "Charm")
        {
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            float chance = 0.6f;
            if (target.isMiniBoss)
            {
                chance *= 0.5f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.25f;
            }
            // Charm's bonus comes from the owner's Charm stat, not Spirit. The base is 0.6, with
            // boss factors 0.5 and 0.25.
            chance += (float)(Math.Pow(skillowner.Charm().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(6, chance))
            {
                target.AddStatusEffect(6);
            }
            else
            {
                TextScript.ShowTempLabel("Charms resisted!", 1.5f);
            }
        }

        else if (skillname == "Mark Target")
        {
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            // Base 0.66 for status 9, with boss factors 0.5 and 0.25 and the Spirit bonus. A
            // resisted roll shows a label.
            float chance = 0.66f;
            if (target.isMiniBoss)
            {
                chance *= 0.5f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.25f;
            }
            chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(9, chance))
            {
                target.AddStatusEffect(9);
            }
            else
            {
                TextScript.ShowTempLabel("Mark resisted!", 1.5f);
            }
        }

        /*******************
         Monster
        *******************/
        else if (skillname == "Mating Call")
        {
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            // The first roll is for status 6 at base 0.4. Only when that is resisted does a second
            // roll for status 2 at base 0.6 follow. Both use Charm for the bonus, and the label
            // appears only when both are resisted.
            float chance = 0.4f;
            if (target.isMiniBoss)
            {
                chance *= 0.5f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.25f;
            }
            chance += (float)(Math.Pow(skillowner.Charm().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(6, chance))
            {
                target.AddStatusEffect(6);
            }
            else
            {
                chance = 0.6f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                if (target.isMajorBoss)
                {
                    chance *= 0.25f;
                }
                chance += (float)(Math.Pow(skillowner.Charm().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(2, chance))
                {
                    target.AddStatusEffect(2);
                }
                else
                {
                    TextScript.ShowTempLabel("Mating attempt resisted!", 1.5f);
                }
            }
        }
        else if (skillname == "Pickpocket")
        {
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            // An enemy already robbed only gets a label. Otherwise a 60% roll marks it stolen and
            // calls GetLoot, so each enemy can be robbed at most once.
            if(target.stolen)
            {
                TextScript.ShowTempLabel("Item already stolen...", 2.5f);
            }
            else if (PrimaryData.Rand.NextDouble() < 0.6)
            {
                target.stolen = true;
                TextScript.ShowTempLabel("Item stolen!", 2.5f);
                target.GetLoot();
            }
            else
            {
                TextScript.ShowTempLabel("Steal attempt not successful.", 2.5f);
            }
        }

        /*******************
         Beast
        *******************/
        else if (skillname == "Bite")
        {
            // Unlike Bash, there is no major-boss factor: the status-5 roll is base 0.5, halved
            // for mini-bosses, plus the Spirit bonus.
            if (heroobject.Attack(target, 2, 1.5f))
            {
                float chance = 0.5f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(5, chance))
                {
                    target.AddStatusEffect(5);
                }
            }
        }

        else if (skillname == "Maul")
        {
            // Attack with 3 and 1.5. The status-5 roll is base 0.3, halved for mini-bosses, with
            // no major-boss factor.
            if (heroobject.Attack(target, 3, 1.5f))
            {
                float chance = 0.3f;
                if (target.isMiniBoss)
                {
                    chance *= 0.5f;
                }
                chance += (float)(Math.Pow(skillowner.Spirit().toDouble(), 0.333) / 100);
                if (!target.StatusEffectResisted(5, chance))
                {
                    target.AddStatusEffect(5);
                }
            }
        }

        else if (skillname == "Tusks")
        {
            // Two attacks at 1.25 each. The second happens whether or not the first hits.
            heroobject.Attack(target, 1.25f, 1.25f);
            heroobject.Attack(target, 1.25f, 1.25f);
        }

        else if (skillname == "Display of Strength")
        {
            // Three attacks at 1 and 1, each independent of the others' results.
            heroobject.Attack(target, 1, 1);
            heroobject.Attack(target, 1, 1);
            heroobject.Attack(target, 1, 1);
        }

        /*******************
         Wolf
        *******************/
        else if (skillname == "Flame Toss")
        {
            // Deals SkillPower directly through DamageEnemy with trait 2, bypassing Attack, so no
            // hit roll gates the damage. Flame Toss uses multiplier 2 × 1.33 = 2.66. Incinerate
            // follows the same path, but its SkillPower is the owner's MaxMana.
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(1f, 0.5f, 0), new Vector2(330, 330));
            target.DamageEnemy(SkillPower(), new ElementalTrait(2), heroobject);
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
        }

        else if (skillname == "Incinerate")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(1f, 0.5f, 0), new Vector2(330, 330));
            target.DamageEnemy(SkillPower(), new ElementalTrait(2), heroobject);
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
        }

        else if (skillname == "Sever")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(0, 0, 0), new Vector2(330, 330));
            // Passes half the target's current health to DamageEnemy, or an eighth when the
            // enemy's GameObject name contains "Malus". An enemy at 1000 HP yields 500 or 125.
            if (target.name.Contains("Malus"))
            {
                target.DamageEnemy(new IdleNumber(target.currentHealth.toDouble() / 8), new ElementalTrait(6), heroobject);
            }
            else
            {
                target.DamageEnemy(new IdleNumber(target.currentHealth.toDouble() / 2), new ElementalTrait(6), heroobject);
            }
            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
        }

        else if (skillname == "Acidic Spray")
        {
            Battle.delayToNextAction = 2f / PrimaryData.SpeedMultiplier;
            GraphicFunctions.ShowDamageAnimation4(target.transform, new Color(0, 0.75f, 0f), new Vector2(330, 330));
            target.DamageEnemy(SkillPower(), new ElementalTrait(7), heroobject);

            float chance = 0.8f;
            if (target.isMiniBoss)
            {
                chance *= 0.5f;
            }
            if (target.isMajorBoss)
            {
                chance *= 0.25f;
            }
            // Acidic Spray's weakness roll is base 0.8 with boss factors 0.5 and 0.25, and uses
            // Charm rather than Spirit for the bonus. Its damage is SkillPower with multiplier 2.
            chance += (float)(Math.Pow(skillowner.Charm().toDouble(), 0.333) / 100);
            if (!target.StatusEffectResisted(7, chance))
            {
                target.AddStatusEffect(7);
            }
            else
            {
                TextScript.ShowTempLabel("Weakness resisted!", 1.5f);
            }

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();

            Battle.CurrentState = 4;
        }
        // Runs after every branch, and also for names without one, so the caster's status display
        // is refreshed after any use.
        heroobject.SetHealthText();
    }

    /// <summary>
    /// Multiplies a per-name factor by (1 + bonus) for each equipped item's prefix and suffix, then
    /// by the scaling factor. That product multiplies 5 + Spirit^0.55 + Intelligence^0.55, floored
    /// at 1. Example: Spirit and Intelligence 100, factor 1, no bonuses or scaling, gives 5 + 12.59
    /// + 12.59 ≈ 30.18.
    /// </summary>
    public IdleNumber SkillPower()
    {
        double powerScaling = 1;
        // The gem skill uses SkillPowerB and any other skill uses SkillPowerA. Scaling applies
        // only to power-scalable actives with a level above 1. The factor (level × 0.66)^3.7 gives
        // about 2.79 at level 2 and 12.5 at level 3. Levels from just above 1 up to about 1.52
        // give a factor below 1, for example about 0.42 at 1.2.
        if (isGemSkill())
        {
            if (isPowerScalable() && skillowner.SkillPowerB > 1)
            {
                powerScaling = Math.Pow(skillowner.SkillPowerB * 0.66, 3.7);
            }
        }
        else
        {
            if (isPowerScalable() && skillowner.SkillPowerA > 1)
            {
                powerScaling = Math.Pow(skillowner.SkillPowerA * 0.66, 3.7);
            }
        }

        // Names without a branch below keep 1. Several checks use Contains rather than equality,
        // so a name such as "Machine, Recharger" matches the "Recharger" test.
        double multiplier = 1;

        if (skillname == "Heal")
        {
            multiplier = 2 + skillowner.HealingSkillMultiplier();
        }
        else if (skillname == "Mechanical Repair")
        {
            multiplier = skillowner.HealingSkillMultiplier() * 1.5f;
        }
        else if (skillname == "Flame Toss")
        {
            multiplier = (2 * 1.33f);
        }
        else if (skillname == "Acidic Spray")
        {
            multiplier = 2;
        }
        else if (skillname == "Multi-Heal")
        {
            multiplier = 0.5f * skillowner.HealingSkillMultiplier();
        }
        else if (skillname == "Nature's Blessing")
        {
            multiplier = 0.1f * skillowner.HealingSkillMultiplier();
        }
        else if (skillname.Contains("Recharger"))
        {
            multiplier = 0.2f * skillowner.HealingSkillMultiplier();
        }
        else if(skillname.Contains("Chi"))
        {
            // Returns before equipment bonuses and scaling, so Chi's value is exactly the owner's
            // MaxMana. Incinerate below does the same.
            return new IdleNumber(skillowner.MaxMana());
        }
        else if (skillname.Contains("Ghostly Energy"))
        {
            multiplier = (2 * 0.04f);
        }
        else if (skillname.Contains("Sacred Light"))
        {
            multiplier = (1.5f);
        }
        else if (skillname.Contains("Rift"))
        {
            multiplier = 2.85f;
        }
        else if (skillname.Contains("Electric Field"))
        {
            multiplier = 2.25f;
        }
        else if (skillname.Contains("Pumpkin Bomb"))
        {
            multiplier = (2 * 1.5f);
        }
        else if(skillname == "Spider Swarm")
        {
            multiplier = (2*0.25f);
        }
        else if (skillname == "Roar")
        {
            multiplier = (2*0.25f);
        }
        else if (skillname == "Calming Breeze")
        {
            multiplier = (2 * 0.025f);
        }
        else if (skillname == "Incinerate")
        {
            return new IdleNumber(skillowner.MaxMana().toDouble());
        }

        // Bonuses compound rather than add. Two items each carrying a 10% prefix give 1.1 × 1.1 =
        // 1.21.
        foreach(Item i in skillowner.AllEquipment())
        {
            multiplier *= (1 + i.prefixSkillPowerBonus());
            multiplier *= (1 + i.suffixSkillPowerBonus());
        }
        multiplier *= powerScaling;

        if (skillname == "Roulette")
        {
            // Roulette replaces the Spirit and Intelligence part with 5 + Luck^0.8. Luck 100 gives
            // about 44.8 before the multiplier, and the result is floored at 1.
            return new IdleNumber(Math.Max(1,(5 + Math.Pow(skillowner.Luck().toDouble(), 0.8)) * multiplier));
        }

        // The floor of 1 means even a tiny multiplier still yields something. Calming Breeze's
        // 0.05 on stats of 100 gives 30.18 × 0.05 ≈ 1.51.
        return new IdleNumber(Math.Max(1, (5 + Math.Pow(skillowner.Spirit().toDouble(), 0.55) + Math.Pow(skillowner.Intelligence().toDouble(), 0.55)) * multiplier));
    }

    //single target action, on heroes
    public void Process(HeroScript target)
    {
        // Resolves skills aimed at one hero. Only three names have branches, but the cooldown
        // reset above and the health-text refresh below happen for any name.
        turnsToCooldown = Cooldown();

        /*******************
         Heal action
        *******************/
        if (skillname == "Heal")
        {
            // Heals by SkillPower with multiplier 2 + HealingSkillMultiplier. The delay is a fixed
            // 1.66 seconds.
            target.HealHero(SkillPower(), false);
            Battle.CurrentState = 4;
            Battle.delayToNextAction = 1.66f;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }
            SoundEffectScript.PlayCastSpell();
        }

        else if (skillname == "Mechanical Repair")
        {
            // Only a target with element trait 4 is healed. Any other target gets a label instead,
            // and the cooldown set at the top of this method still applies.
            if (target.heroData.element.trait == 4)
            {
                target.HealHero(SkillPower(), true);
            }
            else
            {
                TextScript.ShowTempLabel("Unable to repair target!", 1.25f);
            }
            Battle.CurrentState = 4;
            Battle.delayToNextAction = 1.66f;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();
        }

        else if (skillname == "Advanced Medicine")
        {
            // Same poison and stun removal as Horn's Enchantment, applied to one hero. Poison is
            // kept while the poison timeline is active, and the index steps back after each
            // removal.
            for (int i = 0; i < target.heroData.statusEffects.Count; i++)
            {
                if ((target.heroData.statusEffects[i].effectNumber == StatusEffect.POISON && !AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON)) || target.heroData.statusEffects[i].effectNumber == StatusEffect.STUN)
                {
                    target.heroData.statusEffects.RemoveAt(i);
                    i--;
                }
            }
            // This label appears whether or not any entry was removed.
            TextScript.ShowTempLabel(target.heroData.characterName + " has been cured!", 1.5f);
            Battle.CurrentState = 4;
            Battle.delayToNextAction = 1.66f;

            if (!WeaponSkill)
            {
                heroobject.transform.GetComponent<Animator>().SetTrigger("Spell1");
            }

            SoundEffectScript.PlayCastSpell();
        }

        //show turns on status effects
        heroobject.SetHealthText();
    }

    /// <summary>
    /// Number of turns the skill waits after use. Process writes it into turnsToCooldown, and
    /// Description shows it in tooltips. Only the names listed here differ from the default of 2.
    /// </summary>
    public int Cooldown()
    {
        switch (skillname)
        {
            case "Soul Cyclone":
                return 3;
            case "Raise the Dead":
                return 4;
            case "Firey Breath":
                return 3;
            case "Incinerate":
                return 4;
            case "Sever":
                return 3;
            case "Holiday Cheer":
                return 3;
            case "Calming Breeze":
                return 3;

            // These three party-wide buffs carry the longest cooldowns, from 6 to 10 turns.
            case "Call to Arms":
                return 10;
            case "Song of Heroes":
                return 7;
            case "Phantom Images":
                return 6;

            case "Storm":
                return 3;
            case "Roundhouse":
                return 3;
            case "Pickpocket":
                return 5;
            case "Terrain Advantage":
                return 4;
            case "Heal":
                return 3;
        }

        //everything else has a 2 turn cooldown
        return 2;
    }
}
