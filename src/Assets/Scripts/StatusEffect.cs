/*
 * Represents one status effect on a character: an integer type code taken from the constants, a
 * display name, an icon sprite, a tint and a per-turn removal chance. The constructor maps the
 * code to a sprite name and loads the icon once. AddTurn advances an internal turn counter, and
 * RemovalChance reads that counter to decide how likely the effect is to end, so its result
 * changes only as AddTurn is called.
 */
using UnityEngine;

public class StatusEffect
{

    public int effectNumber;
    public string effectName;

    public const int STUN = 1;
    public const int POISON = 2;
    public const int STR_UP = 3;
    public const int AGI_UP = 4;
    public const int BLEED = 5;
    public const int CHARM = 6;
    public const int STR_DOWN = 7;
    public const int RAGE = 8;
    public const int MARKED = 9;
    public const int XP_UP = 10;
    public const int GOLD_UP = 11;
    public const int BLINDNESS = 12;
    public const int DEF_UP = 13;
    public const int WALL = 14;
    public const int HOLIDAY_CHEER = 15;
    public const int SONG_OF_HEROES = 16;
    public const int PHANTOM_IMAGE = 17;


    /// <summary>
    /// Counts AddTurn calls since construction. Apart from the effect type and one timeline check,
    /// RemovalChance depends on this counter alone.
    /// </summary>
    private int turnsHad = 0;
    Sprite effectImage;
    /// <summary>
    /// effectName here is the sprite file name under Icons/StatusEffects, which is why several
    /// buffs share StatusArrowUp; EffectName supplies readable labels for those. A number outside
    /// the constants leaves effectName null.
    /// </summary>
    public StatusEffect(int number)
    {
        effectNumber = number;
        switch (number)
        {
            case STUN:
                effectName = "Stun";
                break;
            case BLEED:
                effectName = "Bleeding";
                break;
            case POISON:
                effectName = "Poison";
                break;
            case CHARM:
                effectName = "Charm";
                break;
            case STR_UP:
                effectName = "StatusArrowUp";
                break;
            case AGI_UP:
                effectName = "StatusArrowUp";
                break;
            case STR_DOWN:
                effectName = "StatusArrowDown";
                break;
            case RAGE:
                effectName = "Rage";
                break;
            case MARKED:
                effectName = "Marked";
                break;
            case XP_UP:
                effectName = "ExperienceUp";
                break;
            case GOLD_UP:
                effectName = "GoldUp";
                break;
            case BLINDNESS:
                effectName = "Blind";
                break;
            case DEF_UP:
                effectName = "StatusArrowUp";
                break;
            case WALL:
                effectName = "StatusArrowUp";
                break;
            case HOLIDAY_CHEER:
                effectName = "Cheer";
                break;
            case SONG_OF_HEROES:
                effectName = "StatusArrowUp";
                break;
            case PHANTOM_IMAGE:
                effectName = "StatusArrowUp";
                break;
        }
        effectImage = Resources.Load<Sprite>("Icons/StatusEffects/" + effectName);
    }

    public Sprite Image()
    {
        return effectImage;
    }

    /// <summary>
    /// Returns a chance-like value for each type. Timed buffs return 0 until their turn limit is
    /// passed, then 1: Phantom Image ends after more than 3 turns and Wall after more than 2.
    /// Defense Up returns 1 from its first counted turn. At zero turns it falls through to the
    /// general checks and gets 0 from the under-two-turns rule.
    /// </summary>
    public float RemovalChance()
    {

        if (effectNumber == PHANTOM_IMAGE)
        {
            if(turnsHad > 3)
            {
                return 1;
            }
            return 0;
        }
        if (effectNumber == HOLIDAY_CHEER)
        {
            if(turnsHad > 5)
            {
                return 1;
            }
            return 0;
        }
        if (effectNumber == SONG_OF_HEROES)
        {
            if(turnsHad > 4)
            {
                return 1;
            }
            return 0;
        }
        if (effectNumber == DEF_UP)
        {
            if(turnsHad > 0)
            {
                return 1;
            }
        }
        if (effectNumber == WALL)
        {
            if(turnsHad > 2)
            {
                return 1;
            }
            return 0;
        }


        // With the poison timeline active, poison always returns 0 here, before the turn-based
        // growth below can apply.
        if (effectNumber == POISON && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_POISON))
        {
            return 0;
        }

