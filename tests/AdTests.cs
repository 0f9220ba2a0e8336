/*
 * Tests the tavern's ad-for-heroes flow. A played ad is logged in the output as "[Tapjoy:
 * RewardedVideo]", and its reward replaces the visiting heroes. OpenTavern starts play and opens
 * the tavern, returning a snapshot of the visitors so that each test can compare references with
 * NotSame or Same. The tests cover a watched ad, the refusal during the cool-down and the ad
 * remover, which grants the reward with no ad.
 */
using UnityEngine;
using Xunit;

public class AdTests
{
    const string Tavern = "Canvas/TavernPrefab(Clone)";

    /// <summary>
    /// Array.Clone makes a shallow copy, so the snapshot keeps the old HeroData references even
    /// after the live array's entries are replaced.
    /// </summary>
    static HeroData[] OpenTavern()
    {
        Game.Do("send Canvas ClickPlay");
        StoryScript.TutorialsShown[1] = true;
        Game.Do("send Canvas ClickBuilding TavernPrefab");
        return (HeroData[])RecruitmentBuildingScript.visitingTavernHeroes.Clone();
    }

    // the tavern's watch-ad option plays a Tapjoy video; once it completes, new visitors arrive at once
    [Fact]
    public void AWatchedAdGivesItsSourcesReward()
    {
        Game.Run(() =>
        {
            HeroData[] before = OpenTavern();
            // ClickAd opens the AdGemOptionPrefab offer; its ClickWatchAd plays the ad and grants
            // the heroes.
            Game.Do("send " + Tavern + " ClickAd");
            string watched = Game.Do("send Canvas/AdGemOptionPrefab(Clone) ClickWatchAd", "show");
            Assert.Contains("[Tapjoy: RewardedVideo]", watched);
            Assert.Contains("New Heroes have arrived.", watched);
            Assert.NotSame(before[0], RecruitmentBuildingScript.visitingTavernHeroes[0]);
            Assert.Contains(Tavern + "/Frame/VisitingHeroPanel", watched);
        });
    }

    // after an ad, none is ready until the cool-down has run down
    [Fact]
    public void NoAdDuringTheCoolDown()
    {
        Game.Run(() =>
        {
            OpenTavern();
            Game.Do("send " + Tavern + " ClickHeroAd");
            HeroData[] after = (HeroData[])RecruitmentBuildingScript.visitingTavernHeroes.Clone();
            // Inside the cool-down, ClickHeroAd plays nothing, and ClickAd's offer labels its No
            // button "Ad Not Ready!"; Same confirms the visitors were not replaced.
            string refused = Game.Do("send " + Tavern + " ClickHeroAd", "send " + Tavern + " ClickAd", "show");
            Assert.DoesNotContain("[Tapjoy", refused);
            Assert.Contains("Sorry, but no ad is available!", refused);
            Assert.Contains("ButtonNo/Text: Ad Not Ready!", refused);
            Assert.Same(after[0], RecruitmentBuildingScript.visitingTavernHeroes[0]);
            // After the offer is closed, 60 seconds of game time are enough for the next
            // ClickHeroAd to play an ad again.
            Game.Do("send Canvas/AdGemOptionPrefab(Clone) ClickClose", "wait 60");
            Assert.Contains("[Tapjoy: RewardedVideo]", Game.Do("send " + Tavern + " ClickHeroAd"));
        });
    }

    // with the ad remover the reward comes without an ad
    [Fact]
    public void TheAdRemoverGivesTheRewardWithoutTheAd()
    {
        Game.Run(() =>
        {
            HeroData[] before = OpenTavern();
            // The flag is set directly on Settings, after the tavern is open and before the hero
            // ad is requested.
            Settings.AdRemoverPurchased = true;
            string output = Game.Do("send " + Tavern + " ClickHeroAd", "show");
            Assert.DoesNotContain("[Tapjoy", output);
            Assert.Contains("New Heroes have arrived.", output);
            Assert.NotSame(before[0], RecruitmentBuildingScript.visitingTavernHeroes[0]);
        });
    }
}
