/*
 * Lists the items that qualify for a Manasmith tier upgrade and prices each upgrade in gold and
 * time mana. SetItems collects inventory items and every hero's equipment that are below tier 5
 * and have reached RequiredBonusLevel for their tier. Each qualifying item gets a ListItemScript
 * row with the MANASMITH location, so clicking the row performs the purchase. After a purchase,
 * CloseOpen rebuilds the screen so the list shows the new tiers and costs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ManasmithScript : MonoBehaviour
{

	private Transform grid;
	private bool hasItems = false;
	private GameObject liPrefab;
	
	public static IdleNumber UpgradeCost(Item item) {
		// Gold cost grows exponentially with tier and item level. For example, itemLevel 1 and
		// tier 1 give 50000 * 3^(1/3/2), which is about 60,000 GP.
		return new IdleNumber(50000 * System.Math.Pow(3, (float)(System.Math.Pow(item.itemLevel, 0.97) / 3.0 * item.tier / 2)));
	}

	public static IdleNumber TimeManaUpgradeCost(Item item) {
		// For example, itemLevel 1 and tier 1 give 25 + 2^2.5, about 30.7 TM.
		return new IdleNumber(25 + item.itemLevel * System.Math.Pow(item.tier + 1, 2.5));
	}

	public static void CloseOpen() {
        // Destroys the open screen and instantiates a fresh one, so its Start runs again and
        // rebuilds the list.
        Destroy(GameObject.Find("ManasmithPrefab(Clone)").gameObject);
		TownScript.objectClicked = true;
		GameObject e = (GameObject)Instantiate(Resources.Load("ManasmithPrefab"));
		e.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	void SetItems() {
		int i = -1;

        foreach (Item item in InventoryScript.inventory)
        {
			if (item.type != Item.CONSUMABLE && item.type != Item.GOLD && item.type != Item.TABLET && item.type != Item.ACTIVE_SKILL_GEM && item.type != Item.DAMAGED && item.tier < 5 && item.bonusLevel >= RequiredBonusLevel(item.tier)) {
				hasItems = true;
				i++;
				AddItem(item, false);
			}
			
		}

        foreach (HeroData h in PrimaryData.AllHeroesList())
        {
            foreach (Item item in h.AllEquipment())
            {
				if (item.type != Item.CONSUMABLE && item.type != Item.TABLET && item.type != Item.ACTIVE_SKILL_GEM && item.type != Item.GOLD && item.type != Item.DAMAGED && item.tier < 5 && item.bonusLevel >= RequiredBonusLevel(item.tier)) {
					hasItems = true;
					i++;
					AddItem(item, true);
				}
            }
        }
	}

	/// <summary>
	/// Bonus level needed before the next tier; any tier outside 1 to 4 gets the unreachable value
	/// 1000000.
	/// </summary>
	public static int RequiredBonusLevel(int tier) {
		switch (tier) {
            case 1:
                return 10;
            case 2:
                return 50;
            case 3:
                return 100;
            case 4:
                return 200;
            default:
                return 1000000;
		}
	}

	public void ClickHelp() {
		TextScript.ShowText("Manasmith", "The Manasmith upgrades an item's Tier, and resets the item's bonus level to 0.  Each upgrade requires both GP and TM.  In order to upgrade an item, it must have a certain Bonus Level.\n\nTier 2: +10 Required\nTier 3: +50 Required\nTier 4: +100 Required\nTier 5: +200 Required\n");
	}

	private void AddItem(Item i, bool Equipped) {
		if (grid == null) {
			grid = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
		}
		if (liPrefab == null) {
			// The list-item template is instantiated once and then cloned for each row.
			liPrefab = Instantiate(ItemListScript.ListItemObject());
		}
		
		GameObject liClone = Instantiate(liPrefab);
		if (Equipped) {
			// Equipped items get the "(E)" suffix that ListItemScript's blacksmith branch also
			// looks for.
			liClone.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = i.Name() + "(E)";
		}
		else {
			liClone.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = i.Name();
		}
		liClone.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text += " " + UpgradeCost(i).StringVersionC() + " GP, " + TimeManaUpgradeCost(i).StringVersionC() + " TM";
		liClone.transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
		liClone.transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();
		liClone.transform.GetComponent<ListItemScript>().SetItem(i, ListItemScript.MANASMITH);
		liClone.transform.SetParent(grid, false);
	}

	void Start()
    {
		SetItems();
    }
	
	// Update is called once per frame
	void Update()
    {
	}
}
