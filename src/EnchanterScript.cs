/*
 * Drives the Enchanter menu, which rerolls or sets the prefix and suffix of equipment and sells
 * Enchanter level upgrades for gold. Start fills the labels, the optional gem picker dropdowns and
 * a two-column item list, then clears the loading flag. Changes that alter what the menu shows,
 * such as an upgrade or toggling the picker, call CloseOpen, which replaces the menu with a fresh
 * instance so Start runs again. MaxUpgradeLevel, derived from the Enchanter level, caps both the
 * listed items and the modifiers that can be rolled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Linq;

public class EnchanterScript : MonoBehaviour
{

	/// <summary>
	/// True until the end of Start, so toggle events raised during setup do not rebuild the menu.
	/// </summary>
	bool loading = true;
	/// <summary>
	/// Static so picker mode carries over when CloseOpen replaces this object.
	/// </summary>
	static bool gemPickerOn;
	/// <summary>
	/// Chosen prefix and suffix; Enchant copies them onto the item in picker mode, and Start clears
	/// them.
	/// </summary>
	public static string PickerOne = string.Empty;
	public static string PickerTwo = string.Empty;
	public static float secondsSinceLoad = 0;


	/// <summary>
	/// Prices the next level, deducts the cost, then saves and rebuilds the menu so its labels and
	/// item filter use the new MaxUpgradeLevel.
	/// </summary>
	public void ClickUpgrade()
	{
		if (!PrimaryData._gold.IsGreaterThanOrEqualTo(UpgradeCost(BuilderScript.EnchanterLevel + 1)))
		{
			TextScript.ShowTempLabel("Not enough gold!", 1.5f);
			return;
		}

		PrimaryData._gold.SubtractNumber(UpgradeCost(BuilderScript.EnchanterLevel + 1));
		TownScript.SetResourceTextGlobal();
		BuilderScript.EnchanterLevel += 1;

		new SaveData().Save();
		CloseOpen();
	}

	/// <summary>
	/// Levels 2 to 6 have fixed prices; any other level uses 5^(level+5)*5, so level 7 costs 5^12*5
	/// = 1,220,703,125.
	/// </summary>
	IdleNumber UpgradeCost(int level)
	{
		if (level == 2)
			return new IdleNumber(1e5);
		if (level == 3)
			return new IdleNumber(3.5e5);
		if (level == 4)
			return new IdleNumber(8.5e5);
		if (level == 5)
			return new IdleNumber(3.5e6);
		if (level == 6)
			return new IdleNumber(15e6);
		return new IdleNumber(Math.Pow(5, level + 5) * 5);
	}

	/// <summary>
	/// Level times 5 plus the truncated level^1.5: level 4 gives 20 + 8 = 28, level 3 gives 15 + 5
	/// = 20.
	/// </summary>
	public static int MaxUpgradeLevel()
	{
		return ((BuilderScript.EnchanterLevel * 5) + (int)Math.Pow(BuilderScript.EnchanterLevel, 1.5));
	}

	/// <summary>
	/// The replacement's Start rebuilds everything from current static state; Unity performs the
	/// Destroy at the end of the frame.
	/// </summary>
	public static void CloseOpen()
    {
		Destroy(GameObject.Find("EnchanterPrefab(Clone)").gameObject);

		TownScript.objectClicked = true;
		GameObject menu = (GameObject)Instantiate(Resources.Load("EnchanterPrefab"));
		menu.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

	public static IdleNumber enchantCost(Item i)
	{
		return new IdleNumber(i.Value().toDouble() * 5);
	}

	/// <summary>
	/// A result of 0 marks a gold-priced reroll, which SetItems uses to pick the label. Otherwise
	/// socketed items cost 250 in picker mode and 5 outside it, and unsocketed items cost 100 in
	/// picker mode.
	/// </summary>
	public static double gemCost(Item i)
	{
		if (i.IsSocketed() && gemPickerOn)
			return 250;
		if (i.IsSocketed())
			return 5;
		if (gemPickerOn)
			return 100;
		return 0;
	}

	/// <summary>
	/// A coin flip picks whether the prefix or the suffix is rerolled, and the other is also
	/// rerolled with chance 0.33 for weapons or 0.5 for armour. Rarity then becomes 1, and if both
	/// modifiers match their old values, the method calls itself to roll again.
	/// </summary>
	public static void Enchant(Item i)
	{
		if (gemPickerOn)
        {
			i._prefix = PickerOne;
			i._suffix = PickerTwo;
			return;
        }

		string suffix = i._suffix;
		string prefix = i._prefix;
		if (i.type == Item.WEAPON)
        {
			if (PrimaryData.Rand.NextDouble() < .5)
			{
				i._prefix = Item.RandomWeaponPrefix(MaxUpgradeLevel());
				if (PrimaryData.Rand.NextDouble() < .33)
					i._suffix = Item.RandomWeaponSuffix(MaxUpgradeLevel());
			}
			else
			{
				i._suffix = Item.RandomWeaponSuffix(MaxUpgradeLevel());
				if (PrimaryData.Rand.NextDouble() < .33)
					i._prefix = Item.RandomWeaponPrefix(MaxUpgradeLevel());
			}
		}
		else
        {
			if (PrimaryData.Rand.NextDouble() < .5)
			{
				i._prefix = Item.RandomArmorPrefix(MaxUpgradeLevel());
				if (PrimaryData.Rand.NextDouble() < .5)
					i._suffix = Item.RandomArmorSuffix(MaxUpgradeLevel());
			}
			else
			{
				i._suffix = Item.RandomArmorSuffix(MaxUpgradeLevel());
				if (PrimaryData.Rand.NextDouble() < .5)
					i._prefix = Item.RandomArmorPrefix(MaxUpgradeLevel());
			}
        }
		i.rarity = 1;
        if (prefix == i._prefix && suffix == i._suffix)
			Enchant(i);
	}


	public void ClickPickerHelp()
	{
		string text = "The Enchanter can apply modifiers automatically with the help of Gems.\n\n" +
			"The Gem Enchanter allows you to select a Prefix and Suffix to apply them to your chosen item, in exchange for Gems." +
			"  Timeline specific modifiers are not available through the Gem Enchanter.\n\nWarning:" +
			"  If the resulting item is not 'Eternal' or 'of Time', then the item may be lost after a Time Warp like any normal item!";
		TextScript.ShowText("Gem Enchanter", text);
	}

	/// <summary>
	/// Reads the toggle directly instead of the parameter, then rebuilds the menu to show or hide
	/// the picker controls and refilter items.
	/// </summary>
	public void ToggleGemPicker(bool on)
	{
		if (loading)
			return;
		gemPickerOn = transform.Find("Picker/Toggle").GetComponent<Toggle>().isOn;
		secondsSinceLoad = 0;
		CloseOpen();
	}

	/// <summary>
	/// All weapon prefixes plus armour prefixes not already present, so a prefix shared by both
	/// appears once.
	/// </summary>
	public void SetPrefixSuffixPickers()
	{
		List<string> prefixes = new List<string>();
		prefixes = Item.WeaponPrefixes(MaxUpgradeLevel());

		foreach (string s in Item.ArmorPrefixes(MaxUpgradeLevel()))
			if (!prefixes.Contains(s))
				prefixes.Add(s);
		
		transform.Find("Picker/Dropdown").GetComponent<Dropdown>().ClearOptions();
		transform.Find("Picker/Dropdown").GetComponent<Dropdown>().AddOptions(prefixes);
	}

	/// <summary>
	/// When index is 1, the suffix list is rebuilt to suit the chosen prefix: armour-only and
	/// weapon-only prefixes get matching suffixes, and others get the merged list. PickerTwo is
	/// read after that rebuild, and the items are refiltered because the filter uses both picks.
	/// </summary>
	public void SelectPicker(int index)
    {
		PickerOne = transform.Find("Picker/Dropdown").GetComponent<Dropdown>().options[transform.Find("Picker/Dropdown").GetComponent<Dropdown>().value].text;
		
		if (index == 1)
        {
			transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().ClearOptions();

			// depending on prefix, set suffixes.
			if (Item.ModIsArmorOnly(PickerOne))
				transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().AddOptions(Item.ArmorSuffixes(MaxUpgradeLevel()));
			else if (Item.ModIsWeaponOnly(PickerOne))
				transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().AddOptions(Item.WeaponSuffixes(MaxUpgradeLevel()));
			else
            {
				List<string> suffixes = new List<string>();
				suffixes = Item.WeaponSuffixes(MaxUpgradeLevel());

				foreach (string s in Item.ArmorSuffixes(MaxUpgradeLevel()))
					if (!suffixes.Contains(s))
						suffixes.Add(s);

				transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().AddOptions(suffixes);
			}
		}
		PickerTwo = transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().options[transform.Find("Picker/Dropdown2").GetComponent<Dropdown>().value].text;

		// loop through inventory, don't show items that have an incorrect prefix/suffix
		SetItems();
    }

	/// <summary>
	/// Lists only equipment within MaxUpgradeLevel that is not legendary, epic or marked to keep.
	/// In picker mode it also skips items for which either pick is restricted to the other kind of
	/// equipment.
	/// </summary>
	public void SetItems()
	{
		transform.Find("GoldText/Text").GetComponent<Text>().text = PrimaryData._gold.StringVersionC();
		transform.Find("GemText/Text").GetComponent<Text>().text = PrimaryData._gems.StringVersionC();

		Transform content = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
		Transform content2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;

		foreach (Transform child in content)
			if (child.name.Contains("ListItem") == true)
				Destroy(child.gameObject);

		foreach (Transform child in content2)
			if (child.name.Contains("ListItem") == true)
				Destroy(child.gameObject);

		int row = -1;
		foreach (Item i in InventoryScript.inventory)
        {
			if (i.type != Item.CONSUMABLE && i.type != Item.TABLET && i.type != Item.SKILL_GEM && i.type != Item.ACCESSORY &&
				i.type != Item.MISC && i.bonusLevel <= MaxUpgradeLevel() && !i.baseIsLegendaryOrEpic() && !i.MarkedToKeep && i.type != Item.GEMSTONE)
			{
				// don't add if picker on and incorrect item type!
				if (gemPickerOn)
					if ((i.type == Item.WEAPON && (Item.ModIsArmorOnly(PickerOne) || Item.ModIsArmorOnly(PickerTwo)))
						|| (i.type != Item.WEAPON && (Item.ModIsWeaponOnly(PickerOne) || Item.ModIsWeaponOnly(PickerTwo))))
						continue;

				// Counts listed items only, so they alternate between the two grids: even rows go
				// left and odd rows go right.
				row += 1;
				GameObject listItemPrefab = Instantiate(ItemListScript.ListItemObject());
				
				if (gemCost(i) < 1)
					listItemPrefab.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = i.Name() + " ~ " + enchantCost(i).StringVersionC();
				else
                {
					listItemPrefab.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = i.Name() + " ~ " + gemCost(i) + " GEMS";
					listItemPrefab.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().color = Color.yellow;
                }

				listItemPrefab.transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
				listItemPrefab.transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();
				listItemPrefab.GetComponent<ListItemScript>().SetItem(i, 4);
				if (row % 2 == 0)
					listItemPrefab.transform.SetParent(content, false);
				else
					listItemPrefab.transform.SetParent(content2, false);
			}
		}
	}

	/// <summary>
	/// Picks are cleared before the dropdowns set them, and SelectPicker sets them before SetItems
	/// filters by them. Loading is cleared last so the toggle assignment cannot trigger a rebuild.
	/// </summary>
	void Start()
	{
		PickerOne = PickerTwo = string.Empty;
		transform.Find("Picker/Toggle").GetComponent<Toggle>().isOn = gemPickerOn;
		secondsSinceLoad = 0;
		transform.Find("Picker").gameObject.SetActive(true);
		if (gemPickerOn)
        {
			transform.Find("Picker/Dropdown").gameObject.SetActive(true);
			transform.Find("Picker/Dropdown2").gameObject.SetActive(true);
			transform.Find("Picker/Text").gameObject.SetActive(true);
			transform.Find("Picker/Button").gameObject.SetActive(true);

			SetPrefixSuffixPickers();
			SelectPicker(1);
			transform.Find("GemText").gameObject.SetActive(true);
		}

		transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Enchantable Bonus Level: +" + MaxUpgradeLevel();
		transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Enchanter, Lv. " + BuilderScript.EnchanterLevel;
		transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "Upgrade: " + UpgradeCost(BuilderScript.EnchanterLevel + 1).StringVersionC() + " GP";
		
		SetItems();
		loading = false;
	}

    /// <summary>
    /// Counts time since the last Start or toggle.
    /// </summary>
    void Update()
    {
		secondsSinceLoad += Time.deltaTime;
    }
}
