/*
 * Checks the Wizard Power panel: a level-up with no Wizard Power XP is refused, then 500 XP pays
 * for unlocking Sap, the second slot and Sap's level 2.
 */
using System.Linq;
using Xunit;

public class WizardPowerTests
{
    const string W = "Canvas/WizardPowerPrefab(Clone)";

    // unlock Sap with Wizard Power XP, equip it once a second slot is bought (300 XP): battle offers both powers
    [Fact]
    public void UnlockLevelEquipAndBuySlotWithWizardPowerXP()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            Assert.Contains("Not enough Wizard Power XP!", Game.Do("send Canvas ClickWizardPowers", $"send {W} ClickLevelUp", "show"));
            WizardPowerPanelScript.WizardPowerXP = 500;

            // Sap unlocks but cannot be equipped while the slots are full.
            string s = Game.Do($"send {W} ClickPowerButton Sap", $"send {W} ClickLevelUp", $"send {W} ClickEquip", "show");
            Assert.Contains("Wizard Power Unlocked!", s);
            Assert.Contains("Wizard Power Slots are all filled!", s);
            s = Game.Do($"send {W} ClickBuySlot", $"send {W} ClickEquip", $"send {W} ClickLevelUp", "show");
            // 500 − 300 for the slot leaves 200 for the unlock and level 2, ending at 0.
            Assert.Contains("XPText: Wizard Power XP: 0, Slots: 2/2", s);
            Assert.Contains("NameText: Sap, Lv. 2 (ACTIVE)", s);
            // Fireball stays first, and Sap fills the new slot.
            Assert.Equal(new[] { "Fireball", "Sap" }, WizardPower.EquippedPowers().Select(p => p.Name()));
        });
    }
}
