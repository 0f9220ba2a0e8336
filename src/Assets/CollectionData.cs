/*
 * Keeps a static, program-wide list of collection entries, each keyed by a type code and a name
 * and holding a running count. AddCollectionObject either creates an entry at count 1, playing a
 * sound and queuing the name for the town notice, or increments the existing one. Count and Rank
 * look entries up by the same pair, and a rank from 0 to 5 comes from per-type count thresholds.
 */
using System.Collections.Generic;
using System.Linq;

public class CollectionData
{
	public const int ENEMY_KILLED = 1;
	public const int TIMELINE_BEATEN = 2;
	public const int PREFIX_FOUND = 3;
	public const int SUFFIX_FOUND = 4;
	public const int ITEM_FOUND = 5;
	/// <summary>
	/// Shares the value 5 with ITEM_FOUND, so entries recorded under either name land in the same
	/// type and use the same ranking branch.
	/// </summary>
	public const int CollectionItemPurchase = ITEM_FOUND;

	public const int NO_RANK = 0;
	public const int RANK_D = 1;
	public const int RANK_C = 2;
	public const int RANK_B = 3;
	public const int RANK_A = 4;
	public const int RANK_S = 5;

	public static List<CollectionObject> CollectionObjects = new List<CollectionObject>();
	public class CollectionObject
	{
		public int type;
		public string name;
		public double count;
		public CollectionObject(int type, string name, double count)
		{
			this.type = type;
			this.name = name;
			this.count = count;
		}

		/// <summary>
		/// Thresholds are checked from highest down, so the first one met wins; for example, an
		/// ENEMY_KILLED count of 750 fails 100000 and 10000, then passes 500, giving RANK_B.
		/// Unknown type codes give NO_RANK.
		/// </summary>
		public int Rank() {
			if(type == ENEMY_KILLED){
				if(count >= 100000){
					return RANK_S;
				}
				if(count >= 10000){
					return RANK_A;
				}
				if(count >= 500){
					return RANK_B;
				}
				if(count >= 100){
					return RANK_C;
				}
				if(count >= 1){
					return RANK_D;
				}
				return NO_RANK;
			}
			else if(type == TIMELINE_BEATEN){
				if(count >= 5000){
					return RANK_S;
				}
				if(count >= 500){
					return RANK_A;
				}
				if(count >= 50){
					return RANK_B;
				}
				if(count >= 7){
					return RANK_C;
				}
				if(count >= 1){
					return RANK_D;
				}
				return NO_RANK;
			}
			else if(type == PREFIX_FOUND){
				if(count >= 10000){
					return RANK_S;
				}
				if(count >= 1000){
					return RANK_A;
				}
				if(count >= 100){
					return RANK_B;
				}
				if(count >= 10){
					return RANK_C;
				}
				if(count >= 1){
					return RANK_D;
				}
				return NO_RANK;
			}
			else if(type == SUFFIX_FOUND){
				if(count >= 10000){
					return RANK_S;
				}
				if(count >= 1000){
					return RANK_A;
				}
				if(count >= 100){
					return RANK_B;
				}
				if(count >= 10){
					return RANK_C;
				}
				if(count >= 1){
					return RANK_D;
				}
				return NO_RANK;
			}
			else if(type == ITEM_FOUND){
				if(count >= 10000){
					return RANK_S;
				}
				if(count >= 1000){
					return RANK_A;
				}
				if(count >= 100){
					return RANK_B;
				}
				if(count >= 10){
					return RANK_C;
				}
				if(count >= 1){
					return RANK_D;
				}
				return NO_RANK;
			}
			return NO_RANK;
		}
	}
	public CollectionData()
	{
	}
	/// <summary>
	/// Returns true only the first time a type and name pair is seen; later calls just add one to
	/// the count. Names match exactly, so names differing only in case become separate entries.
	/// </summary>
	public static bool AddCollectionObject(int type, string name) {
		CollectionObject collectionObject = CollectionObjects.Where(x => x.type == type && x.name == name).FirstOrDefault();
		if(collectionObject == null) {
			SoundEffectScript.PlayAchievement();
			TownScript.CollectionNoticeOn = true;
			// The pending-name list is created here when TownScript has left it null.
			if(TownScript.NewCollectionItems == null) {TownScript.NewCollectionItems = new List<string>();}
			TownScript.NewCollectionItems.Add(name);
			collectionObject = new CollectionObject(type, name, 1);
			CollectionObjects.Add(collectionObject);
			return true;
		} else {
			collectionObject.count++;
			return false;
		}
	}

	public static double Count(int type, string name) {
		CollectionObject collectionObject = CollectionObjects.Where(x => x.type == type && x.name == name).FirstOrDefault();
		if(collectionObject == null) {
			return 0;
		}
		return collectionObject.count;
	}

	/// <summary>
	/// Returns 0, the same value as NO_RANK, when no entry exists, so a missing entry and an
	/// unranked entry look alike.
	/// </summary>
	public static int Rank(int type, string name) {
		CollectionObject collectionObject = CollectionObjects.Where(x => x.type == type && x.name == name).FirstOrDefault();
		if(collectionObject == null) {
			return 0;
		}
		return collectionObject.Rank();
	}

	public static int NumToNextRank(int type, string name) {
		return 0;
	}
}
