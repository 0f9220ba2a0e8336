/*
 * Checks the Jeweler's Max interval upgrade and the building's own upgrade, starting from 100200
 * gold. The expected price is read from JewelerScript.intervalCost rather than written out, so the
 * test follows whatever formula it uses. After the ring reaches +3, the cap at level 1, no row is
 * left to upgrade. The remaining gold is then too little for the building, and exactly 100000 buys
 * level 2, leaving 0.
 */
using UnityEngine;
using Xunit;

public class JewelerTests
{
    const string J = "Canvas/JewelerPrefab(Clone)";

    // a Jeweler at level 1 (max bonus +3): Max upgrades a ring to +3 for gold; the building upgrades; too little gold is refused
    [Fact]
    public void MaxIntervalUpgradesARingForGoldThenTheBuildingIsUpgraded()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            BuilderScript.JewelerLevel = 1;
            PrimaryData._gold = new IdleNumber(100200);
            Item ring = new Item("Ring of Wit", "", "", Color.white, Item.ACCESSORY, 0);
            InventoryScript.inventory.Add(ring);

            string screen = Game.Do("send Canvas ClickBuilding JewelerPrefab", "send " + J + " ClickInterval 0", "show");
            // Read while the ring is still at bonus 0, the same state the row label was built
            // from.
            double cost = JewelerScript.intervalCost(ring, 0).toDouble();
            Assert.Contains("Ring of Wit ~ " + new IdleNumber(cost).StringVersionC(), screen);
            screen = Game.Do("send " + J + "/Frame/InventoryPanel/\"Scroll View\"/Grid/ListItemPrefab(Clone) ClickItem", "show");
            Assert.Equal(3, ring.bonusLevel);
            // The single row click spends exactly the listed cost while raising the ring straight
            // from +0 to +3.
            Assert.Equal(100200 - cost, PrimaryData._gold.toDouble(), 3);
            Assert.Contains("No eligible upgrades in inventory! (Max: + 3)", screen);

            Assert.Contains("Not enough gold!", Game.Do("send " + J + " ClickUpgrade", "show"));
            Assert.Equal(1, BuilderScript.JewelerLevel);
            PrimaryData._gold = new IdleNumber(100000);
            Assert.Contains("Jeweler, Lv. 2", Game.Do("send " + J + " ClickUpgrade", "show"));
            Assert.Equal(0, PrimaryData._gold.toDouble());
        });
    }
}
