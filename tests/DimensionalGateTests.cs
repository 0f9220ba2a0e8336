/*
 * Tests the Dimensional Gate over two steps that Game.Run starts as separate processes on one data
 * folder. SavedRun builds and saves a later-game state; the second step starts from that save,
 * buys the Dimensional Wizard, cuts a skill gem, imbues an item, respecs the orb statues and
 * warps, checking the Ascension Token balance after each. The refusal test lowers tokens and fills
 * beds to see each purchase turned down, then warps into an unbeaten dimension.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DimensionalGateTests
{
    const string Gate = "Canvas/DimensionPrefab(Clone)";

    // a save from an earlier run in dimension 10: past the tutorials, a Warrior recruited once, Ascension Tokens banked and pending,
    // 8 of 9 Dimension Orbs spent on orb statues, the Dimensional Wizard beaten, a plain dagger in the inventory
    static void SavedRun()
    {
        Game.Do("send Canvas ClickPlay");
        // Marks the opening tutorials and intro story as shown.
        StoryScript.SetFirstTutorialsTrue();
        StoryScript.TutorialsShown[4] = StoryScript.IntroStoryShown = true;
        PrimaryData.unlockedHeroClasses.Add(1);
        PrimaryData.unlockedHeroLevels.Add(1);
        PrimaryData._ascensionTokens = 120;
        PrimaryData._ascensionTokensPending = 5;
        PrimaryData.highestDimension = 10;
        PrimaryData.timesDimensionWarped = 9;
        PrimaryData.StatueLevelSkip = 2;
        PrimaryData.StatueLevelHeroKeeper = 1;
        PrimaryData.dwBossBeaten = true;
        InventoryScript.AddItem(new Item("Dagger", "", "", Color.white, Item.WEAPON, 0), false);
        // Saved so the next step, a new process, loads this state on ClickPlay.
        new SaveData().Save();
    }

    [Fact]
    public void WizardSkillGemImbueRespecThenWarp()
    {
        Game.Run(new Action[] { SavedRun, () =>
        {
            Game.Do("send Canvas ClickPlay", "send Canvas ClickBuilding DimensionPrefab", "send " + Gate + " ClickLeft", "send " + Gate + " ClickBuyWizard", "wait 1.1");
            Assert.Contains(18, PrimaryData.unlockedHeroClasses);
            Assert.Contains(RecruitmentBuildingScript.TavernHeroes, h => h.classNum == 18);
            // The Wizard costs 10 tokens: 120 down to 110.
            Assert.Equal(110, PrimaryData._ascensionTokens);

            string card = Gate + "/SubFrame/SkillGemPanel/\"Scroll View\"/Grid/SkillGemCharacterPrefab(Clone)";
            // Two ClickActive sends to the first card; one gem costs 1 token, 110 to 109, and Bash
            // comes out as an Active Skill Gem.
            string gems = Game.Do("send Canvas ClickBuilding DimensionPrefab", "show", "send " + card + " ClickActive", "send " + card + " ClickActive", "wait 1.1");
            Assert.Contains(card + "/ActiveSkillButton/Text: Bash", gems);
            Assert.Contains(card + "[1]/ActiveSkillButton/Text: Rift", gems);
            Assert.Contains(InventoryScript.inventory, i => i._name == "Active Skill Gem" && i._suffix == "Bash" && i.type == Item.SKILL_GEM);
            Assert.Equal(109, PrimaryData._ascensionTokens);

            Game.Do("send Canvas ClickBuilding DimensionPrefab", "send " + Gate + " ClickRight",
                "send " + Gate + "/SubFrame/ItemImbuePanel/\"Scroll View\"/Grid1/ListItemPrefab(Clone) ClickItem", "wait 1.1");
            Item dagger = InventoryScript.inventory.Find(i => i._name == "Dagger");
            Assert.True(dagger.Imbued && dagger.isEternal());
            // Imbuing the dagger makes it eternal and costs 1 more token, 109 to 108.
            Assert.Equal(108, PrimaryData._ascensionTokens);

            Assert.Equal(1, PrimaryData.DimensionOrbs);
            Game.Do("send Canvas ClickBuilding DimensionPrefab", "send " + Gate + " ClickLeft", "send " + Gate + " ClickLeft", "send " + Gate + " ClickRespecAT", "wait 1.1");
            // The respec costs 100 tokens, 108 to 8, and returns the 8 orbs from both statues, 1
            // up to 9.
            Assert.Equal((9, 0, 0, 8), (PrimaryData.DimensionOrbs, PrimaryData.StatueLevelSkip, PrimaryData.StatueLevelHeroKeeper, PrimaryData._ascensionTokens));
            Assert.Equal(1, PrimaryData.TimesRespeced); // the next respec costs 200 AT

            string town = Game.Do("send Canvas ClickBuilding DimensionPrefab", "send " + Gate + " ClickYes", "send Canvas/DimensionConfirmPrefab(Clone) ClickYesYes", "show");
            Assert.Equal(1, Engine.Scene);
            // The warp raises the highest dimension from 10 to 11 and the warp count from 9 to 10.
            Assert.Equal((11d, 10d), (PrimaryData.highestDimension, PrimaryData.timesDimensionWarped));
            // The 5 pending tokens are banked: 8 + 5 = 13.
            Assert.Equal((13, 0), (PrimaryData._ascensionTokens, PrimaryData._ascensionTokensPending));
            Assert.Equal(500, PrimaryData._gold.toDouble());
            Assert.Empty(RecruitmentBuildingScript.TavernHeroes);
            Assert.Empty(InventoryScript.inventory);
            // Inventory empties into storage; the gem and the eternal dagger are kept there with
            // location 2.
            Assert.Equal(new[] { "Active Skill Gem2", "Dagger2" }, StorageScript.inventory.ConvertAll(i => i._name + i.location).OrderBy(n => n).ToArray());
            Assert.Contains("Canvas/StoryPrefab(Clone)/TextFrame/Text: Brave and noble, indeed...", town);
        } });
    }

    // refused: the wizard with too few tokens or no free bed, a respec with too few tokens or gems, the gate with no pending tokens;
    // a first warp into a dimension whose Dimensional Wizard is not beaten gives his story, then his duel
    [Fact]
    public void RefusalsAndTheDimensionalWizardFirst()
    {
        // Reuses SavedRun as its first step, then makes each purchase fail before warping.
        Game.Run(new Action[] { SavedRun, () =>
        {
            Game.Do("send Canvas ClickPlay");
            PrimaryData._ascensionTokens = 9;
            PrimaryData._ascensionTokensPending = 0;
            // One printout gathers each refusal: Wizard and respec with 9 tokens, gems respec
            // without gems, and the gate with no pending tokens.
            string refused = Game.Do("send Canvas ClickBuilding DimensionPrefab", "send " + Gate + " ClickBuyWizard", "send " + Gate + " ClickYes",
                "send " + Gate + " ClickRight", "send " + Gate + " ClickRight", "send " + Gate + " ClickRespecAT", "send " + Gate + " ClickRespecGems", "show");
            Assert.Contains("Not enough Ascension Tokens!", refused);
            Assert.Contains("You must have conquered this Dimension's villains to activate the Gate!", refused);
            Assert.Contains("Not enough tokens!", refused);
            Assert.Contains("Not enough gems!", refused);
            // Refusals spend nothing and leave the statue untouched.
            Assert.Equal((9, 2), (PrimaryData._ascensionTokens, PrimaryData.StatueLevelSkip));

            PrimaryData._ascensionTokens = 10;
            while (RecruitmentBuildingScript.TavernHeroes.Count < RecruitmentBuildingScript.MaxBeds(1)) RecruitmentBuildingScript.TavernHeroes.Add(HeroData.RandomHero(1, false));
            Assert.Contains("You should make sure the Wizard has a bed at the tavern, first!", Game.Do("send " + Gate + " ClickBuyWizard", "show"));
            Assert.DoesNotContain(18, PrimaryData.unlockedHeroClasses);

            PrimaryData._ascensionTokensPending = 1;
            // An unbeaten Dimensional Wizard sends the warp to his story instead of a plain new
            // dimension.
            PrimaryData.dwBossBeaten = false;
            string story = Game.Do("send " + Gate + " ClickYes", "send Canvas/DimensionConfirmPrefab(Clone) ClickYesYes", "show");
            Assert.Contains("Canvas/NewStoryPrefab(Clone)/TextFrameRight/Text: ... How could this be?", story);
            // The warp count stays at 9 while the duel is pending.
            Assert.Equal(9d, PrimaryData.timesDimensionWarped);
            for (int i = 0; i < 5; i++) Game.Do("send Canvas/NewStoryPrefab(Clone) ClickNext");
            Game.Do("wait 9");
            // Five story pages and a wait lead to scene 2, the duel, at level 23.
            Assert.Equal((2, 23), (Engine.Scene, Level.level));
        } });
    }
}
