/*
 * Tests the Enchanter: a plain sword is enchanted for gold, re-enchanted with picked affixes for
 * gems, then the building is upgraded; a second test checks both payments are refused when short.
 * Town sets up the played town, Enchanter level 1, the gold and gems, and the sword.
 */
using UnityEngine;
using Xunit;

public class EnchanterTests
{
    const string E = "Canvas/EnchanterPrefab(Clone)", Row = E + "/Frame/InventoryPanel/\"Scroll View\"/Grid/ListItemPrefab(Clone)";

    // a town past its tutorial, with the Enchanter built and a plain sword in the inventory
    static Item Town(double gold, double gems)
    {
        Game.Do("send Canvas ClickPlay");
        TownScript.clickBlocked = false;
        BuilderScript.EnchanterLevel = 1;
        PrimaryData._gold = new IdleNumber(gold);
        PrimaryData._gems = new IdleNumber(gems);
        Item sword = new Item("Broadsword", "", "", Color.white, Item.WEAPON, 0);
        InventoryScript.inventory.Add(sword);
        return sword;
    }

    [Fact]
    public void EnchantsForGoldThenWithTheChosenAffixForGemsThenUpgrades()
    {
        Game.Run(() =>
        {
            Item sword = Town(1e6, 150);
            // The price is read before the click, since enchanting changes the sword.
            double cost = EnchanterScript.enchantCost(sword).toDouble();
            Assert.Contains("Broadsword ~ " + new IdleNumber(cost).StringVersionC(), Game.Do("send Canvas ClickBuilding EnchanterPrefab", "wait 1", "show"));
            Game.Do("send " + Row + " ClickItem");
            // A gold enchant adds at least one affix and makes the item Rare.
            Assert.True(sword._prefix != "" || sword._suffix != "");
            Assert.Equal(Item.RARE, sword.rarity);
            Assert.Equal(1e6 - cost, PrimaryData._gold.toDouble(), 3);

            // Each dropdown value is set and then its SelectPicker index sent, so the picked
            // prefix and suffix both take effect.
            string screen = Game.Do("set " + E + "/Picker/Toggle true", "send " + E + " ToggleGemPicker true",
                "set " + E + "/Picker/Dropdown Sharp", "send " + E + " SelectPicker 1",
                "set " + E + "/Picker/Dropdown2 Venom", "send " + E + " SelectPicker 2", "wait 1", "show");
            // A picked affix pair costs 100 gems: 150 down to 50.
            Assert.Contains(" ~ 100 GEMS", screen);
            Game.Do("send " + Row + " ClickItem");
            Assert.Equal("Sharp Broadsword of Venom", sword.Name());
            Assert.Equal(50, PrimaryData._gems.toDouble());

            Assert.Contains("Enchanter, Lv. 2", Game.Do("send " + E + " ClickUpgrade", "show"));
            Assert.Equal(2, BuilderScript.EnchanterLevel);
        });
    }

    [Fact]
    public void RefusedWithoutTheGoldOrTheGems()
    {
        Game.Run(() =>
        {
            Item sword = Town(100, 99);
            // 100 gold is short of the gold enchant's price.
            Assert.Contains("You cannot afford that enchantment!", Game.Do("send Canvas ClickBuilding EnchanterPrefab", "wait 1", "send " + Row + " ClickItem", "show"));
            // The gem picker price is 100, so 99 gems are 1 short; neither attempt changes the
            // sword or the balances.
            Assert.Contains("You cannot afford that enchantment!", Game.Do("wait 2", "set " + E + "/Picker/Toggle true", "send " + E + " ToggleGemPicker true", "wait 1", "send " + Row + " ClickItem", "show"));
            Assert.Equal("Broadsword", sword.Name());
            Assert.Equal(100, PrimaryData._gold.toDouble());
            Assert.Equal(99, PrimaryData._gems.toDouble());
        });
    }
}
