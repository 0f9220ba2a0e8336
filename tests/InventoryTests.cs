/*
 * Drives the inventory and item popup through Game.Do command strings and then checks the game's
 * static state. Each string is a "send <object path> <method> [args]" click or a "wait"/"show"
 * step. Both tests start the town with Play and clear TownScript.clickBlocked so clicks reach the
 * panels. They seed items straight into InventoryScript before opening the inventory. Gold checks
 * take the new game's 500 GP plus half the sold item's value, compared within 1 GP.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
    const string Inv = "Canvas/InventoryPrefab(Clone)", Popup = "Canvas/ItemPopupPrefab(Clone)";
    /// <summary>
    /// Weapon and Armor are whole send prefixes for the first row of the two scroll views, so a
    /// test appends only the method name to click a row.
    /// </summary>
    const string Weapon = "send " + Inv + "/Frame/\"Scroll View\"/Grid/ListItemPrefab(Clone)", Armor = "send " + Inv + "/Frame/\"Scroll View2\"/Grid/ListItemPrefab(Clone)";

    // the item popup equips the party hero through the compare popup (old weapon back, stats recalculated),
    // sells with a confirm for half the value, sockets a gem and takes it out, and puts the item into storage
    [Fact]
    public void ItemPopupEquipsSellsSocketsAndStores()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            HeroData h = new HeroData();
            h.SetClass(0, false);
            // Refresh runs before h.weapon and TotalCurrentAttack are read below, so both come
            // from the hero's set-up state.
            h.Refresh();
            PrimaryData.hero1 = h;
            // The sword copies the old weapon's name and differs only by bonus level 3, so the
            // attack must rise after the swap; old keeps the reference for checking where it ends
            // up.
            Item old = h.weapon, sword = new Item(old._name, "", "", Color.white, Item.WeaponType, 3), armor = Item.RandomArmor(10, 0), gem = Item.RandomGem(1);
            // One socket on the armor is what lets the gem be set into it later.
            armor.numSockets = 1;
            foreach (Item i in new[] { sword, armor, gem }) InventoryScript.AddItem(i, false);
            // Baseline read before equipping, so the comparison after the compare popup shows that
            // stats were recalculated.
            double attack = h.TotalCurrentAttack().toDouble();

            // Inventory, first weapon row, Equip, then hero 1 in the equip panel; the wait lets
            // the panels close before the asserts.
            Game.Do("send Canvas ClickInventory false", Weapon + " ClickItem", "send " + Popup + " ClickEquip", "send Canvas/EquipItemPrefab(Clone) ClickHero 1", "wait 1");
            Assert.Same(sword, h.weapon);
            Assert.Contains(old, InventoryScript.inventory);
            Assert.True(h.TotalCurrentAttack().toDouble() > attack);

            Game.Do(Weapon + " ClickItem", "send " + Popup + " ClickSell", "send Canvas/SellConfirmPrefab(Clone) ClickYes", "wait 1");
            Assert.DoesNotContain(old, InventoryScript.inventory);
            Assert.Equal(500 + old.Value().toDouble() / 2, PrimaryData._gold.toDouble(), 1d); // whole GP

            // The gem panel must not be on screen right after the armor row is opened; it only
            // appears once ClickGem is sent.
            Assert.DoesNotContain(Popup + "/GemSelectPanel", Game.Do(Armor + " ClickItem", "show"));
            Game.Do("send " + Popup + " ClickGem", "send " + Popup + "/GemSelectPanel/ItemListPrefab/List/Grid/ListItemPrefab(Clone) ClickItem", "wait 1");
            Assert.Equal(gem.gemstone.Family, armor.gemstone.Family);
            Assert.DoesNotContain(gem, InventoryScript.inventory);
            // Lock is clicked twice so the item ends unlocked again, so a missing SellButton here
            // comes from the socketed gem and not from a lock.
            Assert.DoesNotContain(Popup + "/SellButton", Game.Do(Armor + " ClickItem", "send " + Popup + " ClickLock", "send " + Popup + " ClickLock", "show")); // the gem is not sold with it
            Game.Do("send " + Popup + " ClickClose", "wait 1");
            Game.Do(Armor + " ClickItem", "send " + Popup + " ClickGem", "send " + Popup + " ClickRemoveGem", "wait 1");
            Assert.Null(armor.gemstone);
            // Removing the gem puts a gem-type item back into the inventory, though not
            // necessarily the same object.
            Assert.Contains(InventoryScript.inventory, i => i.type == Item.GemType);

            Game.Do(Armor + " ClickItem", "send " + Popup + " ClickStorage", "wait 1");
            Assert.Equal(new[] { armor }, StorageScript.inventory);
            Assert.DoesNotContain(armor, InventoryScript.inventory);
        });
    }

    // a locked item can't be multi-sold; without it the selection sells for half its value
    [Fact]
    public void MultiSellIsRefusedWhileALockedItemIsSelected()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            Item kept = Item.RandomWeapon(10, 0), sold = Item.RandomWeapon(10, 0);
            InventoryScript.AddItem(kept, false);
            InventoryScript.AddItem(sold, false);
            // The first weapon is locked and the popup closed. Multi-sell mode then selects both
            // rows and is confirmed, which must be refused.
            Game.Do("send Canvas ClickInventory false", Weapon + " ClickItem", "send " + Popup + " ClickLock", "send " + Popup + " ClickClose", "wait 1",
                "send " + Inv + " ClickSellMultiple", Weapon + " ClickItem", Weapon + "[1] ClickItem", "send " + Inv + " ClickSellMultiple");
            Assert.True(kept.MarkedToKeep);
            Assert.Equal(2, InventoryScript.inventory.Count);
            Assert.Contains("Some of those items are marked to be kept!", Game.Screen);

            // A further click on the first row takes the locked item out of the selection, so the
            // confirm sells only the second weapon.
            Game.Do(Weapon + " ClickItem", "send " + Inv + " ClickSellMultiple", "send Canvas/SellConfirmPrefab(Clone) ClickYes", "wait 1");
            Assert.Equal(new[] { kept }, InventoryScript.inventory);
            Assert.Equal(500 + sold.Value().toDouble() / 2, PrimaryData._gold.toDouble(), 1d); // whole GP
        });
    }
}
