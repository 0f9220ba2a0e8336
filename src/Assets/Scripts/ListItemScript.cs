/*
 * Drives one row of an item list that is reused across many town screens. SetItem decorates the
 * row from the item's state, and ClickItem branches on the location code: sell selection,
 * blacksmith or jeweler upgrades, enchanting, tier raising, imbuing, equipping, socketing, or
 * filling an alchemy slot. The purchase branches check and deduct PrimaryData currencies,
 * recompute the item's stats, save, and then refresh the owning screen. Only inventory, storage,
 * shop and post-run rows go on to open an item popup, which is handed a reference back to this
 * row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ListItemScript : MonoBehaviour
{
	/// <summary>
	/// The value passed to SetItem picks which branch ClickItem runs and whether a popup opens
	/// afterwards.
	/// </summary>
	public const int POST_RUN_SCREEN = 0;
	public const int INVENTORY = 1;
	public const int SHOP = 2;
	public const int BLACKSMITH = 3;
	public const int ENCHANTER = 4;
	public const int STORAGE = 5;
	public const int JEWELER = 6;
	public const int DIMENSION_GATE = 7;
	public const int CHAR_EQUIP = 8;
	public const int MANASMITH = 9;
	public const int SKILL_GEM_SELECTOR = 10;
	public const int ALCHEMY_SELECTOR = 11;

	/// <summary>
	/// Hero panel that a CHAR_EQUIP row equips into; its h and index are read only in that branch.
	/// </summary>
	public HeroPanelScript equipTarget;
	public Item item;
	public int location = POST_RUN_SCREEN;
	/// <summary>
	/// Set once this row opens an item popup; while it is true, later clicks do not open another
	/// popup.
	/// </summary>
	public bool clicked = false;
	public double count;
	/// <summary>
	/// Rows flagged as equipped ignore every click.
	/// </summary>
	public bool isEquipped = false;

	public void SetItem(Item i, int loc)
	{
		this.item = i;
		this.location = loc;
		// The new-item badge stays hidden on the post-run screen even for new items; clicking an
		// inventory or storage row clears the flag and the badge.
		if (this.item.isNew && loc != POST_RUN_SCREEN)
		{
			this.transform.Find("Image/NewItemIcon").gameObject.SetActive(true);
		}
		// The eternal backing overrides rarity; rarity 0 and any value outside 1 to 3 keep the
		// prefab's default sprite.
		if (this.item.isEternal())
		{
			this.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Eternal Item Backing B 9 Patch 3x3");
		}
		else
		{
			switch (this.item.rarity)
			{
				case 1:
					this.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Rare Item Backing B 9 Patch 3x3");
					break;
				case 2:
					this.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Legendary Item Backing B 9 Patch 3x3");
					break;
				case 3:
					this.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Epic Item Backing B 9 Patch 3x3");
					break;
			}
		}

        // Stars accumulate, so tier 3 shows Star1 and Star2. Above tier 5 the extra stars are
        // hidden again and Star1 turns green, so tier 6 shows a single green star.
        if (this.item.tier > 1) {
            this.transform.Find("Image").transform.Find("Star1").gameObject.SetActive(true);
        }
        if (this.item.tier > 2) {
            this.transform.Find("Image").transform.Find("Star2").gameObject.SetActive(true);
        }
        if (this.item.tier > 3) {
            this.transform.Find("Image").transform.Find("Star3").gameObject.SetActive(true);
        }
        if (this.item.tier > 4) {
            this.transform.Find("Image").transform.Find("Star4").gameObject.SetActive(true);
        }
        if (this.item.tier > 5) {
            this.transform.Find("Image").transform.Find("Star4").gameObject.SetActive(false);
            this.transform.Find("Image").transform.Find("Star3").gameObject.SetActive(false);
            this.transform.Find("Image").transform.Find("Star2").gameObject.SetActive(false);
            this.transform.Find("Image").transform.Find("Star1").transform.GetComponent<Image>().color = Color.green;
        }
        if (this.item.MarkedToKeep) {
            this.transform.Find("Image").transform.Find("Lock").gameObject.SetActive(true);
        }
        // A skill gem takes precedence over a gemstone for the socket sprite; an empty socket
        // keeps the prefab sprite here, unlike in SetGemImage.
        if (this.item.IsSocketed()) {
            this.transform.Find("Image").transform.Find("Socket").gameObject.SetActive(true);
            if (this.item.AttachedSkillGem != string.Empty) {
                this.transform.Find("Image").transform.Find("Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/ActiveSkillGem");
            }
            else if (this.item.gemstone != null)  {
                this.transform.Find("Image").transform.Find("Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(this.item.gemstone.Family, this.item.gemstone.Quality);
            }
        }

	}

	// Use this for onclick for listitem
	public void ClickItem()
	{
		if (this.isEquipped) {
			return;
		}
		// An open item popup blocks every list except the skill gem selector, which is exempt so
		// it can still be clicked while a popup is open.
		if (InventoryScript.ItemOpen() && location != SKILL_GEM_SELECTOR) {
			return;
		}
		if (this.location == INVENTORY)
		{	
			// Inventory and storage rows respond only after TownScript.invClicked is set.
			if (!TownScript.invClicked) {
				return;
			}
			if (this.item.isNew) {
				this.item.isNew = false;
				this.transform.Find("Image/NewItemIcon").gameObject.SetActive(false);
			}
			// In multi-sell mode a click toggles selection instead of opening the popup. Selected
			// rows get a half-transparent blue tint, and consumables and tablets select or
			// deselect every inventory entry with the same name together.
			if (InventoryScript.sellingMultiple)
			{
				if (!InventoryScript.multiSellItems.Contains(this.item))
				{
                    this.transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f,0.5f,1, 0.5f);
                    InventoryScript.multiSellItems.Add(this.item);
					if (this.item.type == Item.CONSUMABLE || this.item.type == Item.TABLET) {
						foreach (Item i in InventoryScript.inventory) {
							if (i.Name() == this.item.Name() && i != this.item) {
								InventoryScript.multiSellItems.Add(i);
							}
						}
					}
				}
				else {
                    this.transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f,0.5f,1, 0.0f);
                    InventoryScript.multiSellItems.Remove(this.item);
                    if (this.item.type == Item.CONSUMABLE || this.item.type == Item.TABLET) {
						foreach (Item i in InventoryScript.inventory) {
							if (i.Name() == this.item.Name()) {
								InventoryScript.multiSellItems.Remove(i);
							}
						}
					}
				}
				return;
			}
			
		}
		else if (this.location == STORAGE)
		{
			if (!TownScript.invClicked) {
				return;
			}
			if (this.item.isNew) {
				this.item.isNew = false;
				this.transform.Find("Image/NewItemIcon").gameObject.SetActive(false);
			}
			// Same toggle as the inventory branch, but it uses StorageScript's list and selection.
			if (StorageScript.sellingMultiple)
			{
				if (!StorageScript.multiSellItems.Contains(this.item))
				{
                    this.transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f,0.5f,1, 0.5f);
                    StorageScript.multiSellItems.Add(this.item);
					if (this.item.type == Item.CONSUMABLE || this.item.type == Item.TABLET) {
						foreach (Item i in StorageScript.inventory) {
							if (i.Name() == this.item.Name() && i != this.item) {
								StorageScript.multiSellItems.Add(i);
							}
						}
					}
				}
				else {
                    this.transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f,0.5f,1, 0.0f);
                    StorageScript.multiSellItems.Remove(this.item);
                    if (this.item.type == Item.CONSUMABLE || this.item.type == Item.TABLET) {
						foreach (Item i in StorageScript.inventory) {
							if (i.Name() == this.item.Name()) {
								StorageScript.multiSellItems.Remove(i);
							}
						}
					}
				}
				return;
			}
		}
		else if (this.location == BLACKSMITH || this.location == JEWELER)
		{
			// Both crafters first require gold for the item's Value and then for the interval
			// cost. For example, interval 5 charges intervalCost(item, 5) and adds 5 bonus levels.
			// Interval 0 adds maxUpgradeNumber levels in one step.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(this.item.Value()))
			{
				TextScript.ShowTempLabel("You cannot afford that upgrade!", 1.5f);
				return;
			}
			if (this.location == BLACKSMITH && !PrimaryData._gold.IsGreaterThanOrEqualTo(BlacksmithScript.intervalCost(this.item, BlacksmithScript.interval))) {
				TextScript.ShowTempLabel("You cannot afford that upgrade!", 1.5f);
				return;
			}
			if (this.location == JEWELER && !PrimaryData._gold.IsGreaterThanOrEqualTo(JewelerScript.intervalCost(this.item, JewelerScript.interval))) {
				TextScript.ShowTempLabel("You cannot afford that upgrade!", 1.5f);
				return;
			}
            if (this.location == BLACKSMITH)
            {
				int blacksmithUpgradeMax = (int)BlacksmithScript.maxUpgradeNumber(this.item);
				PrimaryData._gold.SubtractNumber(BlacksmithScript.intervalCost(this.item, BlacksmithScript.interval));
				if (BlacksmithScript.interval != 0) {
					this.item.bonusLevel += BlacksmithScript.interval;
				}
				else {
					this.item.bonusLevel += blacksmithUpgradeMax;
				}
			}
			else if (this.location == JEWELER) {
				int jewelerUpgradeMax = (int)JewelerScript.maxUpgradeNumber(this.item);
				PrimaryData._gold.SubtractNumber(JewelerScript.intervalCost(this.item, JewelerScript.interval));
				if (JewelerScript.interval != 0) {
					this.item.bonusLevel += JewelerScript.interval;
				}
				else {
					this.item.bonusLevel += jewelerUpgradeMax;
				}
			}
			else {
				this.item.bonusLevel++;
				PrimaryData._gold.SubtractNumber(this.item.Value());
			}

			// Stats are recomputed from the new bonus level before saving, so the saved item
			// matches what is displayed.
			this.item.SetEquipmentValues();
			SoundEffectScript.PlayEquip();
			new SaveData().Save();
			if (this.location == BLACKSMITH)
			{
				bool setItemEquipped = false;
				// Equipped status is read from the "(E)" suffix in the row label so that the
				// blacksmith can rebuild this row in place.
				if (this.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text.Contains("(E)"))
				{
					setItemEquipped = true;
				}
				BlacksmithScript.SetItem(setItemEquipped, this.item, this.transform);
				BlacksmithScript.SetGoldTextGlobal();
			}
			else
			{
				// The jeweler is refreshed by closing and reopening its whole screen instead.
				JewelerScript.CloseOpen();
			}
			TownScript.SetResourceTextGlobal();
			TextScript.ShowTempLabel("Item upgraded!", 1.5f);
		}
		else if (this.location == ENCHANTER)
		{
			// Clicks in the first half second after the enchanter loads are ignored.
			if (EnchanterScript.secondsSinceLoad < 0.5f) {
				return;
			}
			// Gems are checked against gemCost in every case. When gemCost is above 0, only gems
			// are charged. When it is below 1, the gold enchantCost is checked and charged
			// instead, so gemCost 0 costs gold only.
			if (PrimaryData._gems.toDouble() < EnchanterScript.gemCost(this.item))
			{
				TextScript.ShowTempLabel("You cannot afford that enchantment!", 1.5f);
				return;
			}
            if (EnchanterScript.gemCost(this.item) < 1 &&  !PrimaryData._gold.IsGreaterThanOrEqualTo(EnchanterScript.enchantCost(this.item))) {
				TextScript.ShowTempLabel("You cannot afford that enchantment!", 1.5f);
				return;
			}
			if (EnchanterScript.gemCost(this.item) > 0) {
				PrimaryData._gems.SubtractNumber(EnchanterScript.gemCost(this.item));
			}
			else {
				PrimaryData._gold.SubtractNumber(EnchanterScript.enchantCost(this.item));
			}
			EnchanterScript.Enchant(this.item);
			this.item.SetEquipmentValues();
			new SaveData().Save();
			EnchanterScript.CloseOpen();
			TownScript.SetResourceTextGlobal();
			TextScript.ShowTempLabel("Item has been enchanted!", 1.5f);
		}
		else if (this.location == MANASMITH) {
			// Gold and time mana are both checked before either is charged, so a failed check
			// spends nothing.
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(ManasmithScript.UpgradeCost(this.item))) {
				TextScript.ShowTempLabel("You cannot afford that upgrade!", 1.5f);
				return;
			}
			if (!PrimaryData._timeMana.IsGreaterThanOrEqualTo(ManasmithScript.TimeManaUpgradeCost(this.item))) {
				TextScript.ShowTempLabel("You cannot afford that upgrade!", 1.5f);
				return;
			}
			PrimaryData._gold.SubtractNumber(ManasmithScript.UpgradeCost(this.item));
			PrimaryData._timeMana.SubtractNumber(ManasmithScript.TimeManaUpgradeCost(this.item));
			// Raising the tier resets bonusLevel to 0, so the item must reach
			// ManasmithScript.RequiredBonusLevel again before it is offered for the next tier.
			this.item.tier++;
			this.item.bonusLevel = 0;
			this.item.SetEquipmentValues();
			new SaveData().Save();
			ManasmithScript.CloseOpen();
			TownScript.SetResourceTextGlobal();
			TextScript.ShowTempLabel("Item has been upgraded!", 1.5f);
			
		}
		else if (this.location == DIMENSION_GATE)
		{
			// An item can be imbued only once. The click is also ignored while this row or the
			// gate has its clicked flag set, and each imbue costs one Ascension Token.
			if (item.Imbued) {
				return;
			}
			if (clicked) {
				return;
			}
			if (DimensionalGateScript.clicked) {
				return;
			}
			if (PrimaryData._ascensionTokens <= 0) {
				TextScript.ShowTempLabel("Not enough Ascension Tokens available!", 1.25f);
				return;
			}
			PrimaryData._ascensionTokens--;
			TownScript.SetResourceTextGlobal();
			item.Imbued = true;
			// need to close the gate
			DimensionalGateScript.GlobalClose();
			this.item.SetEquipmentValues();
			new SaveData().Save();
			TextScript.ShowTempLabel("Your item has been imbued with Dimensional power!", 3.5f);
		} 
		else if (this.location == CHAR_EQUIP) {
			
			// The hero's current gear of this type is removed first; the third argument says
			// whether the new item comes from storage. The item is then taken out of whichever
			// list holds it before Equip runs.
			EquipPopupScript.RemoveEquipment(this.equipTarget.h, this.item.type, this.item.location == Item.StorageLocation);
			if (InventoryScript.inventory.Contains(this.item)) {
				InventoryScript.inventory.Remove(this.item);
			}
			else if (StorageScript.inventory.Contains(this.item)) {
				StorageScript.inventory.Remove(this.item);
			}
			this.item.Equip(this.equipTarget.h);
			this.equipTarget.SetEquipPanel(HeroPanelScript.CharEquipType);
			this.equipTarget.SetData(this.equipTarget.h, this.equipTarget.index);
			// During battle a newly equipped weapon rebuilds the hero's weapon skill. An attached
			// active skill gem yields a fresh SkillScript flagged as a weapon skill, and anything
			// else clears it.
			if (PrimaryData.inBattle && this.item.type == Item.WEAPON) {
				if (this.equipTarget.h.weapon.AttachedSkillGem != string.Empty && SkillScript.isActiveSkill(this.equipTarget.h.weapon.AttachedSkillGem)) {
					this.equipTarget.h.WeaponSkill = new SkillScript(this.equipTarget.h, this.equipTarget.h.weapon.AttachedSkillGem);
					this.equipTarget.h.WeaponSkill.WeaponSkill = true;
				}
				else {
					this.equipTarget.h.WeaponSkill = null;
				}
			}
			PrimaryData.CalculateAllHeroStats();
			SoundEffectScript.PlayEquip();
		}
		else if (this.location == SKILL_GEM_SELECTOR) {
			// Whatever the target item currently has socketed is returned to the inventory as a
			// new item before the chosen gem replaces it.
			if (InventoryPopupScript.SkillGemItem.item.AttachedSkillGem != string.Empty) {
				Item i2 = new Item("Active Skill Gem", string.Empty, InventoryPopupScript.SkillGemItem.item.AttachedSkillGem, Color.white, Item.ACTIVE_SKILL_GEM, 0, 1.0);
				InventoryScript.AddItem(i2, false);
			}
			else if (InventoryPopupScript.SkillGemItem.item.gemstone != null) {
				Item i2 = new Item("Gem Stone", string.Empty, string.Empty, Color.white, Item.GEM_STONE, InventoryPopupScript.SkillGemItem.item.gemstone.Family, InventoryPopupScript.SkillGemItem.item.gemstone.Quality);
				InventoryScript.AddItem(i2, false);
			}
			if (InventoryScript.inventory.Contains(this.item)) {
				InventoryScript.inventory.Remove(this.item);
			}
			else if (StorageScript.inventory.Contains(this.item)) {
				StorageScript.inventory.Remove(this.item);
			}
			// A socket holds either a gemstone or a skill gem, so setting one clears the other. A
			// gemstone is copied into a new Gemstone, while a skill gem is stored as the chosen
			// item's _suffix.
			if (this.item.type == Item.GEM_STONE) { 
				InventoryPopupScript.SkillGemItem.item.gemstone = new Gemstone(this.item.gemstone.Family, this.item.gemstone.Quality);
				InventoryPopupScript.SkillGemItem.item.AttachedSkillGem = string.Empty;
			}
			else {
				InventoryPopupScript.SkillGemItem.item.AttachedSkillGem = this.item._suffix;
				InventoryPopupScript.SkillGemItem.item.gemstone = null;
			}
			InventoryPopupScript.SkillGemItem.SetItem(InventoryPopupScript.SkillGemItem.item);
			InventoryPopupScript.SkillGemItem.ClickGem();
			PrimaryData.CalculateAllHeroStats();
			SoundEffectScript.PlayEquip();
			// Open popups and lists are closed and reopened so they show the changed socket, and
			// storage is checked before inventory. An open character panel recomputes its hero's
			// stats and redraws.
			if (GameObject.Find("ItemPopupPrefab(Clone)") != null) {
				GameObject.Find("ItemPopupPrefab(Clone)").transform.GetComponent<InventoryPopupScript>().ClickClose();
			}
			if (GameObject.Find("StoragePrefab(Clone)") != null) {
				GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
				GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(true);
			}
			else if (GameObject.Find("InventoryPrefab(Clone)") != null) {
				GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();
				GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
			}
			if (GameObject.Find("CharacterPanelPrefab(Clone)") != null) {
				HeroPanelScript panel = GameObject.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>();
				panel.h.CalculateStats();
				panel.SetData(panel.h, panel.index);
			}
		}
		else if (this.location == ALCHEMY_SELECTOR) {
			// CurrentIndex picks which of the alchemist's three slots receives this item; any
			// other value fills no slot but still calls FinishSetItem.
			AlchemistScript a = AlchemistScript.Prefab.transform.GetComponent<AlchemistScript>();
			if (AlchemistScript.CurrentIndex == 1) {
				a.i1 = item;
				AlchemistScript.Prefab.transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = item.Name();
			}
			else if (AlchemistScript.CurrentIndex == 2) {
				a.i2 = item;
				AlchemistScript.Prefab.transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = item.Name();
			}
			else if (AlchemistScript.CurrentIndex == 3) {
				a.i3 = item;
				AlchemistScript.Prefab.transform.Find("Button3").transform.Find("Text").transform.GetComponent<Text>().text = item.Name();
			}
			a.FinishSetItem();
		}
		// The other locations have already acted above, so they stop here without a popup.
		if (this.location != INVENTORY && this.location != STORAGE && this.location != SHOP && this.location != POST_RUN_SCREEN)
		{
			return;
		}
		if (this.clicked)
		{
			return;
		}
		this.clicked = true;
		GameObject itemPopup = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
		itemPopup.transform.SetParent(GameObject.Find("Canvas").transform, false);
		if (location == INVENTORY)
		{
			itemPopup.transform.GetComponent<InventoryPopupScript>().inInventory = true;
		}
		if (location == STORAGE)
		{
			itemPopup.transform.GetComponent<InventoryPopupScript>().inStorage = true;
		}
		
		if (location == SHOP)
		{
			itemPopup.transform.GetComponent<InventoryPopupScript>().inShop = true;
		}
		// The popup keeps a reference back to this row.
		itemPopup.transform.GetComponent<InventoryPopupScript>().listScript = this;
		itemPopup.transform.GetComponent<InventoryPopupScript>().SetItem(this.item);
	}

	/// <summary>
	/// Shows the socket and picks its sprite: a skill gem first, then a gemstone, otherwise an
	/// empty-socket sprite. Unlike SetItem, this also resets the sprite when nothing is socketed.
	/// </summary>
	public void SetGemImage() {
		this.transform.Find("Image").transform.Find("Socket").gameObject.SetActive(true);
		if (item.AttachedSkillGem != string.Empty) {
			this.transform.Find("Image").transform.Find("Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/ActiveSkillGem");
		}
		else if (item.gemstone != null)  {
			this.transform.Find("Image").transform.Find("Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(item.gemstone.Family, item.gemstone.Quality);
		}
        else {
            this.transform.Find("Image").transform.Find("Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
        }
	}

	// Use this for initialization
	void Start()
	{
		// A newly created storage row whose item is already in the multi-sell selection gets its
		// selection tint back.
		if (this.location == STORAGE && StorageScript.multiSellItems != null && StorageScript.multiSellItems.Contains(this.item))
		{
			this.transform.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f,0.5f,1, 0.5f);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
