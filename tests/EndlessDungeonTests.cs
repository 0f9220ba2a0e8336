/*
 * Drives the Endless Dungeon screen from the town, setting the best level and the last finish time
 * directly. One test enters during the cool-down for a gem fee at a level picked with the arrows;
 * the other starts the next day and claims the daily prize before entry is allowed, with the claim
 * button gone on reopening.
 */
using Xunit;

public class EndlessDungeonTests
{
    const string E = "Canvas/EndlessPrefab(Clone)";

    // an attempt finished just now at level 25: the arrows pick the start level; within 30 minutes entry costs 10 gems
    [Fact]
    public void EnterWithinTheCoolDownFor10GemsAtTheChosenLevel()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            PrimaryData.hero1 = HeroData.RandomHero(1, false);
            RecruitmentBuildingScript.TavernHeroes.Add(PrimaryData.hero1);
            EndlessDungeonScript.DailyHighLevel = 25;
            // Finishing now keeps the entry within the 30-minute cool-down.
            EndlessDungeonScript.TimeLastAttemptFinished = IdleTime.GetTime();

            // The left arrow moves the start level from 21 to 11; right moves it back.
            string s = Game.Do("send Canvas ClickEndless", "show", $"send {E} ClickLeft", "show");
            Assert.Contains(E + "/LevelText: Lvl 21", s);
            Assert.Contains(E + "/EnterButton/Text: Enter:10", s);
            Assert.Contains(E + "/LevelText: Lvl 11", s);
            Assert.Contains(E + "/LevelText: Lvl 21", Game.Do($"send {E} ClickRight", "show"));
            // Without 10 gems the cool-down entry is refused.
            Assert.Contains("Not enough gems!", Game.Do($"send {E} ClickEnter", "show"));

            PrimaryData._gems = new IdleNumber(10);
            // The wait covers the move into the dungeon scene.
            Game.Do($"send {E} ClickEnter", "wait 6.5");
            Assert.Equal(0, PrimaryData._gems.toDouble());
            Assert.Equal(2, UnityEngine.Engine.Scene);
            Assert.Equal(17, Level.level);
            Assert.Contains("ImageLevelPanel/TextLocationName: I.D. Dungeon", Game.Screen);
            // The chosen start level 21 becomes the current level.
            Assert.Equal(21, PrimaryData.currentLevel);
        });
    }

    // yesterday's best was level 500: the prize (tokens, Time Mana, gems, items) is claimed before entering, once
    [Fact]
    public void TheNextDayYesterdaysBestPaysTheDailyPrizeOnce()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            EndlessDungeonScript.DailyHighLevel = 500;
            // A finish dated a day earlier puts the best level into yesterday's prize.
            EndlessDungeonScript.TimeLastAttemptFinished = IdleTime.GetTime().AddDays(-1);

            // Entry is blocked until the prize is taken.
            Assert.Contains("First, collect your prize!", Game.Do("send Canvas ClickEndless", $"send {E} ClickEnter", "show"));
            Assert.Contains("Daily Dungeon Prize!", Game.Do($"send {E} ClickDailyPrize", "show"));
            Assert.Equal(1, PrimaryData._ascensionTokens);
            Assert.Equal(13, PrimaryData._gems.toDouble());
            Assert.True(PrimaryData._timeMana.toDouble() > 0);
            Assert.Equal(3, InventoryScript.inventory.Count);

            Game.Do($"send {E} ClickClose", "wait 1.1", "send Canvas ClickEndless");
            Assert.Null(UnityEngine.GameObject.Find(E + "/ClaimDailyButton"));
            // Claiming clears the stored daily best, so the prize cannot be taken twice.
            Assert.Equal(0, EndlessDungeonScript.LastHighDaily);
        });
    }
}
