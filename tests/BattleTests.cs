using UnityEngine;
using Xunit;

public class BattleTests
{
    // a draw always in the middle: no dodge, no critical hit, damage exactly as rolled for
    class Midway : System.Random { public override double NextDouble() => 0.5; }

    static void HeroTurn()
    {
        for (int i = 0; i < 100 && Battle.CurrentState != Battle.WAITING_FOR_CHOICE; i++) Game.Do("wait 0.1");
    }

    // the hero's turns (attack a tapped enemy, defend), the enemies' turns, the spoils, then escape ends the run
    [Fact]
    public void TurnsOfHeroesAndEnemiesThenEscape()
    {
        Game.Run(() =>
        {
            PrimaryData.StatueLevelSkip = 4;
            MapTests.ToForest(1);
            Assert.Equal("5/10", Engine.At("ImageLevelPanel/TextLocationNumber").GetComponent<TMPro.TextMeshProUGUI>().text);
            HeroTurn();
            Assert.True(Battle.livingEnemies().Count > 1);
            EnemyScript target = Engine.At("EnemyPanel/EnemyPrefabBasic(Clone)").GetComponent<EnemyScript>();
            Game.Do("send Canvas ClickAttack");
            Assert.Equal(Battle.WAITING_FOR_ATTACK_TARGET, Battle.CurrentState);
            // a plain attack on a normal enemy hits as hard as the hero's attack: the third more is Brain Hungry's alone
            PrimaryData.Rand = new Midway();
            target.SetElement(ElementalTrait.NORMAL);
            Game.Do("tap EnemyPanel/EnemyPrefabBasic(Clone)", "wait 1");
            PrimaryData.Rand = new System.Random();
            Assert.True(target.currentHealth.toDouble() < target.maxHealth.toDouble());
            Assert.Equal(PrimaryData.hero1.CurrentBaseAttack().toDouble() * PrimaryData.hero1.element.AttackModifierAgainst(target.element), Stats.highDamageNumber, 6);
            Assert.True(PrimaryData._currentRunGold.toDouble() > 0);
            Assert.True(PrimaryData.hero1.currentRunXP.toDouble() > 0);

            HeroTurn();
            Game.Do("send Canvas ClickDefend");
            Assert.True(PrimaryData.hero1.IsDefending);
            Game.Do("wait 3");
            Assert.True(PrimaryData.hero1.currentHealth.toDouble() < PrimaryData.hero1.MaxHealth().toDouble());

            Game.Do("send Canvas ClickEscape", "send Canvas ClickEscape", "wait 1");
            Assert.Contains("Canvas/CompleteRunPrefab(Clone)/TextResult: (All Heroes Defeated @ Lv. 1.5)", Game.Screen);
        });
    }

    // items and a targeted skill wait for their target's tap; a potion heals the tapped hero
    [Fact]
    public void ItemsAndTargetedSkillsWaitForATap()
    {
        Game.Run(() =>
        {
            PrimaryData.StatueLevelSkip = 4;
            MapTests.ToForest(1);
            InventoryScript.inventory.Add(new Item("Small Health Potion", "", "", Color.white, Item.CONSUMABLE, 0));
            HeroTurn();
            Game.Do("send Canvas ClickItems", "send Canvas/ItemFrame/ItemList/Grid/ConsumablePrefab(Clone) Click");
            Assert.Equal(Battle.WAITING_FOR_CONSUMABLE_TARGET, Battle.CurrentState);
            Assert.False(PrimaryData.instance.ItemFrame.activeSelf);
            double health = PrimaryData.hero1.currentHealth.toDouble();
            Game.Do("tap Canvas/HeroPanel1/Hero1(Clone)");
            Assert.True(PrimaryData.hero1.currentHealth.toDouble() > health);
            Assert.Empty(InventoryScript.HPHealingItems());

            HeroTurn();
            Assert.Equal("Bash", PrimaryData.hero1.Skill.skillname);
            Game.Do("send Canvas ClickSkill");
            Assert.Equal(Battle.WAITING_FOR_ATTACK_TARGET, Battle.CurrentState);
            Assert.True(Battle.usingSkill);
            Game.Do("tap EnemyPanel/EnemyPrefabBasic(Clone)");
            Assert.False(Battle.usingSkill);
            Assert.True(PrimaryData.hero1.Skill.turnsToCooldown > 0);
        });
    }

    // auto-battle plays on its own: the stages advance to the boss and the next level; the arrows change the level
    [Fact]
    public void AutoBattleAdvancesStagesToTheBossAndLevels()
    {
        Game.Run(() =>
        {
            PrimaryData.StatueLevelSkip = 8;
            PrimaryData.CHEAT_INVUL = true;
            MapTests.ToForest(1);
            Game.Do("send Canvas AutoButtonClick");
            for (int i = 0; i < 180 && !Game.Screen.Contains("TextLocationNumber: BOSS"); i++) Game.Do("wait 1");
            Assert.Contains("ImageLevelPanel/TextLocationNumber: BOSS", Game.Screen);
            for (int i = 0; i < 180 && PrimaryData.currentLevel < 2; i++) Game.Do("wait 1");
            Assert.Equal(2, Level.currentHighest);

            Game.Do("wait 8", "send Canvas ClickLevelLeft");
            Assert.Equal(1, PrimaryData.currentLevel);
            Game.Do("wait 8", "send Canvas ClickLevelRight");
            Assert.Equal(2, PrimaryData.currentLevel);
        });
    }
}
