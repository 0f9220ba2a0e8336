/*
 * Tests the Training Grounds, where two heroes placed together gain TP from time away and from
 * time in town. TwoHeroes, called inside a test's first start, gives 10000 gold and a level 1
 * Training Grounds, then recruits visiting heroes 1 and 2. A number that must outlive the restart
 * is written to a file under Game.DataPath, because the next start keeps only what was saved.
 */
using Xunit;

public class TrainingTests
{
    const string T = "Canvas/TavernPrefab(Clone)", P = "Canvas/CharacterPanelPrefab(Clone)";

    // two heroes recruited in the tavern, the Training Grounds built
    static void TwoHeroes()
    {
        Game.Do("send Canvas ClickPlay");
        StoryScript.SetFirstTutorialsTrue();
        TownScript.clickBlocked = false;
        PrimaryData._gold = new IdleNumber(10000);
        BuilderScript.TrainingLevel = 1;
        Game.Do("send Canvas ClickBuilding TavernPrefab", "send " + T + " ClickVisitingHero 1", "send " + P + " ClickRecruit", "wait 2",
            "send " + T + " ClickVisitingHero 2", "send " + P + " ClickRecruit", "wait 2", "send " + T + " Close", "wait 2");
    }

    // both slots filled: TP grows with away time and town time, stats rise, the grounds show both
    [Fact]
    public void TwoHeroesTrainWithAwayAndTownTime()
    {
        Game.Run(new System.Action[] { () =>
        {
            TwoHeroes();
            HeroData a = PrimaryData.hero1, b = PrimaryData.hero2;
            // Strength plus agility before training, kept for the second start to compare against.
            System.IO.File.WriteAllText(Game.DataPath + "/strength", (a.Strength().toDouble() + a.Agility().toDouble()).ToString());
            Game.Do("send Canvas ClickHero 1", "send " + P + " ClickTrain", "wait 2");
            // Backdating before the second hero joins means the next start sees 30 hours away, of
            // which 24 count.
            PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddHours(-30); // the save is 30 hours old: the away time counts 24
            Assert.Contains(b.characterName + " has been sent to train!", Game.Do("send Canvas ClickHero 2", "send " + P + " ClickTrain", "show"));
            Assert.True(TrainingScript.hero1 == a && TrainingScript.hero2 == b && a.training && b.training);
            // Heroes in training leave the hero list.
            Assert.Empty(PrimaryData.HeroList());
        }, () =>
        {
            Game.Do("send Canvas ClickPlay");
            HeroData a = TrainingScript.hero1, b = TrainingScript.hero2;
            // The 24 counted hours give each hero 24 TP.
            Assert.Equal(24, a.TP);
            Assert.Equal(24, b.TP);
            Assert.True(a.Strength().toDouble() + a.Agility().toDouble() > double.Parse(System.IO.File.ReadAllText(Game.DataPath + "/strength")));
            float percent = a.percentToTP;
            string grounds = Game.Do("wait 10", "send Canvas ClickBuilding TrainingGroundsPrefab", "show");
            // Ten seconds in town raise percentToTP, and by the same amount for both heroes.
            Assert.True(a.percentToTP > percent && b.percentToTP == a.percentToTP);
            Assert.Contains("TrainingGroundsPrefab(Clone)/Frame/Hero1/TextName: " + a.characterName, grounds);
            Assert.Contains("TrainingGroundsPrefab(Clone)/Frame/Hero2/TextTP: TP: " + b.TP, grounds);
        } });
    }

    // one hero alone waits for a partner and gains nothing; Finish Training takes the hero out again
    [Fact]
    public void OneHeroAloneGainsNothingAndLeavesTraining()
    {
        Game.Run(() =>
        {
            TwoHeroes();
            HeroData a = PrimaryData.hero1;
            // A lone hero is told to add a second; after 10 seconds its TP and percentToTP are
            // still 0, though it holds slot 1.
            Assert.Contains("Make sure to add a second character, in order to start training!", Game.Do("send Canvas ClickHero 1", "send " + P + " ClickTrain", "show"));
            Game.Do("wait 10");
            Assert.True(a.TP == 0 && a.percentToTP == 0 && TrainingScript.hero1 == a);
            // Opened from its tavern bed, the hero shows Finish Training; clicking it empties slot
            // 1 and clears training.
            Assert.Contains(P + "/Frame/TrainButton/Text: Finish Training", Game.Do("wait 2", "send Canvas ClickBuilding TavernPrefab", "send " + T + "/Frame/OwnedHeroPanel/Grid/TavernBedPrefab(Clone) Click", "show"));
            Game.Do("send " + P + " ClickTrain", "wait 2");
            Assert.True(TrainingScript.hero1 == null && !a.training);
        });
    }
}
