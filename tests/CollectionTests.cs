/*
 * Records 150 Troll kills, a found Broadsword and an unlocked Soldier, then walks the Collection
 * screen's enemy, item and hero tabs, reading names and the side panel from the printout. Entries
 * with no record show as "???".
 */
using Xunit;

public class CollectionTests
{
    const string C = "Canvas/CollectionPrefab(Clone)";
    const string V = C + "/CarouselPanel/ScrollPanel/\"Scroll View\"";

    // what the collection holds is named, the rest is "???"; scrolling selects an entry for the side panel
    [Fact]
    public void TabsListWhatTheCollectionHoldsAndThePanelShowsTheSelectedEntry()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            // 150 kills are what the panel later reports as Defeated: 150 and Rank C, next at 500.
            for (int i = 0; i < 150; i++) CollectionData.AddCollectionObject(CollectionData.ENEMY_KILLED, "Troll");
            CollectionData.AddCollectionObject(CollectionData.ITEM_FOUND, "Broadsword");
            PrimaryData.unlockedHeroClasses.Add(HeroData.CLASS_SOLDIER);
            PrimaryData.unlockedHeroLevels.Add(12);

            string s = Game.Do("send Canvas ClickCollection", $"send {C} ClickEnemies", "show");
            Assert.Contains("Viewport/ItemSlime/Name: ???", s);
            Assert.Contains("Viewport/ItemTroll/Name: Troll", s);
            Assert.Contains("InfoPanel/Name: ???", s);
            // Setting the scroll view's value moves the selection from the unseen first entry,
            // shown as ???, to Troll.
            s = Game.Do($"set {V} {1 / 39f}", "show");
            Assert.Contains("InfoPanel/Name: Troll", s);
            Assert.Contains("InfoPanel/NumDefeated: Defeated: 150", s);
            Assert.Contains("InfoPanel/Mastery: Mastery: Rank C (Next at 500 kills)", s);

            s = Game.Do($"send {C} ClickItems", $"set {V} {1 / 97f}", "show");
            Assert.Contains("ItemBroadsword#Weapon/Name: Broadsword", s);
            Assert.Contains("InfoPanel/Name: Broadsword", s);

            s = Game.Do($"send {C} ClickHeroes", "show");
            Assert.Contains("Viewport/Item1/Name: Soldier", s);
            Assert.Contains("Viewport/Item2/Name: ???", s);
            Assert.Contains("Hero Achievement Stat Bonuses", Game.Do($"send {C} ClickHeroTotals", "show"));
            // The screen closes only after a wait past one second.
            Assert.DoesNotContain(C, Game.Do($"send {C} ClickClose", "wait 1.1", "show"));
        });
    }
}
