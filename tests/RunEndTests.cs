/*
 * Plays runs end to end. MapTests.ToForest recruits a hero and enters the Forest with a fixed
 * seed, and CHEAT_INVUL keeps the party alive. Auto battle plus long waits let the run progress
 * before two ClickEscape sends end it. The first test runs two actions, passing the expected gold
 * and hero level through a file under Game.DataPath, so the second checks what a fresh Play loads.
 * The other tests cover a boss clear with next-area travel, auto-sell, and repeated rare accessory
 * rolls.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RunEndTests
{
    // the run's gold, XP and loot come home (the gold ad doubles the gold), are kept and saved
    [Fact]
    public void RunEndAddsTheGainsAndReturnsToTown()
    {
        Game.Run(new System.Action[] {
            () =>
            {
                PrimaryData.CHEAT_INVUL = true;
                MapTests.ToForest(1);
                // Two minutes of auto battle, then two Escapes end the run and the complete-run
                // panel opens.
                Game.Do("send Canvas AutoButtonClick", "wait 120", "send Canvas ClickEscape", "send Canvas ClickEscape", "wait 1");
                double gold = PrimaryData._gold.toDouble();
                Item loot = PrimaryData.currentRunCommon[0];
                // The panel's gold line is checked against the player's whole gold at this point.
                Assert.Contains("Canvas/CompleteRunPrefab(Clone)/TextGold: +" + gold + " GP", Game.Screen);
                Assert.Contains("Canvas/CompleteRunPrefab(Clone)/PRH1/TextLvlUp: LVL UP!", Game.Screen);
                Assert.Contains(loot, InventoryScript.inventory);

                // The first CompleteRun shows the chest page with the run's common loot.
                string chests = Game.Do("send Canvas/CompleteRunPrefab(Clone) CompleteRun", "show");
                Assert.Contains("ChestCommon/Text: x" + PrimaryData.currentRunCommon.Count, chests);
                // This run beat no boss, so unlike the boss test there is no NextAreaButton.
                Assert.Null(GameObject.Find("Canvas/CompleteRunPrefab(Clone)/NextAreaButton"));
                Assert.Contains("ChestCommon/ItemListPrefab/List/Grid/ListItemPrefab(Clone)/Text: " + loot.Name(), chests);
                // The gold ad adds the run's gold a second time; the expected total is built
                // before the click.
                gold += PrimaryData._currentRunGold.toDouble();
                Game.Do("send Canvas/CompleteRunPrefab(Clone) ClickAd");
                Assert.Equal(gold, PrimaryData._gold.toDouble());

                Game.Do("wait 3", "send Canvas/CompleteRunPrefab(Clone) CompleteRun");
                Assert.Equal(1, Engine.Scene);
                // Written only after the return to town (scene 1), for the second action to
                // compare against.
                File.WriteAllText(Path.Combine(Game.DataPath, "expect"), gold + " " + PrimaryData.hero1.Level);
            },
            () =>
            {
                // A new Play in the second action must load the gold and hero level stored by the
                // first.
                Game.Do("send Canvas ClickPlay");
                string[] expect = File.ReadAllText(Path.Combine(Game.DataPath, "expect")).Split(' ');
                Assert.Equal(double.Parse(expect[0]), PrimaryData._gold.toDouble());
                Assert.Equal(double.Parse(expect[1]), PrimaryData.hero1.Level);
            }
        });
    }

    // a beaten boss completes the area and, from the second dimension, offers the next one, where the party travels on
    [Fact]
    public void BossBeatenTravelsOnToTheNextArea()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            Game.Do(MapTests.Recruit);
            PrimaryData.CHEAT_INVUL = true;
            PrimaryData.highestForestLevel = 4;
            PrimaryData.highestDimension = 2;
            // The six taps clear the battle tutorial before auto battle starts.
            Game.Do("send Canvas ClickLeaveTown", "send Canvas/MapPrefab(Clone) ClickArea Forest", "send Canvas/MapPrefab(Clone) ClickAreaGem", "wait 6.1",
                "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial",
                "send Canvas TapTutorial", "send Canvas AutoButtonClick");
            Assert.Contains("EnemyPanel/EnemyPrefabBasic(Clone)/TextName: Ent, Lv. 1", Game.Screen);
            // Polls one game second at a time, for up to 600 seconds, until the complete-run panel
            // exists.
            for (int i = 0; i < 600 && GameObject.Find("CompleteRunPrefab(Clone)") == null; i++) Game.Do("wait 1");
            Assert.Contains("Canvas/CompleteRunPrefab(Clone)/TextResult: Area completed!!", Game.Screen);
            Assert.True(PrimaryData.forestSubBossBeaten);

            Game.Do("send Canvas/CompleteRunPrefab(Clone) CompleteRun");
            Assert.NotNull(GameObject.Find("Canvas/CompleteRunPrefab(Clone)/NextAreaButton"));
            // highestDimension 2 is what makes the next-area button appear after the boss.
            Assert.Contains("Traveling to Figaro Forest", Game.Do("send Canvas/CompleteRunPrefab(Clone) ClickNextArea", "show"));
            Game.Do("wait 6.1");
            Assert.Equal(1, Level.level);
            Assert.Contains("EnemyPanel/EnemyPrefabBasic(Clone)/TextName: Slime, Lv. 1", Game.Screen);
        });
    }

    // auto-sell (Settings) sells the run's common loot at its end, for gold, instead of bringing it home
    [Fact]
    public void AutoSellSellsTheLoot()
    {
        Game.Run(() =>
        {
            Settings.AutoSell = true;
            PrimaryData.CHEAT_INVUL = true;
            MapTests.ToForest(1);
            Game.Do("send Canvas AutoButtonClick", "wait 120", "send Canvas ClickEscape", "send Canvas ClickEscape", "wait 0.2", "show");
            Assert.Contains("Canvas/TempLabelPrefab(Clone)/Text: Auto-sold ", Game.Screen);
            // Consumables may remain; every other item must have been sold rather than brought
            // home.
            Assert.Empty(InventoryScript.inventory.FindAll(i => i.type != Item.CONSUMABLE));
        });
    }

    // a rare accessory whose affix names its only candidate (a "Ring of Vigor" of Vigor) is rolled again, not a crash of the loot
    [Fact]
    public void RareAccessoryLootAlwaysRolls()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            // Seed 7 fixes the sequence, so the 3000 rolls are the same on every run.
            PrimaryData.Rand = new System.Random(7);
            for (int i = 0; i < 3000; i++)
                Assert.Equal(Item.ACCESSORY, Item.RandomAccessory(20, Item.RARE).type);
        });
    }
}
