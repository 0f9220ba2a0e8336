/*
 * Confirms the sale of one item or a batch of items and pays out for it. The payout and follow-up
 * depend on where the item lives: the inventory, the storage, or an open run-completion screen.
 * Inventory and storage sales pay half the item's value, add ascension tokens or time mana for
 * special items, remove the items, reopen the matching list, recalculate hero stats and save.
 * Run-completion sales pay full value and remove the matching row from one of three chest grids.
 * Every path ends by closing the dialog through ClickClose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SellConfirmScript : MonoBehaviour
{
	/// <summary>
	/// When multiItems is non-null, the batch is sold and item is ignored; otherwise the single
	/// item is sold.
	/// </summary>
	public Item item;
    public List<Item> multiItems;
	/// <summary>
	/// Guards against a second close or sale while the close animation runs.
	/// </summary>
	bool clicked;
	public bool inInventory, inStorage;

	/// <summary>
	/// Triggers the close animation and destroys the dialog one second later. The flag makes
	/// repeated clicks within that second do nothing.
	/// </summary>
	public void ClickClose()
	{
		if(clicked == false)
		{
			clicked = true;
			transform.GetComponent<Animator>().SetTrigger("Close");
			Destroy(gameObject, 1);
		}
	}

	public void ClickYes()
	{
		// The coin sound plays before the guard, so it also plays on clicks that sell nothing.
		SoundEffectScript.PlayCoins();
		if(clicked == false)
		{
			if(inInventory)
			{
				if(multiItems != null)
				{
					for(int i = 0; i < multiItems.Count; i++)
					{
						PrimaryData._gold.AddNumber(multiItems[i].Value().GetDividedBy(2.0));
						// Imbued items and skill gems give 0.5 ascension tokens, and only other
						// eternal items give time mana. For example, an imbued item worth 300
						// returns 150 gold plus 0.5 tokens.
						if(multiItems[i].Imbued || multiItems[i].type == Item.SKILL_GEM)
							PrimaryData._ascensionTokens += 0.5;
						else if(multiItems[i].isEternal())
							PrimaryData._timeManaWaiting.AddNumber(multiItems[i].TimeManaOnSell());
						InventoryScript.inventory.Remove(multiItems[i]);
					}

					// The batch path tolerates a missing inventory window, whereas the single-item
					// path below calls ForceClose on it without a null check.
					if(GameObject.Find("InventoryPrefab(Clone)") != null)
						GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();

				}
				else
				{
					PrimaryData._gold.AddNumber(item.Value().GetDividedBy(2.0));
					InventoryScript.inventory.Remove(item);
					if(item.Imbued || item.type == Item.SKILL_GEM)
						PrimaryData._ascensionTokens += 0.5;
					else if(item.isEternal())
						PrimaryData._timeManaWaiting.AddNumber(item.TimeManaOnSell());
					GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();
				}

				// The list is reopened after removal so it shows the remaining items. The false
				// argument selects inventory here, and true selects storage in the storage branch.
				GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
				GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetResourceText();
				PrimaryData.CalculateAllHeroStats();
				// Hero stats are recalculated before saving, since the sold item may have been
				// counted in them.
				new SaveData().Save();
			}
			else if(inStorage)
			{
				if(multiItems != null)
				{
					for(int i = 0; i < multiItems.Count; i++)
					{
						PrimaryData._gold.AddNumber(multiItems[i].Value().GetDividedBy(2.0));
						if(multiItems[i].Imbued || multiItems[i].type == Item.SKILL_GEM)
							PrimaryData._ascensionTokens += 0.5;
						else if(multiItems[i].isEternal())
							PrimaryData._timeManaWaiting.AddNumber(multiItems[i].TimeManaOnSell());
						StorageScript.inventory.Remove(multiItems[i]);
					}

					if(GameObject.Find("StoragePrefab(Clone)") != null)
						GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();

				}
				else
				{
					GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
					PrimaryData._gold.AddNumber(item.Value().GetDividedBy(2.0));
					if(item.Imbued || item.type == Item.SKILL_GEM)
						PrimaryData._ascensionTokens += 0.5;
					else if(item.isEternal())
						PrimaryData._timeManaWaiting.AddNumber(item.TimeManaOnSell());
					StorageScript.inventory.Remove(item);
				}

				GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(true);
				GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetResourceText();
				PrimaryData.CalculateAllHeroStats();
				new SaveData().Save();
			}
			else if(GameObject.Find("CompleteRunPrefab(Clone)") != null)
			{
				Transform completeRunPrefab = GameObject.Find("CompleteRunPrefab(Clone)").transform;

				foreach(Transform child in completeRunPrefab.Find("ChestCommon").transform.Find("Scroll View").transform.Find("Grid").transform)
				{
					if(child.name.Contains("ListItemPrefab") && child.GetComponent<ListItemScript>().item == item)
					{
						PrimaryData.currentRunCommon.Remove(item);
						// Run rewards sell at full Value(), not half. An item worth 300 therefore
						// pays 300 here.
						PrimaryData._gold.AddNumber(item.Value());
						Destroy(child.gameObject);
						ClickClose();
						clicked = true;
						return;
					}
				}

				foreach(Transform child in completeRunPrefab.Find("ChestRare").transform.Find("Scroll View").transform.Find("Grid").transform)
				{
					if(child.name.Contains("ListItemPrefab") && child.GetComponent<ListItemScript>().item == item)
					{
						PrimaryData.currentRunRare.Remove(item);
						PrimaryData._gold.AddNumber(item.Value());
						Destroy(child.gameObject);
						ClickClose();
						clicked = true;
						return;
					}
				}
				
				foreach(Transform child in completeRunPrefab.Find("ChestLegendary").transform.Find("Scroll View").transform.Find("Grid").transform)
				{
					if(child.name.Contains("ListItemPrefab") && child.GetComponent<ListItemScript>().item == item)
					{
						PrimaryData.CurrentRunLegendary.Remove(item);
						PrimaryData._gold.AddNumber(item.Value());
						Destroy(child.gameObject);
						ClickClose();
						clicked = true;
						return;
					}
				}
			}
			// Reached after inventory or storage sales and after a failed chest search. Each of
			// these closes the dialog.
			ClickClose();
			clicked = true;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
