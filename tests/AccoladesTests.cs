/*
 * Drives the running game with text commands inside Game.Run and checks the Stats and Leaderboards
 * tabs of the accolades panel. Each test sends ClickPlay and sets TownScript.clickBlocked to false
 * before clicking the panel. It then sets static game state directly and reads the results back
 * from the text dump that "show" returns.
 */
using Xunit;

public class AccoladesTests
{
    /// <summary>
    /// Path of the cloned accolades panel; every tab, reward and close command below is addressed
    /// to it.
    /// </summary>
    const string A = "Canvas/NewAchievementsPrefab(Clone)";

    // 1k GP won: the Gold reward gives a Mega-Boost Jewel once; the next save reports the scores the leaderboards show
    [Fact]
    public void StatsGoldRewardOnceAndLeaderboardsOfTheSignedInPlayer()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            // A total of 1500 GP is printed as "1.5k", both on the Stats tab here and later on the
            // Gold leaderboard.
            Stats.totalGPEarned = 1500;
            string s = Game.Do("send Canvas ClickStats", $"send {A} ClickTab Stats", "show");
            Assert.Contains("StatsPanel/ScrollPanel/\"Scroll View\"/Viewport/Text: Total Time Played:", s);
            Assert.Contains("Total GP Won: 1.5k", s);

            // The Gold reward is clicked twice, yet only one "Achievement Claimed!" line and one
            // jewel appear, so the second click pays nothing.
            s = Game.Do($"send {A} ClickReward Gold", $"send {A} ClickReward Gold", "show");
            Assert.Single(s.Split('\n'), l => l.Contains("Achievement Claimed!"));
            Assert.Equal(new[] { 1 }, AccoladesScript.ClaimedAchievements);
            Assert.Single(InventoryScript.inventory, i => i.Name() == "Mega-Boost Jewel");

            Game.Do($"send {A} ClickClose", "wait 1.1", "send Canvas ClickSettings", "send Canvas/SettingsPrefab(Clone) ClickClose", "wait 1.1");
            s = Game.Do("send Canvas ClickStats", $"send {A} ClickTab Leaderboards", "show");
            // The achievement score of 1 matches the single claimed id in ClaimedAchievements.
            Assert.Contains("AchievementsScrollPanel/\"Scroll View\"/Viewport/LeaderboardScore(Clone)/Text: 1. Local Player: 1", s);
            Assert.Contains("GoldScrollPanel/\"Scroll View\"/Viewport/LeaderboardScore(Clone)/Text: 1. Local Player: 1.5k", s);
        });
    }

    // signed out at the title: the leaderboards are refused
    [Fact]
    public void LeaderboardsNeedTheSignIn()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickGoogle", "send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            // Going from Stats to Leaderboards while signed out shows the refusal, and
            // GameObject.Find returns null because the LeaderboardsPanel child is never created.
            string s = Game.Do("send Canvas ClickStats", $"send {A} ClickTab Stats", $"send {A} ClickTab Leaderboards", "show");
            Assert.Contains("You must be logged in to access the Leaderboards!", s);
            Assert.Null(UnityEngine.GameObject.Find(A + "/LeaderboardsPanel"));
        });
    }
}
