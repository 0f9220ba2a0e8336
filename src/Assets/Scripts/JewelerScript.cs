/*
 * Runs a popup where gold buys jeweler levels and accessories are listed for bonus-level upgrades.
 * Start calls SetItems to fill two grids, first from the inventory and then from every hero's
 * equipment, writes the description and upgrade-cost texts, and highlights the chosen interval
 * button. MaxUpgradeLevel, derived from BuilderScript.JewelerLevel, caps bonus levels, and
 * intervalCost adds up per-level ValueAtBonus amounts to price a step. Any change of interval or
 * jeweler level rebuilds the whole popup through CloseOpen. Because interval is static, the choice
 * carries into the rebuilt instance.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class JewelerScript : MonoBehaviour {
    /// <summary>
    /// SetItems sets this, so Start must call SetItems before it chooses the description text.
    /// </summary>
    bool hasItems = false;
	// Use this for initialization
	void Start () {
        SetItems();
        if (hasItems)
        {
            transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Bonus Level: +" + MaxUpgradeLevel();
        }
        else
        {
            transform.Find("TextDescription").transform.GetComponent<Text>().text = "No eligible upgrades in inventory! (Max: + " + MaxUpgradeLevel() + ")";
        }
        transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Jeweler, Lv. " + BuilderScript.JewelerLevel;
        // The button shows the price of the next jeweler level, not the current one.
        transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "Upgrade: " + UpgradeCost(BuilderScript.JewelerLevel + 1).StringVersionC() + " GP";
        // Every interval button is greyed first and then only the selected one turns green; an
        // interval outside 0, 1, 5 and 10 leaves all of them grey.
        transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, .5f, .5f);
        switch (interval)
        {
            case 0: transform.Find("IntervalButtonMax").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f); break;
            case 1: transform.Find("IntervalButton").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f);break;
            case 5: transform.Find("IntervalButton5").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f); break;
            case 10: transform.Find("IntervalButton10").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f); break;
        }
    }

    /// <summary>
    /// interval is static, so the popup rebuilt by CloseOpen reads the new value in its SetItems
    /// and Start.
    /// </summary>
    public void ClickInterval(int num)
    {
        interval = num;
        CloseOpen();
    }
    public void ClickUpgrade()
    {
        // Gold is checked before it is subtracted. After a purchase the level is saved and the
        // popup rebuilt, so the raised cap and the new list apply at once.
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(UpgradeCost(BuilderScript.JewelerLevel +1)))
        {
            TextScript.ShowTempLabel("Not enough gold!", 1.5f);
            return;
        }
        PrimaryData._gold.SubtractNumber(UpgradeCost(BuilderScript.JewelerLevel + 1));
        TownScript.SetResourceTextGlobal();
        BuilderScript.JewelerLevel++;
        new SaveData().Save();
        CloseOpen();
    }

    /// <summary>
    /// Levels 2 to 5 have fixed prices; any other level costs 2 * 5^(level + 5). For example, level
    /// 6 costs 2 * 48,828,125 = 97,656,250.
    /// </summary>
    private IdleNumber UpgradeCost(int level)
    {
        if(level == 2)
        {
            return new IdleNumber(100000d);
        }
        if(level == 3)
        {
            return new IdleNumber(600000d);
        }
        if(level == 4)
        {
            return new IdleNumber(4000000d);
        }
        if (level == 5)
        {
            return new IdleNumber(40000000d);
        }
        return new IdleNumber(System.Math.Pow(5d, level + 5d) * 2d);
    }

    /// <summary>
    /// Interval 0 sums ValueAtBonus from the current bonus level up to cap minus 1: with bonus 3
    /// and cap 5 that is ValueAtBonus(3) + ValueAtBonus(4). It gives 0 at the cap. Any other
    /// interval sums that many levels upward from the current one, so interval 2 adds
    /// ValueAtBonus(4) + ValueAtBonus(3).
    /// </summary>
    public static IdleNumber intervalCost(Item item, int interval)
    {
        double retVal = 0;
        if (interval == 0)
        {
            for(double i = 0; item.bonusLevel + i < MaxUpgradeLevel(); i++)
            {
                retVal += item.ValueAtBonus(item.bonusLevel + i);
            }
        } else
        {
            for (int i = interval; i > 0; i--)
            {
                retVal += item.ValueAtBonus(item.bonusLevel + i - 1);
            }
        }
        return new IdleNumber(retVal);
    }
    /// <summary>
    /// Counts how many consecutive levels the current gold covers. After retVal is raised, i adds
    /// the next level's cost, so i stays the running total. Example: costs 10, 20, 40, gold 35 and
    /// cap 5 give 10 (ok), 30 (ok), 70 (fails), which returns 2. The count also stops at the cap.
    /// </summary>
    public static double maxUpgradeNumber(Item item)
    {
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(item.ValueAtBonus(item.bonusLevel))))
        {
            return 0;
        }
        double retVal = 0;
        for (double i = item.ValueAtBonus(item.bonusLevel); (item.bonusLevel + retVal) < MaxUpgradeLevel() && PrimaryData._gold.IsGreaterThanOrEqualTo(new IdleNumber(i)); retVal++, i+=item.ValueAtBonus(item.bonusLevel + retVal))
        {
        }
        return retVal;
    }
    public static int MaxUpgradeLevel()
    {
        // Cap = 2L + L^1.5, cut to an integer: level 2 gives 4 + 2 = 6, level 3 gives 6 + 5 = 11,
        // and level 4 gives 8 + 8 = 16.
        return (BuilderScript.JewelerLevel*2) + (int)Mathf.Pow(BuilderScript.JewelerLevel, 1.5f);
    }
    public static int interval = 1;
    /// <summary>
    /// The current popup is found by its clone name. Unity's Destroy waits until the end of the
    /// frame, so the old popup is still present while the new one is made from the prefab and
    /// placed under "Canvas".
    /// </summary>
    public static void CloseOpen() {
        GameObject.Destroy(GameObject.Find("JewelerPrefab(Clone)").gameObject);
        TownScript.objectClicked = true;
        var canvas = GameObject.Find("Canvas");
        var popup = (GameObject)Instantiate(Resources.Load("JewelerPrefab"));
        popup.transform.SetParent(canvas.transform, false);
    }
    private void SetItems()
    {
        Transform grid1 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        Transform grid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;
        // One counter runs across both loops, so rows alternate grid1 and grid2 (even and odd
        // counts), and the equipment rows carry on the alternation where the inventory rows
        // stopped.
        int l = -1;
        foreach (var item in InventoryScript.inventory)
        {
            // An accessory is listed only if it is below the cap and the chosen interval would not
            // carry it past the cap. For example, bonus 14 with cap 16 is dropped at interval 5
            // but shown at interval 1.
            if (item.type == Item.ACCESSORY && item.bonusLevel + 1 <= MaxUpgradeLevel())
            {
                if(interval==0 && item.bonusLevel == MaxUpgradeLevel())
                {
                    continue;
                }
                if (item.bonusLevel + interval > MaxUpgradeLevel())
                {
                    continue;
                }
                hasItems = true;
                l++;
                GameObject lvlPanel = Instantiate(ItemListScript.ListItemObject());
                lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name() + " ~ " + intervalCost(item, interval).StringVersionC();
                lvlPanel.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                lvlPanel.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                lvlPanel.transform.GetComponent<ListItemScript>().SetItem(item, 6);
                if (l % 2 == 0)
                {
                    lvlPanel.transform.SetParent(grid1, false);
                }
                else
                {
                    lvlPanel.transform.SetParent(grid2, false);
                }
            }
        }
        // Equipped accessories pass the same cap checks and get "(E)" after their name so they can
        // be told apart from inventory items.
        foreach (var hero in PrimaryData.AllHeroesList())
        {
            foreach (var eq in hero.AllEquipment())
            {
                if (eq.type == Item.ACCESSORY && eq.bonusLevel + 1 <= MaxUpgradeLevel())
                {
                    if (eq.bonusLevel + interval > MaxUpgradeLevel())
                    {
                        continue;
                    }
                    hasItems = true;
                    l++;
                    GameObject lvlPanel = Instantiate(ItemListScript.ListItemObject());
                    lvlPanel.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = eq.Name() + "(E) ~ "+intervalCost(eq, interval).StringVersionC();
                    lvlPanel.transform.Find("Image").transform.GetComponent<Image>().sprite = eq.Image();
                    lvlPanel.transform.Find("Image").transform.GetComponent<Image>().color = eq.SpriteColor();
                    lvlPanel.transform.GetComponent<ListItemScript>().SetItem(eq, 6);
                    if (l % 2 == 0)
                    {
                        lvlPanel.transform.SetParent(grid1, false);
                    }
                    else
                    {
                        lvlPanel.transform.SetParent(grid2, false);
                    }
                }
            }
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
