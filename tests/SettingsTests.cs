/*
 * Checks two settings across town and battle. ToBattle puts a random level-1 hero into the party
 * and a tavern bed, skips the battle tutorial and travels to the Forest, asserting scene 2. The
 * auto-sell test uses two Run actions: the first switches auto-sell on at level 3 in town, and the
 * second starts again and expects it still on, so it must have been saved. The Perma-Boost test
 * checks the option is refused until bought and fixed once in battle.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    const string S = "Canvas/SettingsPrefab(Clone)";

    // a party hero travels to the forest: scene 2
    static void ToBattle()
    {
        PrimaryData.hero1 = HeroData.RandomHero(1, false);
        RecruitmentBuildingScript.TavernHeroes.Add(PrimaryData.hero1);
        PrimaryData.battleTutorialShown = true;
        Game.Do("send Canvas ClickLeaveTown", "send Canvas/MapPrefab(Clone) ClickArea Forest", "wait 6.5");
        // Any test calling this depends on the battle scene being loaded after the 6.5 second
        // wait.
        Assert.Equal(2, Engine.Scene);
    }

    // auto-sell of common loot below bonus level 3, set in the town, saved, then obeyed at the run's end
    [Fact]
    public void AutoSellSetInTownIsSavedAndSellsCommonLootAtTheRunEnd()
    {
        Game.Run(new Action[] { () =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            Assert.Contains(S + "/Frame/AutoSell/TextLevel: Off", Game.Do("send Canvas ClickSettings", "show"));
            // The input field sets the auto-sell threshold to 3.
            string s = Game.Do($"send {S} ClickOption AutoSell", $"set {S}/Frame/AutoSell/InputField 3", "show");
            Assert.Contains(S + "/Frame/AutoSell/TextLevel: On", s);
            Game.Do($"send {S} ClickClose", "wait 1.1");
        }, () =>
        {
            Game.Do("send Canvas ClickPlay");
            ToBattle();
            Assert.Contains(S + "/Frame/AutoSell/TextLevel: On", Game.Do("send Canvas ClickSettings", "show"));
            Game.Do($"send {S} ClickClose", "wait 1.1");
            // Bonus 2 is below the threshold and gets sold; bonus 3 reaches it and is kept.
            Item sold = new Item("Broadsword", "", "", Color.white, Item.WeaponType, 2), kept = new Item("Broadsword", "", "", Color.white, Item.WeaponType, 3);
            PrimaryData.currentRunCommon.AddRange(new[] { sold, kept });
            // Expected gold is the current gold plus half of the sold sword's value, compared
            // within 1 GP.
            double gold = PrimaryData._gold.toDouble() + sold.Value().toDouble() / 2;
            // Two Escapes end the run; CompleteRun then applies auto-sell before the loot goes
            // home.
            string s = Game.Do("send Canvas ClickEscape", "send Canvas ClickEscape", "wait 3", "send Canvas/CompleteRunPrefab(Clone) CompleteRun", "show");
            Assert.Contains("Auto-sold 1 items for", s);
            Assert.Equal(new[] { kept }, InventoryScript.inventory);
            Assert.Equal(gold, PrimaryData._gold.toDouble(), 1.0);
        }});
    }

    // Perma-Boost is refused until bought; bought, it is turned on in town and obeyed in battle, where it can't change
    [Fact]
    public void PermBoostOnlyOnceBoughtAndNotInBattle()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            string s = Game.Do("send Canvas ClickSettings", $"send {S} ClickOption PermBoostOn", "show");
            // Before the purchase the option doesn't show on screen, and the click changes
            // nothing.
            Assert.DoesNotContain("PermBoostOn", s);
            Assert.False(Settings.PermBoostOn);
            // The purchase flag is set directly, and the panel is reopened so it shows the option.
            Settings.PermBoostPurchased = true;
            s = Game.Do($"send {S} ClickClose", "wait 1.1", "send Canvas ClickSettings", $"send {S} ClickOption PermBoostOn", "show");
            Assert.Contains(S + "/Frame/PermBoostOn/TextLevel: On", s);
            Game.Do($"send {S} ClickClose", "wait 1.1");

            ToBattle();
            Assert.Contains("SettingsButton/TextPermBoost: BOOST ON!", Game.Screen);
            s = Game.Do("send Canvas ClickSettings", $"send {S} ClickOption PermBoostOn", "show");
            // In battle the option is hidden again, and the click leaves the boost on.
            Assert.DoesNotContain("PermBoostOn", s);
            Assert.True(Settings.PermBoostOn);
        });
    }
}
