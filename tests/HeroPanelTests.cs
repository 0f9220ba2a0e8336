/*
 * Exercises the hero panel opened from the party: stat and skill text, renaming, unequipping and
 * re-equipping, the AI screen, paging to the second hero, releasing him and adding a tavern hero
 * back. A second step, a new process on the same data folder, restarts the game to check the name
 * and AI setting were kept.
 */
using UnityEngine;
using Xunit;

public class HeroPanelTests
{
    const string T = "Canvas/TavernPrefab(Clone)", P = "Canvas/CharacterPanelPrefab(Clone)";

    // the hero panel: stats, rename, equip, AI, party release/add, next hero; the name and AI survive a restart
    [Fact]
    public void HeroPanelShowsRenamesEquipsAndSetsTheParty()
    {
        Game.Run(new System.Action[] { () =>
        {
            Game.Do("send Canvas ClickPlay");
            StoryScript.SetFirstTutorialsTrue();
            TownScript.clickBlocked = false;
            PrimaryData._gold = new IdleNumber(10000);
            // Recruits the first two visiting heroes, with waits for each screen to settle, then
            // closes the tavern.
            Game.Do("send Canvas ClickBuilding TavernPrefab", "send " + T + " ClickVisitingHero 1", "send " + P + " ClickRecruit", "wait 2",
                "send " + T + " ClickVisitingHero 2", "send " + P + " ClickRecruit", "wait 2", "send " + T + " Close", "wait 2");
            HeroData h = PrimaryData.hero1;
            // The weapon reference is kept to check the same object returns.
            Item weapon = h.weapon;
            string panel = Game.Do("send Canvas ClickHero 1", "show");
            Assert.Contains(P + "/Frame/StatPanel/txtStrength: Strength: " + h.Strength().StringVersionC(), panel);
            Assert.Contains(P + "/Frame/StatPanel/AttDefPanel/txtAttack: ATK: ", panel);
            Assert.Contains(P + "/Frame/SkillsPanel/SkillA/txtSkillA: " + h.Skill.skillname, panel);

            Game.Do("send " + P + " ClickNameChange", "set " + P + "/Frame/InputField Bob", "send " + P + " ConfirmNameChange");
            Assert.Equal("Bob", h.characterName);
            // RemoveAll moves the weapon back into the inventory.
            Game.Do("send " + P + " RemoveAll");
            Assert.Null(h.weapon);
            Assert.Contains(weapon, InventoryScript.inventory);
            Assert.Contains("ListItemPrefab(Clone)/Text: " + weapon.ListFormattedName(), Game.Do("send " + P + " ClickEquip", "show"));
            // AutoEquip 4 fills the armor slot.
            Game.Do("send " + P + "/CharEquipPanel/ItemListPrefab/List/Grid/ListItemPrefab(Clone) ClickItem", "send " + P + " AutoEquip 4");
            Assert.Same(weapon, h.weapon);
            Assert.NotNull(h.armor);
            // Paging an empty accessory list prints no error.
            Assert.DoesNotContain("error:", Game.Do("send " + P + " ClickEquipAccessories", "send " + P + "/CharEquipPanel/ItemListPrefab ClickLeft")); // an empty list pages

            Game.Do("send " + P + " ClickAI", "send Canvas/AIPrefab(Clone) TogglePotion");
            Assert.Equal(AIScript.POTION_FREQ_50, h.ai.potionFrequency);
            // Closing takes a wait before the AI prefab is gone; reopening must bring it back.
            Game.Do("send Canvas/AIPrefab(Clone) ClickClose", "wait 2");
            Assert.Null(GameObject.Find("Canvas/AIPrefab(Clone)"));
            Game.Do("send " + P + " ClickAI");
            Assert.NotNull(GameObject.Find("Canvas/AIPrefab(Clone)"));
            Game.Do("send Canvas/AIPrefab(Clone) ClickClose", "wait 2");
            Assert.Contains(P + "/Frame/txtCharacterName: " + PrimaryData.hero2.characterName, Game.Do("send " + P + " ClickRight", "wait 2", "show"));
            // Releasing the hero shown, the second, leaves hero2 empty until a tavern bed adds one
            // back.
            Game.Do("send " + P + " ClickReturnRelease", "wait 2");
            Assert.Null(PrimaryData.hero2);
            Game.Do("send Canvas ClickBuilding TavernPrefab", "send " + T + "/Frame/OwnedHeroPanel/Grid/TavernBedPrefab(Clone)[1] Click", "send " + P + " ClickAddToParty", "wait 2");
            Assert.NotNull(PrimaryData.hero2);
        }, () =>
        {
            // Only a fresh start here; the name and potion setting come from the first step's
            // data.
            Game.Do("send Canvas ClickPlay");
            Assert.Equal("Bob", PrimaryData.hero1.characterName);
            Assert.Equal(AIScript.POTION_FREQ_50, PrimaryData.hero1.ai.potionFrequency);
        } });
    }
}
