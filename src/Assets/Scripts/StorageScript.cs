/*
 * Runs the storage panel that holds a static list of stored items and splits them by item type
 * across seven paged lists on three tab pages. Start sorts the static inventory by the static
 * CurrentSort, routes each type to its list and shows the page in currentIndex. In multi-select
 * mode the static multiSellItems collects a selection that can either go to a sale confirmation
 * prefab or move into InventoryScript.inventory. The per-instance clicked flag stops a second
 * close, move or sale once one has begun. ClickSort destroys the panel and creates a new one, so
 * sort, page and potion settings persist only because they are static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StorageScript : MonoBehaviour
{

    /// <summary>
    /// Static, so it survives the panel being rebuilt; ClickPotion flips it and selectByRarity
    /// reads it to decide whether consumables may be selected.
    /// </summary>
    public static bool includePotions;

    /// <summary>
    /// Static, so the new panel that ClickSort instantiates reads the choice in its Start.
    /// </summary>
    private static int CurrentSort = SORT_RARITY;

    /// <summary>
    /// ClickSort steps through 1 to 5 in numeric order and wraps to 1, so the order shown is bonus,
    /// rarity, value, prefix, suffix.
    /// </summary>
    private const int SORT_BONUS = 1;
    private const int SORT_RARITY = 2;
    private const int SORT_VALUE = 3;
    private const int SORT_NONE = 0;
    private const int SORT_PREFIX = 4;
    private const int SORT_SUFFIX = 5;

    /// <summary>
    /// Starts at -1 and is reset there by Start, so the first ClickSelectRarity moves it to
    /// SELECT_NORMAL (0).
    /// </summary>
    private static int CurrentSelection = -1;

    /// <summary>
    /// selectByRarity compares these values directly with Item.rarity, so they must match the
    /// rarity numbers items carry.
    /// </summary>
    private const int SELECT_NORMAL = 0;
    private const int SELECT_RARE = 1;
    private const int SELECT_LEGENDARY = 2;

    /// <summary>
    /// Nothing here creates this list, so it must be assigned before AddItem, Start or
    /// selectByRarity use it.
    /// </summary>
    public static List<Item> inventory;

    /// <summary>
    /// Set once this instance starts closing or opens a sale confirmation; ClickClose, ForceClose,
    /// ClickToInventory and ClickSellMultiple all bail out when it is set.
    /// </summary>
    private bool clicked = false;

    /// <summary>
    /// True between the first ClickSellMultiple and ClickCancel; Start resets it so each new panel
    /// opens outside the mode.
    /// </summary>
    public static bool sellingMultiple;

    /// <summary>
    /// Methods replace it with a new list rather than clearing it, because ClickSellMultiple hands
    /// this same reference to SellConfirmScript.
    /// </summary>
    public static List<Item> multiSellItems;

    /// <summary>
    /// Tab page number from 1 to 3; static, so the page is kept when ClickSort rebuilds the panel.
    /// </summary>
    public static int currentIndex = 1;
    
    /// <summary>
    /// Filled on first use by AddConsumable so the grid path is looked up only once.
    /// </summary>
    private Transform grid7Transform;

    public void ClickLeft()
    {
       
        // Wraps below 1 to 3: from page 1 it goes to 0, then becomes 3.
        currentIndex = currentIndex - 1;
        if(currentIndex < 1)
        {
            currentIndex = 3;
        }
        SetPanel();

    }

    public void ClickRight()
    {

        // Wraps above 3 to 1: from page 3 it goes to 4, then becomes 1.
        currentIndex = currentIndex + 1;
        if (currentIndex > 3)
        {
            currentIndex = 1;
        }

        SetPanel();
    }

    /// <summary>
    /// Each page sets all seven images and lists explicitly, so switching leaves none of another
    /// page's lists visible; a currentIndex outside 1 to 3 changes nothing.
    /// </summary>
    private void SetPanel()
    {
        switch(currentIndex)
        {

            case 1:
                //Equipment
                transform.Find("Frame").transform.Find("Image").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image2").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image3").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image4").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image5").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image6").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image7").gameObject.SetActive(false);

                transform.Find("Frame").transform.Find("ItemList1").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList2").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList3").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList4").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList5").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList6").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList7").gameObject.SetActive(false);

                break;

            case 2:

                //Skill Gems
                transform.Find("Frame").transform.Find("Image").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image2").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image4").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image5").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image6").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("Image7").gameObject.SetActive(false);

                transform.Find("Frame").transform.Find("ItemList1").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList2").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList4").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList5").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList6").gameObject.SetActive(true);
                transform.Find("Frame").transform.Find("ItemList7").gameObject.SetActive(false);

                break;

            case 3:

                //Consumables
                transform.Find("Frame").transform.Find("Image").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image2").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image4").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image5").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image6").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Image7").gameObject.SetActive(true);

                transform.Find("Frame").transform.Find("ItemList1").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList2").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList4").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList5").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList6").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("ItemList7").gameObject.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Appends without redrawing any open panel; location 2 marks the item as stored, while
    /// ClickToInventory sets 1 when moving items out.
    /// </summary>
    public static void AddItem(Item i)
    {
        
        inventory.Add(i);
        i.location = 2;

    }

    public void ClickToInventory()
    {

        // An empty selection does nothing.
        if(multiSellItems.Count > 0)
        {
            // Free slots are max size minus current count; for example, with a max of 30 and 27
            // held, 3 are free, so a 4-item selection shows the label and moves nothing.
            if (multiSellItems.Count > InventoryScript.maxInventorySize - InventoryScript.inventory.Count)
            {
                TextScript.ShowTempLabel("Inventory has only " + (InventoryScript.maxInventorySize - InventoryScript.inventory.Count)
                    + " slots available!", 1.25f);
                return;
            }
            if (clicked)
            {
                return;
            }
            // The capacity check comes before the clicked test, so the warning can still show
            // after a close has started.
            ClickClose();

            clicked = true;
            // Safe to remove from inventory here because the loop walks multiSellItems, a
            // different list.
            foreach (Item i in multiSellItems)
            {
                i.location = 1;
                inventory.Remove(i);
                InventoryScript.inventory.Add(i);
            }

            // Stats are recomputed after the move, then the inventory screen is opened in place of
            // this one.
            PrimaryData.CalculateAllHeroStats();
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
        }


    }

    public void ClickSelectRarity()
    {
        // A new click replaces the previous selection rather than adding another rarity to it.
        multiSellItems = new List<Item>();
        CurrentSelection = CurrentSelection + 1;
        if (CurrentSelection > SELECT_LEGENDARY)
        {
            CurrentSelection = SELECT_NORMAL;
        }

        // For example, from -1 the first click selects rarity 0, the next 1, then 2, then back to
        // 0.
        selectByRarity(CurrentSelection);

        switch (CurrentSelection)
        {
            case SELECT_NORMAL:
                TextScript.ShowTempLabel("Common Items Selected.", 0.5f);
                break;
            case SELECT_RARE:
                TextScript.ShowTempLabel("Rare Items Selected.", 0.5f);
                break;
            case SELECT_LEGENDARY:
                TextScript.ShowTempLabel("Legendary Items Selected.", 0.5f);
                break;
        }

    }

    public void ClickPotion()
    {
        // The selection is rebuilt from scratch for the current rarity with the new potion
        // setting.
        multiSellItems = new List<Item>();
        includePotions = !includePotions;
        SetPotionImage();

        if (includePotions)
        {
            TextScript.ShowTempLabel("Potions included.", 1.25f);
        }
        else
        {
            TextScript.ShowTempLabel("Potions excluded.", 1.25f);
        }

        selectByRarity(CurrentSelection);
    }

    /// <summary>
    /// Full opacity when potions are included, half when excluded, so the toggle state is visible.
    /// </summary>
    private void SetPotionImage()
    {
        if (includePotions)
        {
            transform.Find("PotionImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            transform.Find("PotionImage").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>
    /// Appends to multiSellItems without clearing it, so callers create a new list first to avoid
    /// duplicates.
    /// </summary>
    private void selectByRarity(int rarity)
    {
        foreach (Item i in inventory)
        {
            // An item is added only when it is not kept, has the exact rarity, is not a consumable
            // unless potions are included, and is not eternal, a tablet or flagged NoMultiSell.
            if (!i.MarkedToKeep)
            {
                if (i.rarity == rarity)
                {
                    
                    if (i.type != Item.CONSUMABLE || includePotions == true)
                    {
                        if (!i.isEternal() && i.type != Item.TABLET && !i.NoMultiSell())
                        {
                            multiSellItems.Add(i);
                        }

                    }
                }
            }
        }

        // Redraws all seven lists, including those on hidden pages.
        transform.Find("Frame").transform.Find("ItemList1").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList2").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList3").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList4").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList5").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList6").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList7").transform.GetComponent<ItemListScript>().SetPanel();
    }

    public void ClickSort()
    {
        CurrentSort = CurrentSort + 1;
        // For example, from SORT_SUFFIX (5) it goes to 6 and wraps to SORT_BONUS (1).
        if (CurrentSort > SORT_SUFFIX)
        {
            CurrentSort = SORT_BONUS;
        }
        // ClickClose clears TownScript.invClicked, so it is set back to true below for the new
        // panel, whose Start applies the new sort.
        ClickClose();

        SoundEffectScript.PlayOpen();
        TownScript.invClicked = true;
        GameObject go;
        go = (GameObject)Instantiate(Resources.Load("StoragePrefab"));
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);

        if(CurrentSort == SORT_RARITY)
        {
            TextScript.ShowTempLabel("Sorting by rarity.", 1f);
        }else if(CurrentSort == SORT_BONUS)
        {
            TextScript.ShowTempLabel("Sorting by Bonus Level.", 1f);
        }else if(CurrentSort == SORT_PREFIX)
        {
            TextScript.ShowTempLabel("Sorting by Prefix.", 1f);
        }else if(CurrentSort == SORT_SUFFIX)
        {
            TextScript.ShowTempLabel("Sorting by Suffix.", 1f);
        }else if(CurrentSort == SORT_VALUE)
        {
            TextScript.ShowTempLabel("Sorting by value.", 1f);
        }
    }

    /// <summary>
    /// Leaves multi-select mode, restores the button, hides the mode's controls, drops the
    /// selection and redraws every list.
    /// </summary>
    public void ClickCancel()
    {

        sellingMultiple = false;
        // Same idle colour that Start sets, so the button looks as it did when the panel opened.
        transform.Find("MultiSellButton").transform.GetComponent<Image>().color = new Color(193f / 255f, 208f / 255f, 192f / 255f);
        transform.Find("MultiSellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Multi-Select";
        transform.Find("MultiSellCancelButton").transform.gameObject.SetActive(false);
        transform.Find("SelectByRarity").transform.gameObject.SetActive(false);
        transform.Find("MultiInventoryButton").transform.gameObject.SetActive(false);
        multiSellItems = new List<Item>();
        transform.Find("PotionImage").transform.gameObject.SetActive(false);
        

        transform.Find("Frame").transform.Find("ItemList1").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList2").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList3").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList4").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList5").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList6").transform.GetComponent<ItemListScript>().SetPanel();
        transform.Find("Frame").transform.Find("ItemList7").transform.GetComponent<ItemListScript>().SetPanel();

    }

    public void ClickSellMultiple()
    {


        // The first call only enters the mode; later calls try to sell the collected selection.
        if (!sellingMultiple)
        {
            sellingMultiple = true;
            transform.Find("MultiSellButton").transform.GetComponent<Image>().color = new Color(155f / 255f, 155f / 255f, 0.99609375f);
            transform.Find("MultiSellButton").transform.Find("Text").transform.GetComponent<Text>().text = "Sell Selected";
            transform.Find("MultiSellCancelButton").transform.gameObject.SetActive(true);
            transform.Find("SelectByRarity").transform.gameObject.SetActive(true);
            transform.Find("PotionImage").transform.gameObject.SetActive(true);
            transform.Find("MultiInventoryButton").transform.gameObject.SetActive(true);
            multiSellItems = new List<Item>();

        }else
        {

            // An empty selection in the mode does nothing.
            if (multiSellItems.Count > 0)
            {

                // One kept item blocks the whole sale rather than being skipped.
                if(multiSellItems.Where(x => x.MarkedToKeep == true).Count() > 0)
                {
                    TextScript.ShowTempLabel("Some of those items are marked to be kept!", 1.5f);
                    return;
                }

                // Any item whose AttachedSkillGem is not the empty string blocks the sale.
                if (multiSellItems.Where(x => x.AttachedSkillGem != string.Empty).Count() > 0)
                {
                    TextScript.ShowTempLabel("Some of those items contain socketed gems!", 1.5f);
                    return;
                }

                if (clicked)
                {
                    return;
                }

                // The panel starts closing before the confirmation appears, and clicked stops a
                // second confirmation.
                ClickClose();
                clicked = true;
                GameObject go;
                go = (GameObject)Instantiate(Resources.Load("SellConfirmPrefab"));
                go.transform.SetParent(GameObject.Find("Canvas").transform, false);
                // Each item sells for half its Value; for example, items worth 100 and 40 total 50
                // + 20 = 70 GP.
                IdleNumber sellValue = new IdleNumber(0);
                foreach (Item i in multiSellItems)
                {
                    sellValue.AddNumber(i.Value().GetDividedBy(2d));
                }
                go.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell " + multiSellItems.Count + " items for " + sellValue.StringVersionC() + " GP?";
                // The confirmation receives this same list reference together with inStorage, so
                // it knows the items come from storage.
                go.transform.GetComponent<SellConfirmScript>().multiItems = multiSellItems;
                go.transform.GetComponent<SellConfirmScript>().inStorage = true;
            }
        }
        
    }

    /// <summary>
    /// Unlike ClickClose, it closes even while InventoryScript.ItemOpen() is true; the sound plays
    /// even when nothing closes.
    /// </summary>
    public void ForceClose()
    {
        SoundEffectScript.PlayClose();
        if (!clicked)
        {
            TownScript.invClicked = false;
            clicked = true;
            gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
            // The one-second delay lets the Close animation play before the object is removed.
            Destroy(gameObject, 1f);
        }
    }

    public void ClickClose()
    {
        SoundEffectScript.PlayClose();
        // Does nothing if a close is already under way or an item view is open, though the sound
        // still plays.
        if (!clicked && !InventoryScript.ItemOpen())
        {
            TownScript.invClicked = false;
            clicked = true;
            gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
            Destroy(gameObject, 1f);
        }
    }

    /// <summary>
    /// Cached in Start and used only there; other methods look the lists up again by name.
    /// </summary>
    ItemListScript itemList1;
    ItemListScript itemList2;
    ItemListScript itemList3;
    ItemListScript itemList4;
    ItemListScript itemList5;
    ItemListScript itemList6;
    ItemListScript itemList7;

    /// <summary>
    /// Sets each list to five items per page, resets the selection state, sorts a copy of the
    /// inventory, gives each list its item types and then shows the current page.
    /// </summary>
    void Start()
    {
        itemList1 = transform.Find("Frame").transform.Find("ItemList1").transform.GetComponent<ItemListScript>();
        itemList2 = transform.Find("Frame").transform.Find("ItemList2").transform.GetComponent<ItemListScript>();
        itemList3 = transform.Find("Frame").transform.Find("ItemList3").transform.GetComponent<ItemListScript>();
        itemList4 = transform.Find("Frame").transform.Find("ItemList4").transform.GetComponent<ItemListScript>();
        itemList5 = transform.Find("Frame").transform.Find("ItemList5").transform.GetComponent<ItemListScript>();
        itemList6 = transform.Find("Frame").transform.Find("ItemList6").transform.GetComponent<ItemListScript>();
        itemList7 = transform.Find("Frame").transform.Find("ItemList7").transform.GetComponent<ItemListScript>();

        itemList1.numItemsPerPage = 5;
        itemList2.numItemsPerPage = 5;
        itemList3.numItemsPerPage = 5;
        itemList4.numItemsPerPage = 5;
        itemList5.numItemsPerPage = 5;
        itemList6.numItemsPerPage = 5;
        itemList7.numItemsPerPage = 5;

        

        CurrentSelection = -1;

        sellingMultiple = false;
        transform.Find("MultiSellButton").transform.GetComponent<Image>().color = new Color(193f / 255f, 208f / 255f, 192f / 255f);
        multiSellItems = new List<Item>();

        List<Item> itemToShowInv = new List<Item>();

        // Rarity, prefix, suffix and value sort ascending, with value compared as a double; bonus
        // level sorts descending.
        if (CurrentSort == SORT_RARITY)
        {
            itemToShowInv = inventory.OrderBy(x => x.rarity).ToList();
        }else if(CurrentSort == SORT_BONUS)
        {
            itemToShowInv = inventory.OrderByDescending(x => x.bonusLevel).ToList();
        }else if(CurrentSort == SORT_NONE)
        {
            // With SORT_NONE the inventory list itself is passed on, not a copy.
            itemToShowInv = inventory;
        }
        else if(CurrentSort == SORT_PREFIX)
        {
            itemToShowInv = inventory.OrderBy(x => x._prefix).ToList();
        }
        else if (CurrentSort == SORT_SUFFIX)
        {
            itemToShowInv = inventory.OrderBy(x => x._suffix).ToList();
        }
        else if(CurrentSort == SORT_VALUE)
        {
            itemToShowInv = inventory.OrderBy(x => x.Value().toDouble()).ToList();
        }

        // Accessories share list 6 with skill gems, and consumables, tablets and gemstones share
        // list 7; items of any other type appear in no list.
        itemList1.SetInventory(itemToShowInv.Where(x => x.type == Item.WEAPON).ToList(), 5, null);
        itemList2.SetInventory(itemToShowInv.Where(x => x.type == Item.ARMOUR).ToList(), 5, null);
        itemList3.SetInventory(itemToShowInv.Where(x => x.type == Item.SHIELD).ToList(), 5, null);
        itemList4.SetInventory(itemToShowInv.Where(x => x.type == Item.HELMET).ToList(), 5, null);
        itemList5.SetInventory(itemToShowInv.Where(x => x.type == Item.BOOTS).ToList(), 5, null);
        itemList6.SetInventory(itemToShowInv.Where(x => x.type == Item.ACCESSORY || x.type == Item.SKILL_GEM).ToList(), 5, null);
        itemList7.SetInventory(itemToShowInv.Where(x => x.type == Item.CONSUMABLE || x.type == Item.TABLET || x.type == Item.GEMSTONE).ToList(), 5, null);

        SetPotionImage();

        SetPanel();
    }

    /// <summary>
    /// Stacks consumables by name in list 7's grid: a matching row gets its count raised by one,
    /// otherwise a new row with count 1 is added.
    /// </summary>
    private void AddConsumable(Item item)
    {
        if(grid7Transform == null)
        {
            grid7Transform = transform.Find("Frame").transform.Find("ItemList7").transform.Find("List").transform.Find("Grid").transform;
        }

        foreach(Transform t in grid7Transform)
        {
            // Only children whose name contains ListItemPrefab are checked, so other objects in
            // the grid are skipped.
            if (t.name.Contains("ListItemPrefab"))
            {
                ListItemScript lis = t.transform.GetComponent<ListItemScript>();

                // Matching by Name() alone means items with the same name share one row even if
                // they differ otherwise.
                if(lis.item.Name() == item.Name())
                {
                    InventoryScript.SetItemCount(lis, lis.count + 1d);
                    return;
                }
            }
        }

        

        // The new row shows the item's name, sprite and colour and joins the grid without keeping
        // world position, since false is passed to SetParent.
        GameObject newItem = Instantiate(ItemListScript.ListItemObject());
        newItem.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name();
        newItem.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
        newItem.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
        newItem.transform.GetComponent<ListItemScript>().SetItem(item, 5);
        newItem.transform.GetComponent<ListItemScript>().count = 1d;
        newItem.transform.SetParent(grid7Transform, false);
    }

    void Update()
    {

    }
}
