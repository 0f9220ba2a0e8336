/// <summary>
/// Each enum mirrors constants from another type, so a member casts to the same int as its source
/// constant. Those constants must be compile-time ints, or these declarations do not build.
/// </summary>
public class Enums
{
    public enum Locations
    {
        DungeonForest = Level.FOREST2,
        DungeonGraveyard = Level.GRAVEYARD,
        DungeonFactory = Level.FACTORY,
        DungeonMushroom = Level.MUSHROOM,
        DungeonVolcano = Level.VOLCANO,
        DungeonLake = Level.LAKE,
        DungeonCastle = Level.CASTLE
    }

    public enum SubBossLocations
    {
        DungeonForest = Level.FOREST_SUBBOSS,
        DungeonForest2 = Level.FOREST_SUBBOSS_2,
        DungeonGraveyard = Level.GRAVEYARD_SUBBOSS,
        DungeonGraveyard2 = Level.GRAVEYARD_SUBBOSS_2,
        DungeonFactory = Level.FACTORY_SUBBOSS,
        DungeonFactory2 = Level.FACTORY_SUBBOSS_2,
        DungeonMushroom = Level.MUSHROOM_SUBBOSS,
        DungeonMushroom2 = Level.MUSHROOM_SUBBOSS_2,
        DungeonVolcano = Level.VOLCANO_SUBBOSS,
        DungeonVolcano2 = Level.VOLCANO_SUBBOSS_2,
        DungeonLake = Level.LAKE_SUBBOSS,
        DungeonLake2 = Level.LAKE_SUBBOSS_2
    }

    public enum CollectionTypes
    {
        Item = CollectionData.ITEM_FOUND
    }

    public enum GoldChecks
    {
        Gold = AccoladesScript.GOLD
    }
}
