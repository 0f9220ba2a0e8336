/*
 * Holds the game's area IDs and the rules for each area: how many stages it has, how much extra
 * enemy HP it adds, which name it shows and which background it uses. All state is static. The
 * level field names the current area, and totalLevels and sublevelsPerLevel hold its stage limits,
 * so every caller reads the same values. Most results grow with PrimaryData.timesDimensionWarped,
 * through DimensionAddition and DimensionLevelCountAddition. SetLevel(int), called on a component
 * instance, stores the area, swaps the background sprite of its Image and then fills the stage
 * limits through SetLevelData, while the static query methods can run at any time.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Must sit on an object that carries a UI Image, because SetLevel fetches that component and
/// replaces its sprite.
/// </summary>
public class Level : MonoBehaviour {

	//General Area levels
	public const int FOREST2 = 1;
	/// <summary>
	/// The area IDs from here down to DW_BOSS are all distinct, running 1 through 23. The switch
	/// statements below rely on that, and 0 or any other value falls to each method's default case.
	/// </summary>
	public const int FOREST_SUBBOSS = 2;
	public const int FOREST_SUBBOSS_2 = 3;
	public const int GRAVEYARD = 4;
	public const int GRAVEYARD_SUBBOSS = 5;
	public const int GRAVEYARD_SUBBOSS_2 = 6;
	public const int FACTORY = 7;
	public const int FACTORY_SUBBOSS = 8;
	public const int FACTORY_SUBBOSS_2 = 9;
	public const int MUSHROOM = 10;
	public const int MUSHROOM_SUBBOSS = 11;
	public const int MUSHROOM_SUBBOSS_2 = 12;
	public const int VOLCANO = 13;
	public const int VOLCANO_SUBBOSS = 14;
	public const int VOLCANO_SUBBOSS_2 = 15;
	/// <summary>
	/// DRAGON has no mini-boss IDs and no case in BossBeaten.
	/// </summary>
	public const int DRAGON = 16;
	/// <summary>
	/// ENDLESSDUNGEON has a name, a background and stage limits, but no case in TotalLevels or
	/// LevelAddition, so those return 1 and 0 for it.
	/// </summary>
	public const int ENDLESSDUNGEON = 17;
	public const int LAKE = 18;
    public const int SPACE = 19;
    public const int CASTLE = 20;
    public const int LAKE_SUBBOSS = 21;
    public const int LAKE_SUBBOSS_2 = 22;
    /// <summary>
    /// DW_BOSS is a single-stage fight but is not counted by isMiniBoss.
    /// </summary>
    public const int DW_BOSS = 23;

    /// <summary>
    /// Current area ID, shared by every instance and every static method. It starts at 0, which
    /// matches no area until SetLevel(int) stores one.
    /// </summary>
    public static int level;
	/// <summary>
	/// Stages per level of the current area. SetLevelData sets it to 1 for single-fight areas and
	/// to 10 for the others.
	/// </summary>
	public static int sublevelsPerLevel = 10;
	/// <summary>
	/// Stage count of the current area. SetLevelData writes it, and so does TotalLevels as a side
	/// effect, so an overworld query can overwrite the value for the area being played.
	/// </summary>
	public static int totalLevels = 10;
	/// <summary>
	/// Reset to 1 every time the private SetLevel runs.
	/// </summary>
	public static int currentHighest = 1;

	/// <summary>
	/// True only for the twelve *_SUBBOSS and *_SUBBOSS_2 IDs of the forest, graveyard, factory,
	/// mushroom, volcano and lake regions. DW_BOSS, DRAGON and the main areas return false.
	/// </summary>
	public static bool isMiniBoss()
	{
		return level == FOREST_SUBBOSS || level == FOREST_SUBBOSS_2 ||
		  level == GRAVEYARD_SUBBOSS || level == GRAVEYARD_SUBBOSS_2 ||
		  level == MUSHROOM_SUBBOSS || level == MUSHROOM_SUBBOSS_2 ||
		  level == FACTORY_SUBBOSS || level == FACTORY_SUBBOSS_2 ||
		  level == VOLCANO_SUBBOSS || level == VOLCANO_SUBBOSS_2 ||
		  level == LAKE_SUBBOSS || level == LAKE_SUBBOSS_2;
	}
	/// <summary>
	/// Flat enemy HP bonus of 100 per warp, truncated by the int cast. For example, 2 warps give
	/// 200 and 0 warps give 0.
	/// </summary>
	private static int DimensionAddition()
	{
		return (int)(100 * PrimaryData.timesDimensionWarped);
	}
	/// <summary>
	/// Extra stages per warp, 3 each, truncated by the int cast. It lengthens the areas and also
	/// serves as a multiplier in LevelAddition. For example, 2 warps give 6.
	/// </summary>
	public static int DimensionLevelCountAddition()
	{
		return (int)(3 * PrimaryData.timesDimensionWarped);
	}
	//For the levels portion of the overworld map
	public static int TotalLevels(int lvl)
	{
		// Returns an area's stage count and also stores it in the static totalLevels; CASTLE with
		// 1 warp gives 30 + 3 = 33. Sub-boss IDs, DW_BOSS, ENDLESSDUNGEON and unknown IDs reach
		// default, which returns 1 and leaves totalLevels as it was.
		switch (lvl)
		{
			// The base counts here match those in SetLevelData and are one less than the
			// thresholds in BossBeaten, so a change to one table needs the same change in the
			// other two.
			case FOREST2:
                return totalLevels = 10 + DimensionLevelCountAddition();
			case GRAVEYARD:
				return totalLevels = 10 + DimensionLevelCountAddition();
			case FACTORY:
				return totalLevels = 15 + DimensionLevelCountAddition();
			case MUSHROOM:
				return totalLevels = 20 + DimensionLevelCountAddition();
			case VOLCANO:
				return totalLevels = 25 + DimensionLevelCountAddition();
			case DRAGON:
				return totalLevels = 50 + DimensionLevelCountAddition();
			case LAKE:
				return totalLevels = 25 + DimensionLevelCountAddition();
            case SPACE:
				return totalLevels = 50 + DimensionLevelCountAddition();
            case CASTLE:
                return totalLevels = 30 + DimensionLevelCountAddition();
            default:
				return 1;
		}
	}
	//Added to BaseEnemyHp to scale up enemies a certain amount per level
	public static int LevelAddition()
	{
		// Reads the stored current area, so the result depends on SetLevel having already run.
		return LevelAddition(level);
	}
	//Added to BaseEnemyHp to scale up enemies a certain amount per level
	public static int LevelAddition(int lvl)
	{
		// Each bonus is a regional base, plus a multiple of the extra-stage count, plus the flat
		// warp bonus. With 1 warp, FACTORY gives 50 + 3*2 + 100 = 156. IDs with no case, such as
		// ENDLESSDUNGEON, get 0.
		switch (lvl)
		{
			case FOREST2:
                int addition = DimensionAddition();
                // In the first ten forest stages the warp bonus is scaled by currentLevel/10 so it
                // ramps in. With 1 warp at stage 4, this gives 100 / (10f / 4) = 100 / 2.5 = 40.
                // From stage 11 the full bonus applies, and with no warps the check is skipped. A
                // currentLevel of 0 makes the divisor infinite, so the bonus is 0.
                if (addition > 0 && PrimaryData.currentLevel <= 10)
                {
                    addition = (int)(DimensionAddition() / (10f / PrimaryData.currentLevel));
                }
                return addition;
			case FOREST_SUBBOSS:
				return DimensionAddition();
			case FOREST_SUBBOSS_2:
                return DimensionAddition();
			case GRAVEYARD:
                // Reuses the addition local declared under FOREST2, because all switch sections
                // share one scope. The graveyard ramps the same way as the forest.
                addition = DimensionAddition();
                if (addition > 0 && PrimaryData.currentLevel <= 10)
                {
                    addition = (int)(DimensionAddition() / (10f / PrimaryData.currentLevel));
                }
                return addition;
			case GRAVEYARD_SUBBOSS:
				// The graveyard sub-bosses get no ramp and add the extra-stage count once, so 1
				// warp gives 3 + 100 = 103.
				return DimensionLevelCountAddition() + DimensionAddition();
			case GRAVEYARD_SUBBOSS_2:
				return DimensionLevelCountAddition() + DimensionAddition();
			case FACTORY:
				return 50 + DimensionLevelCountAddition() * 2 + DimensionAddition();
			case FACTORY_SUBBOSS:
				return 50 + DimensionLevelCountAddition() * 2 + DimensionAddition();
			case FACTORY_SUBBOSS_2:
				return 50 + DimensionLevelCountAddition() * 2 + DimensionAddition();
			case MUSHROOM:
				return 50 + DimensionLevelCountAddition() * 3 + DimensionAddition();
			case MUSHROOM_SUBBOSS:
				return 50 + DimensionLevelCountAddition() * 3 + DimensionAddition();
			case MUSHROOM_SUBBOSS_2:
				return 50 + DimensionLevelCountAddition() * 3 + DimensionAddition();
			case VOLCANO:
				return 100 + DimensionLevelCountAddition() * 4 + DimensionAddition();
			case VOLCANO_SUBBOSS:
				return 100 + DimensionLevelCountAddition() * 4 + DimensionAddition();
			case VOLCANO_SUBBOSS_2:
				return 100 + DimensionLevelCountAddition() * 4 + DimensionAddition();
			case DRAGON:
				return 150 + DimensionLevelCountAddition() * 9 + DimensionAddition();
			case LAKE:
                // Only the main lake area adds the current stage number, so its enemies gain one
                // HP per stage. With no warps, stage 7 gives 107.
                return 100 + DimensionLevelCountAddition() * 5 + DimensionAddition() + PrimaryData.currentLevel;
			case LAKE_SUBBOSS:
                return 100 + DimensionLevelCountAddition() * 5 + DimensionAddition();
			case LAKE_SUBBOSS_2:
                return 100 + DimensionLevelCountAddition() * 5 + DimensionAddition();
            case SPACE:
				return 175 + DimensionLevelCountAddition() * 10 + DimensionAddition();
            case CASTLE:
                return 130 + DimensionLevelCountAddition() * 7 + DimensionAddition();
            // Uses the same formula as SPACE.
            case DW_BOSS:
                return 175 + DimensionLevelCountAddition() * 10 + DimensionAddition();
            default:
				return 0;
		}
	}
	//returns the location name in the overworld map since i messed up and made the level data on a per level basis and the overworld counter on a per area basis
	public static string LevelName(int lvl)
	{
		// Unknown IDs, including 0, fall back to the forest name.
		switch (lvl)
		{
			case FOREST2:
				return "Figaro Forest";
			case FOREST_SUBBOSS:
				return "Figaro Forest";
			case FOREST_SUBBOSS_2:
				return "Figaro Forest";
			case GRAVEYARD:
				return "Graveyards";
			case GRAVEYARD_SUBBOSS:
				return "Graveyards";
			case GRAVEYARD_SUBBOSS_2:
				return "Graveyards";
			case FACTORY:
				return "Caves to the Factory";
			case FACTORY_SUBBOSS:
				return "Caves to the Factory";
			case FACTORY_SUBBOSS_2:
				return "Caves to the Factory";
			case MUSHROOM:
				return "Magic Realm";
			case MUSHROOM_SUBBOSS:
				return "Magic Realm";
			case MUSHROOM_SUBBOSS_2:
				return "Magic Realm";
			case VOLCANO:
				return "Mount Firax";
			case VOLCANO_SUBBOSS:
				return "Mount Firax";
			case VOLCANO_SUBBOSS_2:
				return "Mount Firax";
			case DRAGON:
				return "Dragon's Pike";
			case ENDLESSDUNGEON:
				return "I.D. Dungeon";
			case LAKE:
				return "The Depths";
            case LAKE_SUBBOSS:
                return "The Depths";
            case LAKE_SUBBOSS_2:
                return "The Depths";
            case SPACE:
                return "The Outer Worlds";
            case CASTLE:
                return "The Castle";
            case DW_BOSS:
                return "Between Space and Time";
            default:
				return "Figaro Forest";
		}
	}
	//returns name of the level we are currently in formatted to match the above function
    public static string LevelName()
    {
        // Applies the same table as LevelName(int) to the stored level, so a new area has to be
        // added to both.
        switch (level)
        {
            case FOREST2:
                return "Figaro Forest";
            case FOREST_SUBBOSS:
                return "Figaro Forest";
            case FOREST_SUBBOSS_2:
                return "Figaro Forest";
            case GRAVEYARD:
                return "Graveyards";
            case GRAVEYARD_SUBBOSS:
                return "Graveyards";
            case GRAVEYARD_SUBBOSS_2:
                return "Graveyards";
            case FACTORY:
                return "Caves to the Factory";
            case FACTORY_SUBBOSS:
                return "Caves to the Factory";
            case FACTORY_SUBBOSS_2:
                return "Caves to the Factory";
            case MUSHROOM:
                return "Magic Realm";
            case MUSHROOM_SUBBOSS:
                return "Magic Realm";
            case MUSHROOM_SUBBOSS_2:
                return "Magic Realm";
            case VOLCANO:
                return "Mount Firax";
            case VOLCANO_SUBBOSS:
                return "Mount Firax";
            case VOLCANO_SUBBOSS_2:
                return "Mount Firax";
            case DRAGON:
                return "Dragon's Pike";
            case ENDLESSDUNGEON:
                return "I.D. Dungeon";
            case LAKE:
                return "The Depths";
            case LAKE_SUBBOSS:
                return "The Depths";
            case LAKE_SUBBOSS_2:
                return "The Depths";
            case SPACE:
                return "The Outer Worlds";
            case CASTLE:
                return "The Castle";
            case DW_BOSS:
                return "Between Space and Time";
            default:
                return "Figaro Forest";
        }
    }
    //sets level and calls function
    public void SetLevel(int lvl)
	{
		// The field must be stored first, because the private SetLevel reads only the static
		// level.
		level = lvl;
		SetLevel();
	}
    
    //sets level data based on level
	public static void SetLevelData(int lvl)
	{
		// Branches on the static level field, so it must be set before this runs, as SetLevel
		// does. An ID that matches no branch leaves both totals unchanged.
		if (level == FOREST2)
		{
			//forest
			totalLevels = 10 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            // Once the highest stage reached passes the area's stage count, the cap is lifted to
            // 10000 so play continues past the boss. With 0 warps, a forest highest of 11 exceeds
            // 10 and lifts the cap, which is the same point BossBeaten treats as beaten.
            if (PrimaryData.highestForestLevel > totalLevels)
            {
                totalLevels = 10000;
            }
		}
		else if (level == FOREST_SUBBOSS)
		{
			//forest
			totalLevels = 1;
			// Sub-boss areas are one stage with one sublevel.
			sublevelsPerLevel = 1;
		}
		else if (level == FOREST_SUBBOSS_2)
		{
			//forest
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == GRAVEYARD)
		{
			//graveyard
			totalLevels = 10 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestGraveyardLevel > totalLevels)
            {
                totalLevels = 10000;
            }
		}
		else if (level == GRAVEYARD_SUBBOSS)
		{
			//graveyard
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == GRAVEYARD_SUBBOSS_2)
		{
			//graveyard
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == FACTORY)
		{
			//factory
			totalLevels = 15 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestFactoryLevel > totalLevels)
            {
                totalLevels = 10000;
            }
		}
		else if (level == FACTORY_SUBBOSS)
		{
			//factory
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == FACTORY_SUBBOSS_2)
		{
			//factory
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == MUSHROOM)
		{
			//mushroom
			totalLevels = 20 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestMushroomLevel > totalLevels)
            {
                totalLevels = 10000;
            }
		}
		else if (level == MUSHROOM_SUBBOSS)
		{
			//mushroom
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == MUSHROOM_SUBBOSS_2)
		{
			//mushroom
			totalLevels = 1;
			sublevelsPerLevel = 1;

		}
		else if (level == VOLCANO)
		{
			//volcano
			totalLevels = 25 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestVolcanoLevel > totalLevels)
            {
                totalLevels = 10000;
            }

		}
		else if (level == VOLCANO_SUBBOSS)
		{
			//volcano
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == VOLCANO_SUBBOSS_2)
		{
			//volcano
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == DRAGON)
		{
			//dragon
			totalLevels = 50 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestDragonLevel > totalLevels)
            {
                totalLevels = 10000;
            }

		}
        else if (level == SPACE)
        {
            //space
            totalLevels = 50 + DimensionLevelCountAddition();
            sublevelsPerLevel = 10;
            if (PrimaryData.highestSpaceLevel > totalLevels)
            {
                totalLevels = 10000;
            }

        }
        else if (level == LAKE)
		{
			//lake
			totalLevels = 25 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestLakeLevel > totalLevels)
            {
                totalLevels = 10000;
            }

		}
		else if (level == LAKE_SUBBOSS)
		{
			//lake
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == LAKE_SUBBOSS_2)
		{
			//lake
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == DW_BOSS)
		{
			//between space and time
			totalLevels = 1;
			sublevelsPerLevel = 1;
		}
		else if (level == CASTLE)
		{
			//castle
			totalLevels = 30 + DimensionLevelCountAddition();
			sublevelsPerLevel = 10;
            if (PrimaryData.highestCastleLevel > totalLevels)
            {
                totalLevels = 10000;
            }
		}
		else if (level == ENDLESSDUNGEON)
		{
			//endless dungeon
			sublevelsPerLevel = 10;
			// The endless dungeon uses a fixed cap of 1000000, with no warp scaling and no
			// highest-stage check.
			totalLevels = 1000000;
		}
	}
	/// <summary>
	/// True once the highest stage reached exceeds the area's stage count. For example, FACTORY
	/// with 1 warp needs 16 + 3 = 19. DRAGON, sub-boss IDs, DW_BOSS, ENDLESSDUNGEON and unknown IDs
	/// return false.
	/// </summary>
	public static bool BossBeaten(int areanum)
	{
		switch(areanum)
		{
			case FOREST2:
				return PrimaryData.highestForestLevel >= 11 + DimensionLevelCountAddition();
			case GRAVEYARD:
				return PrimaryData.highestGraveyardLevel >= 11 + DimensionLevelCountAddition();
			case FACTORY:
				return PrimaryData.highestFactoryLevel >= 16 + DimensionLevelCountAddition();
			case MUSHROOM:
				return PrimaryData.highestMushroomLevel >= 21 + DimensionLevelCountAddition();
			case VOLCANO:
				return PrimaryData.highestVolcanoLevel >= 26 + DimensionLevelCountAddition();
			case LAKE:
				return PrimaryData.highestLakeLevel >= 26 + DimensionLevelCountAddition();
            case SPACE:
                return PrimaryData.highestSpaceLevel >= 51 + DimensionLevelCountAddition();
            case CASTLE:
                return PrimaryData.highestCastleLevel >= 31 + DimensionLevelCountAddition();
            default:
				return false;
		}
	}
	//sets the level from level, used by other levels to set specific values
	private void SetLevel()
	{
		// Resets currentHighest before anything else on every area change.
		currentHighest = 1;
		
		if (level == FOREST2)
		{
            // Replaces the sprite of this object's Image with a background loaded by path from a
            // Resources folder, and sub-boss IDs reuse their region's background. If the path is
            // not found, Resources.Load returns null and the Image is left with no sprite.
            gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Forest2");
        }
		else if (level == FOREST_SUBBOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Forest2");
		}
		else if (level == FOREST_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Forest2");
		}
		else if (level == GRAVEYARD)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Graveyard");
		}
		else if (level == GRAVEYARD_SUBBOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Graveyard");
		}
		else if (level == GRAVEYARD_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Graveyard");
		}
		else if (level == FACTORY)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Cave2");
		}
		else if (level == FACTORY_SUBBOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Cave2");
		}
		else if (level == FACTORY_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Cave2");
		}
		else if (level == MUSHROOM)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/MushroomBG");
		}
		else if (level == MUSHROOM_SUBBOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/MushroomBG");
		}
		else if (level == MUSHROOM_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/MushroomBG");
		}
		else if (level == VOLCANO)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/volcano");
		}
		else if (level == VOLCANO_SUBBOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/volcano");
		}
		else if (level == VOLCANO_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/volcano");
		}
		else if (level == DRAGON)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/dragon");
		}
		else if (level == LAKE || level == LAKE_SUBBOSS || level == LAKE_SUBBOSS_2)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/lake");
		}
		else if (level == CASTLE)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/Dungeon");
		}
		else if (level == SPACE || level == DW_BOSS)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/SpaceBG");
		}
		else if (level == ENDLESSDUNGEON)
		{
			gameObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>("LevelBackgrounds/EDBackground");
        }

        // Stage limits are set after the background. An ID matching no branch leaves the sprite as
        // it was, and SetLevelData then leaves the previous totals in place.
        SetLevelData(level);
    }
	void Start()
	{

	}
	
	void Update()
	{

	}
}
