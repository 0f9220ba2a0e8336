/*
 * Fills the "List/Grid" child with one list-item prefab row for each item on the current page of
 * an item list, and writes "page/total" into PageText. Callers hand over a list with SetInventory,
 * which resets to page 1 and rebuilds. Start rebuilds with an empty list if no list was given yet.
 * For location 5 when the first item is a consumable, tablet or gemstone, and for location 11,
 * rows with the same name and a stackable type are merged into one row with a count. The left and
 * right page buttons wrap around, and holding one repeats the step every 0.17 seconds through
 * Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;

public class ItemListScript : MonoBehaviour {
    /// <summary>
    /// Prefab cache shared by all instances and by JewelerScript, so Resources.Load runs only until
    /// the first successful load.
    /// </summary>
    public static GameObject _ListItemObject;
    public static GameObject ListItemObject() {
        if (_ListItemObject == null)
        {
            _ListItemObject = Resources.Load<GameObject>("ListItemPrefab");
        }
        return _ListItemObject;
    }
    public HeroPanelScript equipTarget;
    /// <summary>
    /// pageCount is recomputed by every SetPanel; currentIndex is the 1-based page being shown.
    /// </summary>
    int pageCount = 1;
    int currentIndex = 1;
    /// <summary>
    /// SetInventory raises this to 1000 for location 5 when Settings.PagedStorage is off, so such a
    /// list almost always fits on one page.
    /// </summary>
    public int numItemsPerPage = 6;
	// Use this for initialization
	void Start () {
        // SetPanel reads inventory.Count, so without this fallback a Start before any SetInventory
        // would throw.
        if(inventory == null) { inventory = new List<Item> (); }
        SetPanel();
	}
    /// <summary>
    /// These three fields hold the hold-to-repeat state that the pointer handlers set and Update
    /// reads.
    /// </summary>
    private bool buttonDown;
    private float secondsSincePointerDown;
    private int buttonnumber;
    /// <summary>
    /// The shorter overload does not touch _equippedItem, so an item marked here stays marked in
    /// later calls that omit it.
    /// </summary>
    public void SetInventory(List<Item> items, int location, HeroPanelScript eqTarget, Item equippedItem)
    {
        _equippedItem = equippedItem;
        SetInventory(items, location, eqTarget);
    }
    private List<Item> inventory;
    private int Location;
    public static int LocationComparing = ListItemScript.POST_RUN_SCREEN;
    private Item _equippedItem;
    /// <summary>
    /// The list reference is stored as given, so SetPanel works on the caller's list.
    /// </summary>
    public void SetInventory(List<Item> items, int location, HeroPanelScript eqTarget=null)
    {
        Location = location;
        inventory= items;
        currentIndex = 1;
        equipTarget = eqTarget;
        if(location == 5 && !Settings.PagedStorage)
        {
            numItemsPerPage = 1000;
        }
        SetPanel();
    }
    public void SetPanel()
    {
        Transform contentPanel = transform.Find("List").transform.Find("Grid").transform;
        foreach (Transform child in contentPanel)
        {
            GameObject.Destroy(child.gameObject);
        }
        if (inventory.Count>0)
        {
            // Only the first item's type decides grouping for location 5, so a mixed list is
            // grouped or not according to inventory[0].
            if((Location == 5 && (inventory[0].type == Item.CONSUMABLE || inventory[0].type == Item.TABLET || inventory[0].type == Item.GEMSTONE)) || Location == 11)
            {
                inventory.OrderBy(x => x.Name());
                List<Item> itemList = new List<Item>();
                List<int> itemQuantityList = new List<int>();
                for(int i = 0; i<inventory.Count; i++)
                {
                    bool foundMatch = false;
                    // Merging example: [Potion, Potion, Sword] gives rows Potion with count 2 and
                    // Sword with count 1. A same-name item of a non-stackable type gets its own
                    // row, because foundMatch stays false.
                    for(int j = 0; j< itemList.Count; j++)
                    {
                        if(itemList[j].Name() == inventory[i].Name())
                        {
                            if(inventory[i].type == Item.CONSUMABLE || inventory[i].type == Item.TABLET || inventory[i].type ==Item.GEMSTONE)
                            {
                                itemQuantityList[j]++;
                                foundMatch = true;
                                break;
                            }
                        }
                    }
                    if (!foundMatch)
                    {
                        itemList.Add(inventory[i]);
                        itemQuantityList.Add(1);
                    }
                }
                // Page window: with 6 per page, page 2 covers indices 6 to 11 and stops early at
                // the end of the list.
                for (int i = (currentIndex-1)*numItemsPerPage; i< itemList.Count && i-((currentIndex - 1) * numItemsPerPage) < numItemsPerPage; i++)
                {
                    GameObject lvlPanel = Instantiate(ListItemObject());
                    // In this grouped branch only the label gets the [EQ] prefix; isEquipped is
                    // not set as it is in the plain branch.
                    if(itemList[i] == _equippedItem)
                    {
                        lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = "[EQ] " + itemList[i].ListFormattedName();
                    }
                    else
                    {
                        lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = itemList[i].ListFormattedName();
                    }
                    lvlPanel.transform.Find("Image").transform.GetComponent<Image>().sprite = itemList[i].Image();
                    lvlPanel.transform.Find("Image").transform.GetComponent<Image>().color = itemList[i].SpriteColor();
                    lvlPanel.transform.GetComponent<ListItemScript>().SetItem(itemList[i], Location);
                    lvlPanel.transform.GetComponent<ListItemScript>().equipTarget = equipTarget;
                    // Passing false keeps the prefab's local layout values under the grid instead
                    // of its world position.
                    lvlPanel.transform.SetParent(contentPanel, false);
                    // A count is drawn only on merged rows; single items show no number.
                    if(itemQuantityList[i] > 1)
                    {
                        InventoryScript.SetItemCount(lvlPanel.GetComponent<ListItemScript>(), itemQuantityList[i]);
                    }
                }
                // Ceiling division: 13 rows at 6 per page gives (13 + 5) / 6 = 3 pages. The return
                // skips the plain listing below.
                pageCount = ((itemList.Count + numItemsPerPage-1) / numItemsPerPage);
                transform.Find("PageText").transform.GetComponent<Text>().text = currentIndex + "/" + pageCount;
                return;
            }
        }


        // Plain path, also taken for an empty list: the loop adds nothing, pageCount becomes 0 and
        // the text reads "0/0".
        for (int i = (currentIndex - 1) * numItemsPerPage; i < inventory.Count && i - ((currentIndex - 1) * numItemsPerPage) < numItemsPerPage; i++)
        {
            GameObject lvlPanel = Instantiate(ListItemObject());
            if (_equippedItem == inventory[i])
            {
                lvlPanel.transform.GetComponent<ListItemScript>().isEquipped = true;
                lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = "[EQ] " + inventory[i].ListFormattedName();
            }
            else
            {
                lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = inventory[i].ListFormattedName();
            }
            lvlPanel.transform.Find("Image").transform.GetComponent<Image>().sprite = inventory[i].Image();
            lvlPanel.transform.Find("Image").transform.GetComponent<Image>().color = inventory[i].SpriteColor();
            lvlPanel.transform.GetComponent<ListItemScript>().SetItem(inventory[i], Location);
            lvlPanel.transform.GetComponent<ListItemScript>().equipTarget = equipTarget;
            lvlPanel.transform.SetParent(contentPanel, false);
        }
        pageCount = ((inventory.Count + numItemsPerPage - 1) / numItemsPerPage);
        if (inventory.Count > 0)
        {
            transform.Find("PageText").transform.GetComponent<Text>().text = currentIndex + "/" + ((inventory.Count + numItemsPerPage - 1) / numItemsPerPage);
        }
        else
        {
            transform.Find("PageText").transform.GetComponent<Text>().text = "0/0";
        }
    }
    // Update is called once per frame
    void Update () {
		// While a page button is held, a step fires each time more than 0.17 seconds have built
		// up; releasing resets the timer.
		if(buttonDown)
        {
            secondsSincePointerDown += Time.deltaTime;
            if (secondsSincePointerDown > .17f)
            {
                if (buttonnumber == 1)
                {
                    ClickLeft();
                }
                else
                {
                    ClickRight();
                }
                secondsSincePointerDown = 0f;
            }
        } else
        {
            secondsSincePointerDown = 0f;
        }
	}

    /// <summary>
    /// Button 1 pages left; any other number pages right.
    /// </summary>
    public void onPointerDownRaceButton(int button)
    {
        buttonDown = true;
        buttonnumber = button;
    }
    public void onPointerUpRaceButton(int button)
    {
        buttonDown = false;
        buttonnumber = button;
    }
    /// <summary>
    /// Past the last page it wraps to page 1; with pageCount 0 it stays on 1.
    /// </summary>
    public void ClickRight()
    {
        if(currentIndex<pageCount)
        {
            currentIndex++;
        } else
        {
            currentIndex = 1;
        }
        SetPanel();
    }
    /// <summary>
    /// Before page 1 it wraps to the last page; Mathf.Max keeps the index at 1 when pageCount is 0.
    /// </summary>
    public void ClickLeft()
    {
        if (currentIndex > 1)
        {
            currentIndex--;
        }
        else
        {
            currentIndex = Mathf.Max(1, pageCount);
        }
        SetPanel();
    }
}
