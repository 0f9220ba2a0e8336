/*
 * Runs the alchemy popup. The player fills three slots, the screen prices the recipe, and a mix
 * spends gems, consumes the inputs and adds the result to the inventory. ClickSetItem records
 * which slot is being filled in the static CurrentIndex and opens an item list. FinishSetItem then
 * checks the slots, sets cost and shows or hides the batch dropdown. ResultingItem is the one rule
 * table that both the pricing code and ClickMix consult, so changing a recipe there changes both.
 * SetMultiplier turns the dropdown choice into a gem multiplier and a mix count, and ClickMix
 * clears the slots, closes the popup and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AlchemistScript : MonoBehaviour {

	/// <summary>
	/// Start points this at the live popup object. Close and CloseOpen do not use it; they find the
	/// popup by its clone name instead.
	/// </summary>
	public static GameObject Prefab;
	/// <summary>
	/// Slot number passed to the most recent ClickSetItem call.
	/// </summary>
	public static int CurrentIndex = 1;

	/// <summary>
	/// The three recipe slots. ResultingItem returns null while any of them is null, and ClickMix
	/// sets all three back to null after a mix.
	/// </summary>
	public Item i1;
	public Item i2;
	public Item i3;

	/// <summary>
	/// SetMultiplier sets this when enough unkept copies exist for the chosen batch. While it is
	/// false, ClickMix refuses any multiplier above 1 and shows no message.
	/// </summary>
	bool multiEnabled = false;


	/// <summary>
	/// Gems per mix before the multiplier. FinishSetItem picks it from the result kind: 1 for plain
	/// ingots or Gem Stones, 2 for tablets, 3 for Ascension ingots and tablets and for unlisted
	/// results, and 100 for socketed results.
	/// </summary>
	private int cost = 5;

	/// <summary>
	/// The dropdown choices x5, x10, x25 and x100 cost 3, 9, 27 and 81 times the base, so larger
	/// batches cost less per mix. FinishSetItem resets multiplier to 1 but leaves nummixes
	/// unchanged.
	/// </summary>
	int multiplier = 1;
	int nummixes = 1;

	// Use this for initialization
	void Start () {
		Prefab = gameObject;

		// Fills the dropdown before any slot is chosen.
		SetPickerData ();
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Rebuilds the popup. The current clone is destroyed and a fresh one is loaded from Resources
	/// under the Canvas, so instance fields such as the slots and cost start over. Unlike Close,
	/// this leaves objectClicked true.
	/// </summary>
	public static void CloseOpen() {

		// A popup clone must exist here: GameObject.Find returns null otherwise, and the
		// .gameObject access then throws.
		Destroy(GameObject.Find ("AlchemistPrefab(Clone)").gameObject);
		TownScript.objectClicked = true;

		GameObject popup = (GameObject)Instantiate (Resources.Load ("AlchemistPrefab"));
		popup.transform.SetParent (GameObject.Find("Canvas").transform, false);
	}

	public static void Close() {
		Destroy(GameObject.Find ("AlchemistPrefab(Clone)").gameObject);
		TownScript.objectClicked = false;

	}

	/// <summary>
	/// Checks run in this order: gem balance against cost*multiplier, then whether the slots form a
	/// recipe, then the batch flag. Gems are taken only after all three pass; for example, cost 1
	/// at x25 needs 27 gems.
	/// </summary>
	public void ClickMix() {

		if (PrimaryData._gems.toDouble () < cost*multiplier) {
			TextScript.ShowTempLabel ("Not enough gems to perform this recipe!", 1.0f);
			return;
		}

		if (ResultingItem () == null) {
			TextScript.ShowTempLabel ("That combination does not yield any new item!", 1.0f);
			return;
		}
			
		if (multiplier > 1 && !multiEnabled)
			return;

		PrimaryData._gems.SubtractNumber (cost*multiplier);

		// Each input that is not itself a gemstone has RemoveGem called on it before it is
		// consumed.
		if (i1.type != (int)ItemType.TYPE_GEMSTONE)
			i1.RemoveGem ();
		if (i2.type != (int)ItemType.TYPE_GEMSTONE)
			i2.RemoveGem ();
		if (i3.type != (int)ItemType.TYPE_GEMSTONE)
			i3.RemoveGem ();
		
		// Single mix: the exact slot objects are removed, from the inventory when their location
		// is LOCATION_INVENTORY and from storage otherwise.
		if (multiplier <= 1) {
			Item item = ResultingItem ();

			if (i1.location == InventoryScript.LOCATION_INVENTORY) {
				InventoryScript.inventory.Remove (i1);
			} else {
				StorageScript.inventory.Remove (i1);
			}

			if (i2.location == InventoryScript.LOCATION_INVENTORY) {
				InventoryScript.inventory.Remove (i2);
			} else {
				StorageScript.inventory.Remove (i2);
			}

			if (i3.location == InventoryScript.LOCATION_INVENTORY) {
				InventoryScript.inventory.Remove (i3);
			} else {
				StorageScript.inventory.Remove (i3);
			}

			InventoryScript.AddItem (item, true);

			TextScript.ShowText("Alchemy Successful!", "You've successfully combined:\n" + i1.Name() + "\n" + i2.Name() + "\n" + i3.Name() + "\n\nResulting item: "+item.Name());

		} else {
			// Batch mode repeats the recipe nummixes times. Each pass consumes one unkept copy per
			// slot, matched by Name, searching the inventory first and storage second, and then
			// adds a ResultingItem. The found flags only decide whether storage is searched.
			for (int i = 0; i < nummixes; i++) {
				bool found1 = false;
				bool found2 = false;
				bool found3 = false;
				// Every Remove inside a foreach is followed at once by break, so the enumerator
				// never moves on after its list has changed.
				foreach (Item x in InventoryScript.inventory) {
					if (x.Name () == i1.Name () && !x.MarkedToKeep) {
						found1 = true;
						InventoryScript.inventory.Remove (x);
						break;
					}
				}
				if (!found1) {
					foreach (Item x in StorageScript.inventory) {
						if (x.Name () == i1.Name () && !x.MarkedToKeep) {
							found1 = true;
							StorageScript.inventory.Remove (x);
							break;
						}
					}
				}

				// If two slots hold the same name, the earlier search has already taken one copy,
				// so this search finds the next one.
				foreach (Item x in InventoryScript.inventory) {
					if (x.Name () == i2.Name () && !x.MarkedToKeep) {
						found2 = true;
						InventoryScript.inventory.Remove (x);
						break;
					}
				}
				if (!found2) {
					foreach (Item x in StorageScript.inventory) {
						if (x.Name () == i2.Name () && !x.MarkedToKeep) {
							found2 = true;
							StorageScript.inventory.Remove (x);
							break;
						}
					}
				}

				foreach (Item x in InventoryScript.inventory) {
					if (x.Name () == i3.Name () && !x.MarkedToKeep) {
						found3 = true;
						InventoryScript.inventory.Remove (x);
						break;
					}
				}
				if (!found3) {
					foreach (Item x in StorageScript.inventory) {
						if (x.Name () == i3.Name () && !x.MarkedToKeep) {
							found3 = true;
							StorageScript.inventory.Remove (x);
							break;
						}
					}
				}

				// ResultingItem is called on every pass, so each mix adds the object returned by
				// its own call.
				Item item = ResultingItem ();
				InventoryScript.AddItem (item, true);
			}

			TextScript.ShowText("Alchemy Successful!", "You've successfully combined:\n" + i1.Name() + "\n" + i2.Name() + "\n" + i3.Name() + "\n\nResulting item: "+ResultingItem().Name() + " x" + nummixes);

		}

		// The slots are cleared, the popup is closed and the town resource text is refreshed. The
		// game is saved after every successful mix.
		i1 = null;
		i2 = null;
		i3 = null;

		Close ();
		TownScript.SetResourceTextGlobal ();
		new SaveData ().Save ();
	}

	/// <summary>
	/// Bonus levels one material adds to equipment in the upgrade recipe. Materials outside this
	/// list add 0.
	/// </summary>
	private int bonusNum(Item item) {
		switch (item._name) {
		case "Iron Ore":
			return 1;
		case "Iron Ingot":
			return 4;
		case "Steel Ingot":
			return 10;
		case "Orichalcum Ingot":
			return 30;
		case "Mithril Ingot":
			return 90;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Highest bonus level the equipment may reach after an upgrade using this material. Unknown
	/// names return 0, which rejects any positive result. Example: equipment at 95 with two Iron
	/// Ore reaches 97, which is within 100; at 99 it would reach 101 and the upgrade is refused.
	/// </summary>
	private int maxUpgradeLevel(Item item) {
		switch (item._name) {
		case "Iron Ore":
			return 100;
		case "Iron Ingot":
			return 200;
		case "Steel Ingot":
			return 350;
		case "Orichalcum Ingot":
			return 1000;
		case "Mithril Ingot":
			return 10000;
		default:
			return 0;
		}
	}

	/// <summary>
	/// ClickSetItem and this file treat rarity values 2 and 3 as epic or legendary.
	/// </summary>
	private bool ItemIsEpicOrLegendary(Item i) {
		return (i.rarity == 2 || i.rarity == 3);
	}

	/// <summary>
	/// Tries each rule in order and returns the first match, or null when none fits. The rules are,
	/// in turn: same-name triples (tablets, jewels, gemstones); then, if any slot holds an unusable
	/// consumable, refining, Ascension transfers and upgrades; otherwise an affix merge of three
	/// same-type items. Callers invoke it many times, and every call evaluates the whole table
	/// again.
	/// </summary>
	private Item ResultingItem() {

		if (i1 == null || i2 == null || i3 == null)
			return null;

		// Tablets need the same name, tier and bonus level in all three slots. For example, three
		// tier-2 tablets give one tier-3 tablet with i1's bonus level and quality. ClickSetItem
		// only offers tablets below tier 6.
		if (i1.type == (int)ItemType.TYPE_TABLET && i1.Name () == i2.Name () && i1.Name () == i3.Name () && i1.tier == i2.tier && i1.tier == i3.tier && i1.bonusLevel == i2.bonusLevel && i1.bonusLevel == i3.bonusLevel) {
			return new Item (i1._name, string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_TABLET, i1.bonusLevel, i1.quality) { tier = i1.tier+1 };

		} else if (i1.Name () == i2.Name () && i1.Name () == i3.Name ()) {
			if (i1.Name ().Contains ("Mega-Boost Jewel")) {
				return new Item ("Sustained Boost Jewel", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
			} else if (i1.type == (int)ItemType.TYPE_GEMSTONE && i1.quality < 12) {
				return new Item ("Gem Stone", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_GEMSTONE, i1.bonusLevel, (int)(i1.quality + 1));
			}  
		} 

		// If any slot holds an unusable consumable, the method stays in this block, which ends in
		// null when nothing matches, so the affix merge below is never reached.
		if (i1.consumableNotUseable || i2.consumableNotUseable || i3.consumableNotUseable) {
			//Ore refining
			if (i1._name == i2._name && i1._name == i3._name) {
				switch (i1._name) {
				case "Iron Ore":
					return new Item ("Iron Ingot", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
				case "Iron Ingot":
					return new Item ("Steel Ingot", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
				case "Steel Ingot":
					return new Item ("Orichalcum Ingot", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
				case "Orichalcum Ingot":
					return new Item ("Mithril Ingot", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
				case "Ascension Ingot":
					return new Item ("Tablet of Ascension", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_TABLET, 0, 1);
				case "Ascension Ore":
					return new Item ("Ascension Ingot", string.Empty, string.Empty, Color.white, (int)ItemType.TYPE_CONSUMABLE, 0, 1);
				default:
					return null;
				}
			} else {
				// Ascension Ore only refines as a triple; mixed with anything else it gives
				// nothing.
				if (i1._name == "Ascension Ore" || i2._name == "Ascension Ore" || i3._name == "Ascension Ore")
					return null;

				// An Ascension Ingot in any slot starts an affix transfer. The other two items
				// must share a type. One must be epic or legendary equipment, and the other must
				// be equipment without an epic or legendary base that has a prefix or a suffix.
				// The result is a copy of the epic item carrying the other item's prefix and
				// suffix.
				if (i1._name == "Ascension Ingot" || i2._name == "Ascension Ingot" || i3._name == "Ascension Ingot") {

					if (i1._name == "Ascension Ingot") {
						if (i2.type != i3.type)
							return null;
						if (i2.isEquipment () && ItemIsEpicOrLegendary(i2) && i3.isEquipment () && !i3.baseIsLegendaryOrEpic()) {
							if (i3._prefix != string.Empty || i3._suffix != string.Empty) {
								Item retItem = i2.Copy ();
								retItem._prefix = i3._prefix;
								retItem._suffix = i3._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
						if (i3.isEquipment () && ItemIsEpicOrLegendary(i3) && i2.isEquipment () && !i2.baseIsLegendaryOrEpic()) {
							if (i2._prefix != string.Empty || i2._suffix != string.Empty) {
								Item retItem = i3.Copy ();
								retItem._prefix = i2._prefix;
								retItem._suffix = i2._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
					}
					// The same transfer, with the ingot in the second slot.
					if (i2._name == "Ascension Ingot") {
						if (i1.type != i3.type)
							return null;
						if (i1.isEquipment () && ItemIsEpicOrLegendary(i1) && i3.isEquipment () && !i3.baseIsLegendaryOrEpic()) {
							if (i3._prefix != string.Empty || i3._suffix != string.Empty) {
								Item retItem = i1.Copy ();
								retItem._prefix = i3._prefix;
								retItem._suffix = i3._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
						if (i3.isEquipment () && ItemIsEpicOrLegendary(i3) && i1.isEquipment () && !i1.baseIsLegendaryOrEpic()) {
							if (i1._prefix != string.Empty || i1._suffix != string.Empty) {
								Item retItem = i3.Copy ();
								retItem._prefix = i1._prefix;
								retItem._suffix = i1._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
					}
					// The same transfer, with the ingot in the third slot.
					if (i3._name == "Ascension Ingot") {
						if (i1.type != i2.type)
							return null;
						if (i2.isEquipment () && ItemIsEpicOrLegendary(i2) && i1.isEquipment () && !i1.baseIsLegendaryOrEpic()) {
							if (i1._prefix != string.Empty || i1._suffix != string.Empty) {
								Item retItem = i2.Copy ();
								retItem._prefix = i1._prefix;
								retItem._suffix = i1._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
						if (i1.isEquipment () && ItemIsEpicOrLegendary(i1) && i2.isEquipment () && !i2.baseIsLegendaryOrEpic()) {
							if (i2._prefix != string.Empty || i2._suffix != string.Empty) {
								Item retItem = i1.Copy ();
								retItem._prefix = i2._prefix;
								retItem._suffix = i2._suffix;
								retItem.SetEquipmentValues ();
								return retItem;
							}
						}
					}
				} else {
					// Two materials and one piece of equipment, in any slot order, raise the
					// equipment's bonus level by both materials' bonusNum. The total must stay
					// within each material's cap, so Iron Ore paired with a Mithril Ingot is still
					// held to 100.
					if (i1.consumableNotUseable && i2.consumableNotUseable && i3.isEquipment ()) {
						if (i3.bonusLevel + bonusNum (i1) + bonusNum (i2) > maxUpgradeLevel (i1) || i3.bonusLevel + bonusNum (i1) + bonusNum (i2) > maxUpgradeLevel (i2))
							return null;
						Item retItem = i3.Copy ();
						retItem.bonusLevel += bonusNum (i1) + bonusNum (i2);
						retItem.SetEquipmentValues ();
						return retItem;
					} else if (i1.consumableNotUseable && i3.consumableNotUseable && i2.isEquipment ()) {
						if (i2.bonusLevel + bonusNum (i1) + bonusNum (i3) > maxUpgradeLevel (i1) || i2.bonusLevel + bonusNum (i1) + bonusNum (i3) > maxUpgradeLevel (i3))
							return null;
						Item retItem = i2.Copy ();
						retItem.bonusLevel += bonusNum (i1) + bonusNum (i3);
						retItem.SetEquipmentValues ();
						return retItem;
					} else if (i2.consumableNotUseable && i3.consumableNotUseable && i1.isEquipment ()) {
						if (i1.bonusLevel + bonusNum (i2) + bonusNum (i3) > maxUpgradeLevel (i2) || i1.bonusLevel + bonusNum (i2) + bonusNum (i3) > maxUpgradeLevel (i3))
							return null;
						Item retItem = i1.Copy ();
						retItem.bonusLevel += bonusNum (i2) + bonusNum (i3);
						retItem.SetEquipmentValues ();
						return retItem;
					}

				}
			}

			return null;
		}

		// Affix merge: all three items share a type, and none has an epic or legendary base.
		if (i1.type == i2.type && i1.type == i3.type) {

			if (i1.baseIsLegendaryOrEpic () || i2.baseIsLegendaryOrEpic () || i3.baseIsLegendaryOrEpic ()) {
				return null;
			}
				
			string resPrefix = string.Empty;
			string resSuffix = string.Empty;

			// A prefix wins only when exactly two slots share it and the third differs. Three
			// equal or three different prefixes give none. If the shared prefix is empty, it also
			// counts as none.
			if (i1._prefix == i2._prefix && i1._prefix != i3._prefix) {
				resPrefix = i1._prefix;
			} else if (i2._prefix == i3._prefix && i2._prefix != i1._prefix) {
				resPrefix = i2._prefix;
			} else if (i1._prefix == i3._prefix && i1._prefix != i2._prefix) {
				resPrefix = i1._prefix;
			}
			if (i1._suffix == i2._suffix && i1._suffix != i3._suffix) {
				resSuffix = i1._suffix;
			} else if (i2._suffix == i3._suffix && i2._suffix != i1._suffix) {
				resSuffix = i2._suffix;
			} else if (i1._suffix == i3._suffix && i1._suffix != i2._suffix) {
				resSuffix = i1._suffix;
			}
			if (resPrefix == string.Empty && resSuffix == string.Empty) {
				return null;
			}
			// The copy is made from the odd item out, the one whose prefix differs, checked from
			// i3 back to i1. Example: prefixes A, A, B copy i3 and give it prefix A. A winning
			// suffix is applied as well.
			if (resPrefix != string.Empty) {
				Item retItem;
				if (resPrefix != i3._prefix) { retItem = i3.Copy (); }
				else if (resPrefix != i2._prefix) { retItem = i2.Copy (); }
				else { retItem = i1.Copy (); }

				retItem._prefix = resPrefix;

				if (resSuffix != string.Empty) {
					retItem._suffix = resSuffix;
				}

				retItem.SetEquipmentValues ();

				return retItem;

			} else if (resSuffix != string.Empty) {
				
				// don't stack active rings
				if (i1.type == (int)ItemType.TYPE_SKILL_GEM) {
					// For skill gems, a suffix-only merge is refused when two or more of the names
					// contain Active.
					if (i1._name.Contains ("Active") && i2._name.Contains ("Active"))
						return null;
					if (i1._name.Contains ("Active") && i3._name.Contains ("Active"))
						return null;
					if (i2._name.Contains ("Active") && i3._name.Contains ("Active"))
						return null;
				}

				Item retItem;
				// Picks the odd item out the same way as for prefixes, using suffixes.
				if (resSuffix != i3._suffix) { 
					retItem = i3.Copy (); 
				} else if (resSuffix != i2._suffix) { 
					retItem = i2.Copy (); 
				} else { 
					retItem = i1.Copy (); 
				}

				retItem._suffix = resSuffix;

				if (resPrefix != string.Empty) {
					retItem._prefix = resPrefix;
				}

				retItem.SetEquipmentValues ();

				return retItem;
			}

		}

		return null;

	}

	/// <summary>
	/// Does nothing until all three slots are filled. Availability counts unkept copies of i1's
	/// name only, in the inventory and storage, using integer division by 3. For example, 31 copies
	/// allow 10 mixes: enough for x10 but not x25. A dropdown value outside 0 to 4 keeps the
	/// previous multiplier and count.
	/// </summary>
	public void SetMultiplier() {

		if (i1 == null || i2 == null || i3 == null)
			return;

		switch (transform.Find ("Dropdown").transform.GetComponent<Dropdown> ().value) {
		case 0:
			multiplier = 1;
			nummixes = 1;
			break;
		case 1:
			multiplier = 3;
			nummixes = 5;
			break;
		case 2:
			multiplier = 9;
			nummixes = 10;
			break;
		case 3:
			multiplier = 27;
			nummixes = 25;
			break;
		case 4:
			multiplier = 81;
			nummixes = 100;
			break;
		}

		int numItemsAvailable = (InventoryScript.inventory.Where (x => x.Name () == i1.Name () && !x.MarkedToKeep).Count () + StorageScript.inventory.Where(x=>x.Name () == i1.Name () && !x.MarkedToKeep).Count()) / 3;

		if (numItemsAvailable < nummixes) {
			multiEnabled = false;
			transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Not enough items!";
		} else {
			multiEnabled = true;
			transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";
		}

	}

	/// <summary>
	/// These labels must stay in the same order as the cases in SetMultiplier.
	/// </summary>
	void SetPickerData() {
		
		Dropdown dd = transform.Find ("Dropdown").transform.GetComponent<Dropdown> ();
		List<string> listStrings = new List<string> ();

		listStrings.Add ("x1");
		listStrings.Add ("x5");
		listStrings.Add ("x10");
		listStrings.Add ("x25");
		listStrings.Add ("x100");

		dd.AddOptions (listStrings);
	}

	/// <summary>
	/// Compares by reference, so a different copy with the same name still counts as unused.
	/// </summary>
	bool ItemAlreadySet(Item i) {
		return (i == i1 || i == i2 || i == i3);
	}

	/// <summary>
	/// Works as a toggle: if the list is already open it is hidden and index is ignored. The
	/// candidates come from three passes: inventory tablets below tier 6, jewels and unusable
	/// consumables; inventory items that have affixes, are gemstones, or are epic or legendary
	/// non-skill gems; and storage tablets, consumables and gemstones. Items already in a slot or
	/// marked to keep are left out.
	/// </summary>
	public void ClickSetItem(int index) {

		if (transform.Find ("ItemListPrefab").gameObject.activeSelf) {
			transform.Find ("ItemListPrefab").gameObject.SetActive (false);
			return;
		} 

		CurrentIndex = index;

		List<Item> items = InventoryScript.inventory.Where (x => 
			((x.type == (int)ItemType.TYPE_TABLET && x.tier < 6) || x._name == "Mega-Boost Jewel" || x.consumableNotUseable) && !ItemAlreadySet(x) && !x.MarkedToKeep).ToList();

		foreach (Item item in InventoryScript.inventory) {
			if ((item._prefix != string.Empty || item._suffix != string.Empty || item.type == (int)ItemType.TYPE_GEMSTONE
				|| ((item.rarity == 2 || item.rarity == 3) && item.type != (int)ItemType.TYPE_SKILL_GEM))) {
				
                    // Only this pass also requires AttachedSkillGem to be empty.
                    if (!item.MarkedToKeep && !ItemAlreadySet (item) && item.AttachedSkillGem == string.Empty)
					    items.Add (item);
				
			
			}
		}

		foreach (Item item in StorageScript.inventory) {
			if ((item.type == (int)ItemType.TYPE_TABLET && item.tier < 6) || (item.consumableNotUseable || item.type == (int)ItemType.TYPE_GEMSTONE)) {
				if (!ItemAlreadySet (item) && !item.MarkedToKeep)
					items.Add (item);
			}
		}
			
		ItemListScript ils = transform.Find ("ItemListPrefab").transform.GetComponent<ItemListScript> ();
		ils.numItemsPerPage = 5;
		ils.SetInventory (items, 11);
		transform.Find ("ItemListPrefab").gameObject.SetActive (true);

	}

	/// <summary>
	/// Hides the list and prices the recipe again. Once all three slots are filled the Mix button
	/// is shown even if there is no result; in that case ClickMix reports that no recipe matches.
	/// Batch controls appear only for ingot, Gem Stone and tablet results, and the dropdown is
	/// reset to x1.
	/// </summary>
	public void FinishSetItem() {
		transform.Find ("ItemListPrefab").gameObject.SetActive (false);

		multiplier = 1;

		if (i1 != null && i2 != null && i3 != null) {
			transform.Find ("MixButton").gameObject.SetActive(true);
			if (ResultingItem() != null && ResultingItem().Name().Contains("Ingot")) {

				// The Ascension test looks only at i1's name.
				if (i1.Name ().Contains ("Ascension")) {
					cost = 3;
				} else {
					cost = 1;
				}

				transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";

				transform.Find ("Dropdown").gameObject.SetActive (true);
				transform.Find ("TextMultiplier").gameObject.SetActive (true);
				transform.Find ("Dropdown").transform.GetComponent<Dropdown> ().value = 0;
			} else if (ResultingItem() != null && ResultingItem()._name == "Gem Stone") {

				cost = 1;

				transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";

				transform.Find ("Dropdown").gameObject.SetActive (true);
				transform.Find ("TextMultiplier").gameObject.SetActive (true);
				transform.Find ("Dropdown").transform.GetComponent<Dropdown> ().value = 0;
			} else if (ResultingItem () != null && ResultingItem ().Name ().Contains ("Tablet")) {

				if (i1.Name ().Contains ("Ascension")) {
					cost = 3;
				} else {
					cost = 2;
				}
					
				transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";

				transform.Find ("Dropdown").gameObject.SetActive (true);
				transform.Find ("TextMultiplier").gameObject.SetActive (true);
				transform.Find ("Dropdown").transform.GetComponent<Dropdown> ().value = 0;
			} else if (ResultingItem () != null && ResultingItem ().IsSocketed ()) {

				cost = 100;

				transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";

				transform.Find ("Dropdown").gameObject.SetActive (false);
				transform.Find ("TextMultiplier").gameObject.SetActive (false);
			} else {
				// Every other result costs 3 gems and allows single mixes only.
				cost = 3;
				transform.Find ("MixButton").transform.Find ("Text").GetComponent<Text> ().text = "Mix ~ " + (cost*multiplier) + " Gems";

				transform.Find ("Dropdown").gameObject.SetActive (false);
				transform.Find ("TextMultiplier").gameObject.SetActive (false);
			}
		} else {
			// While any slot is empty, mixing and batch controls are hidden.
			transform.Find ("MixButton").gameObject.SetActive(false);
			transform.Find ("Dropdown").gameObject.SetActive(false);
			transform.Find ("TextMultiplier").gameObject.SetActive(false);
		}
	}
}
