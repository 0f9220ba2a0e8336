/*
 * Builds and drives the town inventory panel over a static item list shared with the rest of the
 * game. Start fills three scroll grids from that list: consumables and tablets are stacked by name
 * into the third grid, and every other item gets its own row. A multi-select mode collects items
 * into a shared list, which can then be sold through a confirmation popup or moved to storage. The
 * static helpers pick healing or curing items, add items while respecting the size cap, and pull a
 * given number of items by name. The clicked flag is set by closing and by the bulk actions, and
 * stops any further close or bulk action on this panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryScript : MonoBehaviour
{
  /// <summary>
  /// Cap used by AddItem and shown in the panel's count label as "n/15". It is a mutable static, so
  /// changing it affects every panel.
  /// </summary>
  public static int maxInventorySize = 15;
  public const int LOCATION_INVENTORY = Item.INVENTORY;

  /// <summary>
  /// Shared with other scripts and never created here, so it must be assigned before Start or any
  /// static helper runs.
  /// </summary>
  public static List<Item> inventory;
  /// <summary>
  /// Once true, ClickClose, ForceClose and both bulk actions do nothing further on this instance.
  /// </summary>
  private bool clicked;

  public static bool sellingMultiple;
  public static List<Item> multiSellItems;

  private Transform grid3Transform;

  /// <summary>
  /// Clone names carry a suffix such as "(Clone)", so the name is matched with Contains rather than
  /// equality.
  /// </summary>
  public static bool ItemOpen()
  {
    foreach (Transform child in GameObject.Find("Canvas").transform)
    {
      if (child.name.Contains("ItemPopupPrefab"))
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// The selection list is replaced before ClickItem is called on each row of all three grids.
  /// </summary>
  public void SelectAll()
  {
    multiSellItems = new List<Item>();

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.GetComponent<ListItemScript>().ClickItem();
      }
    }

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View2").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.GetComponent<ListItemScript>().ClickItem();
      }
    }

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View3").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.GetComponent<ListItemScript>().ClickItem();
      }
    }
  }

  public void ClickMultiStorage()
  {
    if (multiSellItems.Count > 0)
    {
      if (clicked)
      {
        return;
      }

      // ClickClose may leave the panel open while an item popup exists, but clicked is set here
      // regardless, so this batch cannot run twice.
      ClickClose();
      clicked = true;

      IdleNumber totalValue = new IdleNumber(0);
      // Each item leaves the inventory, is tagged with location 2 and is added to the storage
      // list; TownScript.ClickInventory(false) is called once per item. The game is saved after
      // the loop.
      foreach (Item i in multiSellItems)
      {
        i.location = 2;
        inventory.Remove(i);
        StorageScript.inventory.Add(i);
        GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickInventory(false);
      }
      new SaveData().Save();
    }
  }

  /// <summary>
  /// Returns the first item, in list order, whose heal amount for this hero reaches the target. Any
  /// such item is at least the running best, because the running best is below the target or it
  /// would already have been returned. For heals 30, 50, 20 and a target of 40, the result is the
  /// 50 item. When no item reaches the target, a random item is returned, not the largest. Returns
  /// null when there are no healing items.
  /// </summary>
  public static Item BestHealingItem(HeroData h, IdleNumber targetNumber)
  {
    if (HPHealingItems().Count < 1)
    {
      return null;
    }

    List<Item> lowestItems = HPHealingItems();
    Item lowestItemFound = lowestItems[0];
    for (int i = 0; i < lowestItems.Count; i++)
    {
      if (lowestItems[i].HealAmount(h).IsGreaterThanOrEqualTo(lowestItemFound.HealAmount(h)))
      {
        lowestItemFound = lowestItems[i];
        if (lowestItemFound.HealAmount(h).IsGreaterThanOrEqualTo(targetNumber))
        {
          return lowestItemFound;
        }
      }
    }
    return lowestItems[PrimaryData.Rand.Next(lowestItems.Count)];
  }

  /// <summary>
  /// Uses the same selection rule as BestHealingItem, applied to the mana-restoring list.
  /// </summary>
  public static Item BestMPHealingItem(HeroData h, IdleNumber targetNumber)
  {
    if (MPHealingItems().Count < 1)
    {
      return null;
    }

    List<Item> lowestItems = MPHealingItems();
    Item lowestItemFound = lowestItems[0];
    for (int i = 0; i < lowestItems.Count; i++)
    {
      if (lowestItems[i].HealAmount(h).IsGreaterThanOrEqualTo(lowestItemFound.HealAmount(h)))
      {
        lowestItemFound = lowestItems[i];
        if (lowestItemFound.HealAmount(h).IsGreaterThanOrEqualTo(targetNumber))
        {
          return lowestItemFound;
        }
      }
    }
    return lowestItems[PrimaryData.Rand.Next(lowestItems.Count)];
  }

  /// <summary>
  /// Effect 1 looks for a name containing "Numb-Away"; every other value looks for "Antidotal
  /// Mushroom". Returns the first inventory match, or null.
  /// </summary>
  public static Item StatusEffectCuringItem(int effectnum)
  {
    string itemname = "Antidotal Mushroom";
    if (effectnum == 1) // Numbed status effect.
    {
      itemname = "Numb-Away";
    }

    foreach (Item i in inventory)
    {
      if (i.Name().Contains(itemname))
      {
        return i;
      }
    }
    return null;
  }

  /// <summary>
  /// Keeps inventory order and matches consumables only, by name substring.
  /// </summary>
  public static List<Item> HPHealingItems()
  {
    List<Item> returnList = new List<Item>();
    foreach (Item i in inventory)
    {
      if (i.type == Item.CONSUMABLE)
      {
        if (i.Name().Contains("Health Potion") || i.Name().Contains("Health Tonic"))
        {
          returnList.Add(i);
        }
      }
    }
    return returnList;
  }

  public static List<Item> MPHealingItems()
  {
    List<Item> returnList = new List<Item>();
    foreach (Item i in inventory)
    {
      if (i.type == Item.CONSUMABLE)
      {
        if (i.Name().Contains("Mana Potion") || i.Name().Contains("Mana Tonic"))
        {
          returnList.Add(i);
        }
      }
    }
    return returnList;
  }

  /// <summary>
  /// Below the cap, the item joins the inventory with location 1. At or above the cap, it goes to
  /// storage with location 2. Hero stats are recalculated in both cases.
  /// </summary>
  public static void AddItem(Item i, bool showStorageMessage)
  {
    if (inventory.Count < maxInventorySize)
    {
      inventory.Add(i);
      i.location = 1;
    }
    else
    {
      if (showStorageMessage)
      {
        TextScript.ShowTempLabel("Item sent to storage.", 2.5f);
      }
      StorageScript.inventory.Add(i);
      i.location = 2;
    }

    PrimaryData.CalculateAllHeroStats();
  }

  /// <summary>
  /// Leaves multi-select mode and makes every row's button fully transparent (alpha 0).
  /// multiSellItems is left as it is.
  /// </summary>
  public void ClickCancel()
  {
    sellingMultiple = false;
    transform.Find("MultiSellButton").transform.GetComponent<Image>().color = Color.white;
    transform.Find("MultiSellButton").transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = "Multi-Select";
    transform.Find("MultiSellCancelButton").transform.gameObject.SetActive(false);
    transform.Find("MultiStorageButton").transform.gameObject.SetActive(false);
    transform.Find("SelectAllButton").transform.gameObject.SetActive(false);

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 1, 0);
      }
    }

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View2").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 1, 0);
      }
    }

    foreach (Transform child in transform.Find("Frame").transform.Find("Scroll View3").transform.Find("Grid").transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        child.Find("Button").transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 1, 0);
      }
    }
  }

  /// <summary>
  /// The first press only enters multi-select mode and starts an empty selection. Later presses do
  /// nothing while the selection is empty.
  /// </summary>
  public void ClickSellMultiple()
  {
    if (!sellingMultiple)
    {
      sellingMultiple = true;
      transform.Find("MultiSellButton").transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = "Sell Selected";
      transform.Find("MultiSellCancelButton").transform.gameObject.SetActive(true);
      transform.Find("MultiStorageButton").transform.gameObject.SetActive(true);
      transform.Find("SelectAllButton").transform.gameObject.SetActive(true);
      multiSellItems = new List<Item>();
    }
    else
    {
      if (multiSellItems.Count > 0)
      {
        // A single item marked to keep, or a single item with a socketed gem, blocks the whole
        // sale.
        if (multiSellItems.Where(x => x.MarkedToKeep).Count() > 0)
        {
          TextScript.ShowTempLabel("Some of those items are marked to be kept!", 1.5f);
          return;
        }

        if (multiSellItems.Where(x => x.AttachedSkillGem != string.Empty).Count() > 0)
        {
          TextScript.ShowTempLabel("Some of those items contain socketed gems!", 1.5f);
          return;
        }

        if (clicked)
        {
          return;
        }

        ClickClose();
        clicked = true;

        GameObject go = (GameObject)Instantiate(Resources.Load("SellConfirmPrefab"));
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // GP is the sum of half of each item's Value. Each imbued item or skill gem adds 0.5
        // tokens. For three items with one of them imbued, the text reads "Really sell 3 items for
        // 0.5 Ascension Tokens?", and once any tokens are due the GP total is not shown.
        IdleNumber totalValue = new IdleNumber(0);
        double totalAPs = 0;

        foreach (Item i in multiSellItems)
        {
          totalValue.AddNumber(i.Value().GetDividedBy(2d));
          if (i.Imbued || i.type == Item.SKILL_GEM)
          {
            totalAPs += 0.5;
          }
        }

        if (totalAPs > 0)
        {
          go.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell " + multiSellItems.Count + " items for " + totalAPs + " Ascension Tokens?";
        }
        else
        {
          go.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = "Really sell " + multiSellItems.Count + " items for " +
              totalValue.StringVersionC() + " GP?";
        }
        // The popup receives the same list object, not a copy.
        go.transform.GetComponent<SellConfirmScript>().multiItems = multiSellItems;
        go.transform.GetComponent<SellConfirmScript>().inInventory = true;
      }
    }
  }

  /// <summary>
  /// Works like ClickClose but skips the popup check. The sound plays even when the panel is
  /// already closing.
  /// </summary>
  public void ForceClose()
  {
    SoundEffectScript.PlayClose();
    if (!clicked)
    {
      TownScript.invClicked = false;
      clicked = true;
      gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
      // The one-second delay lets the Close animation play before the panel is destroyed.
      Destroy(gameObject, 1);
    }
  }

  public void ClickClose()
  {
    SoundEffectScript.PlayClose();
    if (!clicked && !ItemOpen())
    {
      TownScript.invClicked = false;
      clicked = true;
      gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
      Destroy(gameObject, 1);
    }
  }

  void Start()
  {
    sellingMultiple = false;
    transform.Find("MultiSellButton").transform.GetComponent<Image>().color = new Color(0.756862754f, 0.8156863f, 0.7529412f);
    multiSellItems = new List<Item>();

    // Consumables and tablets go through AddConsumable. In this branch, only GEMSTONE can reach
    // the third grid below.
    for (int i = 0; i < inventory.Count; i++)
    {
      if (inventory[i].type == Item.CONSUMABLE || inventory[i].type == Item.TABLET)
      {
        AddConsumable(inventory[i]);
      }
      else
      {
        GameObject item = Instantiate(ItemListScript.ListItemObject());
        item.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = inventory[i].ListFormattedName();
        item.transform.Find("Image").transform.GetComponent<Image>().sprite = inventory[i].Image();
        item.transform.Find("Image").transform.GetComponent<Image>().color = inventory[i].SpriteColor();
        item.transform.GetComponent<ListItemScript>().SetItem(inventory[i], 1);

        string scrollViewName = "Scroll View";
        if (inventory[i].type == Item.ARMOUR || inventory[i].type == Item.HELMET || inventory[i].type == Item.BOOTS ||
            inventory[i].type == Item.ACCESSORY || inventory[i].type == Item.SKILL_GEM || inventory[i].type == Item.SHIELD)
        {
          scrollViewName = "Scroll View2";
        }
        if (inventory[i].type == Item.CONSUMABLE || inventory[i].type == Item.TABLET || inventory[i].type == Item.GEMSTONE)
        {
          scrollViewName = "Scroll View3";
        }
        Transform scrollViewGrid = transform.Find("Frame").transform.Find(scrollViewName).transform.Find("Grid").transform;

        item.transform.SetParent(scrollViewGrid, false);
      }
    }
    transform.gameObject.transform.Find("Frame").transform.Find("TextCount").transform.GetComponent<Text>().text = inventory.Count + "/" + maxInventorySize;

    // Multi-select is hidden when the inventory holds fewer than two items.
    if (inventory.Count < 2)
    {
      transform.Find("MultiSellButton").gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// The grid lookup is cached on first use. A stack matches by exact Name(), and its row keeps the
  /// first item of that name as its item.
  /// </summary>
  private void AddConsumable(Item item)
  {
    if (grid3Transform == null)
    {
      grid3Transform = transform.Find("Frame").transform.Find("Scroll View3").transform.Find("Grid").transform;
    }

    foreach (Transform child in grid3Transform)
    {
      if (child.name.Contains("ListItemPrefab"))
      {
        ListItemScript childLIS = child.transform.GetComponent<ListItemScript>();
        if (childLIS.item.Name() == item.Name())
        {
          SetItemCount(childLIS, childLIS.count + 1);
          return;
        }
      }
    }

    GameObject itemAdd = Instantiate(ItemListScript.ListItemObject());
    itemAdd.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text =
        item.Name();
    itemAdd.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
    itemAdd.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
    itemAdd.transform.GetComponent<ListItemScript>().SetItem(item, 1);
    itemAdd.transform.GetComponent<ListItemScript>().count = 1;

    itemAdd.transform.SetParent(grid3Transform, false);
  }

  /// <summary>
  /// Adds items with an exact name match, in order, until the count is used up, so fractional
  /// counts round up: 2.5 yields three items. When the count is zero or less, the loop stops after
  /// the first element, which is returned only if its name matches.
  /// </summary>
  public static List<Item> selectXItems(List<Item> sourceList, string itemName, double count)
  {
    List<Item> returnList = new List<Item>();

    double xCount = count;
    for (int i = 0; i < sourceList.Count; i++)
    {
      if (sourceList[i].Name() == itemName)
      {
        returnList.Add(sourceList[i]);
        xCount--;
      }
      if (xCount <= 0)
      {
        break;
      }
    }
    return returnList;
  }

  /// <summary>
  /// The stack badge appears only for counts above one, formatted through IdleNumber.
  /// </summary>
  public static void SetItemCount(ListItemScript lis, double count)
  {
    lis.count = count;
    if (count > 1)
    {
      lis.transform.Find("StackImage").gameObject.SetActive(true);
      lis.transform.Find("StackImage").transform.Find("Text").transform.GetComponent<Text>().text = new IdleNumber(count).StringVersionC();
    }
    else
    {
      lis.transform.Find("StackImage").gameObject.SetActive(false);
    }
  }

  void Update()
  {
  }
}
