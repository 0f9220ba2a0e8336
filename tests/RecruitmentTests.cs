/*
 * Exercises the tavern through its Canvas panels. Town starts a game, marks the first tutorials
 * done, unblocks clicks and sets gold and gems, so each test fixes its own balances. On screen,
 * slots 1 and 2 are indexes 0 and 1 of RecruitmentBuildingScript.visitingTavernHeroes. After each
 * click sequence the tests check that array, TavernHeroes, the party slots, gold and gems.
 */
using System.Linq;
using Xunit;

public class RecruitmentTests
{
    const string T = "Canvas/TavernPrefab(Clone)", P = "Canvas/CharacterPanelPrefab(Clone)";

    static void Town(double gold, double gems)
    {
        Game.Do("send Canvas ClickPlay");
        StoryScript.SetFirstTutorialsTrue();
        TownScript.clickBlocked = false;
        PrimaryData._gold = new IdleNumber(gold);
        PrimaryData._gems = new IdleNumber(gems);
    }

    // the tavern: recruit, guest, gem and ad refresh, beds, fire, upgrade, the next building
    [Fact]
    public void TavernRecruitsRefreshesFiresAndUpgrades()
    {
        Game.Run(() =>
        {
            Town(10000, 5);
            Assert.Contains(T + "/Frame/VisitingHeroPanel/Slot1/textClass: ", Game.Do("send Canvas ClickBuilding TavernPrefab", "show"));
            // Both visitors are captured before any click, so later refreshes of the array don't
            // change what the asserts compare against.
            HeroData h = RecruitmentBuildingScript.visitingTavernHeroes[0], g = RecruitmentBuildingScript.visitingTavernHeroes[1];
            double cost = h.HireCost().toDouble();
            Assert.Contains(P + "/Frame/txtCharacterName: " + h.characterName, Game.Do("send " + T + " ClickVisitingHero 1", "show"));
            // Slot 1 is recruited into a bed; slot 2 is hired for one run only.
            Game.Do("send " + P + " ClickRecruit", "wait 2", "send " + T + " ClickVisitingHero 2", "send " + P + " ClickOneTimeHire", "wait 2");
            // Only h's hire cost leaves the gold, so the one-time hire of g costs nothing here.
            Assert.Equal(10000 - cost, PrimaryData._gold.toDouble());
            Assert.Same(h, PrimaryData.hero1);
            Assert.Contains(h, RecruitmentBuildingScript.TavernHeroes);
            Assert.True(PrimaryData.hero2 == g && g.OneTimeHire);

            Assert.Contains("Refresh your visitors for 5 Gems?", Game.Do("send " + T + " ClickGem", "show"));
            Game.Do("send Canvas/GemConfirmPrefab(Clone) ClickYes", "wait 2");
            // The confirmed refresh costs exactly the 5 gems set up by Town.
            Assert.Equal(0, PrimaryData._gems.toDouble());
            HeroData[] gemVisitors = RecruitmentBuildingScript.visitingTavernHeroes.ToArray();
            Assert.NotNull(gemVisitors[0]);
            Game.Do("send " + T + " ClickAd", "send Canvas/AdGemOptionPrefab(Clone) ClickWatchAd", "wait 2");
            // The ad refresh needs no gems and still replaces the slot-1 visitor.
            Assert.NotSame(gemVisitors[0], RecruitmentBuildingScript.visitingTavernHeroes[0]);
            Assert.Contains(T + "/Frame/VisitingHeroPanel/Slot1/textClass: " + RecruitmentBuildingScript.visitingTavernHeroes[0].ClassName(), Game.Screen);

            string bed = "send " + T + "/Frame/OwnedHeroPanel/Grid/TavernBedPrefab(Clone) Click";
            // The first ReturnRelease only takes h out of the party slot.
            Game.Do(bed, "send " + P + " ClickReturnRelease", "wait 2");
            Assert.Null(PrimaryData.hero1);
            // A second ReturnRelease on the bed, with h no longer in the party, asks to fire
            // instead.
            Assert.Contains("Really fire " + h.characterName + "?", Game.Do(bed, "send " + P + " ClickReturnRelease", "wait 2", "show"));
            Game.Do("send Canvas/FireHeroPrefab(Clone) ClickYes", "wait 2");
            Assert.DoesNotContain(h, RecruitmentBuildingScript.TavernHeroes);
            // Firing returns the hero's weapon to the inventory.
            Assert.Contains(h.weapon, InventoryScript.inventory);

            Game.Do("send " + T + " ClickUpgrade", "wait 2", "send Canvas/TavernUpgradePrefab(Clone) UpgradeBeds");
            Assert.Equal(2, RecruitmentBuildingScript.TavernBedQuantityLevel);
            // The bed upgrade costs 500, on top of the earlier hire cost.
            Assert.Equal(9500 - cost, PrimaryData._gold.toDouble());
            // Bed level 2 shows three beds, and none is used after the firing.
            Assert.Contains(T + "/Frame/textBeds: Beds (0/3)", Game.Do("send Canvas/TavernUpgradePrefab(Clone) ClickClose", "wait 2", "show"));
            // Unlocking the Forest gives ClickRight a next building to move to.
            RecruitmentBuildingScript.ForestUnlocked = true;
            Assert.Contains(T + "/Frame/TitleText/Text: Forest, Lv. 1", Game.Do("send " + T + " ClickRight", "wait 2", "show"));
        });
    }

