/*
 * Covers the title screen, the first starts of a new game, save and load, and the idle progress
 * granted after time away. Each multi-action test is a chain of game starts: every action begins
 * from the save the previous one left, so values asserted right after Play were read from disk.
 * HireFirstVisitor opens the tavern, picks visiting hero 1 and recruits it; once it has run, the
 * save files are present.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleStorySaveAndAwayTests
{
    const string Hire = "send Canvas ClickBuilding TavernPrefab", Recruit = "send Canvas/TavernPrefab(Clone) ClickVisitingHero 1";

    static void HireFirstVisitor() { Game.Do(Hire, Recruit, "send Canvas/CharacterPanelPrefab(Clone) ClickRecruit"); }

    // the title's language dropdown and Google sign-in (version texts and Play: StartTests)
    [Fact]
    public void TitleLanguageAndSignIn()
    {
        Game.Run(() =>
        {
            // The title shows a signed-in player before any click.
            Assert.Contains("Signed in as: Local Player", Game.Screen);
            // Choosing Spanish adds a translated title line, and switching back to English removes
            // it.
            Assert.Contains("Canvas/Image/TitleTranslated: La Rueda del Mago 2", Game.Do("set Canvas/Image/LanguageDropdown Spanish", "send Canvas SetLanguage", "show"));
            Assert.DoesNotContain("TitleTranslated", Game.Do("set Canvas/Image/LanguageDropdown English", "send Canvas SetLanguage", "show"));
            // The first ClickGoogle signs out and shows "Sign in!"; the second signs in again.
            Assert.Contains("Canvas/Image/GoogleButton/Text: Sign in!", Game.Do("wait 2", "send Canvas ClickGoogle", "show"));
            Assert.Contains("Signed in as: Local Player", Game.Do("wait 2", "send Canvas ClickGoogle", "show"));
        });
    }

    // a new game: 500 gold, the intro story, the tavern tutorial, the GDPR terms (refused unticked, asked again at the next
    // start, ticked then agreed); What's New once on a later start
    [Fact]
    public void NewGameStoryTutorialTermsAndWhatsNew()
    {
        Game.Run(new Action[]
        {
            () =>
            {
                string town = Game.Do("send Canvas ClickPlay", "show");
                // A new game starts with 500 gold and shows the intro story and the tavern
                // tutorial together.
                Assert.Equal(500, PrimaryData._gold.toDouble());
                Assert.Contains("NewStoryPrefab(Clone)/TextFrameLeft/Text: Elthara", town);
                Assert.Contains("SpeakerTextPrefab(Clone)/Frame/TextBody: This is Figaro's Tavern", town);
                Assert.DoesNotContain("What's New", town);
                // Five Next clicks finish the intro, and after the wait it is gone.
                for (int i = 0; i < 5; i++) Game.Do("send Canvas/NewStoryPrefab(Clone) ClickNext");
                Assert.DoesNotContain("NewStoryPrefab", Game.Do("wait 2", "show"));
                // Agreeing with the toggle unticked is refused, and TermsAgreed stays false.
                Assert.Contains("Please check 'I Agree!'", Game.Do("send Canvas/GDPR(Clone) AgreeToTerms", "show"));
                Assert.False(PrimaryData.TermsAgreed);
                HireFirstVisitor();
                Assert.NotNull(PrimaryData.hero1);
            },
            () =>
            {
                string town = Game.Do("send Canvas ClickPlay", "show");
                // What's New appears on the second start, titled with BalanceVersion, and the
                // intro does not repeat; the terms panel returns because it was refused.
                Assert.Contains("StaticTextPrefab(Clone)/Frame/TextTitle: What's New in " + PrimaryData.BalanceVersion, town);
                Assert.DoesNotContain("Elthara", town);
                // Ticking the toggle through "set" and then agreeing sets TermsAgreed and removes
                // the panel.
                Game.Do("set Canvas/GDPR(Clone)/Toggle true", "send Canvas/GDPR(Clone) AgreeToTerms");
                Assert.True(PrimaryData.TermsAgreed);
                Assert.Null(GameObject.Find("Canvas/GDPR(Clone)"));
                Game.Do("send Canvas/StaticTextPrefab(Clone) ClickClose", "wait 2", "send Canvas ClickSettings", "send Canvas/SettingsPrefab(Clone) ClickClose");
            },
            () =>
            {
                // A third start shows neither What's New nor the terms.
                Assert.DoesNotContain("What's New", Game.Do("send Canvas ClickPlay", "show"));
                Assert.Null(GameObject.Find("Canvas/GDPR(Clone)"));
            },
        });
    }

    // gold, a hero, an item, a building and the language are saved and read back by a new process
    [Fact]
    public void SaveAndLoadAcrossARestart()
    {
        Game.Run(new Action[]
        {
            () =>
            {
                // The language is chosen on the title before Play, and it is kept in its own file,
                // language.binary.
                Game.Do("set Canvas/Image/LanguageDropdown Spanish", "send Canvas SetLanguage", "send Canvas ClickPlay");
                PrimaryData._gold = new IdleNumber(1234);
                InventoryScript.inventory.Add(new Item("Wooden Wand", "", "", Color.white, 1, 7));
                BuilderScript.BlacksmithLevel = 2;
                HireFirstVisitor();
                foreach (string f in new[] { "Saves/save.binary", "Saves/backup_1.binary", "language.binary" })
                    Assert.True(File.Exists(Path.Combine(Game.DataPath, f)), f);
            },
            () =>
            {
                // The title is in Spanish on the new start before Play, so the language file was
                // read at startup.
                Assert.Contains("TitleTranslated: La Rueda del Mago 2", Game.Screen);
                Game.Do("send Canvas ClickPlay");
                // Gold is 1234 less the saved hero's hire cost, so the hire was saved after the
                // gold was set.
                Assert.Equal(1234 - PrimaryData.hero1.HireCost().toDouble(), PrimaryData._gold.toDouble());
                Assert.Contains(InventoryScript.inventory, i => i._name == "Wooden Wand" && i.bonusLevel == 7);
                Assert.Equal(2, BuilderScript.BlacksmithLevel);
            },
        });
    }

    // a save three and a half hours old: no clock gives the "Unable to connect" screen and nothing; the clock gives idle progress
    [Fact]
    public void AwayProgressWithAndWithoutTheClock()
    {
        Game.Run(new Action[]
        {
            () =>
            {
                Game.Do("send Canvas ClickPlay");
                // Moving the load time back 3.5 hours makes the save look that old on the next
                // start.
                PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddHours(-3.5);
                HireFirstVisitor();
            },
            () =>
            {
                // With the clock unreachable, a retry gives "Unable to connect.", no idle report
                // appears, and gold stays at 500 less the hire.
                Clock.Unreachable();
                Game.Do("send Canvas ClickPlay");
                Assert.Contains("Unable to connect.", Game.Do("send Canvas/TimeSyncPrefab(Clone) RetrySystemTime", "show"));
                Assert.DoesNotContain("Idle Time", Game.Screen);
                Assert.Equal(500 - PrimaryData.hero1.HireCost().toDouble(), PrimaryData._gold.toDouble());
            },
            () =>
            {
                // The third start reaches the clock and grants the still unclaimed away time,
                // reported as starting with 3h, and gold rises above its earlier value.
                string town = Game.Do("send Canvas ClickPlay", "show");
                Assert.Contains("IdleTextPrefab(Clone)/Frame/TextTitle: ~Idle Time: 3h", town);
                Assert.Contains("Gold Gained: +", town);
                Assert.True(PrimaryData._gold.toDouble() > 500 - PrimaryData.hero1.HireCost().toDouble());
            },
        });
    }
}
