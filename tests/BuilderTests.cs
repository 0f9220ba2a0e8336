using System;
using UnityEngine;
using Xunit;

public class BuilderTests
{
    const string Builder = "Canvas/BuilderPrefab(Clone)", MapButton = "Canvas/ScrollRect/Background/WeaponShopButton";

    // the weapon shop costs 250 GP; the skip hurries the 14 s build x3, then setTownMap shows the shop on the map
    [Fact]
    public void BuilderBuildsTheWeaponShopOnTheMap()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false; // past the tutorial
            Game.Do("send Canvas ClickBuilding BuilderPrefab", "send " + Builder + " ClickBuild WeaponShop");
            // A new game's 500 gold minus the 250 GP shop leaves 250.
            Assert.Equal(250, PrimaryData._gold.toDouble());
            Assert.Equal(1, BuilderScript.WeaponShopLevel);
            // The skipped build takes 14 s / 3 ≈ 4.7 s. At 4 s the map button must still be
            // absent, and at 5 s it shows.
            Game.Do("send Canvas/BuildingAnimationPrefab(Clone) Click", "wait 4");
            // Engine.At throws when the path does not exist.
            Assert.Throws<Exception>(() => Engine.At(MapButton));
            Game.Do("wait 1");
            Assert.True(Engine.At(MapButton).activeSelf);
        });
    }

    // too little gold builds nothing; Build All builds what the gold affords; the right arrow shows tier 2
    [Fact]
    public void TooLittleGoldIsRefusedAndBuildAllBuildsWhatItAffords()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            PrimaryData._gold = new IdleNumber(100);
            Game.Do("send Canvas ClickBuilding BuilderPrefab", "send " + Builder + " ClickBuild WeaponShop");
            Assert.Equal(100, PrimaryData._gold.toDouble());
            Assert.Equal(0, BuilderScript.WeaponShopLevel);
            Assert.Throws<Exception>(() => Engine.At("Canvas/BuildingAnimationPrefab(Clone)"));
            Game.Do("send " + Builder + " ClickBuildAll"); // builds nothing and leaves Build All working
            Assert.Equal(100, PrimaryData._gold.toDouble());

            // 750 − 700 pays for the weapon, armor and potion shops. The 50 left is too little for
            // the accessory shop, which stays at 0.
            PrimaryData._gold = new IdleNumber(750);
            Game.Do("send " + Builder + " ClickBuildAll", "send " + Builder + " ClickRight");
            Assert.Equal(50, PrimaryData._gold.toDouble());
            Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { BuilderScript.WeaponShopLevel, BuilderScript.ArmorShopLevel, BuilderScript.PotionShopLevel, BuilderScript.AccessoryShopLevel });
            Assert.True(Engine.At(Builder + "/SubFrame2").activeSelf);
            Assert.False(Engine.At(Builder + "/SubFrame").activeSelf);
        });
    }

    // Build All's label shows all it charges, the Training Grounds too
    [Fact]
    public void BuildAllShowsWhatItCharges()
    {
        Game.Run(() =>
        {
            Game.Do("send Canvas ClickPlay");
            TownScript.clickBlocked = false;
            PrimaryData._gold = new IdleNumber(28700d); // tier 1 to the Blacksmith, and the Training Grounds
            // 28700 is labelled "28.7k GP", the full sum Build All will charge.
            Assert.Contains(Builder + "/SubFrame/BuildAllButton/Text: 28.7k GP", Game.Do("send Canvas ClickBuilding BuilderPrefab", "show"));
            Game.Do("send " + Builder + " ClickBuildAll");
            Assert.Equal(0, PrimaryData._gold.toDouble());
            Assert.Equal(1, BuilderScript.TrainingLevel);
        });
    }
}
