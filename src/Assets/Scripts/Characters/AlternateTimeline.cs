/*
 * Holds the modifiers a run can carry in two active slots, timelineA and timelineB. Each instance
 * wraps one id and maps it to a town tint, a description and a TM factor. Static helpers name ids,
 * test whether a timeline is active through currentTimelineA and currentTimelineB, and multiply
 * both slots' factors together. The random constructor draws from ids 1 to numTimelines; the
 * seasonal ids 1000 and 1001 lie outside that range.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlternateTimeline
{

	/// <summary>
	/// TMModifiers multiplies the factors of these two objects and skips a slot that is null.
	/// </summary>
	public static AlternateTimeline timelineA;
	public static AlternateTimeline timelineB;

	/// <summary>
	/// These are the ids HasTimeline compares against; -1 matches no constant.
	/// </summary>
	public static int currentTimelineA = -1;
	public static int currentTimelineB = -1;
	/// <summary>
	/// Passed to Rand.Next when the constructor draws an id, and 1 is added to the result.
	/// </summary>
	public static int numTimelines = 17;

	public static int nextTimelineA = -1;
	public static int nextTimelineB = -1;

	public static int nextTimelineA2 = -1;
	public static int nextTimelineB2 = -1;

	public static int nextTimelineA3 = -1;
	public static int nextTimelineB3 = -1;


	public int timelineID = -1;

	public const int TIMELINE_GIANTS = 1;
	public const int TIMELINE_ANIMAL_KINGDOM = 2;
	public const int TIMELINE_ZOMBIES = 3;
	public const int TIMELINE_SLOTHS = 4;
	public const int TIMELINE_POISON = 5;
	public const int TIMELINE_CHICKEN = 6;
	public const int TIMELINE_HEROES_DESTINY = 7;
	public const int TIMELINE_KUNG_FU = 8;
	public const int TIMELINE_MAGI = 9;
	public const int TIMELINE_GOLDEN = 10;
	public const int TIMELINE_TRAINING = 11;
	public const int TIMELINE_ONLY_ONE = 12;
	public const int TIMELINE_FASTER_STRONGER = 13;
	public const int TIMELINE_DIAMOND = 14;
	public const int TIMELINE_BUTTERFLY = 15;
	public const int TIMELINE_FULL_MOON = 16;
	public const int TIMELINE_STAGNATION = 17;
	/// <summary>
	/// Seasonal ids sit far above the numbered range, so the random draw never produces them.
	/// </summary>
	public const int TIMELINE_HALLOWEEN = 1000;
	public const int TIMELINE_WINTER = 1001;

	public AlternateTimeline (int id) {
		timelineID = id;
	}

	/// <summary>
	/// Draws again until the id differs from existingTimeline's id. With a null argument the
	/// comparison is against -1, so the first draw is kept.
	/// </summary>
	public AlternateTimeline(AlternateTimeline existingTimeline) {

		int existingIndex = -1;
		if (existingTimeline != null) {
			existingIndex = existingTimeline.timelineID;
		}
			
		do {
			timelineID = PrimaryData.Rand.Next(numTimelines) + 1;
		} while (timelineID == existingIndex);

	}
		
	#region getters

	/// <summary>
	/// Training is always checked against both slots. Any other id reads as inactive during an
	/// endless-dungeon battle, so its effects pause there.
	/// </summary>
	public static bool HasTimeline(int id) {
		if (id == AlternateTimeline.TIMELINE_TRAINING)
			return (AlternateTimeline.currentTimelineA == id || AlternateTimeline.currentTimelineB == id);	

		if (Level.level == Level.ENDLESSDUNGEON && PrimaryData.inBattle)
			return false;
		return (AlternateTimeline.currentTimelineA == id || AlternateTimeline.currentTimelineB == id);	
	}

	#endregion

	/// <summary>
	/// Tint with alpha for the town overlay. Ids without an entry get Color.clear.
	/// </summary>
	public Color TownOverlayColor() {
		switch (timelineID) {
		case (AlternateTimeline.TIMELINE_ZOMBIES):
			return new Color (0.2f, 0.3f, 0.5f,0.4f);
		case (AlternateTimeline.TIMELINE_POISON):
			return new Color (0.25f, 0.75f, 0.25f, 0.4f);
		case (AlternateTimeline.TIMELINE_KUNG_FU):
			return new Color (0.2f, 0.2f, 0.2f, 0.3f);
		case (AlternateTimeline.TIMELINE_GOLDEN):
			return new Color (1f, 0.8f, 0f, 0.3f);
		case (AlternateTimeline.TIMELINE_HALLOWEEN):
			return new Color (0.25f, 0.25f, 0.8f, 0.5f);
		case (AlternateTimeline.TIMELINE_WINTER):
			return new Color (0.8f, 0.8f, 1.0f, 0.5f);
		case (AlternateTimeline.TIMELINE_DIAMOND):
			return new Color (0.7f, 0.7f, 1.0f, 0.4f);
		case (AlternateTimeline.TIMELINE_BUTTERFLY):
			return new Color (1.0f, 0.5f, 0.5f, 0.4f);
		case (AlternateTimeline.TIMELINE_FULL_MOON):
			return new Color (0.1f, 0.1f, 0.5f, 0.66f);
		default:
			return Color.clear;
		}
	}

	/// <summary>
	/// Static, so it works from a bare id; ids not listed return Unknown.
	/// </summary>
	public static string TimelineName(int num) {
		switch (num) {
		case 2:
			return "Animal Kingdom";
		case 1:
			return "Land of Giants";
		case 3:
			return "Zombie Land";
		case 4:
			return "Sloths";
		case 5:
			return "Poisonous Air";
		case 6:
			return "Bock Bock";
		case 7:
			return "Heroes of Destiny";
		case 8:
			return "Kung Fu";
		case 9:
			return "Magi";
		case 10:
			return "Golden";
		case 11:
			return "Harder, Better";
		case 13:
			return "Faster, Stronger";
		case 12:
			return "Only One";
		case 14:
			return "Diamond";
		case 15:
			return "Butterfly Effect";
		case 16:
			return "Full Moon";
		case 17:
			return "Stagnation";
		case 1000:
			return "Pumpkin Power";
		case 1001:
			return "Winter Wonderland";
		default:
			return "Unknown";
		}
	}

	public string TimelineDescription() {
		switch (timelineID) {
		case 2:
			return "Animal Kingdom: Only Beasts are playable.";
		case 1:
			return "Land of Giants: Enemies are larger and stronger.";
		case 3:
			return "Zombie Land: All Heroes are Undead.";
		case 4:
			return "Sloths: All Heroes have reduced Agility.";
		case 5:
			return "Poisonous Air: All Heroes are poisoned.  Poison cannot be cured.";
		case 6:
			return "Bock Bock: All Heroes are chickens.";
		case 7:
			return "Heroes of Destiny: A random selection of 4 Heroes are present and permanent from the start.";
		case 8:
			return "Kung Fu: Heroes may not use weapons.";
		case 9:
			return "Magi: Heroes have very low Strength, high Spirit.";
		case 10:
			return "Golden: Very little Time Mana is rewarded.  Enemies carry 2x their usual gold.";
		case 11:
			return "Harder, Better: NO experience is rewarded during battle.  Training Points are accumulated very quickly.";
		case 13:
			return "Faster, Stronger: Passive skills have no effect.  The Training Grounds are not available.  Characters earn 2X XP.";
		case 1000:
			return "Pumpkin Power: Seasonal Halloween timeline.  Alternate enemies appear, rewarding Pumpkin currency to be used in a special shop.";
		case 12:
			return "There Can Be Only One: Only one Hero may be used at a time.";
		case 1001:
			return "Winter Wonderland: Seasonal Holiday timeline.  Alternate enemies appear, rewarding Presents as currency to be used in a special shop.";
		case 14:
			return "Diamond:  All area Bosses contain gems.  No TM or GP rewarded!";
		case 15:
			return "Butterfly Effect:  All Heroes are butterflies.  Party Death increases future difficulty.";
		case 16:
			return "Full Moon:  Shops are closed.  Undead enemies and undead or wolven Heroes are stronger.";
		case 17:
			return "Stagnation:  Speed Boosting no longer functions.  Combat runs at 50% speed.";

		default:
			return "Timeline Description";
		}
	}

	public string TimelineShortDescription() {
		return TimelineName(timelineID);
	}

	/// <summary>
	/// Returns the product of both slots' factors, or 1 when neither slot is set. Example: Golden
	/// (0.25) with Harder, Better (5) gives 1.25. Diamond's 0 makes the product 0 whatever the
	/// other slot holds.
	/// </summary>
	public static float TMModifiers() {
		float mod = 1f;
		if (AlternateTimeline.timelineA != null) {
			mod = AlternateTimeline.timelineA.TMModifier ();
		}
		if (AlternateTimeline.timelineB != null) {
			mod *= AlternateTimeline.timelineB.TMModifier ();
		}
		return mod;
	}

	/// <summary>
	/// Ids without an entry return 1.
	/// </summary>
	public float TMModifier() {
		switch (timelineID) {
		case 2:
			return 1.25f;
		case 1:
			return 1.4f;
		case 3:
			return 1.1f;
		case 4:
			return 1.4f;
		case 5:
			return 3.5f;
		case 6:
			return 1f;
		case 7:
			return 2f;
		case 8:
			return 3.5f;
		case 9:
			return 3.5f;
		case 10:
			return 0.25f;
		case 11:
			return 5f;
		case 13:
			return 1.5f;
		case 12:
			return 3.5f;
		case 1000:
			return 2f;
		case 1001:
			return 2f;
		case 14:
			return 0f;
		case 15:
			return 4.5f;
		case 16:
			return 2.5f;
		case 17:
			return 6f;

		default:
			return 1f;
		}
	}

}
