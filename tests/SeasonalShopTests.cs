/*
 * Sets the Winter timeline both as timelineA and as the current timeline, then applies it with
 * GlobalSetTimelineData before the shop opens. The test starts with 10900 presents. Button 1 costs
 * 500, leaving 10.4k, and button 3 unlocks the Teddy for 10000, leaving 400. A second press of
 * button 1 is then refused with inventory and presents unchanged.
 */
using Xunit;

public class SeasonalShopTests
{
    const string W = "Canvas/WinterShop(Clone)";

    // the Winter timeline: an item for 500 presents, then the Holiday Teddy into a forest bed for 10k; refused when short
    [Fact]
    public void WinterShopSellsAnItemAndAHeroForPresents()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            AlternateTimeline.timelineA = new AlternateTimeline(AlternateTimeline.TIMELINE_WINTER);
            AlternateTimeline.currentTimelineA = AlternateTimeline.TIMELINE_WINTER;
            TownScript.GlobalSetTimelineData();
            // The Teddy is placed among the Forest heroes, so the Forest recruitment building must
            // be unlocked.
            RecruitmentBuildingScript.ForestUnlocked = true;
            PrimaryData.seasonalCurrency = new IdleNumber(10900);

            string s = Game.Do("send Canvas ClickBuilding SeasonalShop", $"send {W} ClickButton 1", "show");
            Assert.Contains("Winter Equipment Purchased!", s);
            Assert.Contains(W + "/GoldText/Text: 10.4k", s);
            Assert.Equal("Elven Greaves", Assert.Single(InventoryScript.inventory)._name);

            s = Game.Do($"send {W} ClickButton 3", "show");
            Assert.Contains("Holiday Teddy Unlocked!", s);
            // Class 2002 is both added to a Forest bed and recorded as unlocked.
            Assert.Equal(2002, Assert.Single(RecruitmentBuildingScript.ForestHeroes).classNum);
            Assert.Contains(2002, PrimaryData.unlockedHeroClasses);

            s = Game.Do("send Canvas ClickBuilding SeasonalShop", $"send {W} ClickButton 1", "show");
            Assert.Contains("Not enough presents!", s);
            Assert.Equal(400, PrimaryData.seasonalCurrency.toDouble());
            Assert.Single(InventoryScript.inventory);
        });
    }
}
