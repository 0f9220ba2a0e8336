/*
 * Tests the Manasmith's tier upgrade, where a +10 sword qualifies and a +9 copy is not listed.
 * Gold and Time Mana prices come from ManasmithScript.UpgradeCost and TimeManaUpgradeCost. Time
 * Mana is set one short first, so the refusal happens with ample gold. Then it is set to the exact
 * price, so success leaves 0 TM and the tier goes from 1 to 2.
 */
using UnityEngine;
using Xunit;

public class ManasmithTests
{
    // a +10 sword reaches tier 2's requirement: tier +1 and bonus back to 0 for gold and Time Mana; refused without the Time Mana
    [Fact]
    public void RaisesTheTierForGoldAndTimeManaNotWithoutTheTimeMana()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            BuilderScript.ManasmithLevel = 1;
            PrimaryData._gold = new IdleNumber(1e6);
            Item sword = new Item("Broadsword", "", "", Color.white, Item.WEAPON, 10), low = new Item("Broadsword", "", "", Color.white, Item.WEAPON, 9);
            InventoryScript.inventory.AddRange(new[] { sword, low });
            double gold = ManasmithScript.UpgradeCost(sword).toDouble(), tm = ManasmithScript.TimeManaUpgradeCost(sword).toDouble();
            // One below the price, so only the Time Mana is short.
            PrimaryData._timeMana = new IdleNumber(tm - 1);
            // The row path ends in (Clone)(Clone), the name the Manasmith list gives its rows.
            string row = "Canvas/ManasmithPrefab(Clone)/Frame/InventoryPanel/\"Scroll View\"/Grid/ListItemPrefab(Clone)(Clone)";

            string screen = Game.Do("send Canvas ClickBuilding ManasmithPrefab", "show");
            Assert.Contains("+10 Broadsword " + new IdleNumber(gold).StringVersionC() + " GP, " + new IdleNumber(tm).StringVersionC() + " TM", screen);
            Assert.DoesNotContain("+9 Broadsword", screen);
            Assert.Contains("You cannot afford that upgrade!", Game.Do("send " + row + " ClickItem", "show"));
            // The refused click leaves the tier at 1.
            Assert.Equal(1, sword.tier);

            PrimaryData._timeMana = new IdleNumber(tm);
            Assert.Contains("Item has been upgraded!", Game.Do("send " + row + " ClickItem", "show"));
            Assert.Equal(2, sword.tier);
            Assert.Equal(0, sword.bonusLevel);
            // Gold drops by exactly UpgradeCost, and the bonus resets to 0 along with the tier
            // raise.
            Assert.Equal(1e6 - gold, PrimaryData._gold.toDouble(), 3);
            Assert.Equal(0, PrimaryData._timeMana.toDouble(), 3);
        });
    }
}
