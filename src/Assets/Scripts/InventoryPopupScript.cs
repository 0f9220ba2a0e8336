/*
 * Shows one item's details in a popup and runs the action the player picks for it: move between
 * inventory and storage, sell, buy, use a potion, equip or compare, unequip, lock, or manage
 * socketed gems. The caller sets the location flags and the owner references (heroOwner or
 * listScript), then calls SetItem. SetItem reads those fields to pick which buttons appear and
 * what they say, and SetLockData and SetStackData refine the Sell button and the stack counter.
 * Each click handler edits the shared item and the static InventoryScript and StorageScript lists,
 * then usually closes the popup, force-closes and reopens the list screen, and saves. The clicked
 * flag and the static SkillGemItem are the state shared between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InventoryPopupScript : MonoBehaviour
{
    /// <summary>
    /// Set once an action starts, so later Close, Storage, Equip or Sell clicks return early.
    /// ClickEquip sets it back to false when a potion is already active, so the player can try
    /// again.
    /// </summary>
    public bool clicked = false;

    /// <summary>
    /// The item shown here. Handlers change its lock, gem, location and isNew fields directly on
    /// this object rather than on a copy.
    /// </summary>
    public Item item;
    /// <summary>
    /// These three flags say where the popup was opened from. They must be set before SetItem,
    /// which reads them; inShop turns Sell into Buy and Equip into Compare.
    /// </summary>
    public bool inInventory = false;
    public bool inStorage = false;
    public bool inShop = false;

    /// <summary>
    /// When this is set, the popup shows an equipped item: Sell becomes Unequip and ClickSell takes
    /// its unequip branch. ClickClose clears its clicked flag.
    /// </summary>
    public HeroPanelScript heroOwner;
    /// <summary>
    /// The list entry that opened the popup. Its count drives the stack selector and its clicked
    /// flag is cleared on close. After a shop purchase its GameObject is destroyed.
    /// </summary>
    public ListItemScript listScript;

    /// <summary>
    /// How many items of a stack an action uses. The arrows keep it between 1 and listScript.count,
    /// wrapping around, and SetStackData resets it to 1 whenever the stack controls are hidden.
    /// </summary>
    private double numSelected = 1;

    /// <summary>
    /// Toggled by ClickGem. ClickRemoveGem does nothing unless it is true.
    /// </summary>
    private bool GemPanelOpen = false;

    /// <summary>
    /// Points to the popup whose gem panel is open, or null when none is open. Only ClickGem sets
    /// or clears it.
    /// </summary>
    public static InventoryPopupScript SkillGemItem = null;

    /// <summary>
    /// Flips the keep flag, then refreshes the lock icon and the Sell button, so a locked item
    /// loses its Sell button at once.
    /// </summary>
    public void ClickLock()
    {
        item.MarkedToKeep = !item.MarkedToKeep;
        SetLockData();
    }

    /// <summary>
    /// In the shop the lock button is hidden; otherwise its sprite follows MarkedToKeep. In
    /// inventory or storage, Sell is hidden while the item is locked or holds a skill gem or
    /// gemstone, and shown otherwise. SetItem runs this after its own button setup, so this decides
    /// Sell's visibility there.
    /// </summary>
    private void SetLockData()
    {
        if (inShop)
        {
            transform.Find("LockButton").gameObject.SetActive(false);
        }
        else if (item.MarkedToKeep)
        {
            transform.Find("LockButton").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/lock");
        }
        else
        {
            transform.Find("LockButton").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/unlock");
        }

        if (inInventory || inStorage)
        {
            if (item.MarkedToKeep || item.AttachedSkillGem != string.Empty || item.gemstone != null)
            {
                transform.Find("SellButton").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("SellButton").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The clicked guard stops the close animation and the destroy from being scheduled twice. The
    /// one-second delay on Destroy leaves time for the Close animation. Clearing the owners'
    /// clicked flags lets them open a new popup.
    /// </summary>
    public void ClickClose()
    {
        if (!clicked)
        {
            clicked = true;
            gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
            Destroy(gameObject, 1f);
            if (heroOwner != null)
            {
                heroOwner.clicked = false;
            }
            if (listScript != null)
            {
                listScript.clicked = false;
            }
        }
    }

    /// <summary>
    /// Fills title, colour, image and description from the item's own methods. It then sets up the
    /// buttons for one of three cases: equipped item (heroOwner set), shop item, or inventory or
    /// storage item. SetLockData and the socket block run last because they can hide a Sell button
    /// set up earlier.
    /// </summary>
    public void SetItem(Item i)
    {
        item = i;

        transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = i.Name();
        transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().color = i.TextColor();
        transform.Find("Frame").transform.Find("Image").transform.GetComponent<Image>().sprite = i.Image();
        transform.Find("Frame").transform.Find("Image").transform.GetComponent<Image>().color = i.SpriteColor();
        transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = i.Description();

        if (heroOwner == null)
        {
            // Items shown in the comparing list can be neither stored nor sold from here.
            if (listScript != null && listScript.location == ItemListScript.LocationComparing)
            {
                transform.Find("StorageButton").gameObject.SetActive(false);
                transform.Find("SellButton").gameObject.SetActive(false);
            }

            if (!inShop)
            {
                // Ability and Imbued items show a fixed .5 AT. Other non-eternal items sell for
                // half of Value(), so a Value of 100 shows 50 GP. The remaining case, eternal and
                // not imbued, sells for TimeManaOnSell() in TM.
                if (item.type == Item.AbilityType)
                {
                    transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: .5 AT";
                }
                else if (!item.Imbued && !item.isEternal())
                {
                    transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: " + i.Value().GetDividedBy(2).StringVersionC() + " GP";
                }
                else if (item.Imbued)
                {
                    transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: .5 AT";
                }
                else
                {
                    transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: " + item.TimeManaOnSell().StringVersionC() + " TM";
                }

                // Items already in storage get "Take Item", since ClickStorage moves them back to
                // the inventory.
                if (item.location == Item.StorageLocation)
                {
                    transform.Find("StorageButton").transform.Find("Text").transform.GetComponent<Text>().text = "Take Item";
                }

                // For stacks, this may replace the Sell label just set with the total for
                // numSelected items.
                SetStackData();
            }
            else
            {
                // Shop items have no storage action, and Buy shows the full Value() rather than
                // half.
                transform.Find("StorageButton").gameObject.SetActive(false);
                transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Buy: " + i.Value().StringVersionC() + " GP";
            }

            // This block runs outside inventory and storage, or for potions, materials and gems.
            // Shop equipment shows Compare, Gold and Experience Potions in inventory or storage
            // show Use, and all else loses the button. Equipment in inventory or storage skips the
            // block and keeps the Equip label.
            if ((!inInventory && !inStorage) || item.type == Item.PotionType || item.type == Item.MaterialType || item.type == Item.GemType) 
            {
                if (inShop && item.type != Item.PotionType && item.type != Item.MaterialType && item.type != Item.GemType)
                {
                    transform.Find("EquipButton").transform.Find("Text").transform.GetComponent<Text>().text = "Compare";
                }
                else if ((inInventory || inStorage) && ((item._name == "Gold Potion" || item._name == "Experience Potion")))
                {
                    transform.Find("EquipButton").transform.Find("Text").transform.GetComponent<Text>().text = "Use";
                }
                else
                {
                    transform.Find("EquipButton").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // An equipped item keeps only the Sell button, relabelled Unequip, which ClickSell
            // handles through heroOwner.
            transform.Find("StorageButton").gameObject.SetActive(false);
            transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Unequip";
            transform.Find("EquipButton").gameObject.SetActive(false);
        }

        SetLockData();

        // Socketed items show a socket button on the image. Its sprite shows an attached skill gem
        // first, then a gemstone drawn from its family and quality, else an empty frame. Sell
        // stays hidden in inventory or storage while a gem is attached.
        if (item.IsSocketed())
        {
            if (inInventory || inStorage)
            {
                if (item.AttachedSkillGem != string.Empty || item.gemstone != null)
                {
                    transform.Find("SellButton").gameObject.SetActive(false);
                }
            }

            transform.Find("Frame").transform.Find("Image").transform.Find("SocketButton").gameObject.SetActive(true);
            if (item.AttachedSkillGem != string.Empty)
            {
                transform.Find("Frame").transform.Find("Image").transform.Find("SocketButton").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/ActiveSkillGem");
            }
            else if (item.gemstone != null)
            {
                transform.Find("Frame").transform.Find("Image").transform.Find("SocketButton").transform.GetComponent<Image>().sprite = Gemstone.Image(item.gemstone.Family, item.gemstone.Quality);
            }
            else
            {
                transform.Find("Frame").transform.Find("Image").transform.Find("SocketButton").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
            }
        }
    }

    /// <summary>
    /// ClickClose runs first, so the popup closes on every path, including when the inventory is
    /// full. A single item (no list entry, or count up to 1) moves by itself. Stacks move the items
    /// that selectXItems returns for the item's name and numSelected.
    /// </summary>
    public void ClickStorage()
    {
        if (clicked)
        {
            return;
        }

        ClickClose();

        clicked = true;

        if (item.location == Item.InventoryLocation)
        {
            if (listScript == null || listScript.count <= 1)
            {
                item.location = Item.StorageLocation;
                InventoryScript.inventory.Remove(item);
                StorageScript.inventory.Add(item);
                PrimaryData.CalculateAllHeroStats();
            }
            else if (listScript.count > 1)
            {
                List<Item> selectedItems = InventoryScript.selectXItems(InventoryScript.inventory, item.Name(), numSelected);
                foreach (Item i in selectedItems)
                {
                    i.location = Item.StorageLocation;
                    InventoryScript.inventory.Remove(i);
                    StorageScript.inventory.Add(i);
                  
                }
                PrimaryData.CalculateAllHeroStats();
            }

            // The source screen is force-closed and rebuilt through TownScript so it reflects the
            // moved items.
            GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
        }
        else if (item.location == Item.StorageLocation)
        {
            if (listScript == null || listScript.count <= 1)
            {
                // Only a move into the inventory checks capacity; moves into storage have no limit
                // check here.
                if (InventoryScript.inventory.Count < InventoryScript.maxInventorySize)
                {
                    item.location = Item.InventoryLocation;
                    StorageScript.inventory.Remove(item);
                    InventoryScript.inventory.Add(item);

                    GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
                    GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(true);
                    PrimaryData.CalculateAllHeroStats();
                }
                else
                {
                    TextScript.ShowTempLabel("Inventory is full!", 1.5f);
                }
            }
            else if (listScript != null && listScript.count > 1)
            {
                // Capacity check for a stack: with a maximum of 50, a count of 48 and 3 selected,
                // 51 exceeds 50, so the label reports 2 free slots.
                if (InventoryScript.inventory.Count + numSelected <= InventoryScript.maxInventorySize)
                {
                    List<Item> selectedItems = InventoryScript.selectXItems(StorageScript.inventory, item.Name(), numSelected);
                    foreach (Item i in selectedItems)
                    {
                        i.location = Item.InventoryLocation;
                        StorageScript.inventory.Remove(i);
                        InventoryScript.inventory.Add(i);

                        PrimaryData.CalculateAllHeroStats();
                    }

                    GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
                    GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(true);
                }
                else
                {
                    TextScript.ShowTempLabel("Inventory has only " + (InventoryScript.maxInventorySize - InventoryScript.inventory.Count) + " slots available!", 1.25f);
                }
            }
        }

        // isNew is cleared and a save is written even when a move was refused for lack of space.
        item.isNew = false;

        new SaveData().Save();
    }

    /// <summary>
    /// Potions are consumed: each one sets a global flag in PrimaryData that can only be on once. A
    /// repeat use shows a message and returns without saving. Any other item opens the equip or
    /// compare popup instead.
    /// </summary>
    public void ClickEquip()
    {
        if (clicked)
        {
            return;
        }

        clicked = true;

        if (item.type == Item.PotionType)
        {
            if (item._name == "Gold Potion")
            {
                if (PrimaryData.GoldPotion)
                {
                    TextScript.ShowTempLabel("Gold Potion already activated!", 1f);
                    clicked = false;
                    return;
                }
                else
                {
                    PrimaryData.GoldPotion = true;
                    TextScript.ShowTempLabel("Gold Potion activated!", 1.5f);
                    TownScript.SetResourceTextGlobal();

                    // The potion is removed from whichever list its location names.
                    if (item.location == Item.InventoryLocation)
                    {
                        InventoryScript.inventory.Remove(item);
                    }
                    else if (item.location == Item.StorageLocation)
                    {
                        StorageScript.inventory.Remove(item);
                    }

                    // The popup closes here without ClickClose, so only listScript's clicked flag
                    // is cleared.
                    gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
                    Destroy(gameObject, 1f);
                    if (listScript != null)
                    {
                        listScript.clicked = false;
                    }
                }
            }
            else if (item._name == "Experience Potion")
            {
                if (PrimaryData.XPPotion)
                {
                    TextScript.ShowTempLabel("XP Potion already activated!", 1f);
                    clicked = false;
                    return;
                }
                else
                {
                    PrimaryData.XPPotion = true;
                    TextScript.ShowTempLabel("XP Potion activated!", 1.5f);
                    TownScript.SetResourceTextGlobal();
                    if (item.location == Item.InventoryLocation)
                    {
                        InventoryScript.inventory.Remove(item);
                    }
                    else if (item.location == Item.StorageLocation)
                    {
                        StorageScript.inventory.Remove(item);
                    }
                    gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
                    Destroy(gameObject, 1f);
                    if (listScript != null)
                    {
                        listScript.clicked = false;
                    }
                }
            }

            // The list screens are closed only when Find locates them, since either may not be
            // open.
            if (GameObject.Find("InventoryPrefab(Clone)") != null)
            {
                GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();
            }

            if (GameObject.Find("StoragePrefab(Clone)") != null)
            {
                GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
            }
        }
        else
        {

            // SetParent with false keeps the prefab's local layout under the Canvas.
            GameObject equipScreen = (GameObject)Instantiate(Resources.Load("EquipItemPrefab"));
            equipScreen.transform.SetParent(GameObject.Find("Canvas").transform, false);


            if (!inShop)
            {
                equipScreen.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Equip: " + item.Name();
            }
            else
            {
                equipScreen.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Comparing: " + item.Name();
            }
            equipScreen.transform.GetComponent<EquipPopupScript>().SetItem(item, inShop, inStorage);
            // Gives the equip popup a reference to this popup's GameObject.
            equipScreen.transform.GetComponent<EquipPopupScript>().InventoryPopupObject = gameObject;
        }

        // Reached by every path except the early returns for an already active potion.
        item.isNew = false;

        new SaveData().Save();
    }

    /// <summary>
    /// Wraps from 1 to the top of the stack: with a count of 4, 1 becomes 0 and then 4.
    /// </summary>
    public void ClickSelectLess()
    {
        numSelected--;
        if (numSelected < 1)
        {
            numSelected = listScript.count;
        }
        SetStackData();
    }

    /// <summary>
    /// Wraps from the top back to 1: with a count of 4, 4 becomes 5 and then 1.
    /// </summary>
    public void ClickSelectMore()
    {
        numSelected++;
        if (numSelected > listScript.count)
        {
            numSelected = 1;
        }
        SetStackData();
    }

    /// <summary>
    /// Stack controls appear only for potions, materials and gems in inventory or storage whose
    /// list entry stands for more than one item. There the Sell label shows the total: potions give
    /// half Value times numSelected in GP, so a Value of 10 with 3 selected gives 15 GP. Materials
    /// and gems give TimeManaOnSell times numSelected in TM.
    /// </summary>
    private void SetStackData()
    {
        if (item.type == Item.PotionType || item.type == Item.MaterialType || item.type == Item.GemType)
        {
            if (inInventory || inStorage)
            {
                if (listScript.count > 1)
                {
                    transform.Find("SelectMore").gameObject.SetActive(true);
                    transform.Find("TextCount").gameObject.SetActive(true);
                    transform.Find("SelectLess").gameObject.SetActive(true);
                    transform.Find("TextCount").transform.GetComponent<Text>().text = new IdleNumber(numSelected).StringVersionC();

                    if (item.type == Item.PotionType)
                    {
                        transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: " + item.Value().GetMultipliedBy((float)numSelected).GetDividedBy(2).StringVersionC() + " GP";
                    }
                    else
                    {
                        transform.Find("SellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell: " + item.TimeManaOnSell().GetMultipliedBy((float)numSelected).StringVersionC() + " TM";
                    }

                    // The early return keeps the current selection; every other path hides the
                    // controls and resets the count to 1.
                    return;
                }
            }
        }

        transform.Find("SelectMore").gameObject.SetActive(false);
        transform.Find("TextCount").gameObject.SetActive(false);
        transform.Find("SelectLess").gameObject.SetActive(false);
        numSelected = 1;

    }

    /// <summary>
    /// A gemstone, when present, is removed before a skill gem. It becomes a new gem-type item of
    /// the same family and quality. A skill gem becomes an Ability-type Active Skill Gem that
    /// carries the attached string. The new item goes to the inventory and the socket is cleared.
    /// </summary>
    public void ClickRemoveGem()
    {
        if (!GemPanelOpen)
        {
            return;
        }

        if (item.gemstone != null)
        {
            Item newGem = new Item("Gem Stone", string.Empty, string.Empty, Color.white, Item.GemType, item.gemstone.Family, item.gemstone.Quality);
            InventoryScript.AddItem(newGem, false);
            item.gemstone = null;
        }
        else
        {
            Item newGem = new Item("Active Skill Gem", string.Empty, item.AttachedSkillGem, Color.white, Item.AbilityType, 0, 1);
            InventoryScript.AddItem(newGem, false);
            item.AttachedSkillGem = string.Empty;
        }

        // SetItem redraws the popup without the gem, and ClickGem toggles the open panel shut,
        // which also clears SkillGemItem.
        SetItem(item);
        ClickGem();

        // An open character panel recalculates the hero's stats and redraws, since the item may be
        // equipped there.
        if (GameObject.Find("CharacterPanelPrefab(Clone)") != null)
        {
            HeroPanelScript currentHero = GameObject.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>();
            currentHero.h.CalculateStats();
            currentHero.SetData(currentHero.h, currentHero.index);
        }

        ClickClose();
        // The screen the item was viewed from is closed and reopened to show the new gem item.
        if (inStorage)
        {
            GameObject.Find("StoragePrefab(Clone)").transform.GetComponent<StorageScript>().ForceClose();
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(true);
        }
        else if (inInventory)
        {
            GameObject.Find("InventoryPrefab(Clone)").transform.GetComponent<InventoryScript>().ForceClose();
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
        }
    }

    /// <summary>
    /// Matches by Name(), so the first item with a given name stays and later ones are skipped. The
    /// gem panel lists each name once.
    /// </summary>
    private void AddIfNotAlreadyAdded(Item i, List<Item> list)
    {
        List<Item> searched = list.Where(x => x.Name() == i.Name()).ToList();
        if (searched.Count() > 0)
        {
            return;
        }
        list.Add(i);
    }

    /// <summary>
    /// Shop items cannot be socketed, so the panel never opens there. Opening registers this popup
    /// in SkillGemItem and shows Remove only when something is attached.
    /// </summary>
    public void ClickGem()
    {
        if (inShop)
        {
            return;
        }

        GemPanelOpen = !GemPanelOpen;

        if (GemPanelOpen)
        {
            transform.Find("GemSelectPanel").gameObject.SetActive(true);

            SkillGemItem = this;

            if (item.AttachedSkillGem == string.Empty && item.gemstone == null)
            {
                transform.Find("GemSelectPanel").transform.Find("RemoveButton").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("GemSelectPanel").transform.Find("RemoveButton").gameObject.SetActive(true);
            }

            ItemListScript ils = transform.Find("GemSelectPanel").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();

            // Inventory gems go in without removing duplicates. Skill gems for weapons and all
            // storage candidates go through AddIfNotAlreadyAdded.
            List<Item> gemList = InventoryScript.inventory.Where(x => x.type == Item.GemType).ToList();

            if (item.type == Item.WeaponType)
            {
                foreach (Item i in InventoryScript.inventory)
                {
                    if (i._name == "Active Skill Gem")
                    {
                        AddIfNotAlreadyAdded(i, gemList);
                    }
                }
            }

            foreach (Item i in StorageScript.inventory)
            {
                if (i.type == Item.GemType)
                {
                    AddIfNotAlreadyAdded(i, gemList);
                }
                else if (item.type == Item.WeaponType && i._name == "Active Skill Gem")
                {
                    AddIfNotAlreadyAdded(i, gemList);
                }
            }

            // The second OrderBy becomes the main key, so the list is sorted by name. OrderBy is
            // stable, so items with equal names stay in type order.
            gemList = gemList.OrderBy(x => x.type).OrderBy(x => x.Name()).ToList();

            ils.SetInventory(gemList, 10, null);
        }
        else
        {
            transform.Find("GemSelectPanel").gameObject.SetActive(false);
            SkillGemItem = null;
        }

        // The list entry refreshes its gem image whether the panel opened or closed.
        if (listScript != null)
        {
            listScript.SetGemImage();
        }
    }

    /// <summary>
    /// Handles three actions by context: sell confirmation, shop purchase, and unequip. ClickClose
    /// runs first, so the popup also closes when the player lacks gold.
    /// </summary>
    public void ClickSell()
    {
        if (clicked)
        {
            return;
        }

        ClickClose();

        clicked = true;

        if (heroOwner == null)
        {
            if (!inShop)
            {
                GameObject sellConfirmScreen = (GameObject)Instantiate(Resources.Load("SellConfirmPrefab"));
                sellConfirmScreen.transform.SetParent(GameObject.Find("Canvas").transform, false);

                // A single sale passes the item and the same price rules as the Sell label. A
                // stack sale passes the numSelected items chosen by name from storage or
                // inventory. Its price text is half Value times the count in GP.
                if (numSelected <= 1)
                {
                    sellConfirmScreen.transform.GetComponent<SellConfirmScript>().item = item;

                    if (item.type == Item.AbilityType)
                    {
                        sellConfirmScreen.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell the " + item.Name() + " for .5 AT?";
                    }
                    else if (!item.isEternal() && !item.Imbued)
                    {
                        sellConfirmScreen.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell the " + item.Name() + " for " + item.Value().GetDividedBy(2).StringVersionC() + " GP?";
                    }
                    else if (item.Imbued)
                    {
                        sellConfirmScreen.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell the " + item.Name() + " for .5 AT?";
                    }
                    else
                    {
                        sellConfirmScreen.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell the " + item.Name() + " for " + item.TimeManaOnSell().StringVersionC() + " TM?";
                    }
                }
                else
                {
                    List<Item> selectedItems = new List<Item>();
                    if (inStorage)
                    {
                        selectedItems = InventoryScript.selectXItems(StorageScript.inventory, item.Name(), numSelected);
                    }
                    else
                    {
                        selectedItems = InventoryScript.selectXItems(InventoryScript.inventory, item.Name(), numSelected);
                    }
                    sellConfirmScreen.transform.GetComponent<SellConfirmScript>().multiItems = selectedItems;

                    sellConfirmScreen.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell  " + numSelected + " " + item.Name() + " for " + item.Value().GetMultipliedBy((float)numSelected).GetDividedBy(2).StringVersionC() + " GP?";
                }

                sellConfirmScreen.transform.GetComponent<SellConfirmScript>().inInventory = inInventory;
                sellConfirmScreen.transform.GetComponent<SellConfirmScript>().inStorage = inStorage;
            }
            else
            {
                //buy item from shop
                if (PrimaryData._gold.IsGreaterThanOrEqualTo(item.Value()))
                {
                    SoundEffectScript.PlayCoins();
                    PrimaryData._gold.SubtractNumber(item.Value());
                    InventoryScript.AddItem(item, true);
                    if (item.type == Item.WeaponType)
                    {
                        ShopScript.weaponList.Remove(item);
                    }
                    else if (item.type == Item.ArmorType || item.type == Item.HelmType || item.type == Item.BootType || item.type == Item.ShieldType)
                    {
                        ShopScript.armorList.Remove(item);
                    }
                    else if (item.type == Item.PotionType)
                    {
                        ShopScript.potionList.Remove(item);
                    }
                    else if (item.type == Item.AccessoryType)
                    {
                        ShopScript.accessoryList.Remove(item);
                    }

                    // AddCollectionObject returning true raises the town notice.
                    item.isNew = true;
                    if (CollectionData.AddCollectionObject(CollectionData.CollectionItemPurchase, item._name))
                    {
                        TownScript.GlobalSetNotice(true);
                    }

                    // The list entry is destroyed because the item has left the shop.
                    Destroy(listScript.gameObject);
                    TownScript.SetResourceTextGlobal();
                    TextScript.ShowTempLabel("Item purchased.", 1);

                    new SaveData().Save();

                    if (ShopScript.CurrentInstance != null)
                    {
                        ShopScript.CurrentInstance.SetGoldText();
                    }
                }
                else
                {
                    TextScript.ShowTempLabel("Not enough gold!", 1.25f);
                    return;
                }
            }
        }
        else
        {
            //unequip item
            SoundEffectScript.PlayEquip();
            // After removing the equipment, the character panel is closed and the matching hero
            // panel reopened. The right panel is found by comparing heroOwner.h with each of the
            // four hero references.
            EquipPopupScript.RemoveEquipment(heroOwner.h, item.type, false);
            TextScript.ShowTempLabel("Equipment removed.", 1f);
            GameObject.Find("CharacterPanelPrefab(Clone)").transform.GetComponent<HeroPanelScript>().ClickClose();
            if (heroOwner.h == PrimaryData.hero1)
            {
                GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickHero(1);
            }
            if (heroOwner.h == PrimaryData.hero2)
            {
                GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickHero(2);
            }
            if (heroOwner.h == PrimaryData.hero3)
            {
                GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickHero(3);
            }
            if (heroOwner.h == PrimaryData.hero4)
            {
                GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickHero(4);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Unity calls Start before the first frame, so the selection starts at one item even when
        // SetItem ran right after instantiation.
        numSelected = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
