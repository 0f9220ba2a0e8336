/*
 * Tests the weapon shop with WeaponShopLevel set to 1. Rows counts screen lines under the shop's
 * inventory panel, and the tests expect 8 for a full stock. The price is read from the item's
 * Value before the purchase. A restock is checked by reference: ShopScript.weaponList must be a
 * new list object afterwards.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Shop = "Canvas/ShopPrefab(Clone)", Row = Shop + "/Frame/InventoryPanel/\"Scroll View\"/Grid/ListItemPrefab(Clone)";

    /// <summary>
    /// Counts every dumped line starting with the inventory panel's path in the current
    /// Game.Screen.
    /// </summary>
    static int Rows() { return Game.Screen.Split('\n').Count(l => l.StartsWith(Shop + "/Frame/InventoryPanel/")); }

    // the weapon shop lists its stock; buying a row moves its price from gold to the item in the inventory; upgrade for gold
    [Fact]
    public void WeaponShopSellsItsStockAndUpgrades()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            BuilderScript.WeaponShopLevel = 1;
            PrimaryData._gold = new IdleNumber(100000);
            Assert.Contains(Shop + "/TitleText/Text: Weapon Shop, Lv. 1", Game.Do("send Canvas ClickBuilding WeaponShop", "show"));
            // A level-1 shop shows 8 rows.
            Assert.Equal(8, Rows());
            Item item = ShopScript.weaponList[0];
            Assert.Contains("Buy: " + item.Value().StringVersionC() + " GP", Game.Do("send " + Row + " ClickItem", "show"));
            // The shop reuses the item popup, and its ClickSell here buys the item.
            Game.Do("send Canvas/ItemPopupPrefab(Clone) ClickSell", "wait 1");
            Assert.Equal(100000 - item.Value().toDouble(), PrimaryData._gold.toDouble(), 6);
            Assert.Contains(item, InventoryScript.inventory);
            // The bought item leaves the shop's list and its row disappears, 8 to 7.
            Assert.DoesNotContain(item, ShopScript.weaponList);
            Assert.Equal(7, Rows());

            double gold = PrimaryData._gold.toDouble();
            Game.Do("send " + Shop + " ClickUpgrade");
            Assert.Equal(2, BuilderScript.WeaponShopLevel);
            // The upgrade from level 1 costs 5000 gold.
            Assert.Equal(gold - 5000, PrimaryData._gold.toDouble(), 6);
        });
    }

    // restock for 5 gems through the confirm box, or for an ad through AdScript; with too few gems the store opens instead
    [Fact]
    public void RestockForGemsOrAnAdAndTooFewGemsOpenTheStore()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            BuilderScript.WeaponShopLevel = 1;
            PrimaryData._gems = new IdleNumber(5);
            Game.Do("send Canvas ClickBuilding WeaponShop");
            var stock = ShopScript.weaponList;
            Game.Do("send " + Shop + " ClickGem", "send Canvas/GemConfirmPrefab(Clone) ClickYes");
            Assert.Equal(0, PrimaryData._gems.toDouble());
            // Compared by reference, since a restock replaces the list object.
            Assert.NotSame(stock, ShopScript.weaponList);

            stock = ShopScript.weaponList;
            Game.Do("send " + Shop + " ClickAd", "wait 1");
            Assert.NotSame(stock, ShopScript.weaponList);
            // The ad restock again fills all 8 rows.
            Assert.Equal(8, Rows());

            Game.Do("send " + Shop + " ClickGem", "send Canvas/GemConfirmPrefab(Clone) ClickYes", "wait 1");
            Assert.True(Engine.At("Canvas/IAPStorePrefab(Clone)").activeSelf);
            // With 0 gems the store opens and the shop panel is gone; Engine.At throws when the
            // path no longer resolves.
            Assert.Throws<Exception>(() => Engine.At(Shop));
        });
    }
}
