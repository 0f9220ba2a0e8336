/*
 * Checks the achievements panel: the Humans tab's per-class milestone rows and the promo-code box.
 * Unlocked classes and their levels are pushed straight into the PrimaryData lists. Codes are
 * typed into the InputField with "set" and submitted with ClickRedeem. Results are read from the
 * "show" dump and from the inventory and PromoCode.RedeemedCodes.
 */
using System.Linq;
using Xunit;

public class AchievementsTests
{
    const string A = "Canvas/AchievementsPrefab(Clone)";

    // the Humans tab lists the unlocked classes' milestones; a valid code pays once, used/expired/unknown codes pay nothing
    [Fact]
    public void MasteryTabsAndPromoCodes()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            // The class and its level are added to the two lists together; with level 12 the
            // Soldier row shows its Lv10 text.
            PrimaryData.unlockedHeroClasses.Add(HeroData.CLASS_SOLDIER);
            PrimaryData.unlockedHeroLevels.Add(12);
            string s = Game.Do("send Canvas ClickAchievements", $"send {A} ClickNature", $"send {A} ClickHumans", "show");
            Assert.Contains("AchievementItemPrefab(Clone)/TextName: Soldier", s);
            // The dump escapes the newline in the row text, so the expected string writes it as a
            // doubled backslash and n.
            Assert.Contains("AchievementItemPrefab(Clone)/TextLvl10: +15%\\nVIT", s);
            Assert.Contains("TextDescription: Achievements Unlocked: 2", s);
            Assert.Contains("Hero Achievement Stat Bonuses", Game.Do($"send {A} ClickTotal", "show"));

            // The same code is redeemed twice: the first gives the message and the gems, and the
            // second is refused.
            s = Game.Do($"set {A}/InputField A Color Wheel", $"send {A} ClickRedeem", $"send {A} ClickRedeem", "show");
            Assert.Contains("So many pretty colors!", s);
            Assert.Contains("That code has been redeemed, already!", s);
            // Only GemType items are counted; eight after both clicks means the repeated code
            // added none.
            Assert.Equal(8, InventoryScript.inventory.Count(i => i.type == Item.GemType));

            s = Game.Do($"set {A}/InputField the wheel returns", $"send {A} ClickRedeem", $"set {A}/InputField free gems", $"send {A} ClickRedeem", "show");
            Assert.Contains("That code has expired!", s);
            Assert.Contains("That code is not valid!", s);
            // The total inventory count is still 8, so neither the expired code nor the unknown
            // one added any item of any type.
            Assert.Equal(8, InventoryScript.inventory.Count);
        });
    }

    // no clock: a code can't be checked and gives nothing
    [Fact]
    public void NoClockNoCode()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            // Clock.Unreachable makes the time check fail before the code is judged.
            Clock.Unreachable();
            string s = Game.Do("send Canvas ClickAchievements", $"set {A}/InputField a color wheel", $"send {A} ClickRedeem", "show");
            Assert.Contains("Unable to check system time.", s);
            Assert.Empty(InventoryScript.inventory);
            // A failed time check records no redemption, so the code stays usable.
            Assert.Empty(PromoCode.RedeemedCodes);
        });
    }
}