        if (effectNumber == XP_UP || effectNumber == GOLD_UP)
        {
            return 0;
        }

        // Every type that reaches this point keeps at least two turns. Experience Up and Gold Up
        // are already handled above and always return 0.
        if (turnsHad < 2)
        {
            return 0;
        }


        // Float division makes the chance grow by 0.1 per turn: at 3 turns poison gives 0.2 + 0.3
        // = 0.5, and at 9 turns it gives 1.1, which is above 1.
        if (effectNumber == POISON)
        {
            return 0.2f + (turnsHad / 10f);
        }

        if (effectNumber == BLEED)
        {
            return 0.2f + (turnsHad / 10f);
        }

        if (effectNumber == STUN)
        {
            return 0.33f + (turnsHad / 10f);
        }

        if (effectNumber == CHARM)
        {
            return 0.33f;
        }

        // Blindness grows half as fast: 4 turns gives 0.1 + 0.2 = 0.3.
        if (effectNumber == BLINDNESS)
        {
            return 0.1f + (turnsHad / 20f);
        }


        if (effectNumber == STR_UP)
        {
            if (turnsHad < 6)
            {
                return 0;
            }
            return 1;
        }

        if (effectNumber == STR_DOWN)
        {
            if(turnsHad < 3)
            {
                return 0;
            }
            return 1;
        }

        if (effectNumber == AGI_UP)
        {
            if (turnsHad < 6)
            {
                return 0;
            }
            return 1;
        }


        if (effectNumber == RAGE)
        {
            if (turnsHad < 5)
            {
                return 0;
            }
            return 1;
        }


        if (effectNumber == MARKED)
        {
            if (turnsHad < 5)
            {
                return 0;
            }
            return 1;
        }

        // Every constant is handled above, so only a number outside the constants reaches this
        // 0.5.
        return 0.5f;
    }


    public void AddTurn()
    {
        turnsHad++;
    }

    /// <summary>
    /// Gives readable labels for codes whose effectName is an icon name; other codes return
    /// effectName unchanged. Code 17 instead writes "Phantom Image" into effectName and returns it,
    /// so the field keeps that label afterwards. The sprite was already loaded in the constructor,
    /// so the icon is unaffected.
    /// </summary>
    public string EffectName()
    {
        switch (effectNumber)
        {
            case 3:
                return "Strength Up";
            case 4:
                return "Agility Up";
            case 7:
                return "Strength Down";
            case 10:
                return "Experience Up";
            case 11:
                return "Gold Up";
            case DEF_UP:
                return "Defense Up";
            case 14:
                return "Wall";
            case 15:
                return "Holiday Cheer";
            case 16:
                return "Song of Heroes";
            case 17:
                effectName = "Phantom Image";
                break;
        }
        return effectName;
    }

    /// <summary>
    /// Marked, Experience Up, Gold Up and Phantom Image have no branch and get white.
    /// </summary>
    public Color color()
    {
        if (effectNumber == STUN)
        {
            return Color.yellow;
        }

        if (effectNumber == POISON)
        {
            return Color.green;
        }

        if (effectNumber == STR_UP)
        {
            return Color.green;
        }

        if (effectNumber == AGI_UP)
        {
            return Color.yellow;
        }

        if (effectNumber == BLEED)
        {
            return Color.red;
        }

        if (effectNumber == CHARM)
        {
            return Color.red;
        }

        if (effectNumber == STR_DOWN)
        {
            return Color.green;
        }

        if (effectNumber == RAGE)
        {
            return Color.red;
        }

        if (effectNumber == BLINDNESS)
        {
            return new Color(0, 0, 0.7f);
        }
        if (effectNumber == DEF_UP)
        {
            return new Color(0.5f, 0.5f, 0.5f);
        }
        if (effectNumber == WALL)
        {
            return new Color(0.5f, 1f, 0.5f);
        }
        if (effectNumber == HOLIDAY_CHEER)
        {
            return new Color(0.5f, 1f, 0.5f);
        }
        if (effectNumber == SONG_OF_HEROES)
        {
            return Color.cyan;
        }
        return Color.white;
    }

}
