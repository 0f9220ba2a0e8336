using System.Linq;
using UnityEngine;
using Xunit;

public class BattleExtrasTests
{
    // wizard power, wheel, gem boost, the Dimensional Wizard's ad gems, the ad boost and the settings in battle
    [Fact]
    public void WizardPowerBoostsDimensionalWizardAndSettings()
    {
        Game.Run(() =>
        {
            PrimaryData.StatueLevelSkip = 4;
            MapTests.ToForest(1);
            // Enemies are captured after 20 seconds so every one alive then must be damaged by the
            // power.
            Game.Do("wait 20");
            EnemyScript[] enemies = Battle.livingEnemies().ToArray();
            Game.Do("send Canvas ClickWizardPower 0");
            Assert.All(enemies, e => Assert.True(e.currentHealth.toDouble() < e.maxHealth.toDouble()));
            // A second use at once is refused.
            Assert.Contains("Wizard Power is not yet ready!", Game.Do("send Canvas ClickWizardPower 0", "show"));

            Assert.Contains("Canvas/BoostWheelText: x1.1", Game.Do("send Canvas TapIdleObject", "show"));
            PrimaryData._gems = new IdleNumber(10);
            // The boost costs 5 of the 10 gems.
            Game.Do("send Canvas GemBoostClick", "send Canvas/GemConfirmPrefab(Clone) ClickYes");
            Assert.Equal(5, PrimaryData._gems.toDouble());
            // 29 * 60 = 1740 seconds allows for time passing within a 30-minute boost.
            Assert.True(PrimaryData.gemBoostSecondsLeft > 29 * 60);

            // a wizard comes now and then as the stages go on, his four gifts in turn: tap each until the ad-gems offer
            PrimaryData.CHEAT_INVUL = true;
            Game.Do("send Canvas AutoButtonClick");
            // At most 7 visits. The loop stops as soon as the ad-gems offer appears.
            for (int i = 0; i < 7 && GameObject.Find("AdConfirmPrefab(Clone)") == null; i++)
            {
                // Up to 4500 * 0.01 = 45 seconds of waiting per wizard.
                for (int t = 0; t < 4500 && GameObject.Find("DWPrefab(Clone)") == null; t++) Game.Do("wait 0.01"); // a frame
                Game.Do("send Canvas/DWPrefab(Clone) Tap", "wait 2");
            }
            // Read before Yes: accepting the offer must add exactly 5.
            double gems = PrimaryData._currentRunGems.toDouble();
            Game.Do("send Canvas/AdConfirmPrefab(Clone) ClickYes");
            Assert.Equal(gems + 5, PrimaryData._currentRunGems.toDouble());

            // 61 seconds outlast a 60-second ad cool-down started by the wizard's ad.
            Game.Do("wait 61", "send Canvas BoostButtonClick");
            // 9 * 60 = 540 seconds, leaving slack below a 10-minute boost.
            Assert.True(PrimaryData.boostSecondsLeft > 9 * 60);

            Assert.Contains("Canvas/SettingsPrefab(Clone)/Frame/AutoBattle/TextLevel: Off", Game.Do("send Canvas ClickSettings", "show"));
        });
    }
}
