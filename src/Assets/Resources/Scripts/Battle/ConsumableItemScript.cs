/*
 * Binds an item and the hero who owns it to this button's image, then on click either uses the
 * item at once or passes it to the battle so a target can be picked. SetItem must run before
 * Click, since Click reads the stored item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
public class ConsumableItemScript : MonoBehaviour
{

	private Item item;
	private HeroScript hero;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void SetItem(Item i, HeroScript h)
	{
		item = i;
		hero = h;
		transform.GetComponent<Image>().sprite = item.Image();
		transform.GetComponent<Image>().color = item.SpriteColor();
	}

	public void Click()
	{
		//Check Jewels for Time since Inverse
		if (item.Name().Contains("Boost Jewel"))
		{
			// Items whose name contains "Boost Jewel" are refused while the stagnation timeline is
			// active.
			if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_STAGNATION))
			{
				TextScript.ShowTempLabel("Your Jewels do nothing!", 2f);
				return;
			}
		}
		//End
		TextScript.ShowTempLabel(item.Name(), 1.2f);
		item.itemOwner = hero;

		// Targeted items are parked in Battle.consumableItem and the battle enters target
		// selection, with the item frame hidden.
		if (item.itemRequiresTarget)
		{
			Battle.consumableItem = item;
			Battle.CurrentState = BattleStates.TARGET_CONSUMABLE;

			//Reset portrait
			PrimaryData.instance.ItemButton.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
			PrimaryData.instance.ItemButton.transform.GetComponent<Image>().color = Color.white;
			PrimaryData.instance.ItemFrame.SetActive(false);

		}
		else
		{
			item.ProcessConsumable();
		}
	}
}
