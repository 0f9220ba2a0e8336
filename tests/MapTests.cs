using UnityEngine;
using Xunit;

public class MapTests
{
    // a new game's first hero, recruited at the tavern as the tutorial leads
    public static readonly string[] Recruit = { "send Canvas ClickBuilding TavernPrefab",
        "send Canvas/TavernPrefab(Clone) ClickVisitingHero 1", "send Canvas/CharacterPanelPrefab(Clone) ClickRecruit",
        "send Canvas/TavernPrefab(Clone) Close", "wait 2" };

    // the battle tests' start: that hero (chance seeded after the town's own seeding) at the Forest, the tutorial tapped through
    internal static void ToForest(int seed)
    {
        Game.Do("send Canvas ClickPlay");
        PrimaryData.Rand = new System.Random(seed);
        Game.Do(Recruit);
        // A wait of 6.1 covers the untapped trip. The six taps go through the battle tutorial
        // before any test clicks.
        Game.Do("send Canvas ClickLeaveTown", "send Canvas/MapPrefab(Clone) ClickArea Forest", "wait 6.1", "send Canvas TapTutorial",
            "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial", "send Canvas TapTutorial");
    }

    // the map, the trip (a tap hurries it), then the battle scene at the Forest
    [Fact]
    public void MapThenTravelLoadsTheForestBattle()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            Game.Do(Recruit);
            string map = Game.Do("send Canvas ClickLeaveTown", "show");
            // On a new game only the Forest button exists, at 1/10 reached.
            Assert.Contains("Canvas/MapPrefab(Clone)/ForestButton/\"Text (1)\": 1/10 REACHED", map);
            foreach (string locked in new[] { "Factory", "Mushroom", "Volcano", "Lake", "Dragon", "Space" })
                Assert.DoesNotContain(locked + "Button", map);

            string travel = Game.Do("send Canvas/MapPrefab(Clone) ClickArea Forest", "show");
            Assert.Contains("Canvas/travelingPrefab(Clone)/Text: Traveling to the Forests", travel);
            // The tap shortens the trip, so 1.6 seconds is enough here instead of 6.1.
            Game.Do("tap Canvas/travelingPrefab(Clone)", "wait 1.6");
            // Scene 2 is the battle and scene 1 is the town.
            Assert.Equal(2, Engine.Scene);
            Assert.Equal(1, Level.level);
            Assert.Contains("Canvas/HeroPanel1/Hero1(Clone)/HealthText: ", Game.Screen);
            Assert.Contains("EnemyPanel/EnemyPrefabBasic(Clone)/TextName: Slime, Lv. 1", Game.Screen);
        });
    }

    // the Forest boss beaten, the map opens the Factory and the Mushroom Forest; the stables start a run further on for gold
    // (the custom level once the Forest boss is beaten); refused with too little gold
    [Fact]
    public void StablesPayGoldToStartAtAChosenLevel()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            Game.Do(Recruit);
            // A highest level of 12 passes the Forest's 10, which opens the Factory and Mushroom
            // buttons below.
            PrimaryData.highestForestLevel = 12;
            string map = Game.Do("send Canvas ClickLeaveTown", "show");
            Assert.Contains("Canvas/MapPrefab(Clone)/FactoryButton/\"Text (1)\": 1/15 REACHED", map);
            Assert.Contains("Canvas/MapPrefab(Clone)/MushroomButton/", map);
            Assert.DoesNotContain("VolcanoButton", map);
            Game.Do("send Canvas/MapPrefab(Clone) clickClose", "wait 1.1");
            // The gold left after recruiting does not cover this stable trip.
            string poor = Game.Do("send Canvas ClickBuilding StablePrefab", "send Canvas/StablePrefab(Clone) Click4_1", "show");
            Assert.Contains("Not enough gold to travel there!", poor);

            PrimaryData._gold = new IdleNumber(1000);
            // The custom trip goes to level 9 for 380 gold, leaving 1000 - 380 = 620.
            Game.Do("send Canvas/StablePrefab(Clone) ClickDown", "send Canvas/StablePrefab(Clone) PickCustomTravel", "wait 6.1");
            Assert.Equal(2, Engine.Scene);
            Assert.Equal(9, PrimaryData.currentLevel);
            Assert.Equal(1000 - 380, PrimaryData._gold.toDouble());
        });
    }

    // with no hero in the party the map refuses to travel
    [Fact]
    public void MapRefusesWithoutAHero()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            Game.Do(Recruit);
            // The party is emptied after recruiting, so the hero still exists but nobody is
            // brought.
            PrimaryData.hero1 = null;
            string map = Game.Do("send Canvas ClickLeaveTown", "send Canvas/MapPrefab(Clone) ClickArea Forest", "show");
            Assert.Contains("You must bring at least one hero!", map);
            // Seven seconds is longer than a trip, so a wrongly started trip would have left scene
            // 1.
            Game.Do("wait 7");
            Assert.Equal(1, Engine.Scene);
        });
    }
}
