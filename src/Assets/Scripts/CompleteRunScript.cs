/*
 * Runs the end-of-run results panel. Start undoes battle-only hero changes, takes the guest hire
 * fee, turns run XP into levels and auto-sells loot. It then adds run gold, gems, other run
 * currencies and items to the player's totals, saves, and shows what was earned. The first
 * CompleteRun click shows a second screen with the kept loot and an ad or gold boost offer, and
 * the second click loads scene 1. SetNextAreaButton, given the level just finished, picks
 * nextAreaTarget and turns on the auto-travel countdown; ClickNextArea then opens a travel overlay
 * that Update times until scene 2 loads. The traveling flag is shared state: once set, it blocks
 * CompleteRun and repeat ClickNextArea calls.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the results panel and reaches every widget through transform.Find on a named child, so
/// renaming or removing a child in the scene turns the matching lookup into a null reference.
/// </summary>
public class CompleteRunScript : MonoBehaviour
{
    /// <summary>
    /// Starts at 1. The first CompleteRun click makes it 2 and shows the loot screen; the second
    /// makes it 3 and leaves the scene.
    /// </summary>
    public int screenNumber = 1; // which screen on the Complete Run scene is currently visible
    /// <summary>
    /// Field initializers run when the component is created, before Start. Start later replaces
    /// PrimaryData._currentRunGold with a new IdleNumber after the guest fee, so this keeps the
    /// gold total from before the fee. SetGoldText compares against it to show the fee line.
    /// </summary>
    IdleNumber originalGold = new IdleNumber(PrimaryData._currentRunGold);
    /// <summary>
    /// Written only by SetNextAreaButton. ClickNextArea reads it to choose the travel caption and
    /// to pass an area name to MapScript.
    /// </summary>
    private int nextAreaTarget = 1; // dungeon # to go to

    // for traveling animation
    private const float TRAVEL_1 = 1.5f;
    private const float TRAVEL_2 = 2.5f;
    private const float TRAVEL_3 = 3.5f;
    /// <summary>
    /// Seconds of travel after which Update loads scene 2. TRAVEL_1 to TRAVEL_3 are earlier points
    /// that each add one dot to the travel caption.
    /// </summary>
    private const float TRAVEL_4 = 6f;
    /// <summary>
    /// Length in seconds of the auto next-area countdown that Update runs while travel has not
    /// started.
    /// </summary>
    private const float AUTO_NEXT = 10f;
    /// <summary>
    /// Set by ClickNextArea and never cleared, because the scene is left when travel ends. While
    /// true, Update runs only the travel timer and both click handlers return at once.
    /// </summary>
    private bool traveling;
    /// <summary>
    /// Travel time in seconds, sped up while TravelScript.clicked is true. It is compared against
    /// the TRAVEL_ constants.
    /// </summary>
    private float secondsTraveled;
    /// <summary>
    /// Time counted toward AUTO_NEXT. It only grows while auto next-area is on, not cancelled and
    /// nextAreaActive.
    /// </summary>
    private float secondsForAuto;
    /// <summary>
    /// Starts at 4 so the 'below 3' check in Update is idle until ClickAd sets it to 0. Three
    /// seconds after that, the Complete Run button is shown again.
    /// </summary>
    float secondsSinceAdClick = 4;
    /// <summary>
    /// Set by ClickCancelAuto. It stops the auto countdown for the rest of this scene.
    /// </summary>
    bool autoCanceled;
    /// <summary>
    /// Travel caption phase: 0 to 2 each wait for the next TRAVEL_ threshold and add a dot, and 3
    /// waits for TRAVEL_4 and loads the scene.
    /// </summary>
    int state;
    /// <summary>
    /// Overlay made in ClickNextArea. Update writes the dots into its "Text (1)" child.
    /// </summary>
    GameObject travelPrefab;

    // Next Area logic
    bool nextAreaActive;


    /// <summary>
    /// Starts travel to nextAreaTarget. It refreshes heroes, plays revive animations, builds the
    /// overlay, sets its caption and tells MapScript where to go. The scene change happens later in
    /// Update. Both the Next Area button and the auto countdown in Update call it.
    /// </summary>
    public void ClickNextArea()
    {
        // Stops a second overlay and music restart when the button is clicked after the countdown
        // (or a second click) has already started travel.
        if (traveling)
            return;

        // Every hero in the roster is refreshed before travel, whether or not they fought in this
        // run.
        foreach (HeroData data in PrimaryData.HeroList())
        {
            data.Refresh();
        }

        // Heroes still dead from the battle get the "Revive" trigger on their Animator, so the
        // battle sprites show them back up during travel.
        foreach (HeroScript script in Battle.heroes)
        {
            if (!script.heroData.IsAlive())
            {
                script.transform.GetComponent<Animator>().SetTrigger("Revive");
            }
        }

        // Setting this first makes Update switch from the auto countdown to the travel timer on
        // the next frame.
        traveling = true;
        // Builds the overlay from the Resources asset "travelingPrefab". The cast assumes the
        // asset loads as a GameObject.
        travelPrefab = (GameObject)GameObject.Instantiate(Resources.Load("travelingPrefab"));
        // Passing false for worldPositionStays keeps the prefab's own local layout relative to the
        // Canvas instead of its world position.
        travelPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
        SoundEffectScript.PlayMusic("galloping journey sound");
        // Picks the caption from the target number. A target with no case here (for example 17 or
        // 19) leaves the prefab's own text unchanged; travel still starts.
        switch (nextAreaTarget)
        {
            #region Forest
            case 1:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to Figaro Forest";
                break;
            case 2:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Beast";
                break;
            case 3:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Beast";
                break;
            #endregion
            #region Graveyard
            case 4:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Graveyards";
                break;
            case 5:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Undead";
                break;
            case 6:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Undead";
                break;
            #endregion
            #region Factory
            case 7:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Factory Caves";
                break;
            case 8:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Machine";
                break;
            case 9:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Machine";
                break;
            #endregion
            #region Mushroom
            case 10:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Magic Realm";
                break;
            case 11:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Magical Being";
                break;
            case 12:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Magical Being";
                break;
            #endregion
            #region Volcano
            case 13:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to Mount Firax";
                break;
            case 14:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Demon";
                break;
            case 15:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Demon";
                break;
            #endregion
            #region Lake
            case 18:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Depths";
                break;
            case 21:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Sea Monster";
                break;
            case 22:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to face the Sea Monster";
                break;
            case 16:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to hunt the Dragon";
                break;
            #endregion
            case 20:
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to Storm the Castle";
                break;
        }

        // The map scene reads these statics after the load in Update. Every travel starts at level
        // 1 of the chosen area.
        MapScript.target = StableScript.AreaMapName(nextAreaTarget);
        MapScript.targetLevel = 1;
        MapScript.SetTravelingAnimation(travelPrefab);
        // traveling finishes in Update
    }

    /// <summary>
    /// Button handler that moves the results panel forward one screen. From screen 1 it shows the
    /// loot lists, the next-area button and the ad or gold boost, and from screen 2 it loads scene
    /// 1. Rewards were already added and saved in Start, so this only adds the optional gold boost
    /// on top.
    /// </summary>
    public void CompleteRun()
    {
        if (traveling)
            return;

        // Hidden on every click. On screen 2 it may be turned back on below if an ad is ready.
        transform.Find("AdButton").gameObject.SetActive(false);

        // Example: first click 1 -> 2 runs the else branch; second click 2 -> 3 leaves the scene.
        screenNumber += 1;
        if (screenNumber == 3)
        {
            // Before leaving, the stored load time is moved forward by the seconds spent in this
            // scene, so the next scene's clock carries on from the real time.
            PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
            SceneManager.LoadScene(1);
        }
        else
        {
            // Shows the Complete Run button's caption for screen 2.
            transform.Find("CompleteRunButton").transform.Find("Text").gameObject.SetActive(true);

            // Needs both a chosen target from SetNextAreaButton and highestDimension above 1. The
            // auto countdown in Update checks nextAreaActive but not highestDimension.
            if (nextAreaActive && PrimaryData.highestDimension > 1)
                transform.Find("NextAreaButton").gameObject.SetActive(true);

            // The ad offer needs a ready ad, at least 2 run gold, and no purchased gold boost. The
            // run gold checked here is the value after the fee and auto-sell changes made in
            // Start.
            if (AdScript.AdReady() && PrimaryData._currentRunGold != null && PrimaryData._currentRunGold.IsGreaterThanOrEqualTo(2) && !Settings.GoldBoostPurchased)
            {
                transform.Find("AdButton").gameObject.SetActive(true);
            }
            else if (Settings.GoldBoostPurchased && PrimaryData._currentRunGold != null && PrimaryData._currentRunGold.IsGreaterThanOrEqualTo(2))
            {
                // Buyers of the gold boost get the bonus at once. Start already added the run gold
                // to PrimaryData._gold once, so adding it again here doubles the reward.
                TextScript.ShowTempLabel("GOLD BOOST!  +100% GP Rewarded!", 3);
                // Example: 500 run gold. Start added 500; this adds another 500 to _gold and to
                // the GP-earned stat.
                PrimaryData._gold.AddNumber(new IdleNumber(PrimaryData._currentRunGold.toDouble()));
                Stats.totalGPEarned += PrimaryData._currentRunGold.toDouble();
                AccoladesScript.AchievementCheck((int)Enums.GoldChecks.Gold);
                // Doubles the run gold only so SetGoldText shows the total. In the example above
                // the label becomes "+1000 GP". With 1000 above the pre-fee originalGold, the fee
                // line is no longer shown.
                PrimaryData._currentRunGold.MultiplyBy(2f);
                SetGoldText();
            }

            // The four hero XP panels from screen 1 are hidden so the chest lists take their
            // place.
            transform.Find("PRH1").gameObject.SetActive(false);
            transform.Find("PRH2").gameObject.SetActive(false);
            transform.Find("PRH3").gameObject.SetActive(false);
            transform.Find("PRH4").gameObject.SetActive(false);

            // display items


            if (PrimaryData.currentRunCommon != null && PrimaryData.currentRunCommon.Count > 0)
            {
                // A chest widget only appears when its list has items. The count label uses the
                // full list, while the item view gets the subset filtered below.
                transform.Find("ChestCommon").gameObject.SetActive(true);
                transform.Find("ChestCommon").transform.Find("Text").transform.GetComponent<Text>().text = "x" + PrimaryData.currentRunCommon.Count;
                ItemListScript itemList = transform.Find("ChestCommon").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
                List<Item> items = new List<Item>();
                foreach (Item item in PrimaryData.currentRunCommon)
                {
                    // Keeps an item for display when common auto-sell is off, when its bonusLevel
                    // meets a threshold of 1 or more, when it is a consumable or tablet, or when
                    // it matches a loot keyword. Items Start sold are no longer in the list.
                    if (!Settings.AutoSell || (item.bonusLevel >= Settings.AutoSellNumber && Settings.AutoSellNumber >= 1) || item.type == Item.CONSUMABLE || item.type == Item.TABLET || Settings.ItemMatchesLootKeyword(item))
                        items.Add(item);
                }
                // The filtered list replaces the chest's item view content.
                itemList.SetInventory(items, 0, null);
            }

            if (PrimaryData.currentRunRare != null && PrimaryData.currentRunRare.Count > 0)
            {
                // Same layout as the common chest, but filtered by the rare auto-sell switch and
                // threshold.
                transform.Find("ChestRare").gameObject.SetActive(true);
                transform.Find("ChestRare").transform.Find("Text").transform.GetComponent<Text>().text = "x" + PrimaryData.currentRunRare.Count;
                ItemListScript itemList = transform.Find("ChestRare").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
                List<Item> items = new List<Item>();
                foreach (Item item in PrimaryData.currentRunRare)
                {
                    // Example: AutoSellRare on, AutoSellRareNumber 3. A bonusLevel 4 item is
                    // shown, a bonusLevel 2 item is not, unless it is a tablet, consumable or
                    // keyword match.
                    if (!Settings.AutoSellRare || (item.bonusLevel >= Settings.AutoSellRareNumber && Settings.AutoSellRareNumber >= 1) || item.type == Item.TABLET || item.type == Item.CONSUMABLE || Settings.ItemMatchesLootKeyword(item))
                        items.Add(item);
                }
                itemList.SetInventory(items, 0, null);
            }

            if (PrimaryData.CurrentRunLegendary != null && PrimaryData.CurrentRunLegendary.Count > 0)
            {
                // Legendary chest, filtered by the legendary auto-sell switch and threshold.
                transform.Find("ChestLegendary").gameObject.SetActive(true);
                transform.Find("ChestLegendary").transform.Find("Text").transform.GetComponent<Text>().text = "x" + PrimaryData.CurrentRunLegendary.Count;
                ItemListScript itemList = transform.Find("ChestLegendary").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
                List<Item> items = new List<Item>();
                foreach (Item item in PrimaryData.CurrentRunLegendary)
                {
                    if (!Settings.AutoSellLegendary || (item.bonusLevel >= Settings.AutoSellLegendaryNumber && Settings.AutoSellLegendaryNumber >= 1) || item.type == Item.TABLET || item.type == Item.CONSUMABLE || Settings.ItemMatchesLootKeyword(item))
                        items.Add(item);
                }
                itemList.SetInventory(items, 0, null);
            }

            if (PrimaryData.CurrentRunEpic != null && PrimaryData.CurrentRunEpic.Count > 0)
            {
                // Epic chest. Its filter also keeps gemstones, and reads the legendary switch and
                // threshold together with the common threshold.
                transform.Find("ChestEpic").gameObject.SetActive(true);
                transform.Find("ChestEpic").transform.Find("Text").transform.GetComponent<Text>().text = "x" + PrimaryData.CurrentRunEpic.Count;
                ItemListScript itemList = transform.Find("ChestEpic").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
                List<Item> items = new List<Item>();
                foreach (Item item in PrimaryData.CurrentRunEpic)
                {
                    if (!Settings.AutoSellLegendary || (item.bonusLevel >= Settings.AutoSellLegendaryNumber && Settings.AutoSellNumber >= 1) || item.type == Item.TABLET || item.type == Item.CONSUMABLE || item.type == Item.GEMSTONE || Settings.ItemMatchesLootKeyword(item))
                        items.Add(item);
                }
                itemList.SetInventory(items, 0, null);
            }


            // The Animator on this panel moves to the second screen through this trigger.
            transform.GetComponent<Animator>().SetTrigger("Screen2");
        }
    }

    /// <summary>
    /// Turns on the gold icon and label and writes the run gold into it, with a fee breakdown when
    /// the run gold is lower than originalGold. Start calls it after the fee and auto-sell, and
    /// CompleteRun calls it again after the gold boost.
    /// </summary>
    public void SetGoldText()
    {
        transform.Find("Image").gameObject.SetActive(true);
        transform.Find("TextGold").gameObject.SetActive(true);
        // Default form, used when run gold did not drop below the pre-fee amount. Auto-sell
        // proceeds can cover the fee and hide the breakdown.
        string text = "+" + PrimaryData._currentRunGold.StringVersionC() + " GP";

        // Example: originalGold 1000, two guests take 20% to 800, and auto-sell adds 50 to make
        // 850. The label reads "1000 GP", "-150 (FEE)", "+850 GP"; the fee line is net of
        // auto-sell income.
        if (originalGold.toDouble() > PrimaryData._currentRunGold.toDouble())
            text = originalGold.StringVersionC() + " GP\n-" + new IdleNumber(originalGold.toDouble() - PrimaryData._currentRunGold.toDouble()).StringVersionC() + " (FEE)\n+" + PrimaryData._currentRunGold.StringVersionC() + " GP";

        transform.Find("TextGold").gameObject.transform.GetComponent<Text>().text = text;
    }

    // ad button has been clicked
    public void ClickAd()
    {
        // Readiness is checked again at click time, since the ad may have become unavailable after
        // the button was shown.
        if (AdScript.AdReady())
        {
            // The Complete Run button is hidden while the ad plays so the scene cannot be left
            // before the reward arrives. Update shows it again 3 seconds later.
            transform.Find("CompleteRunButton").gameObject.SetActive(false);
            // Starts the 3-second timer in Update that brings the Complete Run button back.
            secondsSinceAdClick = 0;
            // The "BattleGold" ad is run by the AdScript on this same object, and this panel's
            // GameObject is passed to it.
            transform.GetComponent<AdScript>().ShowAd("BattleGold", gameObject);
        }
        else
        {
            // No ad: a short notice, and the button is hidden below in both cases.
            TextScript.ShowTempLabel("Sorry, but no ad is available!", 1.25f);
        }
        // Hidden in both branches, so the ad can be taken only once per results screen.
        transform.Find("AdButton").gameObject.SetActive(false);
    }

    /// <summary>
    /// Called with the level just finished and whether the party was wiped out. It sets the Next
    /// Area button caption and nextAreaTarget, and nextAreaActive, which enables both the button on
    /// screen 2 and the auto countdown. A wipe, levels 16 and 17, and any level without a case
    /// leave nextAreaActive false.
    /// </summary>
    public void SetNextAreaButton(int level, bool allDead)
    {
        // The countdown label is turned on first and hidden again below for the cases with no
        // target.
        if (Settings.AutoNextArea)
            transform.Find("AutoText").gameObject.SetActive(true);

        // Looked up before the early return, but only written when a target is chosen.
        Text text = transform.Find("NextAreaButton").transform.Find("Text").transform.GetComponent<Text>();

        // A wipe or level 16 or 17 returns before nextAreaActive is set, so no button and no
        // auto-travel.
        if (allDead || level == 17 || level == 16)
        {
            transform.Find("AutoText").gameObject.SetActive(false);
            return;
        }

        // Set before the switch; the default case sets it back to false for levels with no rule.
        nextAreaActive = true;

        // Each area has the same three cases. From the main dungeon, go to the first unbeaten
        // sub-boss, or else to the next area. From one sub-boss, go to the other sub-boss when it
        // is still unbeaten (the first sub-boss also needs a level threshold for this). Otherwise
        // go to the next area once the area's highest level reaches its base plus
        // Level.DimensionLevelCountAddition(), and if not, back to the same dungeon.
        switch (level)
        {
            #region Forest
            // Sub-boss 1 is offered before sub-boss 2. Neither check looks at how far the forest
            // has been cleared.
            case (int)Enums.Locations.DungeonForest:
                if (!PrimaryData.forestSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonForest;
                }
                else if (!PrimaryData.forestSubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonForest2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonGraveyard;
                }
                break;
            // Example: forestSubBossBeaten2 false and highestForestLevel 5. The first test fails
            // (5 < 7), the second fails unless 5 reaches 11 plus the dimension addition, so the
            // target is the forest again.
            case (int)Enums.SubBossLocations.DungeonForest:
                if (!PrimaryData.forestSubBossBeaten2 && PrimaryData.highestForestLevel >= 7)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonForest2;
                }
                else if (PrimaryData.highestForestLevel >= 11 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonGraveyard;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonForest;
                }
                break;
            // After sub-boss 2 the other sub-boss is offered with no level threshold. This differs
            // from the sub-boss 1 case, which needs level 7.
            case (int)Enums.SubBossLocations.DungeonForest2:
                if (!PrimaryData.forestSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonForest;
                }
                else if (PrimaryData.highestForestLevel >= 11 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonGraveyard;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonForest;
                }
                break;
            #endregion
            #region Graveyard
            // Graveyard main dungeon: same pattern, with the factory as the next area.
            case (int)Enums.Locations.DungeonGraveyard:
                if (!PrimaryData.graveyardSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonGraveyard;
                }
                else if (!PrimaryData.graveyardSubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonGraveyard2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonFactory;
                }
                break;
            // Graveyard sub-boss 1 uses the same 7 and 11 thresholds as the forest, and also
            // checks forest progress below.
            case (int)Enums.SubBossLocations.DungeonGraveyard:
                if (!PrimaryData.graveyardSubBossBeaten2 && PrimaryData.highestGraveyardLevel >= 7)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonGraveyard2;
                }
                else if (PrimaryData.highestGraveyardLevel >= 11 + Level.DimensionLevelCountAddition())
                {
                    // The factory is offered only when highestForestLevel has reached
                    // Level.TotalLevels(1). Otherwise the button sends the player back to the
                    // forest.
                    if (PrimaryData.highestForestLevel >= Level.TotalLevels(1))
                    {
                        text.text = "Next Area";
                        nextAreaTarget = (int)Enums.Locations.DungeonFactory;
                    }
                    else
                    {
                        text.text = "Next Area";
                        nextAreaTarget = (int)Enums.Locations.DungeonForest;
                    }
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonGraveyard;
                }
                break;
            case (int)Enums.SubBossLocations.DungeonGraveyard2:
                if (!PrimaryData.graveyardSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonGraveyard;
                }
                else if (PrimaryData.highestGraveyardLevel >= 11 + Level.DimensionLevelCountAddition())
                {
                    // Same forest requirement as the sub-boss 1 case above.
                    if (PrimaryData.highestForestLevel >= Level.TotalLevels(1))
                    {
                        text.text = "Next Area";
                        nextAreaTarget = (int)Enums.Locations.DungeonFactory;
                    }
                    else
                    {
                        text.text = "Next Area";
                        nextAreaTarget = (int)Enums.Locations.DungeonForest;
                    }
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonGraveyard;
                }
                break;
            #endregion
            #region Factory
            // Factory main dungeon: same pattern, with the mushroom area as the next area.
            case (int)Enums.Locations.DungeonFactory:
                if (!PrimaryData.factorySubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonFactory;
                }
                else if (!PrimaryData.factorySubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonFactory2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonMushroom;
                }
                break;
            // Factory thresholds differ: sub-boss 2 after level 8, next area at 16 plus the
            // dimension addition.
            case (int)Enums.SubBossLocations.DungeonFactory:
                if (!PrimaryData.factorySubBossBeaten2 && PrimaryData.highestFactoryLevel >= 8)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonFactory2;
                }
                else if (PrimaryData.highestFactoryLevel >= 16 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonMushroom;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonFactory;
                }
                break;
            case (int)Enums.SubBossLocations.DungeonFactory2:
                if (!PrimaryData.factorySubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonFactory;
                }
                else if (PrimaryData.highestFactoryLevel >= 16 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonMushroom;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonFactory;
                }
                break;
            #endregion
            #region Mushroom
            // Mushroom main dungeon: same pattern, with the volcano as the next area.
            case (int)Enums.Locations.DungeonMushroom:
                if (!PrimaryData.mushroomSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonMushroom;
                }
                else if (!PrimaryData.mushroomSubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonMushroom2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonVolcano;
                }
                break;
            // Mushroom thresholds: sub-boss 2 after level 11, next area at 21 plus the dimension
            // addition.
            case (int)Enums.SubBossLocations.DungeonMushroom:
                if (!PrimaryData.mushroomSubBossBeaten2 && PrimaryData.highestMushroomLevel >= 11)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonMushroom2;
                }
                else if (PrimaryData.highestMushroomLevel >= 21 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonVolcano;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonMushroom;
                }
                break;
            case (int)Enums.SubBossLocations.DungeonMushroom2:
                if (!PrimaryData.mushroomSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonMushroom;
                }
                else if (PrimaryData.highestMushroomLevel >= 21 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonVolcano;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonMushroom;
                }
                break;
            #endregion
            #region Volcano
            // Volcano main dungeon: same pattern, with the lake as the next area.
            case (int)Enums.Locations.DungeonVolcano:
                if (!PrimaryData.volcanoSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonVolcano;
                }
                else if (!PrimaryData.volcanoSubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonVolcano2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonLake;
                }
                break;
            // Volcano thresholds: sub-boss 2 after level 11, next area at 26 plus the dimension
            // addition.
            case (int)Enums.SubBossLocations.DungeonVolcano:
                if (!PrimaryData.volcanoSubBossBeaten2 && PrimaryData.highestVolcanoLevel >= 11)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonVolcano2;
                }
                else if (PrimaryData.highestVolcanoLevel >= 26 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonLake;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonVolcano;
                }
                break;
            case (int)Enums.SubBossLocations.DungeonVolcano2:
                if (!PrimaryData.volcanoSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonVolcano;
                }
                else if (PrimaryData.highestVolcanoLevel >= 26 + Level.DimensionLevelCountAddition())
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonLake;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonVolcano;
                }
                break;
            #endregion
            #region Lake
            // Lake main dungeon: once both sub-bosses are beaten it offers the castle directly,
            // without the all-areas check the two sub-boss cases use.
            case (int)Enums.Locations.DungeonLake:
                if (!PrimaryData.lakeSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonLake;
                }
                else if (!PrimaryData.lakeSubBossBeaten2)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonLake2;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonCastle;
                }
                break;
            // Lake sub-boss 1: sub-boss 2 after lake level 11, and the castle only under the
            // combined condition below.
            case (int)Enums.SubBossLocations.DungeonLake:
                if (!PrimaryData.lakeSubBossBeaten2 && PrimaryData.highestLakeLevel >= 11)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonLake2;
                }
                else if (PrimaryData.highestLakeLevel >= 26 + Level.DimensionLevelCountAddition() && PrimaryData.lakeSubBossBeaten2 && PrimaryData.highestGraveyardLevel > Level.TotalLevels(4) && PrimaryData.highestFactoryLevel > Level.TotalLevels(7) && PrimaryData.highestMushroomLevel > Level.TotalLevels(10) && PrimaryData.highestVolcanoLevel > Level.TotalLevels(13) && PrimaryData.highestForestLevel > Level.TotalLevels(1))
                {
                    // The castle needs lake level 26 plus the dimension addition, lake sub-boss 2
                    // beaten, and every earlier area's highest level strictly above
                    // Level.TotalLevels with the numbers 4, 7, 10, 13 and 1. Missing any one of
                    // these sends the player back to the lake.
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonCastle;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonLake;
                }
                break;
            case (int)Enums.SubBossLocations.DungeonLake2:
                if (!PrimaryData.lakeSubBossBeaten)
                {
                    text.text = "Sub-Boss";
                    nextAreaTarget = (int)Enums.SubBossLocations.DungeonLake;
                }
                else if (PrimaryData.highestLakeLevel >= 26 + Level.DimensionLevelCountAddition() && PrimaryData.highestGraveyardLevel > Level.TotalLevels(4) && PrimaryData.highestFactoryLevel > Level.TotalLevels(7) && PrimaryData.highestMushroomLevel > Level.TotalLevels(10) && PrimaryData.highestVolcanoLevel > Level.TotalLevels(13) && PrimaryData.highestForestLevel > Level.TotalLevels(1))
                {
                    // Same castle condition as above, without the separate sub-boss 2 flag, since
                    // this branch is reached from sub-boss 2.
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonCastle;
                }
                else
                {
                    text.text = "Next Area";
                    nextAreaTarget = (int)Enums.Locations.DungeonLake;
                }
                break;
            #endregion
            // Levels with no rule, such as the castle or endless levels, give no target. The
            // earlier nextAreaActive = true is undone and the countdown label hidden.
            default:
                nextAreaActive = false;
                transform.Find("AutoText").gameObject.SetActive(false);
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Potion flags last one run, so they are cleared as soon as the results scene starts.
        PrimaryData.GoldPotion = false;
        PrimaryData.XPPotion = false;

        // Marks the player as out of battle before any rewards are added.
        PrimaryData.inBattle = false;
        // Endless dungeon runs also record their last-attempt data here.
        if (Level.level == Level.ENDLESSDUNGEON)
            EndlessDungeonScript.SetLastAttemptData();

        // Undoes battle-only changes on each battle hero: the status icon, and any active morph.
        foreach (HeroScript script in Battle.heroes)
        {
            script.RemoveStatusSymbol();

            // A turnsmorphed of -1 means not morphed. A value of 0 or more means the morph is
            // still in place and must be undone before stats are recalculated.
            if (script.turnsmorphed > -1)
            {
                script.turnsmorphed = -1;
                script.SetSprite(script.originalSprite);

                // The morphSkill fields hold the hero's own skills from before the morph. They go
                // back on the HeroData before setHeroObject and CalculateStats, so the stats are
                // rebuilt from the restored skills.
                script.heroData.Skill = script.morphSkillA;
                script.heroData.SkillB = script.morphSkillB;
                if (script.heroData.weapon != null)
                    script.SetWeapon(script.heroData.weapon.BattleImageName(), script.heroData.weapon.ImageName(), script.heroData.weapon.SpriteColor());

                // Only Skill is linked to the battle object again; SkillB is restored without this
                // call.
                script.heroData.Skill.setHeroObject(script);
                script.heroData.CalculateStats();
            }
        }

        // Results music starts right away; ClickNextArea later switches it to the travel sound.
        SoundEffectScript.PlayMusic("RunComplete");

        // The ad button is hidden at once when no ad is loaded, so screen 1 never offers one.
        if (!AdScript.AdReady())
            transform.Find("AdButton").gameObject.SetActive(false);

        // A static flag read elsewhere that records that a run has ended.
        RecruitmentBuildingScript.CompletedRun = true;

        #region Guest Hire Fee

        // Each guest (OneTimeHire) hero in the roster takes 10% of the run gold. Nothing caps the
        // total, so ten guests take all of it.
        double percent = 0;
        foreach (HeroData data in PrimaryData.HeroList())
        {
            if (data.OneTimeHire)
                percent += .1;
        }

        // Example: 1000 run gold with two guests gives percent 0.2 and a new IdleNumber of 800.
        // Assigning a new object leaves originalGold's pre-fee value for SetGoldText.
        PrimaryData._currentRunGold = new IdleNumber(PrimaryData._currentRunGold.toDouble() * (1 - percent));

        #endregion




        #region XP Stuff
        // update XP button data on screen and also get XP
        if (PrimaryData.hero1 == null)
        {
            // An empty party slot hides its whole panel.
            transform.Find("PRH1").gameObject.SetActive(false);
        }
        else
        {
            // Each hero panel needs at least three sprites, one for each animation frame image.
            transform.Find("PRH1").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[0];
            transform.Find("PRH1").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[1];
            transform.Find("PRH1").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[2];

            // Guests get no XP and their panel shows "GUEST" instead of a gain.
            if (PrimaryData.hero1.OneTimeHire)
            {
                transform.Find("PRH1").transform.Find("TextXP").transform.GetComponent<Text>().text = "GUEST";
            }
            else
            {
                transform.Find("PRH1").transform.Find("TextXP").transform.GetComponent<Text>().text = "+" + PrimaryData.hero1.currentRunXP.StringVersionC() + " XP";

                // update Hero with new XP
                PrimaryData.hero1.currentXP.AddNumber(PrimaryData.hero1.currentRunXP);
                // The starting level is saved so the label can show the whole jump, not just the
                // last step.
                Double tempLevel = PrimaryData.hero1.Level;
                // One pass per level gained. The loop ends only once LevelUp moves currentXP below
                // XPToLevel().
                while (PrimaryData.hero1.currentXP.IsGreaterThanOrEqualTo(PrimaryData.hero1.XPToLevel()))
                {
                    transform.Find("PRH1").transform.Find("LevelUpImage").gameObject.SetActive(true);
                    transform.Find("PRH1").transform.Find("TextLvlUp").gameObject.SetActive(true);
                    // Written on every pass, so it ends up showing the final jump. Example: a
                    // level 5 hero gaining two levels shows "Lv. 5 -> 6" and then "Lv. 5 -> 7".
                    transform.Find("PRH1").transform.Find("TextLvlUp").transform.GetComponent<Text>().text = "LVL UP!\nLv. " + tempLevel + " -> " + (PrimaryData.hero1.Level + 1);
                    PrimaryData.hero1.LevelUp(false, true, true);
                }
                // Stats are rebuilt once after all level-ups, and also when no level was gained.
                PrimaryData.hero1.CalculateStats();
            }
        }
        // Slots 2 to 4 repeat the slot 1 steps with their own PRH panel.
        if (PrimaryData.hero2 == null)
        {
            transform.Find("PRH2").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("PRH2").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[0];
            transform.Find("PRH2").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[1];
            transform.Find("PRH2").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[2];
            if (PrimaryData.hero2.OneTimeHire)
            {
                transform.Find("PRH2").transform.Find("TextXP").transform.GetComponent<Text>().text = "GUEST";
            }
            else
            {
                transform.Find("PRH2").transform.Find("TextXP").transform.GetComponent<Text>().text = "+" + PrimaryData.hero2.currentRunXP.StringVersionC() + " XP";

                // update Hero with new XP
                PrimaryData.hero2.currentXP.AddNumber(PrimaryData.hero2.currentRunXP);
                Double tempLevel = PrimaryData.hero2.Level;
                while (PrimaryData.hero2.currentXP.IsGreaterThanOrEqualTo(PrimaryData.hero2.XPToLevel()))
                {
                    transform.Find("PRH2").transform.Find("LevelUpImage").gameObject.SetActive(true);
                    transform.Find("PRH2").transform.Find("TextLvlUp").gameObject.SetActive(true);
                    transform.Find("PRH2").transform.Find("TextLvlUp").transform.GetComponent<Text>().text = "LVL UP!\nLv. " + tempLevel + " -> " + (PrimaryData.hero2.Level + 1);
                    PrimaryData.hero2.LevelUp(false, true, true);
                }
                PrimaryData.hero2.CalculateStats();
            }
        }
        if (PrimaryData.hero3 == null)
        {
            transform.Find("PRH3").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("PRH3").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[0];
            transform.Find("PRH3").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[1];
            transform.Find("PRH3").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[2];
            if (PrimaryData.hero3.OneTimeHire)
            {
                transform.Find("PRH3").transform.Find("TextXP").transform.GetComponent<Text>().text = "GUEST";
            }
            else
            {
                transform.Find("PRH3").transform.Find("TextXP").transform.GetComponent<Text>().text = "+" + PrimaryData.hero3.currentRunXP.StringVersionC() + " XP";

                // update Hero with new XP
                PrimaryData.hero3.currentXP.AddNumber(PrimaryData.hero3.currentRunXP);
                Double tempLevel = PrimaryData.hero3.Level;
                while (PrimaryData.hero3.currentXP.IsGreaterThanOrEqualTo(PrimaryData.hero3.XPToLevel()))
                {
                    transform.Find("PRH3").transform.Find("LevelUpImage").gameObject.SetActive(true);
                    transform.Find("PRH3").transform.Find("TextLvlUp").gameObject.SetActive(true);
                    transform.Find("PRH3").transform.Find("TextLvlUp").transform.GetComponent<Text>().text = "LVL UP!\nLv. " + tempLevel + " -> " + (PrimaryData.hero3.Level + 1);
                    PrimaryData.hero3.LevelUp(false, true, true);
                }
                PrimaryData.hero3.CalculateStats();
            }
        }
        if (PrimaryData.hero4 == null)
        {
            transform.Find("PRH4").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("PRH4").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[0];
            transform.Find("PRH4").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[1];
            transform.Find("PRH4").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[2];
            if (PrimaryData.hero4.OneTimeHire)
            {
                transform.Find("PRH4").transform.Find("TextXP").transform.GetComponent<Text>().text = "GUEST";
            }
            else
            {
                transform.Find("PRH4").transform.Find("TextXP").transform.GetComponent<Text>().text = "+" + PrimaryData.hero4.currentRunXP.StringVersionC() + " XP";

                // update Hero with new XP
                PrimaryData.hero4.currentXP.AddNumber(PrimaryData.hero4.currentRunXP);
                Double tempLevel = PrimaryData.hero4.Level;
                while (PrimaryData.hero4.currentXP.IsGreaterThanOrEqualTo(PrimaryData.hero4.XPToLevel()))
                {
                    transform.Find("PRH4").transform.Find("LevelUpImage").gameObject.SetActive(true);
                    transform.Find("PRH4").transform.Find("TextLvlUp").gameObject.SetActive(true);
                    transform.Find("PRH4").transform.Find("TextLvlUp").transform.GetComponent<Text>().text = "LVL UP!\nLv. " + tempLevel + " -> " + (PrimaryData.hero4.Level + 1);
                    PrimaryData.hero4.LevelUp(false, true, true);
                }
                PrimaryData.hero4.CalculateStats();
            }
        }
        #endregion

        // visiting tavern heroes, guest hero count
        if (RecruitmentBuildingScript.visitingTavernHeroes != null && RecruitmentBuildingScript.TavernHeroes != null)
        {
            // The two visiting tavern slots are filled with new random heroes at maxTavernLevel,
            // but only while the tavern holds two heroes or fewer and the slot is empty.
            if (RecruitmentBuildingScript.visitingTavernHeroes[0] == null && RecruitmentBuildingScript.TavernHeroes.Count <= 2)
                RecruitmentBuildingScript.visitingTavernHeroes[0] = HeroData.RandomHero(RecruitmentBuildingScript.maxTavernLevel, true);
            if (RecruitmentBuildingScript.visitingTavernHeroes[1] == null && RecruitmentBuildingScript.TavernHeroes.Count <= 2)
                RecruitmentBuildingScript.visitingTavernHeroes[1] = HeroData.RandomHero(RecruitmentBuildingScript.maxTavernLevel, true);
        }

        // set current run items to auto-sell
        IdleNumber autosellAmount = new IdleNumber(0);
        // Counted for the auto-sell notice. The GP is added up in autosellAmount above.
        int autosellItemCount = 0;

        // All four lists are registered in the collection before auto-sell, so sold items still
        // count as found.
        foreach (Item item in PrimaryData.currentRunCommon)
        {
            CollectionData.AddCollectionObject((int)Enums.CollectionTypes.Item, item._name);
        }
        foreach (Item item in PrimaryData.currentRunRare)
        {
            CollectionData.AddCollectionObject((int)Enums.CollectionTypes.Item, item._name);
        }
        foreach (Item item in PrimaryData.CurrentRunLegendary)
        {
            CollectionData.AddCollectionObject((int)Enums.CollectionTypes.Item, item._name);
        }
        foreach (Item item in PrimaryData.CurrentRunEpic)
        {
            CollectionData.AddCollectionObject((int)Enums.CollectionTypes.Item, item._name);
        }

        // Walks the common list by index and removes sold items in place. The epic list is never
        // auto-sold here.
        if (Settings.AutoSell)
        {
            for (int i = 0; i < PrimaryData.currentRunCommon.Count; i++)
            {
                Item item = PrimaryData.currentRunCommon[i];
                // Socketed items, consumables and tablets are never sold automatically.
                if (item.numSockets < 1 && item.type != Item.CONSUMABLE && item.type != Item.TABLET)
                {
                    // A threshold below 1 sells every eligible item. Otherwise only items below it
                    // are sold. Example: AutoSellNumber 3 sells bonusLevel 2 and keeps bonusLevel
                    // 3.
                    if (item.bonusLevel < Settings.AutoSellNumber || Settings.AutoSellNumber < 1)
                    {
                        if (!Settings.ItemMatchesLootKeyword(item))
                        {
                            // Auto-sell pays half the item's Value(); an item worth 100 adds 50.
                            autosellAmount.AddNumber(new IdleNumber(item.Value().toDouble() / 2));
                            PrimaryData.currentRunCommon.RemoveAt(i);
                            autosellItemCount++;
                            // RemoveAt shifts the next item into slot i, so i is stepped back to
                            // check that slot again instead of skipping it.
                            i--;
                        }
                    }
                }
            }
        }
        // Rare list: same rules with its own switch and threshold.
        if (Settings.AutoSellRare)
        {

            for (int i = 0; i < PrimaryData.currentRunRare.Count; i++)
            {
                Item item = PrimaryData.currentRunRare[i];
                if (item.numSockets < 1 && item.type != Item.CONSUMABLE && item.type != Item.TABLET)
                {
                    if (item.bonusLevel < Settings.AutoSellRareNumber || Settings.AutoSellRareNumber < 1)
                    {
                        if (!Settings.ItemMatchesLootKeyword(item))
                        {
                            autosellAmount.AddNumber(new IdleNumber(item.Value().toDouble() / 2));
                            PrimaryData.currentRunRare.RemoveAt(i);
                            autosellItemCount++;
                            i--;
                        }
                    }
                }
            }
        }
        // Legendary list: same rules, and gemstones are also kept.
        if (Settings.AutoSellLegendary)
        {

            for (int i = 0; i < PrimaryData.CurrentRunLegendary.Count; i++)
            {
                Item item = PrimaryData.CurrentRunLegendary[i];
                if (item.numSockets < 1 && item.type != Item.CONSUMABLE && item.type != Item.TABLET && item.type != Item.GEMSTONE)
                {
                    if (item.bonusLevel < Settings.AutoSellLegendaryNumber || Settings.AutoSellLegendaryNumber < 1)
                    {
                        if (!Settings.ItemMatchesLootKeyword(item))
                        {
                            autosellAmount.AddNumber(new IdleNumber(item.Value().toDouble() / 2));
                            PrimaryData.CurrentRunLegendary.RemoveAt(i);
                            autosellItemCount++;
                            i--;
                        }
                    }
                }
            }
        }
        // The notice shows and the gold is added only when the total reaches at least 1. Smaller
        // totals are dropped.
        if (autosellAmount.IsGreaterThanOrEqualTo(1))
        {
            TextScript.ShowTempLabel("Auto-sold " + autosellItemCount + " items for " + autosellAmount.StringVersionC() + " GP!", 3.5f);
            // Run gold may be null here, so the proceeds either go into it or start a new total.
            if (PrimaryData._currentRunGold != null)
                PrimaryData._currentRunGold.AddNumber(autosellAmount);
            else
                PrimaryData._currentRunGold = new IdleNumber(autosellAmount);
        }
        #region Add all earned money and items

        // Run gold, now after fee and auto-sell, is added to the player's gold. Stats and
        // achievements are updated from the same amount.
        if (PrimaryData._currentRunGold != null)
        {
            PrimaryData._gold.AddNumber(PrimaryData._currentRunGold);
            Stats.totalGPEarned += PrimaryData._currentRunGold.toDouble();
            AccoladesScript.AchievementCheck((int)Enums.GoldChecks.Gold);
        }

        // Gems go straight to the player's total.
        if (PrimaryData._currentRunGems != null)
        {
            PrimaryData._gems.AddNumber(PrimaryData._currentRunGems);
        }
        // Time mana goes to a waiting pool, not straight to a spendable total.
        if (PrimaryData._currentRunTimeMana != null)
        {
            PrimaryData._timeManaWaiting.AddNumber(PrimaryData._currentRunTimeMana);
        }
        // Wizard power XP is a plain number, added only when positive.
        if (PrimaryData.currentRunWizardPowerXP > 0)
        {
            WizardPowerPanelScript.WizardPowerXP += PrimaryData.currentRunWizardPowerXP;
        }
        if (PrimaryData._currentRunSeasonal != null)
        {
            // The seasonal total may not exist yet, so it is created at zero before adding.
            if (PrimaryData.seasonalCurrency == null)
                PrimaryData.seasonalCurrency = new IdleNumber(0);
            PrimaryData.seasonalCurrency.AddNumber(PrimaryData._currentRunSeasonal);
        }
        // Ascension tokens count only while dimensionBeaten is false. After the first full
        // dimension clear, later runs add none.
        if (PrimaryData._currentRunAscensionTokens != null && !PrimaryData.dimensionBeaten)
        {
            // The whole double is added, including any fraction below 1 that does not set the flag
            // below.
            PrimaryData._ascensionTokensPending += PrimaryData._currentRunAscensionTokens.toDouble();
            if (PrimaryData._currentRunAscensionTokens.IsGreaterThanOrEqualTo(1))
            {
                PrimaryData.dimensionBeaten = true; // first time completing a dimension
            }
        }
        // LootToStorage sends every kept item to storage; otherwise it goes to the inventory. The
        // lists stay filled for the screen 2 chest display.
        foreach (Item item in PrimaryData.currentRunCommon)
        {
            if (Settings.LootToStorage)
            {
                StorageScript.AddItem(item);
            }
            else
            {
                InventoryScript.AddItem(item, false);
            }
            // Flagged as new after it is added, on the same object the inventory or storage was
            // given.
            item.isNew = true;
        }
        foreach (Item item in PrimaryData.currentRunRare)
        {
            if (Settings.LootToStorage)
            {
                StorageScript.AddItem(item);
            }
            else
            {
                InventoryScript.AddItem(item, false);
            }
            item.isNew = true;
        }
        foreach (Item item in PrimaryData.CurrentRunLegendary)
        {
            if (Settings.LootToStorage)
            {
                StorageScript.AddItem(item);
            }
            else
            {
                InventoryScript.AddItem(item, false);
            }
            item.isNew = true;
        }
        foreach (Item item in PrimaryData.CurrentRunEpic)
        {
            if (Settings.LootToStorage)
            {
                StorageScript.AddItem(item);
            }
            else
            {
                InventoryScript.AddItem(item, false);
            }
            item.isNew = true;
        }
        // Saved only after every reward above is added, so a save records the whole run or none of
        // it.
        new SaveData().Save();
        #endregion

        #region Show Earned Currencies
        // show earned gold, gems, time mana, wizard power xp
        SetGoldText();
        // Gems are shown only for a gain of at least 1.
        if (PrimaryData._currentRunGems != null && PrimaryData._currentRunGems.IsGreaterThanOrEqualTo(1))
        {
            transform.Find("Image (1)").gameObject.SetActive(true);
            transform.Find("TextGems").gameObject.SetActive(true);
            transform.Find("TextGems").gameObject.transform.GetComponent<Text>().text = "+" + PrimaryData._currentRunGems.StringVersionC() + " Gems";
        }

        // Time mana is shown only for a gain of at least 1.
        if (PrimaryData._currentRunTimeMana != null && PrimaryData._currentRunTimeMana.IsGreaterThanOrEqualTo(1))
        {
            transform.Find("Image (2)").gameObject.SetActive(true);
            transform.Find("TextTimeMana").gameObject.SetActive(true);
            transform.Find("TextTimeMana").gameObject.transform.GetComponent<Text>().text = "+" + PrimaryData._currentRunTimeMana.StringVersionC() + " Time Mana";
        }

        // Shares the "Image (2)" icon with time mana, so that icon shows if either one was earned.
        if (PrimaryData.currentRunWizardPowerXP > 0)
        {
            transform.Find("Image (2)").gameObject.SetActive(true);
            transform.Find("TextWizardPowerXP").gameObject.SetActive(true);
            transform.Find("TextWizardPowerXP").gameObject.transform.GetComponent<Text>().text = "+" + PrimaryData.currentRunWizardPowerXP + " Wizard Power XP";
        }

        #endregion
    }

    /// <summary>
    /// Button on the countdown label: stops auto-travel for this scene and hides the label. The
    /// Next Area button still works by hand.
    /// </summary>
    public void ClickCancelAuto()
    {
        autoCanceled = true;
        transform.Find("AutoText").gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame does one of two jobs. While traveling, it runs the caption phases and the
        // scene load. Otherwise, it runs the auto countdown and the ad timer.
        if (traveling)
        {
            secondsTraveled += Time.deltaTime;
            // While TravelScript.clicked is true, time counts four times as fast (1 + 3). The full
            // TRAVEL_4 wait of 6 seconds then takes 1.5 seconds.
            if (TravelScript.clicked)
                secondsTraveled += Time.deltaTime * 3;

            // Only one phase moves per frame. A long frame that passes several thresholds still
            // adds the dots over several frames.
            if (state == 0)
            {
                if (secondsTraveled >= TRAVEL_1)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = ".";
                    state++;
                }
            }
            else if (state == 1)
            {
                if (secondsTraveled >= TRAVEL_2)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "..";
                    state++;
                }
            }
            else if (state == 2)
            {
                if (secondsTraveled >= TRAVEL_3)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "...";
                    state++;
                }
            }
            else if (state == 3)
            {
                if (secondsTraveled >= TRAVEL_4)
                {
                    // Same clock bookkeeping as CompleteRun before leaving, here for the map
                    // scene, which reads the MapScript target set in ClickNextArea.
                    PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
                    SceneManager.LoadScene(2);
                }
            }
        }
        else
        {
            // The countdown runs on both screens, but only when auto next-area is on, the player
            // has not cancelled and SetNextAreaButton found a target.
            if (Settings.AutoNextArea && !autoCanceled && nextAreaActive)
            {
                secondsForAuto += Time.deltaTime;
                // The remainder is cut to a whole number. Example: 2.3 seconds in shows "Next in
                // 7...", and the label reaches "Next in 0..." just before travel.
                transform.Find("AutoText").transform.GetComponent<Text>().text = "Next in " + ((int)(AUTO_NEXT - secondsForAuto)) + "...";
                if (secondsForAuto >= AUTO_NEXT)
                {
                    transform.Find("AutoText").gameObject.SetActive(false);
                    // Sets traveling, so later frames take the travel branch and the countdown
                    // stops.
                    ClickNextArea();
                }
            }

            // Runs only after ClickAd resets the timer. The starting value of 4 keeps it idle
            // before that.
            if (secondsSinceAdClick < 3)
            {
                secondsSinceAdClick += Time.deltaTime;
                if (secondsSinceAdClick >= 3)
                {
                    // Shows the Complete Run button again once the 3 seconds after the ad click
                    // have passed.
                    transform.Find("CompleteRunButton").gameObject.SetActive(true);
                }
            }
        }
    }
}