    // a recruit needs the gold and a free bed, a refresh 5 gems (else the store opens)
    [Fact]
    public void RecruitRefusedWithoutGoldOrBedAndRefreshWithoutGems()
    {
        Game.Run(() =>
        {
            Town(0, 4);
            Game.Do("send Canvas ClickBuilding TavernPrefab");
            HeroData[] visitors = RecruitmentBuildingScript.visitingTavernHeroes.ToArray();
            // With 0 gold the recruit is refused before any bed check.
            Assert.Contains("Not enough gold!", Game.Do("send " + T + " ClickVisitingHero 1", "send " + P + " ClickRecruit", "show"));
            PrimaryData._gold = new IdleNumber(1e6);
            // Two heroes are added straight to TavernHeroes to fill the free beds, so the next
            // refusal is for beds and not gold.
            RecruitmentBuildingScript.TavernHeroes.AddRange(new[] { visitors[1], visitors[1] });
            Assert.Contains("No available beds!", Game.Do("send " + P + " ClickRecruit", "show"));
            Assert.DoesNotContain(visitors[0], RecruitmentBuildingScript.TavernHeroes);
            Assert.Null(PrimaryData.hero1);

            Game.Do("send " + P + " ClickClose", "wait 2", "send " + T + " ClickGem", "send Canvas/GemConfirmPrefab(Clone) ClickYes", "wait 2");
            // With 4 gems the confirmed refresh spends nothing and leaves the visitors as they
            // were; the IAP store opens instead.
            Assert.Equal(4, PrimaryData._gems.toDouble());
            Assert.Equal(visitors, RecruitmentBuildingScript.visitingTavernHeroes);
            Assert.Contains("Canvas/IAPStorePrefab(Clone)", Game.Screen);
        });
    }

    // back from a run with no guest and no rested hero, the tavern shows a new guest
    [Fact]
    public void AfterARunAnEmptyTavernGetsAGuest()
    {
        Game.Run(() =>
        {
            Town(0, 0);
            Game.Do("send Canvas ClickBuilding TavernPrefab", "send " + T + " Close", "wait 2");
            // An emptied visitor array plus CompletedRun stands in for coming back from a run with
            // no guest.
            System.Array.Clear(RecruitmentBuildingScript.visitingTavernHeroes);
            RecruitmentBuildingScript.CompletedRun = true;
            Assert.Contains(T + "/Frame/VisitingHeroPanel/Slot1/textClass: ", Game.Do("send Canvas ClickBuilding TavernPrefab", "show"));
            Assert.NotNull(RecruitmentBuildingScript.visitingTavernHeroes[0]);
        });
    }
}
