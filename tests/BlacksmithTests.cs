/*
 * Drives the Blacksmith screen through typed Game.Do commands sent to its prefab and inventory
 * row, then checks the sword's bonus level, the gold and the printed screen. Town runs first
 * inside each Game.Run body: it sets up a played town with the click block lifted, Blacksmith
 * level 2 and a sword added straight to the inventory. Expected prices come from
 * BlacksmithScript.intervalCost, so the assertions follow that formula rather than fixed numbers.
 */
using UnityEngine;
using Xunit;

public class BlacksmithTests
{
    /// <summary>
    /// Row addresses the sword's entry in the Blacksmith inventory grid; its name carries two
    /// (Clone) suffixes.
    /// </summary>
    const string B = "Canvas/BlacksmithPrefab(Clone)", Row = B + "/Frame/InventoryPanel/\"Scroll View\"/Grid/ListItemPrefab(Clone)(Clone)";

    // a town past its tutorial, with a level-2 Blacksmith (max bonus +7) and a sword in the inventory
    static Item Town()
    {
        Game.Do("send Canvas ClickPlay");
        // Without this the building clicks below are held back as in the tutorial.
        TownScript.clickBlocked = false;
        BuilderScript.BlacksmithLevel = 2;
        Item sword = new Item("Broadsword", "", "", Color.white, Item.WEAPON, 0);
        InventoryScript.inventory.Add(sword);
        return sword;
    }

    [Fact]
    public void IntervalFiveRaisesBonusLevelForGoldThenTheBuildingIsUpgraded()
    {
        Game.Run(() =>
        {
            Item sword = Town();
            // 200000 gold covers one interval-5 raise here, so the remainder is checked as 200000
            // minus the computed cost.
            PrimaryData._gold = new IdleNumber(200000);
            string screen = Game.Do("send Canvas ClickBuilding BlacksmithPrefab", "send " + B + " ClickInterval 5", "show");
            double cost = BlacksmithScript.intervalCost(sword, 5).toDouble();
            Assert.Contains("Maximum Bonus Level: +7", screen);
            // The row label pairs the name with the cost formatted by StringVersionC, so the
            // expected text is rebuilt from the same number.
            Assert.Contains("Broadsword ~ " + new IdleNumber(cost).StringVersionC(), screen);

            screen = Game.Do("send " + Row + " ClickItem", "show");
            Assert.Equal(5, sword.bonusLevel);
            // Gold is compared as doubles to 3 decimal places.
            Assert.Equal(200000 - cost, PrimaryData._gold.toDouble(), 3);
            Assert.Contains("Item upgraded!", screen);
            Assert.DoesNotContain("Broadsword ~", screen); // +10 would pass the maximum: no longer offered

            screen = Game.Do("send " + B + " ClickUpgrade", "show");
            Assert.Equal(3, BuilderScript.BlacksmithLevel);
            Assert.Contains("Blacksmith, Lv. 3", screen);
            // After the upgrade the row names the sword with its +5 prefix.
            Assert.Contains("+5 Broadsword ~ ", screen); // max +11 now
        });
    }

    [Fact]
    public void RefusedBeforeItIsBuiltAndWithoutTheGold()
    {
        Game.Run(() =>
        {
            Item sword = Town();
            BuilderScript.BlacksmithLevel = 0;
            // At level 0 the building click opens nothing, so the prefab name is absent from the
            // whole printout.
            Assert.DoesNotContain("BlacksmithPrefab", Game.Do("send Canvas ClickBuilding BlacksmithPrefab", "show"));

            BuilderScript.BlacksmithLevel = 2;
            PrimaryData._gold = new IdleNumber(100);
            // Both the item click and the building upgrade fail on 100 gold; each prints its own
            // refusal and nothing changes.
            string screen = Game.Do("send Canvas ClickBuilding BlacksmithPrefab", "send " + Row + " ClickItem", "send " + B + " ClickUpgrade", "show");
            Assert.Equal(0, sword.bonusLevel);
            Assert.Equal(2, BuilderScript.BlacksmithLevel);
            Assert.Equal(100, PrimaryData._gold.toDouble());
            Assert.Contains("You cannot afford that upgrade!", screen);
            Assert.Contains("Not enough gold!", screen);
        });
    }

    // Max with one level left and the gold for just that level raises it
    [Fact]
    public void MaxIntervalRaisesTheLastLevelItCharges()
    {
        Game.Run(() =>
        {
            Item sword = Town();
            sword.bonusLevel = 6;
            // Interval 0 is Max; with bonus 6 it has one level left, and the gold is exactly its
            // cost, so the raise to 7 leaves 0.
            PrimaryData._gold = BlacksmithScript.intervalCost(sword, 0);
            Game.Do("send Canvas ClickBuilding BlacksmithPrefab", "send " + B + " ClickInterval 0", "send " + Row + " ClickItem");
            Assert.Equal(7, sword.bonusLevel);
            Assert.Equal(0, PrimaryData._gold.toDouble());
        });
    }
}
