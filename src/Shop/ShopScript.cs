/*
 * Runs one shop window that sells weapons, armor, potions or accessories, chosen by Type. Stock
 * lists and restock timers are static, so they outlast the window and are shared by every
 * instance. init either rolls new stock through SetInventory when the type's timer is at or below
 * zero, restarting it at one hour, or rebuilds list entries from the stored list. Buttons let the
 * player pay 5 gems to force a restock, watch an ad, or spend gold to raise the shop's level,
 * which zeroes the timer so the next init rolls stock at the new level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopScript : MonoBehaviour
{
    /// <summary>
    /// Seconds until each shop type may roll new stock. At or below zero, init regenerates that
    /// type's stock. Because these are static, all windows of the same type share them.
    /// </summary>
    public static float secondsToWeaponShopUpdate;
    public static float secondsToArmorShopUpdate;
    public static float secondsToPotionShopUpdate;
    public static float secondsToAccessoryShopUpdate;

    /// <summary>
    /// Every switch here matches these codes. A Type outside 1 to 4 matches no case, so that switch
    /// does nothing.
    /// </summary>
    public const int TYPE_WEAPON_SHOP = 1;
    public const int TYPE_ARMOR_SHOP = 2;
    public const int TYPE_POTION_SHOP = 3;
    public const int TYPE_ACCESSORY_SHOP = 4;

    /// <summary>
    /// init sets this, and every other handler reads it to choose which shop's state to touch.
    /// </summary>
    public int Type = TYPE_WEAPON_SHOP;

    /// <summary>
    /// Current stock for each shop type. SetInventory fills these, and init reuses them while that
    /// type's timer is still running.
    /// </summary>
    public static List<Item> weaponList;
    public static List<Item> armorList;
    public static List<Item> potionList;
    public static List<Item> accessoryList;

    /// <summary>
    /// Countdown label. Update looks it up on first use and then keeps it.
    /// </summary>
    private Text inventoryText;

    //Show an ad
    public void ClickAd()
    {
        // Each shop passes its own key to the ad component on this object, together with this
        // window.
        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                transform.GetComponent<AdScript>().ShowAd("WeaponShop", this.gameObject);
                break;
            case TYPE_ARMOR_SHOP:
                transform.GetComponent<AdScript>().ShowAd("ArmorShop", this.gameObject);
                break;
            case TYPE_POTION_SHOP:
                transform.GetComponent<AdScript>().ShowAd("PotionShop",this.gameObject);
                break;
            case TYPE_ACCESSORY_SHOP:
                transform.GetComponent<AdScript>().ShowAd("AccessoryShop",this.gameObject);
                break;
        }
    }

    //Spend gems to restock the inventory, or open the IAP store if there are not enough
    public void TryGem()
    {
        // Restocking costs a flat 5 gems. The subtraction only runs when the balance covers that
        // price.
        if(PrimaryData._gems.IsGreaterThanOrEqualTo(5.0))
        {
            PrimaryData._gems.SubtractNumber(new IdleNumber(5));
            TownScript.SetResourceTextGlobal();

            switch(Type)
            {
                case TYPE_WEAPON_SHOP:
                    TextScript.ShowTempLabel("Thank you!  New Inventory has arrived.",2);
                    // Zeroing the timer before init is what sends init down the SetInventory path.
                    // With the timer still running, init would only rebuild entries from the old
                    // list.
                    secondsToWeaponShopUpdate = 0;
                    init(TYPE_WEAPON_SHOP);
                    break;
                case TYPE_ARMOR_SHOP:
                    TextScript.ShowTempLabel("Thank you!  New Inventory has arrived.",2);
                    secondsToArmorShopUpdate = 0;
                    init(TYPE_ARMOR_SHOP);
                    break;
                case TYPE_POTION_SHOP:
                    TextScript.ShowTempLabel("Thank you!  New Inventory has arrived.",2);
                    secondsToPotionShopUpdate = 0;
                    init(TYPE_POTION_SHOP);
                    break;
                case TYPE_ACCESSORY_SHOP:
                    TextScript.ShowTempLabel("Thank you!  New Inventory has arrived.",2);
                    secondsToAccessoryShopUpdate = 0;
                    init(TYPE_ACCESSORY_SHOP);
                    break;
            }
            // Saving happens once, after whichever branch ran, so the gem spend is stored.
            new SaveData().Save();
        }
        else
        {
            // Without enough gems, the shop window closes first and the town's IAP store opens in
            // its place.
            transform.GetComponent<CloseButtonScript>().ClickClose();
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
        }
    }

    /// <summary>
    /// Static reference to the most recently started shop window, set in Start.
    /// </summary>
    public static ShopScript CurrentInstance = null;

    // Start is called before the first frame update
    void Start()
    {
        CurrentInstance = this;
        SetGoldText();
    }

    //Set the box in the bottom right corner with the player's gold amount
    public void SetGoldText()
    {
        // The label only changes when this runs. Start calls it once.
        transform.Find("GoldText/Text").GetComponent<Text>().text = PrimaryData._gold.StringVersionC();
    }

    //Confirm gem to change item
    public void ClickGem()
    {
        // Opens a gem confirmation dialog keyed by shop name and passes this window along.
        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                GemConfirmScript.ShowConfirm("WeaponShop",this.gameObject);
                break;
            case TYPE_ARMOR_SHOP:
                GemConfirmScript.ShowConfirm("ArmourShop", this.gameObject);
                break;
            case TYPE_POTION_SHOP:
                GemConfirmScript.ShowConfirm("PotionShop",this.gameObject);
                break;
            case TYPE_ACCESSORY_SHOP:
                GemConfirmScript.ShowConfirm("AccessoryShop",this.gameObject);
                break;
        }
    }

    //Upgrade shop level
    public void ClickUpgrade()
    {
        // level is the level being bought. It starts at 2 and stays there if Type matches no case.
        // For example, a weapon shop at level 3 gives 4, priced at 1,000,000 gold. The accessory
        // case adds 2, which matches the price the accessory branch of init shows on the upgrade
        // button.
        int level = 2;
        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                level = BuilderScript.WeaponShopLevel + 1;
                break;
            case TYPE_ARMOR_SHOP:
                level = BuilderScript.ArmorShopLevel + 1;
                break;
            case TYPE_POTION_SHOP:
                level = BuilderScript.PotionShopLevel + 1;
                break;
            case TYPE_ACCESSORY_SHOP:
                level = BuilderScript.AccessoryShopLevel + 2;
                break;
        }

        //If not enough gold return
        if (PrimaryData._gold.IsGreaterThanOrEqualTo(UpgradeCost(level)) == false)
        {
            TextScript.ShowTempLabel("Not enough gold!",1.25f);
            return;
        }

        PrimaryData._gold.SubtractNumber(UpgradeCost(level));
        TextScript.ShowTempLabel("Shop upgraded!", 1.25f);
        // The window closes before the level rises. The changes below still apply, because they go
        // to static fields.
        gameObject.transform.GetComponent<CloseButtonScript>().ClickClose();

        // Raising the level and zeroing the timer means the next init for this shop rolls fresh
        // stock at the new maximum item level.
        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                BuilderScript.WeaponShopLevel++;
                secondsToWeaponShopUpdate = 0;
                break;
            case TYPE_ARMOR_SHOP:
                BuilderScript.ArmorShopLevel++;
                secondsToArmorShopUpdate = 0;
                break;
            case TYPE_POTION_SHOP:
                BuilderScript.PotionShopLevel++;
                secondsToPotionShopUpdate = 0;
                break;
            case TYPE_ACCESSORY_SHOP:
                BuilderScript.AccessoryShopLevel++;
                secondsToAccessoryShopUpdate = 0;
                break;
        }
        // Refreshes the town resource display after the gold spend.
        TownScript.SetResourceTextGlobal();
    }

    
     //Returns the amount of gold needed to upgrade the inventory
    private IdleNumber UpgradeCost(int level)
    {
        if (level == 2)
        {
            return new IdleNumber(5000d);
        }
        else if (level == 3)
        {
            return new IdleNumber(75000d);
        }
        else if (level == 4)
        {
            return new IdleNumber(1000000d);
        }
        else if (level == 5)
        {
            return new IdleNumber(15000000d);
        }
        else return new IdleNumber(15000000d * (level * level / 2));
    }

    //Start the inventory list
    public void init(int _type)
    {
        // Entries are split across two grids under the inventory panel. These path lookups have to
        // match the prefab hierarchy.
        var Grid1 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        var Grid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;

        Type = _type;

        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Weapon Shop, Lv. " + BuilderScript.WeaponShopLevel;
                gameObject.transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "UPGRADE: " + UpgradeCost(BuilderScript.WeaponShopLevel + 1).StringVersionC() + " GP";
                // Max item level is ten per shop level, the same value SetInventory passes to item
                // generation. Level 3 shows 30.
                gameObject.transform.Find("TextDescription").transform.GetComponent<Text>().text = "Max Item Level: " + (BuilderScript.WeaponShopLevel * 10);
                // A timer at or below zero means stock is due. New items are rolled and the
                // countdown restarts at 60 * 60 = 3600 seconds.
                if (secondsToWeaponShopUpdate <= 0)
                {
                    SetInventory();
                    secondsToWeaponShopUpdate = 60 * 60;
                }
                else
                {
                    // While the timer is still running, a list entry is recreated for each stored
                    // item, so the window shows the same stock as before.
                    for (int i = 0; i < weaponList.Count; i++)
                    {
                        Item item = weaponList[i];

                        GameObject entry = Instantiate(ItemListScript.ListItemObject());

                        entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name() + " ~ " + item.Value().StringVersionC();
                        entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                        entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                        entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                        // Even indexes go to the first grid and odd ones to the second, so 9 items
                        // put 5 in the first grid and 4 in the second.
                        if (i % 2 == 0)
                            entry.transform.SetParent(Grid1, false);
                        else entry.transform.SetParent(Grid2, false);
                    }
                }
                break;
            case TYPE_ARMOR_SHOP:
                transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Armor Shop, Lv. " + BuilderScript.ArmorShopLevel;
                gameObject.transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "UPGRADE: " + UpgradeCost(BuilderScript.ArmorShopLevel + 1).StringVersionC() + " GP";
                gameObject.transform.Find("TextDescription").transform.GetComponent<Text>().text = "Max Item Level: " + (BuilderScript.ArmorShopLevel * 10);
                if (secondsToArmorShopUpdate <= 0)
                {
                    SetInventory();
                    secondsToArmorShopUpdate = 60 * 60;
                }
                else
                {
                    for (int i = 0; i < armorList.Count; i++)
                    {
                        Item item = armorList[i];

                        GameObject entry = Instantiate(ItemListScript.ListItemObject());

                        entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name() + " ~ " + item.Value().StringVersionC();
                        entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                        entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                        entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                        if (i % 2 == 0)
                            entry.transform.SetParent(Grid1, false);
                        else entry.transform.SetParent(Grid2, false);
                    }
                }
                break;
            case TYPE_POTION_SHOP:
                transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Potion Shop, Lv. " + BuilderScript.PotionShopLevel;
                gameObject.transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "UPGRADE: " + UpgradeCost(BuilderScript.PotionShopLevel + 1).StringVersionC() + " GP";
                gameObject.transform.Find("TextDescription").transform.GetComponent<Text>().text = "Max Item Level: " + (BuilderScript.PotionShopLevel * 10);
                if (secondsToPotionShopUpdate <= 0)
                {
                    SetInventory();
                    secondsToPotionShopUpdate = 60 * 60;
                }
                else
                {
                    for (int i = 0; i < potionList.Count; i++)
                    {
                        Item item = potionList[i];

                        GameObject entry = Instantiate(ItemListScript.ListItemObject());

                        entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name() + " ~ " + item.Value().StringVersionC();
                        entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                        entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                        entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                        if (i % 2 == 0)
                            entry.transform.SetParent(Grid1, false);
                        else entry.transform.SetParent(Grid2, false);
                    }
                }
                break;
            case TYPE_ACCESSORY_SHOP:
                transform.Find("TitleText/Text").transform.GetComponent<Text>().text = "Accessory Shop, Lv. " + BuilderScript.AccessoryShopLevel;
                gameObject.transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "UPGRADE: " + UpgradeCost(BuilderScript.AccessoryShopLevel + 2).StringVersionC() + " GP";
                gameObject.transform.Find("TextDescription").transform.GetComponent<Text>().text = "Max Item Level: " + (BuilderScript.AccessoryShopLevel * 10);
                if (secondsToAccessoryShopUpdate <= 0)
                {
                    SetInventory();
                    secondsToAccessoryShopUpdate = 60 * 60;
                }
                else
                {
                    for (int i = 0; i < accessoryList.Count; i++)
                    {
                        Item item = accessoryList[i];

                        GameObject entry = Instantiate(ItemListScript.ListItemObject());

                        entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.Name() + " ~ " + item.Value().StringVersionC();
                        entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                        entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                        entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                        if (i % 2 == 0)
                            entry.transform.SetParent(Grid1, false);
                        else entry.transform.SetParent(Grid2, false);
                    }
                }
                break;
        }

    }

    //Create new inventory list
    private void SetInventory()
    {
        var Grid1 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        var Grid2 = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View2").transform.Find("Grid").transform;

        // Only children whose names contain ListItem are destroyed, so any other objects in the
        // grids stay.
        foreach (Transform child in Grid1)
        {
            if (child.name.Contains("ListItem"))
                Destroy(child.gameObject);
        }

        foreach (Transform child in Grid2)
        {
            if (child.name.Contains("ListItem"))
                Destroy(child.gameObject);
        }

        switch (Type)
        {
            case TYPE_WEAPON_SHOP:
                weaponList = new List<Item>();
                // Stock size is 7 plus the square root of the level. The loop runs while i is
                // below that value, so the count is the value rounded up. Level 1 gives 8 items,
                // level 2 gives 8.41 and so 9, and level 4 gives exactly 9.
                double weaponSize = 7 + System.Math.Sqrt(BuilderScript.WeaponShopLevel);
                for (int i = 0; i < weaponSize; i++)
                {
                    // Each item has a 20 percent chance of rarity 1 (a roll above 0.8). Otherwise
                    // its rarity is 0.
                    double chance = PrimaryData.Rand.NextDouble();
                    int rarity = 0;

                    if (chance > 0.8)
                        rarity = 1;

                    Item item = Item.RandomWeapon(BuilderScript.WeaponShopLevel * 10, rarity);

                    // From level 6, a weapon that already has a prefix has a 2 percent chance of
                    // having it replaced with Professor's. The extra roll only happens when the
                    // first two conditions hold.
                    if (BuilderScript.WeaponShopLevel >= 6 && item._prefix != string.Empty && PrimaryData.Rand.NextDouble() < 0.02)
                        item._prefix = "Professor's";

                    weaponList.Add(item);

                    GameObject entry = Instantiate(ItemListScript.ListItemObject());

                    entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.ListFormattedName() + " ~ " + item.Value().StringVersionC();
                    entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                    entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                    entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                    if (i % 2 == 0)
                        entry.transform.SetParent(Grid1, false);
                    else entry.transform.SetParent(Grid2, false);
                }
                break;
            case TYPE_ARMOR_SHOP:
                armorList = new List<Item>();
                double armorSize = 7 + System.Math.Sqrt(BuilderScript.ArmorShopLevel);
                for (int i = 0; i < armorSize; i++)
                {
                    double chance = PrimaryData.Rand.NextDouble();
                    int rarity = 0;

                    if (chance > 0.8)
                        rarity = 1;

                    Item item = Item.RandomDefense(BuilderScript.ArmorShopLevel * 10, rarity);

                    // From level 6, an armor item that already has a suffix has a 2 percent chance
                    // of it becoming Merchants.
                    if (BuilderScript.ArmorShopLevel >= 6 && item._suffix != string.Empty && PrimaryData.Rand.NextDouble() < 0.02)
                        item._suffix = "Merchants";

                    armorList.Add(item);

                    GameObject entry = Instantiate(ItemListScript.ListItemObject());

                    entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.ListFormattedName() + " ~ " + item.Value().StringVersionC();
                    entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                    entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                    entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                    if (i % 2 == 0)
                        entry.transform.SetParent(Grid1, false);
                    else entry.transform.SetParent(Grid2, false);
                }
                break;
            case TYPE_POTION_SHOP:
                potionList = new List<Item>();
                double potionSize = 7 + System.Math.Sqrt(BuilderScript.PotionShopLevel);
                for (int i = 0; i < potionSize; i++)
                {
                    double chance = PrimaryData.Rand.NextDouble();
                    int rarity = 0;

                    if (chance > 0.8)
                        rarity = 1;

                    // Potion and accessory stock follow the same steps with no name override.
                    Item item = Item.RandomConsumable(BuilderScript.PotionShopLevel * 10, rarity);

                    potionList.Add(item);

                    GameObject entry = Instantiate(ItemListScript.ListItemObject());

                    entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.ListFormattedName() + " ~ " + item.Value().StringVersionC();
                    entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                    entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                    entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                    if (i % 2 == 0)
                        entry.transform.SetParent(Grid1, false);
                    else entry.transform.SetParent(Grid2, false);
                }
                break;
            case TYPE_ACCESSORY_SHOP:
                accessoryList = new List<Item>();
                double accessorySize = 7 + System.Math.Sqrt(BuilderScript.AccessoryShopLevel);
                for (int i = 0; i < accessorySize; i++)
                {
                    double chance = PrimaryData.Rand.NextDouble();
                    int rarity = 0;

                    if (chance > 0.8)
                        rarity = 1;

                    Item item = Item.RandomAccessory(BuilderScript.AccessoryShopLevel * 10, rarity);

                    accessoryList.Add(item);

                    GameObject entry = Instantiate(ItemListScript.ListItemObject());

                    entry.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.ListFormattedName() + " ~ " + item.Value().StringVersionC();
                    entry.transform.Find("Image").transform.GetComponent<Image>().sprite = item.Image();
                    entry.transform.Find("Image").transform.GetComponent<Image>().color = item.SpriteColor();
                    entry.transform.GetComponent<ListItemScript>().SetItem(item, 2);

                    if (i % 2 == 0)
                        entry.transform.SetParent(Grid1, false);
                    else entry.transform.SetParent(Grid2, false);
                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The label is found on the first frame and then kept in inventoryText.
        if(inventoryText == null)
            inventoryText = transform.Find("Frame").transform.Find("textNewInventory").transform.GetComponent<Text>();

        switch(Type)
        {
            case TYPE_WEAPON_SHOP:
                // Shows the type's remaining time as formatted by IdleNumber, or Ready! once it is
                // at or below zero. Only the label is updated here; the timer value is not
                // changed.
                if(secondsToWeaponShopUpdate > 0)
                {
                    inventoryText.text = IdleNumber.FormatTimeB((float)secondsToWeaponShopUpdate);
                }
                else
                {
                    inventoryText.text = "Ready!";
                }
                break;
                case TYPE_ARMOR_SHOP:
                if(secondsToArmorShopUpdate > 0)
                {
                    inventoryText.text = IdleNumber.FormatTimeB((float)secondsToArmorShopUpdate);
                }
                else
                {
                    inventoryText.text = "Ready!";
                }
                break;
                case TYPE_POTION_SHOP:
                if(secondsToPotionShopUpdate > 0)
                {
                    inventoryText.text = IdleNumber.FormatTimeB((float)secondsToPotionShopUpdate);
                }
                else
                {
                    inventoryText.text = "Ready!";
                }
                break;
                case TYPE_ACCESSORY_SHOP:
                if(secondsToAccessoryShopUpdate > 0)
                {
                    inventoryText.text = IdleNumber.FormatTimeB((float)secondsToAccessoryShopUpdate);
                }
                else
                {
                    inventoryText.text = "Ready!";
                }
                break;
        }
    }
}
