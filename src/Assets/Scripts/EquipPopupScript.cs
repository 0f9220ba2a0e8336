/*
 * Shows a popup that previews and then applies equipping one item on any of the four party heroes.
 * SetItem fills each hero panel with the stat changes the item would cause. It gets them by
 * fitting the item on the live hero, reading the stats, putting the old item back and reading them
 * again. ClickHero swaps the item in, moves the hero's old piece back to the list the new item
 * came from, rebuilds the inventory or storage window, saves and closes. ClickClose hands input
 * back to the inventory popup that opened this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipPopupScript : MonoBehaviour {

	/// <summary>
	/// Item being previewed and equipped; SetItem sets it and ClickHero reads it.
	/// </summary>
	public Item item;
	/// <summary>
	/// Set by ClickClose; once true, ClickHero ignores further clicks while the close animation
	/// plays.
	/// </summary>
	public bool clicked;
	/// <summary>
	/// When true, the popup only previews: SetItem hides the help text and ClickHero does nothing.
	/// </summary>
	bool inShop;
	/// <summary>
	/// Chooses whether the item comes from StorageScript.inventory or InventoryScript.inventory,
	/// and where a replaced item is sent.
	/// </summary>
	bool inStorage;

	/// <summary>
	/// Inventory popup that opened this one; it may be null, which every use checks first.
	/// </summary>
	public GameObject InventoryPopupObject;

	/// <summary>
	/// Adds one coloured line to hero panel "PRH" + heroIndex, so heroIndex must be 1 to 4 to match
	/// the panel names.
	/// </summary>
	private void AddText(int heroIndex, string text, Color c) {
		GameObject line = (GameObject)Instantiate(Resources.Load("ListTextPrefab"));
		line.transform.SetParent (transform.Find ("Frame").transform.Find ("PRH"+heroIndex).transform.Find ("Scroll View").transform.Find ("Grid").transform, false);
		line.transform.GetComponent<Text> ().color = c;
		line.transform.GetComponent<Text> ().text = text;
	}

	/// <summary>
	/// The stats are read from the hero's real data, so the hero's equipment must match its state
	/// before the call once this loop ends.
	/// </summary>
	public void SetItem(Item itm, bool inShop, bool inStorage) {
		this.item = itm;
		this.inShop = inShop;
		this.inStorage = inStorage;

		if (inShop) {
			transform.Find ("Frame").transform.Find ("HelpText").gameObject.SetActive (false);
		}

		// i runs 1 to 4, picking PrimaryData.hero1 to hero4 and the matching PRH panel.
		for (int i=1; i<5; i++) {

			HeroData hero = PrimaryData.hero1;
			if (i == 1) {
				hero = PrimaryData.hero1;
			}
			if (i == 2) {
				hero = PrimaryData.hero2;
			}
			if (i == 3) {
				hero = PrimaryData.hero3;
			}
			if (i == 4) {
				hero = PrimaryData.hero4;
			}

			if (hero != null) {

				if (!itm.HeroCanEquip (hero)) {
					
					// OneTimeHire heroes show a single GUEST line, while other heroes that cannot
					// equip get a two-line CANNOT / EQUIP! notice.
					if (hero.OneTimeHire) {
						AddText (i, "GUEST", new Color (0.5f, 0.5f, 0.5f));
					} else {
						AddText (i, "CANNOT", new Color (0.5f, 0.5f, 0.5f));
						AddText (i, "EQUIP!", new Color (0.5f, 0.5f, 0.5f));
					}

				} else {

					double origAtk = 0;
					double newAtk = 0;
					double atkDif = 0;

					double origDef = 0;
					double newDef = 0;
					double defDif = 0;

					double origStr = 0;
					double newStr = 0;
					double strDif = 0;

					double origAgi = 0;
					double newAgi = 0;
					double agiDif = 0;

					double origInt = 0;
					double newInt = 0;
					double intDif = 0;

					double origVit = 0;
					double newVit = 0;
					double vitDif = 0;

					double origLuc = 0;
					double newLuc = 0;
					double lucDif = 0;

					double origSpi = 0;
					double newSpi = 0;
					double spiDif = 0;

					double origCha = 0;
					double newCha = 0;
					double chaDif = 0;

					// Holds whatever the hero wore in the item's slot so it can be put back after
					// the trial fit.
					Item itemSwap = null;

					if (itm.type == Item.WEAPON) {
						itemSwap = hero.weapon;
						hero.weapon = item;
					}
					if (itm.type == Item.SHIELD) {
						itemSwap = hero.shield;
						hero.shield = item;
					}
					if (itm.type == Item.ARMOUR) {
						itemSwap = hero.armor;
						hero.armor = item;
					}
					if (itm.type == Item.HELMET) {
						itemSwap = hero.helmet;
						hero.helmet = item;
					}
					if (itm.type == Item.BOOTS) {
						itemSwap = hero.boots;
						hero.boots = item;
					}
					if (itm.type == Item.ACCESSORY) {
						itemSwap = hero.accessory;
						hero.accessory = item;
					}
					// A skill gem is not placed in any slot here, so its preview compares two
					// identical stat sets.
					if (itm.type == Item.SKILL_GEM) {
						itemSwap = null;
					}

					// The first stat read is taken with the new item in place and gives the "new"
					// values.
					hero.CalculateStats ();
					newAtk = hero.TotalCurrentAttack ().toDouble ();
					newDef = hero.FlatDefense ().toDouble ();
					newStr = hero.Strength ().toDouble ();
					newLuc = hero.Luck ().toDouble ();
					newVit = hero.Vitality ().toDouble ();
					newSpi = hero.Spirit ().toDouble ();
					newCha = hero.Charm ().toDouble ();
					newAgi = hero.Agility ().toDouble ();
					newInt = hero.Intelligence ().toDouble ();

					// Restores the hero. A previous item is re-equipped, and an empty slot is
					// cleared again so the hero is left as it was found.
					if (itemSwap != null) {
						itemSwap.Equip (hero);
					} else {
						if (itm.type == Item.WEAPON) {
							hero.weapon = null;
						}
						if (itm.type == Item.SHIELD) {
							hero.shield = null;
						}
						if (itm.type == Item.ARMOUR) {
							hero.armor = null;
						}
						if (itm.type == Item.HELMET) {
							hero.helmet = null;
						}
						if (itm.type == Item.BOOTS) {
							hero.boots = null;
						}
						if (itm.type == Item.ACCESSORY) {
							hero.accessory = null;
						}
					}
					// The second read, after the restore, gives the "orig" values, so each
					// difference is new minus current.
					hero.CalculateStats ();

					origAtk = hero.TotalCurrentAttack ().toDouble ();
					origDef = hero.FlatDefense ().toDouble ();
					origStr = hero.Strength ().toDouble ();
					origLuc = hero.Luck ().toDouble ();
					origVit = hero.Vitality ().toDouble ();
					origSpi = hero.Spirit ().toDouble ();
					origCha = hero.Charm ().toDouble ();
					origAgi = hero.Agility ().toDouble ();
					origInt = hero.Intelligence ().toDouble ();

					atkDif = newAtk - origAtk;
					defDif = newDef - origDef;
					strDif = newStr - origStr;
					vitDif = newVit - origVit;
					lucDif = newLuc - origLuc;
					spiDif = newSpi - origSpi;
					chaDif = newCha - origCha;
					agiDif = newAgi - origAgi;
					intDif = newInt - origInt;

					// Zero differences add no line. For example, newAtk 120 and origAtk 100 show a
					// green "ATK: +" line for 20. A loss from 100 to 80 gives -20, which is
					// negated so the red line reads "ATK: -" followed by 20.
					if (atkDif == 0) {
					} else if (atkDif > 0) {
						AddText (i, "ATK: +" + new IdleNumber (atkDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "ATK: -" + new IdleNumber (atkDif * -1.0).StringVersionC (), Color.red);
					}
					if (defDif == 0) {
					} else if (defDif > 0) {
						AddText (i, "DEF: +" + new IdleNumber (defDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "DEF: -" + new IdleNumber (defDif * -1.0).StringVersionC (), Color.red);
					}
					if (strDif == 0) {
					} else if (strDif > 0) {
						AddText (i, "STR: +" + new IdleNumber (strDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "STR: -" + new IdleNumber (strDif * -1.0).StringVersionC (), Color.red);
					}
					if (vitDif == 0) {
					} else if (vitDif > 0) {
						AddText (i, "VIT: +" + new IdleNumber (vitDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "VIT: -" + new IdleNumber (vitDif * -1.0).StringVersionC (), Color.red);
					}
					if (agiDif == 0) {
					} else if (agiDif > 0) {
						AddText (i, "AGI: +" + new IdleNumber (agiDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "AGI: -" + new IdleNumber (agiDif * -1.0).StringVersionC (), Color.red);
					}
					if (intDif == 0) {
					} else if (intDif > 0) {
						AddText (i, "INT: +" + new IdleNumber (intDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "INT: -" + new IdleNumber (intDif * -1.0).StringVersionC (), Color.red);
					}
					if (spiDif == 0) {
					} else if (spiDif > 0) {
						AddText (i, "SPI: +" + new IdleNumber (spiDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "SPI: -" + new IdleNumber (spiDif * -1.0).StringVersionC (), Color.red);
					}
					if (chaDif == 0) {
					} else if (chaDif > 0) {
						AddText (i, "CHA: +" + new IdleNumber (chaDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "CHA -" + new IdleNumber (chaDif * -1.0).StringVersionC (), Color.red);
					}
					if (lucDif == 0) {
					} else if (lucDif > 0) {
						AddText (i, "LUC +" + new IdleNumber (lucDif).StringVersionC (), Color.green);
					} else {
						AddText (i, "LUC: -" + new IdleNumber (lucDif * -1.0).StringVersionC (), Color.red);
					}

				}
			}
		}
	}

	/// <summary>
	/// Takes the hero's item out of the slot chosen by type code and frees the slot. The codes are
	/// 1 weapon, 2 armor, 3 helmet, 4 shield, 9 boots, 500 accessory and 1000 skill gem; any other
	/// code moves nothing.
	/// </summary>
	public static void RemoveEquipment (HeroData hero, int type, bool toStorage) {
		if (type == 1) {
			if (hero.weapon != null) {
				// A stored item gets location 2 and is added straight to StorageScript.inventory;
				// otherwise it goes through InventoryScript.AddItem.
				if (toStorage) {
					hero.weapon.location = 2;
					StorageScript.inventory.Add (hero.weapon);
				} else {
					InventoryScript.AddItem (hero.weapon, true);
				}
				hero.weapon = null;
			}
		}
		if (type == 2) {
			if (hero.armor != null) {
				if (toStorage) {
					hero.armor.location = 2;
					StorageScript.inventory.Add (hero.armor);
				} else {
					InventoryScript.AddItem (hero.armor, true);
				}
				hero.armor = null;
			}
		}

		if (type == 4) {
			if (hero.shield != null) {
				if (toStorage) {
					hero.shield.location = 2;
					StorageScript.inventory.Add (hero.shield);
				} else {
					InventoryScript.AddItem (hero.shield, true);
				}
				hero.shield = null;
			}
		}
		if (type == 3) {
			if (hero.helmet != null) {
				if (toStorage) {
					hero.helmet.location = 2;
					StorageScript.inventory.Add (hero.helmet);
				} else {
					InventoryScript.AddItem (hero.helmet, true);
				}
				hero.helmet = null;
			}
		}
		if (type == 500) {
			if (hero.accessory != null) {
				if (toStorage) {
					hero.accessory.location = 2;
					StorageScript.inventory.Add (hero.accessory);
				} else {
					InventoryScript.AddItem (hero.accessory, true);
				}
				hero.accessory = null;
			}
		}
		if (type == 9) {
			if (hero.boots != null) {
				if (toStorage) {
					hero.boots.location = 2;
					StorageScript.inventory.Add (hero.boots);
				} else {
					InventoryScript.AddItem (hero.boots, true);
				}
				hero.boots = null;
			}
		}

		if (type == 1000) {
			if (hero.skillgem != null) {
				if (toStorage) {
					hero.skillgem.location = 2;
					StorageScript.inventory.Add (hero.skillgem);
				} else {
					InventoryScript.AddItem (hero.skillgem, true);
				}
				hero.skillgem = null;
				// Removing the skill gem also clears the hero's GemSkill.
				hero.GemSkill = null;
			}
		}
		// Stats are rebuilt in either case. Outside a fight the hero is refreshed, and during one
		// only CalculateStats runs.
		if (hero != null) {
			if (Battle.fightIsOver) {
				hero.Refresh ();
			} else {
				hero.CalculateStats ();
			}
		}
	}

	/// <summary>
	/// index is 1 to 4 for hero1 to hero4. A hero that cannot equip the item gets a temporary
	/// label, and the method returns before anything changes.
	/// </summary>
	public void ClickHero(int index) {
		if (!inShop && !clicked) {
			if (index == 1) {
				if (item.HeroCanEquip (PrimaryData.hero1)) {
					// The current piece in this item's slot is moved out first, into the same list
					// the new item came from.
					RemoveEquipment (PrimaryData.hero1, item.type, inStorage);
					item.Equip (PrimaryData.hero1);
					SoundEffectScript.PlayEquip ();
				} else {
					TextScript.ShowTempLabel ("Unable to Equip!", 1f);
					return;
				}
			} else if (index == 2) {
				if (item.HeroCanEquip (PrimaryData.hero2)) {
					RemoveEquipment (PrimaryData.hero2, item.type, inStorage);
					item.Equip (PrimaryData.hero2);
					SoundEffectScript.PlayEquip ();
				} else {
					TextScript.ShowTempLabel ("Unable to Equip!", 1f);
					return;
				}
			} else if (index == 3) {
				if (item.HeroCanEquip (PrimaryData.hero3)) {
					RemoveEquipment (PrimaryData.hero3, item.type, inStorage);
					item.Equip (PrimaryData.hero3);
					SoundEffectScript.PlayEquip ();
				} else {
					TextScript.ShowTempLabel ("Unable to Equip!", 1f);
					return;
				}
			} else if (index == 4) {
				if (item.HeroCanEquip (PrimaryData.hero4)) {
					RemoveEquipment (PrimaryData.hero4, item.type, inStorage);
					item.Equip (PrimaryData.hero4);
					SoundEffectScript.PlayEquip ();
				} else {
					TextScript.ShowTempLabel ("Unable to Equip!", 1f);
					return;
				}
			}
			// The equipped item is taken out of its source list so it is not in two places at
			// once.
			if (inStorage) {
				StorageScript.inventory.Remove (item);
			} else {				
				InventoryScript.inventory.Remove (item);
			}
			if (InventoryPopupObject != null) {
				InventoryPopupObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
				Destroy (InventoryPopupObject.gameObject,1f);
			}
			// The open storage or inventory window is force-closed and reopened through
			// TownScript.ClickInventory so it shows the changed list.
			if (inStorage) {
				GameObject.Find ("StoragePrefab(Clone)").transform.GetComponent<StorageScript> ().ForceClose ();
				GameObject.Find ("Canvas").transform.GetComponent<TownScript> ().ClickInventory (true);
			} else {
				GameObject.Find ("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript> ().ForceClose ();
				GameObject.Find ("Canvas").transform.GetComponent<TownScript> ().ClickInventory (false);
			}
			// Saves after the swap so the new equipment persists.
			new SaveData ().Save ();
			ClickClose ();
		}
	}

	/// <summary>
	/// Clears the inventory popup's clicked flag so it accepts input again. The Close animation
	/// gets one second before the object is destroyed.
	/// </summary>
	public void ClickClose () {
		if (InventoryPopupObject != null) {
			InventoryPopupObject.transform.GetComponent<InventoryPopupScript> ().clicked = false;
		}
		clicked = true;
		transform.gameObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
		Destroy (transform.gameObject,1f);
	}

	/// <summary>
	/// Hides the panel of each empty hero slot; a filled slot shows sprite 1 from its hero's
	/// sprites in Frame2.
	/// </summary>
	void Start () {
		if (PrimaryData.hero1 == null) {
			transform.Find ("Frame").transform.Find ("PRH1").gameObject.SetActive (false);
		} else {
			transform.Find ("Frame").transform.Find ("PRH1").transform.Find ("Frame2").transform.GetComponent<Image> ().sprite = PrimaryData.hero1.sprites [1];
		}
		if (PrimaryData.hero2 == null) {
			transform.Find ("Frame").transform.Find ("PRH2").gameObject.SetActive (false);
		} else {
			transform.Find ("Frame").transform.Find ("PRH2").transform.Find ("Frame2").transform.GetComponent<Image> ().sprite = PrimaryData.hero2.sprites [1];
		}
		if (PrimaryData.hero3 == null) {
			transform.Find ("Frame").transform.Find ("PRH3").gameObject.SetActive (false);
		} else {
			transform.Find ("Frame").transform.Find ("PRH3").transform.Find ("Frame2").transform.GetComponent<Image> ().sprite = PrimaryData.hero3.sprites [1];
		}
		if (PrimaryData.hero4 == null) {
			transform.Find ("Frame").transform.Find ("PRH4").gameObject.SetActive (false);
		} else {
			transform.Find ("Frame").transform.Find ("PRH4").transform.Find ("Frame2").transform.GetComponent<Image> ().sprite = PrimaryData.hero4.sprites [1];
		}
	}

	void Update () {
	}
}
