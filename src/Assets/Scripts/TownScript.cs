/*
 * Runs the town screen: button clicks instantiate building, panel and menu prefabs under the
 * shared Canvas, each gated by static latches (objectClicked, invClicked, mapClicked,
 * heroClicked), the tutorial lock clickBlocked and the active alternate timelines. Start zeroes
 * per-run counters, loads the save on the first load only, and then calls PostStart. PostStart
 * fills missing resources, shows unlocked buildings, prunes the party, charges the run's seconds
 * to the recruitment, training and shop timers, and shows at most one story or notice.
 * SetTimelineData and SetResourceText redraw the overlay, hero slots and resource labels from
 * PrimaryData, and Update ticks the timers and spawns winter snow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;
using TapjoyUnity;

public class TownScript : MonoBehaviour {
    //MUSIC VOLUME DEFAULT
    public float musicVolume = 0.8f;

    // Snow variables for Winter Wonderland Dimension
    private GameObject SnowflakeObject;
    /// <summary>
    /// Snowflake prefab and parent panel are loaded by Update the first time a snowflake is due
    /// under the winter timeline, and then reused for every later spawn.
    /// </summary>
    private Transform SnowflakeLayer;
    /// <summary>
    /// Collects frame time toward the 1.4 second spawn threshold. After each spawn it restarts at a
    /// random value in [0, 1), so the next gap is between about 0.4 and 1.4 seconds.
    /// </summary>
    private float secondsSinceSnowflake = 0;

    /// <summary>
    /// Start of the away period handed to ProcessAwayTime on the first load. It is used only when
    /// LoadTimeSynced is true; otherwise it goes to the time-sync prompt. It is static, so it keeps
    /// its value across scene loads.
    /// </summary>
    public static DateTime LoadTime;
    public static bool LoadTimeSynced = false;
    /// <summary>
    /// True until the first Start runs. Start loads the save only while it is true, and
    /// OnApplicationPause ignores every pause until it is false.
    /// </summary>
    public static bool firstLoad = true;

    /// <summary>
    /// Zoom step used by SetZoom, kept between 1 and 3 by the zoom buttons and starting at 2. It is
    /// static, so the level outlives a single town instance.
    /// </summary>
    private static int CurrentZoomLevel = 2;

    /// <summary>
    /// The endless flag is declared here, but nothing in this class reads or sets it.
    /// </summary>
    private bool inEndless = false;

    /// <summary>
    /// Game-clock time at which the app was paused: dateTimeAtSceneLoad plus the seconds counted
    /// since Start. On resume it is the start of the away period handed to ProcessAwayTime or to
    /// the sync prompt.
    /// </summary>
    public static DateTime pauseTime;
    /// <summary>
    /// Panel latches. While invClicked is set, ClickBuilding and ClickInventory return at once;
    /// mapClicked stops ClickLeaveTown and objectClicked stops most building and menu clicks.
    /// Nothing here resets them to false, so the buttons stay inert until they are cleared.
    /// </summary>
    public static bool invClicked = false;
    /// <summary>
    /// While set, the map button does nothing. ClickLeaveTown sets it just before it instantiates
    /// MapPrefab.
    /// </summary>
    public static bool mapClicked = false;
    /// <summary>
    /// Shared latch for the building, collection, store, settings and endless panels. ClickStats
    /// and ClickAchievements use their own latches instead.
    /// </summary>
    public static bool objectClicked = false;
    /// <summary>
    /// When set, PostStart shows the veterans label, but only if no story with higher priority was
    /// chosen. PostStart then clears it.
    /// </summary>
    public static bool vetsResting = false;
    /// <summary>
    /// PostStart calls ShowAchievementExclam while this is true, and that method resets it to
    /// false.
    /// </summary>
    public static bool showAchievementExclam = false;
    /// <summary>
    /// When true, Start skips the rating prompt. Nothing in this class sets it.
    /// </summary>
    public static bool ratingShownThisSession = false;

    /// <summary>
    /// Seconds counted by Update since Start or since the last successful resume. It is added to
    /// dateTimeAtSceneLoad to get pauseTime.
    /// </summary>
    private float secondsSinceStarted = 0;
    /// <summary>
    /// Latch for the hero panel. ClickHero sets it and refuses further hero clicks while it is
    /// true.
    /// </summary>
    public static bool heroClicked = false;

    /// <summary>
    /// Scale applied to the Background map image. Zoom clamps it to [minScale, maxScale], and
    /// SetZoom derives it from CurrentZoomLevel.
    /// </summary>
    private float currentZoomScale = 1;
    private float maxScale = 3.75f;
    private float minScale = 0.8f;
    /// <summary>
    /// These touch positions are declared but never read or written in this class.
    /// </summary>
    private Vector2 touchToWorldA;
    private Vector2 touchToWorldB;
    /// <summary>
    /// Background and its child Background2. PostStart fetches them, and since Start calls
    /// PostStart they are set before the first Update toggles map2Image.
    /// </summary>
    private Image map1Image, map2Image;
    /// <summary>
    /// Time until Background2 is next toggled. The first toggle comes after 4 seconds and every
    /// later one after 3, so the two map images alternate.
    /// </summary>
    private float secondsToToggleMapImage = 4f;
    private bool map2ImageOn = false;

    //Story triggers
    public static int BossNumBeaten = -1;
    /// <summary>
    /// Story triggers are set outside this class and read by PostStart. After choosing at most one
    /// story, PostStart clears justRebirthed, justDimensionWarped, wentDownDimension and
    /// vetsResting and sets BossNumBeaten back to -1. justUnlockedDragon is cleared only when its
    /// message is actually shown, and firstRebirthPoints is never cleared here.
    /// </summary>
    public static bool justRebirthed;
    public static bool justDimensionWarped;
    public static bool justUnlockedDragon;
    public static bool wentDownDimension;
    public static bool firstRebirthPoints;
    /// <summary>
    /// Start turns on the collection button's notice after PostStart when this is true.
    /// </summary>
    public static bool CollectionNoticeOn;
    public static List<string> NewCollectionItems;

    /// <summary>
    /// Tutorial lock. While it is set, most click handlers return early. ClickBuilding lets through
    /// only clickBlockBuilding and releases the lock on that click. ClickLeaveTown lets through
    /// only the "Map" target. PostStart sets the lock with "TavernPrefab" for the first tutorial.
    /// </summary>
    public static bool clickBlocked;
    public static string clickBlockBuilding = string.Empty;

    /// <summary>
    /// Returns the filled party slots in slot order, skipping empty ones, so the list holds 0 to 4
    /// heroes. With only hero1 and hero3 set the result is [hero1, hero3].
    /// </summary>
    public static List<HeroData> HeroesInParty()
    {
        List<HeroData> rV = new List<HeroData>();
        if (PrimaryData.hero1 != null)
        {
            rV.Add(PrimaryData.hero1);
        }
        if (PrimaryData.hero2 != null)
        {
            rV.Add(PrimaryData.hero2);
        }
        if (PrimaryData.hero3 != null)
        {
            rV.Add(PrimaryData.hero3);
        }
        if (PrimaryData.hero4 != null)
        {
            rV.Add(PrimaryData.hero4);
        }
        return rV;
    }

    /// <summary>
    /// Opens a building's panel. The checks run in a fixed order and any of them may return:
    /// inventory open, tutorial lock, timeline closures, locked buildings, and finally the
    /// objectClicked latch. The latch is set, and a prefab instantiated, only after every refusal
    /// has been passed, so a refused click never leaves the latch set.
    /// </summary>
    public void ClickBuilding(string prefabName)
    {
        if(invClicked)
        {
            return;
        }

        // The sound plays before the lock and timeline checks, so even refused clicks make it.
        SoundEffectScript.PlayOpen();

        // Under the tutorial lock only the target building gets through. Clicking it releases the
        // lock and removes the tutorial pointer before any later check, even one that then refuses
        // the building.
        if(clickBlocked)
        {
            if(prefabName != clickBlockBuilding)
            {
                return;
            } else
            {
                clickBlocked = false;
                clickBlockBuilding = string.Empty;
                TextScript.RemoveTutorialTarget();
            }
        }

        string toLoad = prefabName;

        // The Heroes of Destiny timeline closes all six recruitment buildings with one shared
        // message.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HEROES_DESTINY))
        {
            if (toLoad == "TavernPrefab" || toLoad == "ForestPrefab" || toLoad == "GraveyardPrefab" || toLoad == "FactoryPrefab"
             || toLoad == "NestPrefab" || toLoad == "MagicPrefab")
            {
                TextScript.ShowTempLabel("Your Heroes of Destiny have been determined.  You have no need for such buildings.", 2f);
                return;
            }
        }

        // A locked Forest or Graveyard is refused silently, with no label.
        if (toLoad == "ForestPrefab" && !RecruitmentBuildingScript.ForestUnlocked)
        {
            return;
        }

        if (toLoad == "GraveyardPrefab" && !RecruitmentBuildingScript.GraveyardUnlocked)
        {
            return;
        }

        //TEMPLE OF TIME
        if (toLoad == "RebirthPrefab" && PrimaryData.timesRebirthed == 0 &&
            PrimaryData._timeManaWaiting.toDouble() < 1 && PrimaryData._timeMana.toDouble() < 1 && Stats.totalTimeManaSpent < 1)
        {
            // The Temple stays shut only before the first rebirth and while pending, held and
            // spent Time Mana are each under 1. Any one of them reaching 1 opens it. For example,
            // 0.5 pending, 0 held and 0 spent keeps it closed.
            TextScript.ShowTempLabel("You have not yet gained the Time Mana needed to access the Temple...", 2);
            return;
        }

        // The Full Moon timeline closes every shop, including the four item shops. It tests the
        // raw prefab names before they are mapped to ShopPrefab.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FULL_MOON))
        {
            if (toLoad == "BlacksmithPrefab" || toLoad == "WeaponShop" || toLoad == "ArmorShop"
                || toLoad == "PotionShop" || toLoad == "AccessoryShop" || toLoad == "EnchanterPrefab"
                || toLoad == "AlchemistPrefab" || toLoad == "ManasmithPrefab" || toLoad == "JewelerPrefab")
            {
                TextScript.ShowTempLabel("Shop is closed.", 1.5f);
                return;
            }
        }

        // A Blacksmith below level 1 is refused silently.
        if (toLoad == "BlacksmithPrefab" && BuilderScript.BlacksmithLevel < 1)
        {
            return;
        }

        // Nest and Magic each need their unlock flag and no Animal Kingdom timeline. Either
        // failure shows the same "abandoned" label.
        if (toLoad == "NestPrefab")
        {
            if (!RecruitmentBuildingScript.NestUnlocked || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
            {
                TextScript.ShowTempLabel("Dragons have abandoned this realm.", 1);
                return;
            } 
        }

        if (toLoad == "MagicPrefab" )
        {
            if (!RecruitmentBuildingScript.MagicUnlocked || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
            {
                TextScript.ShowTempLabel("Magical creatures have abandoned this realm.", 1);
                return;
            }
        }

        // Animal Kingdom also closes the Tavern, Graveyard and Factory. The Graveyard's silent
        // unlock check above has already run by this point, so a locked Graveyard never shows this
        // label.
        if (toLoad == "TavernPrefab" && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
        {
            TextScript.ShowTempLabel("Humans have abandoned this realm.", 1);
            return;
        }

        if (toLoad == "GraveyardPrefab" && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
        {
            TextScript.ShowTempLabel("Undead have abandoned this realm.", 1);
            return;
        }

        if (toLoad == "FactoryPrefab" && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
        {
            TextScript.ShowTempLabel("Machines have abandoned this realm.", 1);
            return;
        }

        if (toLoad == "TrainingGroundsPrefab" && AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER))
        {
            TextScript.ShowTempLabel("The Training Grounds are currently closed.", 1.5f);
            return;
        }

        // The latch is checked only after all the building-specific refusals.
        if (objectClicked)
        {
            return;
        }

        // Storage leaves the latch false, because ClickInventory returns early when objectClicked
        // is set. Setting it first would make the storage click do nothing.
        objectClicked = toLoad != "Storage";

        if (toLoad == "Storage")
        {            
            ClickInventory(true); return;

        }

        // The four item shops share ShopPrefab. The original prefabName, not toLoad, later picks
        // the init number.
        if (prefabName == "WeaponShop" || prefabName == "ArmorShop" || prefabName == "PotionShop" || prefabName == "AccessoryShop")
        {
            toLoad = "ShopPrefab";
        }

        // Under the winter timeline, the seasonal shop loads the "WinterShop" prefab instead.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER) && prefabName == "SeasonalShop")
        {
            toLoad = "WinterShop";
        }

        // All six recruitment buildings reuse TavernPrefab. SetData tells them apart: Tavern 1,
        // Forest 2, Graveyard 3, Factory 4, Nest 5, Magic 6.
        if (toLoad == "TavernPrefab" || toLoad == "ForestPrefab" || toLoad == "GraveyardPrefab" || toLoad == "FactoryPrefab"
            || toLoad == "NestPrefab" || toLoad == "MagicPrefab")
        {
            GameObject b = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
            // SetParent with worldPositionStays false keeps the prefab's local layout relative to
            // the Canvas instead of its world placement.
            b.transform.SetParent(GameObject.Find("Canvas").transform, false);

            switch (toLoad)
            {
                case ("TavernPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(1);
                    break;
                case ("ForestPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(2);
                    break;
                case ("GraveyardPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(3);
                    break;
                case ("FactoryPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(4);
                    break;
                case ("NestPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(5);
                    break;
                case ("MagicPrefab"):
                    b.GetComponent<RecruitmentBuildingScript>().SetData(6);
                    break;
            }

            return;
        }

        // Any other building loads a Resources prefab whose name equals toLoad, such as
        // "BlacksmithPrefab", so each button's name must match a prefab under Resources.
        GameObject a = (GameObject)Instantiate(Resources.Load(toLoad));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // ShopScript.init gets Weapon 1, Armor 2, Potion 3 and Accessory 4.
        if (prefabName == "WeaponShop")
        {
            a.transform.gameObject.GetComponent<ShopScript>().init(1);
        }
        else if (prefabName == "ArmorShop")
        {
            a.transform.gameObject.GetComponent<ShopScript>().init(2);
        }
        else if (prefabName == "PotionShop")
        {
            a.transform.gameObject.GetComponent<ShopScript>().init(3);
        }
        else if (prefabName == "AccessoryShop")
        {
            a.transform.gameObject.GetComponent<ShopScript>().init(4);
        }
    }

    /// <summary>
    /// Builds the text shown in the Timeline popup. The dimension header appears only after at
    /// least one warp and shows warps + 1, so 2 warps give "~ Dimension 3 ~". Timeline A's
    /// description follows, then B's after a blank line. With no warps and no timelines, the popup
    /// text is empty.
    /// </summary>
    public void ClickTimelineButton()
    {
        string textToDisplay = string.Empty;

        if (PrimaryData.timesDimensionWarped > 0)
        {
            textToDisplay += "~ Dimension " + (PrimaryData.timesDimensionWarped + 1) + " ~\n\n";
        }

        if (AlternateTimeline.timelineA != null)
        {
            textToDisplay += AlternateTimeline.timelineA.TimelineDescription();
        }

        if (AlternateTimeline.timelineB != null)
        {
            textToDisplay += "\n\n" + AlternateTimeline.timelineB.TimelineDescription();
        }

        TextScript.ShowText("Timeline", textToDisplay);
    }

    /// <summary>
    /// Opens the map. Under the tutorial lock it is allowed only when the target is "Map". Unlike
    /// ClickBuilding, it clears clickBlocked but leaves clickBlockBuilding as it was. mapClicked
    /// then stops a second map from opening.
    /// </summary>
    public void ClickLeaveTown()
    {
        SoundEffectScript.PlayOpen();

        if (clickBlocked && clickBlockBuilding != "Map")
        {
            return;
        }

        if(clickBlocked)
        {
            clickBlocked = false;
            TextScript.RemoveTutorialTarget();
        }

        if (mapClicked)
        {
            return;
        }

        mapClicked = true;

        GameObject a = (GameObject)Instantiate(Resources.Load("MapItems/MapPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Opens the wizard power panel, guarded by objectClicked, the tutorial lock and
    /// WizardPowerPanelScript.open, which it sets. It does not set objectClicked, so other
    /// buildings can still open while this panel is up.
    /// </summary>
    public void ClickWizardPowers()
    {
        if (objectClicked)
        {
            return;
        }

        SoundEffectScript.PlayOpen();

        if (clickBlocked)
        {
            return;
        }

        if(WizardPowerPanelScript.open)
        {
            return;
        }

        WizardPowerPanelScript.open = true;

        GameObject a = (GameObject)Instantiate(Resources.Load("WizardPowerPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Opens storage when inStorage is true and the inventory otherwise. Both set invClicked, which
    /// also makes ClickBuilding ignore every building until the flag is cleared.
    /// </summary>
    public void ClickInventory(bool inStorage)
    {
        if (objectClicked)
        {
            return;
        }

        SoundEffectScript.PlayOpen();

        if (clickBlocked)
        {
            return;
        }

        if (invClicked)
        {
            return;
        }

        invClicked = true;

        if(inStorage)
        {
            GameObject a = (GameObject)Instantiate(Resources.Load("StoragePrefab"));

            a.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
        else
        {
            GameObject a = (GameObject)Instantiate(Resources.Load("InventoryPrefab"));

            a.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
    }

    public void ClickCollection()
    {
        // The collection notice is cleared before the latch check, so it goes off even when the
        // panel then fails to open.
        SetNoticeIcon(false);

        if (objectClicked)
        {
            return;
        }

        SoundEffectScript.PlayOpen();

        if (!objectClicked)
        {
            objectClicked = true;
        }

        GameObject a = (GameObject)Instantiate(Resources.Load("CollectionPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// Opens the in-app store using the same objectClicked latch as the buildings. The tutorial
    /// lock is not checked.
    /// </summary>
    public void ClickIAPStore()
    {
        if (objectClicked)
        {
            return;
        }

        SoundEffectScript.PlayOpen();

        if (!objectClicked)
        {
            objectClicked = true;
        }

        GameObject a = (GameObject)Instantiate(Resources.Load("IAPStorePrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// The stats panel ignores objectClicked and uses AccoladesScript.Clicked as its own latch.
    /// Opening it hides the StatsButton notice.
    /// </summary>
    public void ClickStats()
    {
        SoundEffectScript.PlayOpen();

        if (clickBlocked)
        {
            return;
        }

        if (AccoladesScript.Clicked)
        {
            return;
        }

        AccoladesScript.Clicked = true;

        GameObject a = (GameObject)Instantiate(Resources.Load("NewAchievementsPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);

        transform.Find("StatsButton").transform.Find("Notice").gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens settings under the shared objectClicked latch. Like the store, it is not stopped by
    /// the tutorial lock.
    /// </summary>
    public void ClickSettings()
    {
        if (objectClicked)
        {
            return;
        }

        SoundEffectScript.PlayOpen();

        if (!objectClicked)
        {
            objectClicked = true;
        }

        GameObject a = (GameObject)Instantiate(Resources.Load("SettingsPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    /// <summary>
    /// The achievements panel has its own latch, AchievementsScript.Clicked. Opening it hides the
    /// exclamation mark set by ShowAchievementExclam.
    /// </summary>
    public void ClickAchievements()
    {
        SoundEffectScript.PlayOpen();

        if (clickBlocked)
        {
            return;
        }

        if (AchievementsScript.Clicked)
        {
            return;
        }

        AchievementsScript.Clicked = true;

        GameObject a = (GameObject)Instantiate(Resources.Load("AchievementsPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);

        transform.Find("AchievementsButton").transform.Find("Exclam").gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds increment to the scale and clamps it to [minScale, maxScale]. For example, 3.5 + 0.5 =
    /// 4.0 is clamped to 3.75, and 1.0 - 0.5 = 0.5 is raised to 0.8.
    /// </summary>
    private void Zoom(float increment)
    {
        //Zoom in scale factor
        currentZoomScale += increment;

        if (currentZoomScale >= maxScale)
        {
            currentZoomScale = maxScale;
        }
        else if (currentZoomScale <= minScale)
        {
            currentZoomScale = minScale;
        }

        gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.GetComponent<Image>().rectTransform.localScale = new Vector2(currentZoomScale, currentZoomScale);
    }

        /// <summary>
        /// Static entry point for callers without a TownScript reference. It assumes the object
        /// named "Canvas" carries this component.
        /// </summary>
        public static void GlobalClickBuilding(string bname)
    {
        GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickBuilding(bname);
    }

    /// <summary>
    /// Each zoom button moves one level and clamps to 1 through 3 before SetZoom redraws the map.
    /// </summary>
    public void ClickZoomIn()
    {
        CurrentZoomLevel++;

        if (CurrentZoomLevel > 3)
        {
            CurrentZoomLevel = 3;
        }

        SetZoom();
    }

    public void ClickZoomOut()
    {
        CurrentZoomLevel--;

        if (CurrentZoomLevel < 1)
        {
            CurrentZoomLevel = 1;
        }

        SetZoom();
    }

    private void SetZoom()
    {
        // The scale step is (3.75 - 0.8) / 5 = 0.59, so levels 1, 2 and 3 give 0.8, 1.39 and 1.98.
        // The buttons therefore never reach maxScale.
        currentZoomScale = minScale + ((CurrentZoomLevel - 1) * ((maxScale - minScale) / 5));
        gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.GetComponent<Image>().rectTransform.localScale = new Vector2(currentZoomScale, currentZoomScale);

        // This default is overwritten for every level from 1 to 3, which the buttons keep
        // CurrentZoomLevel within.
        Vector2 newPosition = new Vector2(0, -1100);

        // Each level gets a fixed scroll position. The button that cannot zoom further is hidden:
        // zoom out at level 1, zoom in at level 3.
        switch (CurrentZoomLevel)
        {
            case (1):
                newPosition = new Vector2(0, -440);
                gameObject.transform.Find("ZoomInButton").gameObject.SetActive(true);
                gameObject.transform.Find("ZoomOutButton").gameObject.SetActive(false);
                break;
            case (2):
                newPosition = new Vector2(0, -950);
                gameObject.transform.Find("ZoomInButton").gameObject.SetActive(true);
                gameObject.transform.Find("ZoomOutButton").gameObject.SetActive(true);
                break;
            case (3):
                newPosition = new Vector2(0, -1350);
                gameObject.transform.Find("ZoomInButton").gameObject.SetActive(false);
                gameObject.transform.Find("ZoomOutButton").gameObject.SetActive(true);
                break;
        }

        gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.GetComponent<Image>().rectTransform.anchoredPosition = newPosition;
    }

    /// <summary>
    /// Clicking a hero slot opens that hero's panel. An empty slot goes to the Tavern instead,
    /// through ClickBuilding's checks. The tutorial lock returns first, so an empty slot cannot be
    /// used to reach the Tavern during the tutorial.
    /// </summary>
    public void ClickHero(int index)
    {
        if(clickBlocked)
        {
            return;
        }

        // SourceIsTavern is cleared before the empty-slot branches, so it is false even when the
        // click goes on to the Tavern.
        HeroPanelScript.SourceIsTavern = false;

        if (index == 1 && PrimaryData.hero1 == null)
        {
            ClickBuilding("TavernPrefab");
            return;
        }


        if (index == 2 && PrimaryData.hero2 == null)
        {
            ClickBuilding("TavernPrefab");
            return;
        }

        if (index == 3 && PrimaryData.hero3 == null)
        {
            ClickBuilding("TavernPrefab");
            return;
        }

        if (index == 4 && PrimaryData.hero4 == null)
        {
            ClickBuilding("TavernPrefab");
            return;
        }

        // heroClicked is checked only for filled slots, so empty-slot clicks still reach the
        // Tavern while a hero panel is open.
        if (heroClicked)
        {
            return;
        }

        heroClicked = true;

        // The panel gets the slot's hero and its index 1 to 4. An index outside 1 to 4 opens the
        // prefab with no data.
        GameObject a = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));

        a.transform.SetParent(GameObject.Find("Canvas").transform, false);

        if (index == 1)
        {
            a.transform.gameObject.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero1, 1);
        }
        else if (index == 2)
        {
            a.transform.gameObject.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero2, 2);
        }
        else if (index == 3)
        {
            a.transform.gameObject.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero3, 3);
        }
        else if (index == 4)
        {
            a.transform.gameObject.GetComponent<HeroPanelScript>().SetData(PrimaryData.hero4, 4);
        }
    }

    /// <summary>
    /// Re-applies every slot through SetHero, which recalculates all hero stats once per slot and
    /// redraws it, and then stops the pulse on each hero present.
    /// </summary>
    public static void SetHeros()
    {
        SetHero(PrimaryData.hero1, 1);
        SetHero(PrimaryData.hero2, 2);
        SetHero(PrimaryData.hero3, 3);
        SetHero(PrimaryData.hero4, 4);

        if (PrimaryData.hero1 != null)
        {
            PrimaryData.hero1.pulsing = false;
        }

        if(PrimaryData.hero2 != null)
        {
            PrimaryData.hero2.pulsing = false;
        }

        if (PrimaryData.hero3 != null)
        {
            PrimaryData.hero3.pulsing = false;
        }

        if (PrimaryData.hero4 != null)
        {
            PrimaryData.hero4.pulsing = false;
        }
    }

    /// <summary>
    /// Stores the hero in a slot and redraws that slot. Under the Only One timeline, slots 2 to 4
    /// return before both storing and redrawing, so only slot 1 changes. An index outside 1 to 4
    /// stores nothing but still recalculates stats and looks up "Hero" + index.
    /// </summary>
    public static void SetHero(HeroData hero, int index)
    {
        switch(index)
        {
            case(1):
                PrimaryData.hero1 = hero;
                break;
            case (2):
                if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE))
                {
                    return;
                }
                PrimaryData.hero2 = hero;
                break;
            case (3):
                if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE))
                {
                    return;
                }
                PrimaryData.hero3 = hero;
                break;
            case (4):
                if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE))
                {
                    return;
                }
                PrimaryData.hero4 = hero;
                break;
        }

        PrimaryData.CalculateAllHeroStats();

        // Outside the town scene the slot object is missing, so only the data and stats change.
        if(GameObject.Find("Hero" + index.ToString()) == null)
        {
            return;
        }

        GameObject hObject = GameObject.Find("Hero" + index.ToString()).gameObject;

        // An empty slot hides the portrait, shows the add button and turns the frame black.
        if (hero == null)
        {
            hObject.transform.Find("Panel/Image").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            hObject.transform.Find("Button").transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            hObject.transform.GetComponent<Image>().color = Color.black;
            return;
        }

        // Loads every sprite on the hero's sheet and shows the second one, so each sheet needs at
        // least two sprites.
        Sprite[] lSprites = Resources.LoadAll<Sprite>("Characters/PrimarySheets/" + hero.spriteSheetName);
        hObject.transform.Find("Panel/Image").transform.GetComponent<Image>().sprite = lSprites[1];
        hObject.transform.Find("Panel/Image").transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        hObject.transform.Find("Button").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        // The frame is the element color at 30 percent. For example, (1, 0.5, 0) becomes (0.3,
        // 0.15, 0).
        hObject.transform.GetComponent<Image>().color = new Color(hero.element.color().r * 0.3f, hero.element.color().g * 0.3f, hero.element.color().b * 0.3f);
    }

    /// <summary>
    /// Redraws the resource labels only when the Canvas carries a TownScript. An object named
    /// "Canvas" must exist.
    /// </summary>
    public static void SetResourceTextGlobal()
    {
        TownScript t = GameObject.Find("Canvas").GetComponent<TownScript>();

        if (t != null)
        {
            GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetResourceText();
        }
    }

    /// <summary>
    /// Refreshes the potion icons and resource labels. Each IdleNumber is formatted with
    /// StringVersionC, but any value under 1 shows "0", so 0.4 gold reads "0". Time Mana shows held
    /// then pending, as "12 (3)".
    /// </summary>
    public void SetResourceText()
    {
        if (PrimaryData.GoldPotion)
        {
            GameObject.Find("Canvas").transform.Find("GoldPotion").gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("Canvas").transform.Find("GoldPotion").gameObject.SetActive(false);
        }

        if (PrimaryData.XPPotion)
        {
            GameObject.Find("Canvas").transform.Find("XPPotion").gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("Canvas").transform.Find("XPPotion").gameObject.SetActive(false);
        }

        Text gText = GameObject.Find("Gold").transform.Find("Text").transform.GetComponent<Text>();
        Text gemText = GameObject.Find("Gems").transform.Find("Text").transform.GetComponent<Text>();
        Text tmText = GameObject.Find("TimeMana").transform.Find("Text").transform.GetComponent<Text>();

        // The seasonal counter is written only during the Halloween or Winter timeline.
        // GameObject.Find sees only active objects, so "Pumpkins" must already be active;
        // SetTimelineData turns it on before calling this.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN) || AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
        {
            Text pumpkinText = GameObject.Find("Pumpkins").transform.Find("Text").transform.GetComponent<Text>();
            pumpkinText.text = PrimaryData.seasonalCurrency.StringVersionC();
            
            if(!PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(1))
            {
                pumpkinText.text = "0";
            }
        }

        gText.text = PrimaryData._gold.StringVersionC();
        gemText.text = PrimaryData._gems.StringVersionC();

        string tmString = PrimaryData._timeMana.StringVersionC();
        string tmWaitingString = PrimaryData._timeManaWaiting.StringVersionC();

        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(1))
        {
            gText.text = "0";
        }

        if (!PrimaryData._gems.IsGreaterThanOrEqualTo(1))
        {
            gemText.text = "0";
        }

        if (!PrimaryData._timeMana.IsGreaterThanOrEqualTo(1))
        {
            tmString = "0";
        }

        if (!PrimaryData._timeManaWaiting.IsGreaterThanOrEqualTo(1))
        {
            tmWaitingString = "0";
        }

        tmText.text = tmString + " (" + tmWaitingString + ")";

        // The token counter hides when both held and pending are 0 or less. Hiding goes through
        // GameObject.Find, which cannot see an object that is already hidden, hence the null
        // check. Showing goes through transform.Find on the Canvas, which also reaches inactive
        // children.
        if (PrimaryData._ascensionTokensPending <= 0 && PrimaryData._ascensionTokens <= 0)
        {
            if (GameObject.Find("AscensionTokens") != null)
            {
                GameObject.Find("AscensionTokens").gameObject.SetActive(false);
            }
        }
        else
        {
            GameObject.Find("Canvas").transform.Find("AscensionTokens").gameObject.SetActive(true);

            Text tokenText = GameObject.Find("Canvas").transform.Find("AscensionTokens").transform.Find("Text").transform.GetComponent<Text>();
            tokenText.text = PrimaryData._ascensionTokens + " (" + PrimaryData._ascensionTokensPending + ")";
        }

        // The orb counter shows when any orbs are held or once the highest dimension reaches 2.
        if (PrimaryData.DimensionOrbs <= 0 && PrimaryData.highestDimension < 2)
        {
            if (GameObject.Find("DimensionOrbs") != null)
            {
                GameObject.Find("DimensionOrbs").gameObject.SetActive(false);
            }
        } else
        {
            GameObject.Find("Canvas").transform.Find("DimensionOrbs").gameObject.SetActive(true);
            Text orbText = GameObject.Find("Canvas").transform.Find("DimensionOrbs").transform.Find("Text").transform.GetComponent<Text>();
            orbText.text = PrimaryData.DimensionOrbs.ToString();
        }
    }

    void Awake()
    {

    }

    /// <summary>
    /// Subtracts the same seconds from all four shop restock timers, with no floor, so they can
    /// fall below zero.
    /// </summary>
    void UpdateShopTimers(float seconds)
    {
        ShopScript.secondsToWeaponShopUpdate -= seconds;
        ShopScript.secondsToArmorShopUpdate -= seconds;
        ShopScript.secondsToPotionShopUpdate -= seconds;
        ShopScript.secondsToAccessoryShopUpdate -= seconds;
    }

    /// <summary>
    /// Runs after PostStart has filled missing resources, so with the flag on it replaces the
    /// loaded seasonal currency with 75000.
    /// </summary>
    void ProcessCheats()
    {
        if (PrimaryData.CHEAT_RESOURCES)
        {
            PrimaryData.seasonalCurrency = new IdleNumber(75000);
        }
    }

    /// <summary>
    /// Prepares the town after Start. Missing resources are created (gold starts at 500), negative
    /// token counts are raised to 0, the building buttons are set, run loot is reset, the party is
    /// pruned and the timers are charged. Then at most one story is chosen and the one-shot flags
    /// are cleared. The labels are refreshed twice, before and after the party and timer changes.
    /// </summary>
    public void PostStart()
    {
        //If map has default volumes
        Settings.SetVolume();

        if (PrimaryData.seasonalCurrency == null)
        {
            PrimaryData.seasonalCurrency = new IdleNumber(0);
        }

        if (PrimaryData._gold == null)
        {
            PrimaryData._gold = new IdleNumber(500);
        }

        if (PrimaryData._gems == null)
        {
            PrimaryData._gems = new IdleNumber(0);
        }

       if (PrimaryData._timeMana == null)
        {
            PrimaryData._timeMana = new IdleNumber(0);
        }

        if (PrimaryData._timeManaWaiting == null)
        {
            PrimaryData._timeManaWaiting = new IdleNumber(0);

        }

        if(PrimaryData._ascensionTokens < 0)
        {
            PrimaryData._ascensionTokens = 0;
        }

        if (PrimaryData._ascensionTokensPending < 0)
        {
            PrimaryData._ascensionTokensPending = 0;
        }

        map1Image = gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.GetComponent<Image>();
        map2Image = gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("Background2").transform.GetComponent<Image>();

        // The five recruitment buttons are shown or hidden to match their unlock flags. The shop
        // buttons below are only ever turned on here.
        if (RecruitmentBuildingScript.ForestUnlocked)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("ForestButton").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("ForestButton").gameObject.SetActive(false);
        }

        if (RecruitmentBuildingScript.GraveyardUnlocked)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("GraveyardButton").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("GraveyardButton").gameObject.SetActive(false);
        }

        if (RecruitmentBuildingScript.MagicUnlocked)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("MagicButton").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("MagicButton").gameObject.SetActive(false);
        }

        if (RecruitmentBuildingScript.FactoryUnlocked)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("FactoryButton").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("FactoryButton").gameObject.SetActive(false);
        }

        if (RecruitmentBuildingScript.NestUnlocked)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("NestButton").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("NestButton").gameObject.SetActive(false);
        }

        if (BuilderScript.WeaponShopLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("WeaponShopButton").gameObject.SetActive(true);
        }

        if (BuilderScript.ArmorShopLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("ArmorShopButton").gameObject.SetActive(true);
        }

        if (BuilderScript.PotionShopLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("ApothecaryButton").gameObject.SetActive(true);
        }

        if (BuilderScript.AccessoryShopLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("AccessoryShopButton").gameObject.SetActive(true);
        }

        if (BuilderScript.BlacksmithLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("BlacksmithButton").gameObject.SetActive(true);
        }

        if (BuilderScript.JewelerLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("JewelerButton").gameObject.SetActive(true);
        }

        // Training state is initialized only once the Training Grounds have been built.
        if (BuilderScript.TrainingLevel > 0)
        {
            gameObject.transform.Find("ScrollRect").transform.Find("Background").transform.Find("TrainingGroundsButton").gameObject.SetActive(true);
            TrainingScript.Init();
        }

        // The timeline button appears after a warp or once the highest dimension is above 1. It
        // shows warps + 1 as the dimension number.
        if (PrimaryData.timesDimensionWarped > 0 ||  PrimaryData.highestDimension > 1)
        {
            gameObject.transform.Find("TimelineButton").gameObject.SetActive(true);

            gameObject.transform.Find("TimelineButton/TextDimension").gameObject.SetActive(true);
            gameObject.transform.Find("TimelineButton/TextDimension").transform.GetComponent<Text>().text = "~ Dimension " + (PrimaryData.timesDimensionWarped + 1) + " ~";
        }

        // Under the Kung Fu timeline, every hero holding a weapon has it removed through
        // RemoveEquipment with slot 1.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_KUNG_FU))
        {
            foreach (var h in PrimaryData.AllHeroesList())
            {
                if (h.weapon != null)
                {
                    EquipPopupScript.RemoveEquipment(h, 1, false);
                }
            }
        }

        ProcessCheats();

        BuilderScript.setTownMap();

        //May have left a Rune Trial
        if (!PrimaryData.loadedInBattle)
        {
            // When the save was not taken in battle, the current run's loot lists and gold start
            // empty. A battle save keeps them.
            PrimaryData.currentRunCommon = new List<Item>();
            PrimaryData.currentRunRare = new List<Item>();
            PrimaryData.CurrentRunLegendary = new List<Item>();
            PrimaryData.CurrentRunEpic = new List<Item>();
            PrimaryData._currentRunGold = new IdleNumber(0);
        }

        // Null inventory or storage lists are replaced by empty ones, so later code can add to
        // them.
        if (InventoryScript.inventory == null)
        {
            InventoryScript.inventory = new List<Item>();
        }

        if (StorageScript.inventory == null)
        {
            StorageScript.inventory = new List<Item>();
        }

        //Old orbs check
        DimensionOrbsCheck();

        // This first refresh runs before the party pruning and the timer charges; a second refresh
        // follows them.
        SetResourceText();

        // A hero leaves the party if hired for one time, or if at level 10 or higher and still
        // recovering. A level 12 hero with 30 seconds left is removed; a level 9 hero recovering
        // stays.
        if (PrimaryData.hero1 != null)
        {
            if ((PrimaryData.hero1.Level >= 10 && PrimaryData.hero1.secondsToRecover > 0) || PrimaryData.hero1.OneTimeHire)
            {
                PrimaryData.hero1 = null;
            }
        }

        if (PrimaryData.hero2 != null)
        {
            if ((PrimaryData.hero2.Level >= 10 && PrimaryData.hero2.secondsToRecover > 0) || PrimaryData.hero2.OneTimeHire)
            {
                PrimaryData.hero2 = null;
            }
        }

        if (PrimaryData.hero3 != null)
        {
            if ((PrimaryData.hero3.Level >= 10 && PrimaryData.hero3.secondsToRecover > 0) || PrimaryData.hero3.OneTimeHire)
            {
                PrimaryData.hero3 = null;
            }
        }

        if (PrimaryData.hero4 != null)
        {
            if ((PrimaryData.hero4.Level >= 10 && PrimaryData.hero4.secondsToRecover > 0) || PrimaryData.hero4.OneTimeHire)
            {
                PrimaryData.hero4 = null;
            }
        }

        // Redraws the slots after pruning, so removed heroes show as empty slots.
        SetHeros();

        GraphicFunctions.FadeIn();

        // Seconds spent in the run are charged to the recruitment, training and shop timers.
        // Unlike Update, this subtracts without checking for a positive value first.
        RecruitmentBuildingScript.secondsToNewFactoryHeroes -= PrimaryData.secondsInRun;
        RecruitmentBuildingScript.secondsToNewForestHeroes -= PrimaryData.secondsInRun;
        RecruitmentBuildingScript.secondsToNewGraveyardHeroes -= PrimaryData.secondsInRun;
        RecruitmentBuildingScript.secondsToNewNestHeroes -= PrimaryData.secondsInRun;
        RecruitmentBuildingScript.secondsToNewTavernHeroes -= PrimaryData.secondsInRun;
        RecruitmentBuildingScript.secondsToNewMagicHeroes -= PrimaryData.secondsInRun;
        TrainingScript.UpdateTime(PrimaryData.secondsInRun);
        UpdateShopTimers(PrimaryData.secondsInRun);

        SetResourceText();

        // Only unlockedHeroClasses is tested. If it is null, both the class and the level lists
        // are replaced together.
        if (PrimaryData.unlockedHeroClasses == null)
        {
            PrimaryData.unlockedHeroClasses = new List<int>();
            PrimaryData.unlockedHeroLevels = new List<int>();
        }

        AchievementsScript.SetMultipliers();

        // First tutorial: a speech prefab points at the Tavern button and the lock admits only
        // TavernPrefab. Otherwise SetFirstTutorialsTrue is called.
        if (!StoryScript.TutorialsShown[0])
        {
            GameObject a = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));

            a.transform.SetParent(GameObject.Find("Canvas").transform, false);
                a.transform.GetComponent<TextScript>().SetTutorialText("This is Figaro's Tavern.  Tap here to find some Heroes to get you started.", GameObject.Find("Canvas").transform.Find("ScrollRect").transform.Find("Background").transform.Find("TavernButton").gameObject);

            clickBlocked = true;
            clickBlockBuilding = "TavernPrefab";

            StoryScript.TutorialsShown[0] = true;
        } else
        {
            StoryScript.SetFirstTutorialsTrue();
        }


        // The Time Mana explanation shows once, after the first rebirth points and only if the
        // rebirth story has not been shown.
        if(firstRebirthPoints && !StoryScript.RebirthStoryShown)
        {
            TextScript.ShowText("Time Mana", "This is where your power as a Time Wizard comes in!  You've earned your first Time Mana, but it is still pending (as indicated by the parenthesis).  The Temple of Time is now open, to the South.  Once you defeat your first Area Boss, you may Time Warp, claim your Time Mana, and grow in power, permanently.  Defeat Area Bosses and Time Bosses to earn more!  ");
            StoryScript.RebirthStoryShown = true;
        }

        // Counts how many of the six boss stories have been shown. The final-boss-ready story
        // below needs all six.
        int bossesBeatenThisRun = 0;
        if (StoryScript.Boss1StoryShown) { bossesBeatenThisRun++; }
        if (StoryScript.Boss2StoryShown) { bossesBeatenThisRun++; }
        if (StoryScript.Boss3StoryShown) { bossesBeatenThisRun++; }
        if (StoryScript.Boss4StoryShown) { bossesBeatenThisRun++; }
        if (StoryScript.Boss5StoryShown) { bossesBeatenThisRun++; }
        if (StoryScript.Boss6StoryShown) { bossesBeatenThisRun++; }

        // Exactly one branch runs, in this priority: intro, final-boss-ready, a boss story for
        // BossNumBeaten 1 to 7 (only with fewer than 2 warps), rebirth, warp, dragon, veterans,
        // else the what's-new message. The story indices do not follow boss order: boss 5 gets 7
        // and boss 6 gets 6.
        if (!StoryScript.IntroStoryShown)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(0);
        }
        else if(BossNumBeaten > 0 && !StoryScript.FinalBossReadyShown && bossesBeatenThisRun == 6)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(10);
        } 
        else if (BossNumBeaten == 1 && !StoryScript.Boss1StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(1);
        }
        else if (BossNumBeaten == 2 && !StoryScript.Boss2StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(3);
        }
        else if (BossNumBeaten == 3 && !StoryScript.Boss3StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(4);
        }
        else if (BossNumBeaten == 4 && !StoryScript.Boss4StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(5);
        }
        else if (BossNumBeaten == 5 && !StoryScript.Boss5StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(7);
        }
        else if (BossNumBeaten == 6 && !StoryScript.Boss6StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(6);
        }
        else if (BossNumBeaten == 7 && !StoryScript.Boss7StoryShown && PrimaryData.timesDimensionWarped < 2)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(11);
        }

        else if (justRebirthed)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(12);
        }
        else if (justDimensionWarped)
        {
            GameObject s = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
            s.transform.SetParent(GameObject.Find("Canvas").transform, false);
            s.transform.GetComponent<StoryScript>().InitText(8);
        }
        else if (justUnlockedDragon)
        {
            TextScript.ShowText("Dragon Tamed", "You've just unlocked the power of a dragon!\n\nThe nests are in the mountains to the South West of your village.  Go forth, and vanquish your enemies with their might!");
            justUnlockedDragon = false;
        }
        else if (vetsResting)
        {
            TextScript.ShowTempLabel("Your veteran Heroes have returned to rest and recover.", 3);
        }
        else
        {
            WhatsNew.ShowMessage();
        }
        // Timeline data is not applied right after a rebirth.
        if (!justRebirthed)
        {
            SetTimelineData();
        }


        // The one-shot flags are cleared after the choice, so each story shows on one PostStart
        // only.
        justRebirthed = false;
        justDimensionWarped = false;
        wentDownDimension = false;
        vetsResting = false;
        BossNumBeaten = -1;

        if (showAchievementExclam)
        {
            ShowAchievementExclam();
        }

        AchievementsScript.OtherAchievementCheck();

        // Analysis mode runs StatAnalysis with fixed arguments.
        if(PrimaryData.ANALYSIS_MODE)
        {
            StatAnalysis a = new StatAnalysis("Bear", false);
            a.GetEnemyStats(4000, 4200, 75);
        }

        // Until the terms are agreed, the GDPR prefab is made the last sibling so it draws above
        // every other Canvas child.
        if (!PrimaryData.TermsAgreed)
        {
            var gdprGO = BasicFunctions.MakePrefab("GDPR", transform);
            gdprGO.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Sets the stats notice when it exists. When it is missing, turning it on is remembered in
    /// AchievementPending; turning it off does nothing.
    /// </summary>
    public static void GlobalSetAchievementNotice(bool on)
    {
        if (GameObject.Find("Canvas").transform.Find("StatsButton/Notice") != null)
        {
            GameObject.Find("Canvas").transform.Find("StatsButton/Notice").gameObject.SetActive(on);
        }
        else
        {
            if(on)
            {
                AccoladesScript.AchievementPending = true;
            }   
        }
    }

    /// <summary>
    /// Static route to SetNoticeIcon, assuming TownScript sits on the Canvas.
    /// </summary>
    public static void GlobalSetNotice(bool on)
    {
        GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetNoticeIcon(on);
    }

    public void SetNoticeIcon(bool on)
    {
        transform.Find("CollectionButton/Notice").gameObject.SetActive(on);
    }

    /// <summary>
    /// Orbs equal highestDimension - 1 minus orbs spent. Highest 5 with 2 spent gives 2. The result
    /// is not clamped at zero.
    /// </summary>
    private void DimensionOrbsCheck()
    {
        PrimaryData.DimensionOrbs = (int)(PrimaryData.highestDimension - 1 - TempleTimeScript.TotalOrbsSpent());
    }

    /// <summary>
    /// Asks for the reward balance, adds a default equipped wizard power if there is none, zeroes
    /// the run counters, fills the recruitment lists and reseeds Rand. On the first load it reads
    /// the save; on later loads it shows the first-run message or the rating prompt and saves.
    /// PostStart then runs, and on the first load the away time is processed.
    /// </summary>
    void Start()
    {
        Tapjoy.GetCurrencyBalance();

        if (PrimaryData.WizardPowers == null)
        {
            PrimaryData.WizardPowers = new List<WizardPower>();
            PrimaryData.WizardPowers.Add(new WizardPower(1, 1));
            PrimaryData.WizardPowers[0].Equipped = true;
        }

        PrimaryData.idleGP = 0;
        PrimaryData.idleTM = 0;
        PrimaryData.RunStagesCompleted = 0;
        PrimaryData.RunXPGained = 0;
        PrimaryData.totalRunTime = 0;
        PrimaryData.RunGPGained = 0;
        PrimaryData.RunTMGained = 0;
        PrimaryData.RunEnemiesKilled = 0;

        PrimaryData.dataMode = false;
        PrimaryData.WheelBoost = 0;
        PrimaryData.secondsAtCurrentWheelBoost = 0;

        PrimaryData.inBattle = false;

        if (RecruitmentBuildingScript.TavernHeroes == null)
        {
            RecruitmentBuildingScript.TavernHeroes = new List<HeroData>();
        }

        if (RecruitmentBuildingScript.ForestHeroes == null)
        {
            RecruitmentBuildingScript.ForestHeroes = new List<HeroData>();
        }

        if (RecruitmentBuildingScript.GraveyardHeroes == null)
        {
            RecruitmentBuildingScript.GraveyardHeroes = new List<HeroData>();
        }

        if (RecruitmentBuildingScript.FactoryHeroes == null)
        {
            RecruitmentBuildingScript.FactoryHeroes = new List<HeroData>();
        }

        if (RecruitmentBuildingScript.NestHeroes == null)
        {
            RecruitmentBuildingScript.NestHeroes = new List<HeroData>();
        }

        if (RecruitmentBuildingScript.MagicHeroes == null)
        {
            RecruitmentBuildingScript.MagicHeroes = new List<HeroData>();
        }

        // Seeded from a fresh Guid's hash, so each Start gets a different sequence.
        PrimaryData.Rand = new System.Random(Guid.NewGuid().GetHashCode());

        bool needsPostStart = false;
        if (firstLoad)
        {
            needsPostStart = true;
            firstLoad = false;

            StoryScript.InitTutorials();
            // Tutorial flags are initialized before the save is loaded.
            new SaveData().LoadData(null, 1);

            // A save taken in battle skips away-time processing.
            if (PrimaryData.loadedInBattle)
            {
                needsPostStart = false;
            }

            RecruitmentBuildingScript.SetTavernLevels();
        }
        else
        {
            // After a run, the first return shows the congratulations and adds 10 gems once. Later
            // returns offer the rating prompt once more than 3600 seconds have been played and the
            // rating has not been clicked.
            if (!StoryScript.TutorialsShown[4])
            {
                TextScript.ShowText("Congrats On Your First Run!", "Well done, Time Wizard!  As you adventure, you'll earn more resources.  Spend them as you wish for Buildings, new Heroes and Upgrades. Later, you'll earn Time Mana and the ability to Time Warp!\nThis realm counts on you!  Good luck!");
                PrimaryData._gems.AddNumber(10);
                StoryScript.TutorialsShown[4] = true;
            } else if(!Stats.RatingClicked && Stats.TotalSecondsPlayed > 3600 && !ratingShownThisSession)
            {
                GameObject a = (GameObject)Instantiate(Resources.Load("RatingPrefab"));
                a.transform.SetParent(GameObject.Find("Canvas").transform, false);
            }
            new SaveData().Save();
        }

        AccoladesScript.AchievementCheck(30);
        AccoladesScript.AchievementCheck(60);

        // The notice reflects any pending achievement, including those flagged while the Notice
        // object was missing.
        if (AccoladesScript.AchievementPending)
        {
            GlobalSetAchievementNotice(true);
        }
        else
        {
            GlobalSetAchievementNotice(false);
        }

        // PostStart runs before the collection notice is set, because ClickCollection-style
        // clearing in PostStart would otherwise have no effect on order.
        PostStart();

        if (CollectionNoticeOn)
        {
            SetNoticeIcon(true);
        }

        // Only a first load outside battle reaches here. If IdleTime gets the time, away time is
        // processed from LoadTime when LoadTimeSynced is true; otherwise the time-sync prompt
        // opens.
        if (needsPostStart)
        {
            needsPostStart = false;

            IdleTime.SetTime();

            if (IdleTime.TimeSet())
            {
                PrimaryData.dateTimeAtSceneLoad = IdleTime.GetTime();

                if (LoadTimeSynced)
                {
                    PrimaryData.ProcessAwayTime(false, LoadTime, gameObject);
                }
            }
            else
            {
                TextScript.ShowTimeSyncPrefab(LoadTime, false, false, gameObject);
            }
        }
    }

    public void UpdateEndless()
    {

    }

    /// <summary>
    /// Opens the endless panel without a sound. Under the tutorial lock the click does nothing and
    /// leaves the latch unset.
    /// </summary>
    public void ClickEndless()
    {
        if (objectClicked)
        {
            return;
        }

        if (!clickBlocked)
        {
            objectClicked = true;
            GameObject a = (GameObject)Instantiate(Resources.Load("EndlessPrefab"));

            a.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
    }

    //Always process AlternateTimeline before calling this
    public static void GlobalSetTimelineData()
    {
        GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetTimelineData();
    }

    /// <summary>
    /// Redraws everything that depends on the timelines. Timeline A sets the overlay and the short
    /// text; B overrides the overlay unless its color is clear, and its text follows after ", ".
    /// Heroes are reshaped for the Training, Chicken or Butterfly timelines, stats are recalculated
    /// and the labels refreshed.
    /// </summary>
    public void SetTimelineData()
    {
        string timelineText = string.Empty;

        if (AlternateTimeline.timelineA != null)
        {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = AlternateTimeline.timelineA.TownOverlayColor();
            timelineText = AlternateTimeline.timelineA.TimelineShortDescription();

            // ID 1000 shows the seasonal counter and shop button with their default sprites. ID
            // 1001 also swaps in the present icon and the winter shop sprite. Any other A hides
            // both. With no A, only the counter is hidden.
            if (AlternateTimeline.timelineA.timelineID == 1000)
            {
                transform.Find("Pumpkins").gameObject.SetActive(true);
                transform.Find("ScrollRect/Background/SeasonalShopButton").gameObject.SetActive(true);
            }
            else if (AlternateTimeline.timelineA.timelineID == 1001)
            {
                transform.Find("Pumpkins").gameObject.SetActive(true);
                transform.Find("Pumpkins").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Present");
                transform.Find("ScrollRect/Background/SeasonalShopButton").gameObject.SetActive(true);
                transform.Find("ScrollRect/Background/SeasonalShopButton").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/WinterShop");
            }
            else
            {
                transform.Find("Pumpkins").gameObject.SetActive(false);
                transform.Find("ScrollRect/Background/SeasonalShopButton").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = Color.clear;
            transform.Find("Pumpkins").gameObject.SetActive(false);
        }

        if (AlternateTimeline.timelineB != null)
        {
            if (AlternateTimeline.timelineB.TownOverlayColor() != Color.clear)
            {
                transform.Find("TimelineOverlay").transform.GetComponent<Image>().color = AlternateTimeline.timelineB.TownOverlayColor();
            }
            timelineText += ", " + AlternateTimeline.timelineB.TimelineShortDescription();
        }

        // The button hides when there is no text and no warp, or when the highest dimension is
        // below 1. Any timeline text shows it again just below.
        if ((timelineText == string.Empty && PrimaryData.timesDimensionWarped <= 0) || PrimaryData.highestDimension < 1)
        {
            transform.Find("TimelineButton").gameObject.SetActive(false);
        }

        if (timelineText != string.Empty)
        {
            transform.Find("TimelineButton").gameObject.SetActive(true);

            transform.Find("TimelineButton/TextTimelines").gameObject.SetActive(true);
            transform.Find("TimelineButton/TextTimelines").transform.GetComponent<Text>().text = timelineText;
        }
        else
        {
            transform.Find("TimelineButton/TextTimelines").transform.GetComponent<Text>().text = string.Empty;
            transform.Find("TimelineButton/TextTimelines").gameObject.SetActive(false);
        }

        // Under Only One, the hero slots 2 to 4 are hidden, matching SetHero, which refuses those
        // slots.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE))
        {
            gameObject.transform.Find("Hero2").gameObject.SetActive(false);
            gameObject.transform.Find("Hero3").gameObject.SetActive(false);
            gameObject.transform.Find("Hero4").gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.Find("Hero2").gameObject.SetActive(true);
            gameObject.transform.Find("Hero3").gameObject.SetActive(true);
            gameObject.transform.Find("Hero4").gameObject.SetActive(true);
        }
        

        // Training timeline: every hero above level 1 has its class reapplied, keeps its weapon
        // and armor, and is set back to level 1.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING))
        {
            foreach (var h in PrimaryData.AllHeroesList())
            {
                if (h.Level > 1)
                {
                    Item w = h.weapon;
                    Item a = h.armor;

                    h.SetClass(h.classNum, true);

                    h.weapon = w;
                    h.armor = a;

                    h.LevelToLevel(1);
                }
            }
        }

        // Chicken turns every hero into class 1000, and Butterfly into class 106. Weapon, armor
        // and level are kept. Chicken wins if both timelines are active.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_CHICKEN))
        {
            foreach (var h in PrimaryData.AllHeroesList())
            {
                if (h.classNum != 1000)
                {
                    Item w = h.weapon;
                    Item a = h.armor;

                    h.SetClass(1000, false);

                    h.weapon = w;
                    h.armor = a;

                    h.LevelToLevel((int)h.Level);
                }
            }
        } else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_BUTTERFLY))
        {
            foreach (var h in PrimaryData.AllHeroesList())
            {
                if (h.classNum != 106)
                {
                    Item w = h.weapon;
                    Item a = h.armor;

                    h.SetClass(106, false);

                    h.weapon = w;
                    h.armor = a;

                    h.LevelToLevel((int)h.Level);
                }
            }
        }

        // Stats are recalculated after the class changes. The labels refresh last, once the
        // seasonal counter above is active and visible to GameObject.Find.
        PrimaryData.CalculateAllHeroStats();

        SetResourceText();
    }

    /// <summary>
    /// Plays the achievement sound and lights the exclamation mark when the button exists. The flag
    /// is cleared in either case.
    /// </summary>
    public static void ShowAchievementExclam()
    {
        SoundEffectScript.PlayAchievement();

        if (GameObject.Find("Canvas").transform.Find("AchievementsButton") != null)
        {
            GameObject.Find("Canvas").transform.Find("AchievementsButton").transform.Find("Exclam").gameObject.SetActive(true);
        }

        showAchievementExclam = false;
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps a single handler of each kind while
    /// the object is active.
    /// </summary>
    void OnEnable()
    {
        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
        Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrency;
    }

    void OnDisable()
    {
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrency;
    }

    /// <summary>
    /// A positive balance is added to gems, thanked and shown. The same amount is then spent
    /// through the reward service, so this balance is not converted twice.
    /// </summary>
    void HandleGetCurrencyBalanceResponse(string currencyName, int amount)
    {
        if (amount > 0)
        {
            Debug.Log("Currency awarded.");
            PrimaryData._gems.AddNumber(amount);
            TextScript.ShowText("Thank you!","Thank you for your support.  " + amount + " Gems awarded!");
            SetResourceTextGlobal();
            Tapjoy.SpendCurrency(amount);
        }
    }

    void HandleSpendCurrency(string currencyName, int amount)
    {
 
    }

    /// <summary>
    /// Ignored until the first Start has run. On pause it records pauseTime if IdleTime has a time.
    /// On resume it asks for the reward balance. If the clock resyncs, away time is processed from
    /// pauseTime and the counter restarts; if not, the sync prompt opens with pauseTime.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (firstLoad)
        {
            return;
        }

        if (pause)
        {
            if(IdleTime.TimeSet())
            {
                Debug.Log(PrimaryData.dateTimeAtSceneLoad);
                // For example, a load time of 10:00:00 and 90 seconds counted give a pauseTime of
                // 10:01:30.
                pauseTime = PrimaryData.dateTimeAtSceneLoad.AddSeconds(secondsSinceStarted);
            }
        }
        else
        {
            Tapjoy.GetCurrencyBalance();

            if (IdleTime.TimeSet())
            {
                if(IdleTime.SetTime())
                {
                    PrimaryData.dateTimeAtSceneLoad = IdleTime.GetTime();
                    PrimaryData.ProcessAwayTime(false, pauseTime, gameObject);
                    secondsSinceStarted = 0;
                    Debug.Log("ACTIVATED");
                } else
                {
                    TextScript.ShowTimeSyncPrefab(pauseTime, false, true, gameObject);
                }     
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Both counters use unscaled-by-this-code frame time. TotalSecondsPlayed feeds the 3600
        // second threshold for the rating prompt.
        secondsSinceStarted += Time.deltaTime;
        Stats.TotalSecondsPlayed += Time.deltaTime;

        // Recruitment timers count down only while positive, so each stops within one frame below
        // zero.
        if (RecruitmentBuildingScript.secondsToNewFactoryHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewFactoryHeroes -= Time.deltaTime;
        }

        if (RecruitmentBuildingScript.secondsToNewForestHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewForestHeroes -= Time.deltaTime;
        }

        if (RecruitmentBuildingScript.secondsToNewGraveyardHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewGraveyardHeroes -= Time.deltaTime;
        }

        if (RecruitmentBuildingScript.secondsToNewNestHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewNestHeroes -= Time.deltaTime;
        }

        if (RecruitmentBuildingScript.secondsToNewTavernHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewTavernHeroes -= Time.deltaTime;
        }

        if (RecruitmentBuildingScript.secondsToNewMagicHeroes > 0)
        {
            RecruitmentBuildingScript.secondsToNewMagicHeroes -= Time.deltaTime;
        }

        TrainingScript.UpdateTime(Time.deltaTime);
        UpdateShopTimers(Time.deltaTime);

        AdScript.UpdateAdTimer(Time.deltaTime);

        // After the first 4 seconds, Background2 flips on or off every 3 seconds.
        secondsToToggleMapImage -= Time.deltaTime;

        if(secondsToToggleMapImage < 0)
        {
            map2ImageOn = !map2ImageOn;

            if (map2ImageOn)
            {
                map2Image.enabled = true;
            }
            else
            {
                map2Image.enabled = false;
            }

            secondsToToggleMapImage = 3f;
        }

        // Under the winter timeline a snowflake spawns roughly every 0.4 to 1.4 seconds. It is
        // placed at x from -200 to 799 and y from 0 to 199, and destroyed after 8 seconds.
        if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
        {
            secondsSinceSnowflake += Time.deltaTime;
            if (secondsSinceSnowflake >= 1.4f)
            {
                secondsSinceSnowflake = (float)PrimaryData.Rand.NextDouble();

                if (SnowflakeObject == null)
                {
                    SnowflakeObject = Resources.Load<GameObject>("SnowflakePrefab");
                    // GameObject.Find sees only active objects, so SnowflakePanel must be active
                    // when the first snowflake spawns.
                    SnowflakeLayer = GameObject.Find("SnowflakePanel").transform;
                }

                var go = UnityEngine.Object.Instantiate(SnowflakeObject);
                go.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200 + PrimaryData.Rand.Next(1000), PrimaryData.Rand.Next(200));
                UnityEngine.Object.Destroy(go, 8);

                go.transform.SetParent(SnowflakeLayer, false);
            }
        }
    }
}
