using System.Linq;
using UnityEngine;
using Xunit;

public class AlchemistTests
{
    const string A = "Canvas/AlchemistPrefab(Clone)", Row = A + "/ItemListPrefab/List/Grid/ListItemPrefab(Clone)";

    static void Town(double gems)
    {
        Game.Do("send Canvas ClickPlay");
        TownScript.clickBlocked = false;
        BuilderScript.AlchemistLevel = 1;
        PrimaryData._gems = new IdleNumber(gems);
    }

    // the three slots filled from the picker with the same row (the picker offers what is not yet in a slot)
    static string Fill(string row)
    {
        return Game.Do("send Canvas ClickBuilding AlchemistPrefab", "send " + A + " ClickSetItem 1", "send " + row + " ClickItem",
            "send " + A + " ClickSetItem 2", "send " + row + " ClickItem", "send " + A + " ClickSetItem 3", "send " + row + " ClickItem", "show");
    }

    [Fact]
    public void ThreeTabletsMakeOneOfTheNextTierAndThreeGemstonesOneOfTheNextQualityForGems()
    {
        Game.Run(() =>
        {
            // 10 gems: the tablet mix costs 2 (10 → 8) and the gemstone mix 1 (8 → 7).
            Town(10);
            // Three tier 2 tablets make one tier 3 tablet, named with "*3".
            for (int i = 0; i < 3; i++) InventoryScript.inventory.Add(new Item("Tablet of Brawn", "", "", Color.white, Item.TABLET, 0) { tier = 2 });
            Assert.Contains("Mix ~ 2 Gems", Fill(Row));
            Assert.Contains("Resulting item: Tablet of Brawn *3", Game.Do("send " + A + " ClickMix", "show"));
            Item tablet = Assert.Single(InventoryScript.inventory);
            Assert.Equal((Item.TABLET, 3), (tablet.type, tablet.tier));
            Assert.Equal(8, PrimaryData._gems.toDouble());

            // Quality 3 emeralds make a quality 4 one, named "Tier IV".
            for (int i = 0; i < 3; i++) InventoryScript.inventory.Add(new Item("Gem Stone", "", "", Color.white, Item.GEMSTONE, Gemstone.EMERALD, 3));
            // The tablet stays first in the inventory, so the emeralds are the second row.
            Assert.Contains("Mix ~ 1 Gems", Fill(Row + "[1]"));
            Assert.Contains("Resulting item: Tier IV Emerald", Game.Do("send " + A + " ClickMix", "show"));
            Assert.Equal(new[] { "Tablet of Brawn *3", "Tier IV Emerald" }, InventoryScript.inventory.Select(i => i.Name()));
            Assert.Equal(4, InventoryScript.inventory[1].gemstone.Quality);
            Assert.Equal(7, PrimaryData._gems.toDouble());
        });
    }

    // x5: fifteen ores make five ingots for 3 gems; refused with 2
    [Fact]
    public void OreBatchesIntoIngotsNotWithoutTheGems()
    {
        Game.Run(() =>
        {
            // 2 gems is one short of the 3 a five-times ore mix costs.
            Town(2);
            // 15 ores make five batches of three.
            for (int i = 0; i < 15; i++) InventoryScript.inventory.Add(new Item("Iron Ore", "", "", Color.white, Item.CONSUMABLE, 0));
            Fill(Row);
            // Dropdown index 1 is the x5 choice. It only takes effect after SetMultiplier.
            Assert.Contains("Mix ~ 3 Gems", Game.Do("set " + A + "/Dropdown 1", "send " + A + " SetMultiplier", "show"));
            Assert.Contains("Not enough gems to perform this recipe!", Game.Do("send " + A + " ClickMix", "show"));
            // A refused mix consumes no ore.
            Assert.Equal(15, InventoryScript.inventory.Count);

            PrimaryData._gems = new IdleNumber(3);
            Assert.Contains("Resulting item: Iron Ingot x5", Game.Do("send " + A + " ClickMix", "show"));
            Assert.Equal(Enumerable.Repeat("Iron Ingot", 5), InventoryScript.inventory.Select(i => i.Name()));
            // Exactly 3 gems are spent, leaving 0.
            Assert.Equal(0, PrimaryData._gems.toDouble());
        });
    }

    // x5 takes no locked ore of the same name
    [Fact]
    public void OreBatchLeavesALockedOre()
    {
        Game.Run(() =>
        {
            // 3 gems cover exactly one five-times mix.
            Town(3);
            // The kept ore is added first, so it leads the list. The 15 unkept ores still fill
            // five batches.
            Item kept = new Item("Iron Ore", "", "", Color.white, Item.CONSUMABLE, 0) { MarkedToKeep = true };
            InventoryScript.inventory.Add(kept);
            for (int i = 0; i < 15; i++) InventoryScript.inventory.Add(new Item("Iron Ore", "", "", Color.white, Item.CONSUMABLE, 0));
            Fill(Row);
            Game.Do("set " + A + "/Dropdown 1", "send " + A + " SetMultiplier", "send " + A + " ClickMix");
            Assert.Equal(new[] { "Iron Ore" }.Concat(Enumerable.Repeat("Iron Ingot", 5)), InventoryScript.inventory.Select(i => i.Name()));
            Assert.Contains(kept, InventoryScript.inventory);
        });
    }
}
