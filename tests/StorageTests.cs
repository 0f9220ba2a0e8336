/*
 * Tests the storage screen opened from its town building. Two scimitars go into storage: a +9 one
 * with no affix and a "Sharp" one at bonus 0. The text of the first row is checked before and
 * after ClickSort to show the order changed. Rarity selection then sells the common, and the last
 * item moves to the inventory.
 */
using UnityEngine;
using Xunit;

public class StorageTests
{
    const string St = "Canvas/StoragePrefab(Clone)", Row = St + "/Frame/ItemList1/List/Grid/ListItemPrefab(Clone)";

    // the Storage building opens the storage: pages, sort, commons selected by rarity and sold, a row to the inventory
    [Fact]
    public void StorageBuildingOpensTheStorage()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            Item common = new Item("Scimitar", "", "", Color.white, Item.WeaponType, 9), rare = new Item("Scimitar", "Sharp", "", Color.white, Item.WeaponType, 0);
            StorageScript.AddItem(rare);
            StorageScript.AddItem(common); // by rarity it comes first, by value last
            Assert.Contains(Row + "/Text: +9 Scimitar", Game.Do("send Canvas ClickBuilding Storage", "show"));

            Game.Do("send " + St + " ClickRight");
            Assert.False(Engine.At(St + "/Frame/ItemList1").activeSelf);
            // From the first page ClickRight shows ItemList4 and hides ItemList1.
            Assert.True(Engine.At(St + "/Frame/ItemList4").activeSelf);
            Game.Do("send " + St + " ClickLeft", "send " + St + " ClickSort", "wait 1");
            Assert.Contains(Row + "/Text: Sharp Scimitar", Game.Screen);

            // Select-by-rarity in multi-sell mode picks only the common, which sells for half its
            // value.
            Game.Do("send " + St + " ClickSellMultiple", "send " + St + " ClickSelectRarity", "send " + St + " ClickSellMultiple", "send Canvas/SellConfirmPrefab(Clone) ClickYes", "wait 1");
            Assert.Equal(new[] { rare }, StorageScript.inventory);
            Assert.Equal(500 + common.Value().toDouble() / 2, PrimaryData._gold.toDouble(), 1d); // whole GP

            // The remaining rare row is moved out, which empties storage and opens the inventory
            // panel.
            Game.Do("send " + St + " ClickSellMultiple", "send " + Row + " ClickItem", "send " + St + " ClickToInventory", "wait 1");
            Assert.Empty(StorageScript.inventory);
            Assert.Equal(new[] { rare }, InventoryScript.inventory);
            Assert.True(Engine.At("Canvas/InventoryPrefab(Clone)").activeSelf);
        });
    }
}
