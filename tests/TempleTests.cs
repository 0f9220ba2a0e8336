/*
 * Exercises the Temple: statues bought with banked Time Mana, and the Time Warp that resets a run.
 * SavedRun is the first start and saves 10000 banked and 60 pending Time Mana, three warps, a
 * level 4 weapon shop and two items. The next action buys statues, warps, and checks what is reset
 * and what is carried over. A final start checks that the result was saved. The second test starts
 * from a new game and checks each refusal.
 */
using System;
using UnityEngine;
using Xunit;

public class TempleTests
{
    // a save from an earlier run: past the tutorials, Time Mana banked and pending, three Time Warps done, a built shop, an eternal and a plain item
    static void SavedRun()
    {
        Game.Do("send Canvas ClickPlay");
        StoryScript.SetFirstTutorialsTrue();
        StoryScript.TutorialsShown[4] = StoryScript.IntroStoryShown = true;
        PrimaryData._timeMana = new IdleNumber(10000);
        PrimaryData._timeManaWaiting = new IdleNumber(60);
        PrimaryData.timesRebirthed = 3;
        BuilderScript.WeaponShopLevel = 4;
        // The Dragon Claw is expected to survive the warp in storage, while the Dagger is expected
        // to be cleared.
        InventoryScript.AddItem(new Item("Dragon Claw", "", "", Color.white, Item.WEAPON, 0), false);
        InventoryScript.AddItem(new Item("Dagger", "", "", Color.white, Item.WEAPON, 0), false);
        new SaveData().Save();
    }

    [Fact]
    public void StatuesBoughtThenTimeWarpResetsAndKeepsEternalItems()
    {
        Game.Run(new Action[] { SavedRun, () =>
        {
            string temple = Game.Do("send Canvas ClickPlay", "send Canvas ClickBuilding RebirthPrefab", "show");
            Assert.Contains("TimeWarpButton/Text: TIME WARP!  (60 TM Pending)", temple);
            Assert.Contains("TextName3: Statue of Inheritance (L0)", temple);

            Game.Do("send Canvas/RebirthPrefab(Clone) ClickBuy StartingGoldStatue");
            Assert.Equal(1, PrimaryData.StatueLevelStartingGold);
            // Level 1 costs 50 × 0.66 = 33 Time Mana, leaving 9967; the comparison uses 6 decimal
            // places.
            Assert.Equal(10000 - 50 * 0.66, PrimaryData._timeMana.toDouble(), 6);
            Assert.Equal(1500, PrimaryData._gold.toDouble());

            // Clickx10 sets the buy step to ten levels, so one ClickBuy on the second panel brings
            // Vitality to 10.
            string panel2 = Game.Do("send Canvas/RebirthPrefab(Clone) ClickRight", "send Canvas/RebirthPrefab(Clone) Clickx10",
                "send Canvas/RebirthPrefab(Clone) ClickBuy XPStatue", "send Canvas/RebirthPrefab(Clone) ClickHelp XPStatue", "show");
            Assert.Equal(10, PrimaryData.StatueLevelVitality);
            Assert.Contains("Statue of Vitality (L10)", panel2);
            Assert.Contains("TextTitle: Statue of Vitality, LVL 10", panel2);
            // Banked Time Mana after both buys, used below to check that the warp adds exactly the
            // 60 pending.
            double tm = PrimaryData._timeMana.toDouble();

            string town = Game.Do("send Canvas/RebirthPrefab(Clone) ClickTimeWarp", "send Canvas/RebirthConfirmPrefab(Clone) ClickYes", "show");
            Assert.Equal(1, Engine.Scene);
            // Gold restarts at 500 plus 1000 from the starting-gold statue, which is itself kept.
            Assert.Equal(500 + 1000, PrimaryData._gold.toDouble());
            Assert.Equal(tm + 60, PrimaryData._timeMana.toDouble(), 6);
            Assert.Equal(0, PrimaryData._timeManaWaiting.toDouble());
            Assert.Equal(4, PrimaryData.timesRebirthed);
            // The warp count goes from 3 to 4, and buildings, tavern heroes and inventory are all
            // cleared.
            Assert.Equal(0, BuilderScript.WeaponShopLevel);
            Assert.Empty(RecruitmentBuildingScript.TavernHeroes);
            Assert.Empty(InventoryScript.inventory);
            // Only the Dragon Claw remains, moved into storage with location STORAGE.
            Item kept = Assert.Single(StorageScript.inventory);
            Assert.Equal(("Dragon Claw", Item.STORAGE), (kept._name, kept.location));
            Assert.Contains("Canvas/StoryPrefab(Clone)/ButtonAlternateOption/Text: Alternate Timeline", town);
        }, () =>
        {
            Game.Do("send Canvas ClickPlay");
            // The third start reads back the saved warp: count 4, Vitality 10, 1500 gold.
            Assert.Equal((4, 10, 1500d), (PrimaryData.timesRebirthed, PrimaryData.StatueLevelVitality, PrimaryData._gold.toDouble()));
        } });
    }

    // refused: the Temple with no Time Mana ever gained, a statue with too little Time Mana, a Time Warp with under 50 pending
    [Fact]
    public void RefusedWithTooLittleTimeMana()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            Assert.Contains("You have not yet gained the Time Mana needed to access the Temple...", Game.Do("send Canvas ClickBuilding RebirthPrefab", "show"));
            Assert.Null(GameObject.Find("RebirthPrefab(Clone)"));

            // 40 banked is below the statue price, and 49 pending is one short of the 50 a warp
            // needs.
            PrimaryData._timeMana = new IdleNumber(40);
            PrimaryData._timeManaWaiting = new IdleNumber(49);
            string temple = Game.Do("send Canvas ClickBuilding RebirthPrefab", "send Canvas/RebirthPrefab(Clone) ClickBuy XPStatue", "send Canvas/RebirthPrefab(Clone) ClickTimeWarp", "show");
            Assert.Contains("TimeWarpButton/Text: Time Warp Not Yet Available...", temple);
            Assert.Contains("Not enough Time Mana available!", temple);
            Assert.Contains("You must have at least 50 Time Mana pending to execute a Time Warp!", temple);
            // All three refusals leave the statue level, banked Time Mana and warp count
            // unchanged.
            Assert.Equal((0, 40d, 0), (PrimaryData.StatueLevelXP, PrimaryData._timeMana.toDouble(), PrimaryData.timesRebirthed));
        });
    }
}
