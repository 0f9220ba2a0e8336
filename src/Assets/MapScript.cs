/*
 * Runs the world-map panel. Start reads saved progress from PrimaryData and Level.BossBeaten to
 * reveal area buttons, sub-boss markers, progress labels and castle hex colors, and shows a
 * one-time tutorial bubble. A click on an area goes through ClickArea. That method either opens
 * the area selector, when a gem or time sub-boss is available, or calls TravelToArea directly. The
 * selector's three buttons route back into TravelToArea with the base, "Subboss" or "Subboss2"
 * target name. TravelToArea sets the static target and the clicked flag and spawns the travel
 * overlay. Update then steps a timed dot countdown and loads scene index 2, while clickClose tears
 * the panel down only when no trip has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapScript : MonoBehaviour
{
    /// <summary>
    /// Set true by SetAreaSelector and cleared by clickClose, so clickClose hides the selector only
    /// when it is actually showing.
    /// </summary>
    private bool AreaSelectorOpen = false;
    /// <summary>
    /// Grows in Update only while clicked is true, and the countdown thresholds in Update compare
    /// against it; nothing here resets it.
    /// </summary>
    private float secondsSinceClick;
    /// <summary>
    /// Set by TravelToArea to start the countdown in Update and to stop ClickArea from starting a
    /// second trip. SetAreaSelector and clickClose put it back to false.
    /// </summary>
    private bool clicked = false;
    /// <summary>
    /// Static, so it outlives this panel. ClickArea writes the requested area here before
    /// branching, and TravelToArea overwrites it with the final name, for example "ForestSubboss2".
    /// </summary>
    public static string target = string.Empty;
    /// <summary>
    /// Static like target; Start puts it back to 1 each time the map opens.
    /// </summary>
    public static int targetLevel = 1;
    /// <summary>
    /// The overlay created by TravelToArea. Update writes the dot text into its "Text (1)" child,
    /// so it must be set whenever clicked is true.
    /// </summary>
    GameObject travelPrefab;
    /// <summary>
    /// Countdown step, 0 to 3: each of steps 0 to 2 adds one dot, and step 3 waits for the scene
    /// load.
    /// </summary>
    int state = 0;
    /// <summary>
    /// True while the first-visit tutorial bubble is up; clickClose clears it and removes the
    /// tutorial target.
    /// </summary>
    private bool clickBlocked = false;
    /// <summary>
    /// Area last passed to SetAreaSelector, which the three ClickArea handlers switch on. The empty
    /// initial value matches no case, so those handlers do nothing until the selector has been
    /// opened.
    /// </summary>
    private string areaSelectorArea = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // Reset on every map open, so a value left from an earlier trip does not carry over.
        targetLevel = 1;

        // Raises the saved highest levels of these three areas to at least 1 in PrimaryData
        // itself, so their labels never read 0; the other areas are not clamped.
        if (PrimaryData.highestForestLevel < 1)
            PrimaryData.highestForestLevel = 1;
        if (PrimaryData.highestGraveyardLevel < 1)
            PrimaryData.highestGraveyardLevel = 1;
        if (PrimaryData.highestMushroomLevel < 1)
            PrimaryData.highestMushroomLevel = 1;

        // The gem marker appears once forest level 4 is reached and stays until the first sub-boss
        // flag is set; the time marker uses level 7 and the second flag. SetAreaSelector and
        // ClickArea repeat the same thresholds, so all three places must change together.
        if (PrimaryData.highestForestLevel >= 4 && !PrimaryData.forestSubBossBeaten)
            transform.Find("ForestButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestForestLevel >= 7 && !PrimaryData.forestSubBossBeaten2)
            transform.Find("ForestButton/TimeBoss").gameObject.SetActive(true);
        // When BossBeaten(1) is true, the forest label turns green and the factory and mushroom
        // buttons, plus the mushroom and cave map pieces, are revealed. Objects not activated in
        // Start keep their scene state.
        if (Level.BossBeaten(1))
        {
            transform.Find("ForestButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestForestLevel;
            transform.Find("ForestButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
            transform.Find("FactoryButton").gameObject.SetActive(true);
            transform.Find("MushroomButton").gameObject.SetActive(true);
            transform.Find("Map/Mushroom").gameObject.SetActive(true);
            transform.Find("Map/Cave").gameObject.SetActive(true);
        }
        else
        {
            // Shows progress against a goal that grows by 3 per dimension warp. For example, with
            // two warps and highest level 6 it reads "6/16 REACHED".
            transform.Find("ForestButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestForestLevel + "/" + (PrimaryData.timesDimensionWarped*3 + 10) +" REACHED";
        }

        if (PrimaryData.highestGraveyardLevel >= 4 && !PrimaryData.graveyardSubBossBeaten)
            transform.Find("GraveyardButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestGraveyardLevel >= 7 && !PrimaryData.graveyardSubBossBeaten2)
            transform.Find("GraveyardButton/TimeBoss").gameObject.SetActive(true);
        // BossBeaten(4) turns the graveyard label green and reveals the lake and volcano buttons
        // and the volcano map piece.
        if (Level.BossBeaten(4))
        {
            transform.Find("GraveyardButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestGraveyardLevel;
            transform.Find("GraveyardButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;

            transform.Find("LakeButton").gameObject.SetActive(true);
            transform.Find("VolcanoButton").gameObject.SetActive(true);
            transform.Find("Map/Volcano").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("GraveyardButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestGraveyardLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 10) + " REACHED";
        }

        // The factory uses thresholds 5 and 8 instead of the forest and graveyard 4 and 7.
        if (PrimaryData.highestFactoryLevel >= 5 && !PrimaryData.factorySubBossBeaten)
            transform.Find("FactoryButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestFactoryLevel >= 8 && !PrimaryData.factorySubBossBeaten2)
            transform.Find("FactoryButton/TimeBoss").gameObject.SetActive(true);
        if (Level.BossBeaten(7))
        {
            transform.Find("FactoryButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestFactoryLevel;
            transform.Find("FactoryButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }
        else
        {
            // The factory goal starts at 15 rather than 10; with one warp it reads "x/18 REACHED".
            transform.Find("FactoryButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestFactoryLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 15) + " REACHED";
        }

        // The mushroom sub-boss thresholds are 7 and 11, which the volcano and lake share.
        if (PrimaryData.highestMushroomLevel >= 7 && !PrimaryData.mushroomSubBossBeaten)
            transform.Find("MushroomButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestMushroomLevel >= 11 && !PrimaryData.mushroomSubBossBeaten2)
            transform.Find("MushroomButton/TimeBoss").gameObject.SetActive(true);
        if (Level.BossBeaten(10))
        {
            transform.Find("MushroomButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestMushroomLevel;
            transform.Find("MushroomButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }
        else
        {
            transform.Find("MushroomButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestMushroomLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 20) + " REACHED";
        }

        // Three outcomes. Castle level at or past 31 plus the dimension addition reveals space,
        // the dragon and a green castle label. Failing that, the six BossBeaten ids unlock a
        // yellow castle with a progress label whose goal is warps times 3 plus 30. Otherwise the
        // label is hidden.
        if (PrimaryData.highestCastleLevel >= 31 + Level.DimensionLevelCountAddition())
        {
            transform.Find("SpaceButton").gameObject.SetActive(true);
            transform.Find("DragonButton").gameObject.SetActive(true);
            transform.Find("Map/Dragon").gameObject.SetActive(true);
            transform.Find("CastleButton/Text (1)").gameObject.SetActive(true);
            transform.Find("CastleButton/Text (1)").GetComponent<Text>().text = "HIGHEST: " + PrimaryData.highestCastleLevel;
            transform.Find("CastleButton/Text (1)").GetComponent<Text>().color = Color.green;
            transform.Find("CastleButton").GetComponent<Image>().color = Color.green;
        }
        else if (Level.BossBeaten(1) && Level.BossBeaten(10) && Level.BossBeaten(4) && Level.BossBeaten(7) && Level.BossBeaten(13) && Level.BossBeaten(18))
        {
            transform.Find("CastleButton").GetComponent<Image>().color = Color.yellow;
            // The Animator sits on the castle button itself, so this activates the CastleButton
            // object that Find returned.
            transform.Find("CastleButton").GetComponent<Animator>().gameObject.SetActive(true);
            transform.Find("CastleButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestCastleLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 30) + " REACHED";
        }
        else
        {
            // Before all six ids are beaten, the castle shows no level text at all.
            transform.Find("CastleButton/Text (1)").gameObject.SetActive(false);
        }


        // Each hex on the castle button takes its own color as its matching BossBeaten id comes
        // true. Hex5 follows id 18 and Hex6 follows id 13, which is not the same order as the
        // labels.
        if (Level.BossBeaten(1))
        {
            transform.Find("CastleButton/Hex1").GetComponent<Image>().color = new Color(0, .8f, 0);
        }

        if (Level.BossBeaten(4))
        {
            transform.Find("CastleButton/Hex2").GetComponent<Image>().color = new Color(.8f, .8f, .8f);
        }

        if (Level.BossBeaten(7))
        {
            transform.Find("CastleButton/Hex3").GetComponent<Image>().color = new Color(.66f, 0, 1);
        }

        if (Level.BossBeaten(10))
        {
            transform.Find("CastleButton/Hex4").GetComponent<Image>().color = new Color(.9f, .8f, .9f);
        }

        if (Level.BossBeaten(18))
        {
            transform.Find("CastleButton/Hex5").GetComponent<Image>().color = new Color(0, .8f, .8f);
        }

        if (Level.BossBeaten(13))
        {
            transform.Find("CastleButton/Hex6").GetComponent<Image>().color = new Color(1, .1f, .1f);
        }





        // The volcano label uses the same pattern, with BossBeaten(13) and a goal starting at 25.
        if (PrimaryData.highestVolcanoLevel >= 7 && !PrimaryData.volcanoSubBossBeaten)
            transform.Find("VolcanoButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestVolcanoLevel >= 11 && !PrimaryData.volcanoSubBossBeaten2)
            transform.Find("VolcanoButton/TimeBoss").gameObject.SetActive(true);
        if (Level.BossBeaten(13))
        {
            transform.Find("VolcanoButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestVolcanoLevel;
            transform.Find("VolcanoButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }
        else
        {
            transform.Find("VolcanoButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestVolcanoLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 25) + " REACHED";
        }


        // The lake label uses the same pattern, with BossBeaten(18) and a goal starting at 25.
        if (PrimaryData.highestLakeLevel >= 7 && !PrimaryData.lakeSubBossBeaten)
            transform.Find("LakeButton/GemBoss").gameObject.SetActive(true);
        if (PrimaryData.highestLakeLevel >= 11 && !PrimaryData.lakeSubBossBeaten2)
            transform.Find("LakeButton/TimeBoss").gameObject.SetActive(true);
        if (Level.BossBeaten(18))
        {
            transform.Find("LakeButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestLakeLevel;
            transform.Find("LakeButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }
        else
        {
            transform.Find("LakeButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestLakeLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 25) + " REACHED";
        }

        // The dragon label only switches text; whether its button is visible was already decided
        // in the castle block above. The goal shown is warps times 3 plus 50.
        if (PrimaryData.highestDragonLevel < 51 + Level.DimensionLevelCountAddition())
        {
            transform.Find("DragonButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestDragonLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 50) + " REACHED";
        }
        else
        {
            transform.Find("DragonButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestDragonLevel;
            transform.Find("DragonButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }

        // The space label follows the same threshold and goal formula as the dragon.
        if (PrimaryData.highestSpaceLevel < 51 + Level.DimensionLevelCountAddition())
        {
            transform.Find("SpaceButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                PrimaryData.highestSpaceLevel + "/" + (PrimaryData.timesDimensionWarped * 3 + 50) + " REACHED";
        }
        else
        {
            transform.Find("SpaceButton").transform.Find("Text (1)").transform.GetComponent<Text>().text =
                "HIGHEST: " + PrimaryData.highestSpaceLevel;
            transform.Find("SpaceButton").transform.Find("Text (1)").transform.GetComponent<Text>().color = Color.green;
        }
        

        // Tutorial slot 3 runs once. It parents a speech bubble under the scene's Canvas, points
        // it at the forest button, and blocks clicks until clickClose clears clickBlocked. The
        // flag is then set so later opens skip it.
        if (!StoryScript.TutorialsShown[3])
        {
            GameObject messagebox = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
            messagebox.transform.SetParent(GameObject.Find("Canvas").transform, false);
            messagebox.transform.GetComponent<TextScript>().SetTutorialText(
                "This is where I let you do your thing!  Tap the area to leave town, and begin adventuring.  Good luck, Time Wizard!  We shall meet again!",
                transform.Find("ForestButton").gameObject);
            messagebox.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, 100);

            clickBlocked = true;
            StoryScript.TutorialsShown[3] = true;
        }
    }




    /// <summary>
    /// Handler for the selector's main area button. It travels to the plain area by passing the
    /// area name straight through; an unknown or empty area falls to default and does nothing.
    /// </summary>
    public void ClickAreaArea()
    {
        switch (areaSelectorArea)
        {
            case "Forest":
                TravelToArea(areaSelectorArea, "Traveling to the Forests");
                break;
            case "Graveyard":
                TravelToArea(areaSelectorArea, "Traveling to the Graveyards");
                break;
            case "Mushroom":
                TravelToArea(areaSelectorArea, "Traveling to the Magic Realm");
                break;
            case "Factory":
                TravelToArea(areaSelectorArea, "Traveling to the Caverns");
                break;
            case "Volcano":
                TravelToArea(areaSelectorArea, "Traveling to the Volcano");
                break;
            case "Lake":
                TravelToArea(areaSelectorArea, "Traveling to the Depths");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gem button handler: maps the selected area to its "&lt;Area&gt;Subboss" target. It calls
    /// TravelToArea directly, so ClickArea's hero and beaten checks are not repeated; when the
    /// selector was opened through ClickArea, those checks already passed.
    /// </summary>
    public void ClickAreaGem()
    {
        switch (areaSelectorArea)
        {
            case "Forest":
                TravelToArea("ForestSubboss", "Traveling to Face the Beast");
                break;
            case "Graveyard":
                TravelToArea("GraveyardSubboss", "Traveling to Face the Undead");
                break;
            case "Mushroom":
                TravelToArea("MushroomSubboss", "Traveling to the Magic Realm");
                break;
            case "Factory":
                TravelToArea("FactorySubboss", "Traveling to the Caverns");
                break;
            case "Volcano":
                TravelToArea("VolcanoSubboss", "Traveling to the Volcano");
                break;
            case "Lake":
                TravelToArea("LakeSubboss", "Traveling to the Depths");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Time button handler: same as the gem handler but with the "&lt;Area&gt;Subboss2" targets.
    /// </summary>
    public void ClickAreaTM()
    {
        switch (areaSelectorArea)
        {
            case "Forest":
                TravelToArea("ForestSubboss2", "Traveling to Face the Beast");
                break;
            case "Graveyard":
                TravelToArea("GraveyardSubboss2", "Traveling to Face the Undead");
                break;
            case "Mushroom":
                TravelToArea("MushroomSubboss2", "Traveling to the Magic Realm");
                break;
            case "Factory":
                TravelToArea("FactorySubboss2", "Traveling to the Caverns");
                break;
            case "Volcano":
                TravelToArea("VolcanoSubboss2", "Traveling to the Volcano");
                break;
            case "Lake":
                TravelToArea("LakeSubboss2", "Traveling to the Depths");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills only the first party slot. If hero1 is already set it returns false and changes
    /// nothing; the other slots are never touched.
    /// </summary>
    public static bool AddHero(HeroData hero)
    {
        if (PrimaryData.hero1 == null)
        {
            PrimaryData.hero1 = hero;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets up and shows the selector for one area: it stores the area for the ClickArea handlers,
    /// swaps the icon sprite loaded from Resources, and turns on the gem and time buttons under the
    /// same level and flag tests that Start uses.
    /// </summary>
    public void SetAreaSelector(string area)
    {
        // Clearing clicked here lets a later selector choice start travel again.
        clicked = false;
        areaSelectorArea = area;
        Transform selector = transform.Find("AreaSelector").transform;
        switch (area)
        {
            case "Forest":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/ForestSymbol");
                if (PrimaryData.highestForestLevel >= 4 && !PrimaryData.forestSubBossBeaten)
                    selector.Find("GemButton").gameObject.SetActive(true);
                if (PrimaryData.highestForestLevel >= 7 && !PrimaryData.forestSubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            case "Graveyard":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/Graveyard 1");
                if (PrimaryData.highestGraveyardLevel >= 4 && !PrimaryData.graveyardSubBossBeaten)
                    selector.Find("GemButton").gameObject.SetActive(true);
                if (PrimaryData.highestGraveyardLevel >= 7 && !PrimaryData.graveyardSubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            case "Factory":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/CaveSymbol");
                if (PrimaryData.highestFactoryLevel >= 5 && !PrimaryData.factorySubBossBeaten)
                    selector.Find("GemButton").gameObject.SetActive(true);
                if (PrimaryData.highestFactoryLevel >= 8 && !PrimaryData.factorySubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            case "Mushroom":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/MagicSymbol");
                if (PrimaryData.highestMushroomLevel >= 7 && !PrimaryData.mushroomSubBossBeaten)
                {
                    selector.Find("GemButton").gameObject.SetActive(true);
                }
                if (PrimaryData.highestMushroomLevel >= 11 && !PrimaryData.mushroomSubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            case "Volcano":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/VolcanoSymbol");
                if (PrimaryData.highestVolcanoLevel >= 7 && !PrimaryData.volcanoSubBossBeaten)
                    selector.Find("GemButton").gameObject.SetActive(true);
                if (PrimaryData.highestVolcanoLevel >= 11 && !PrimaryData.volcanoSubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            case "Lake":
                selector.Find("AreaButton/Button").GetComponent<Image>().sprite = Resources.Load<Sprite>("MapItems/LakeSymbol");
                if (PrimaryData.highestLakeLevel >= 7 && !PrimaryData.lakeSubBossBeaten)
                    selector.Find("GemButton").gameObject.SetActive(true);
                if (PrimaryData.highestLakeLevel >= 11 && !PrimaryData.lakeSubBossBeaten2)
                    selector.Find("TimeButton").gameObject.SetActive(true);
                break;
            // An unknown area leaves the icon and buttons as they were, but the selector still
            // opens below.
            default:
                break;
        }

        selector.gameObject.SetActive(true);
        AreaSelectorOpen = true;
    }





    /// <summary>
    /// Close button handler. It hides an open selector, plays the close sound and drops any
    /// tutorial block. If no trip is under way it also triggers the Close animation and destroys
    /// the panel one second later.
    /// </summary>
    public void clickClose()
    {
        if (AreaSelectorOpen)
        {
            // Because clicked is cleared here, a close while the selector is open also passes the
            // check below, so one click closes both the selector and the map.
            clicked = false;
            transform.Find("AreaSelector").gameObject.SetActive(false);
            AreaSelectorOpen = false;
        }

        SoundEffectScript.PlayClose();

        if (clickBlocked)
        {
            clickBlocked = false;
            TextScript.RemoveTutorialTarget();
        }

        // While a trip is running, clicked stays true, so the panel survives until the scene load.
        if (!clicked)
        {
            // Lets the town open the map again.
            TownScript.mapClicked = false;
            gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
            Destroy(gameObject, 1);
        }
    }

    /// <summary>
    /// Entry point for the map's area buttons. It needs at least one hero, refuses gated targets,
    /// and for the six regular areas decides between opening the selector and travelling straight
    /// away.
    /// </summary>
    public void ClickArea(string area)
    {
        // The check comes before everything else, so with an empty party no gate message or
        // selector is ever shown.
        if (PrimaryData.HeroList().Count < 1)
        {
            TextScript.ShowTempLabel("You must bring at least one hero!", 1.25f);
            return;
        }

        switch (area)
        {
            // The castle needs the same six BossBeaten ids that turn its button yellow in Start.
            case "Castle":
                if (!Level.BossBeaten(1) || !Level.BossBeaten(10) || !Level.BossBeaten(4) || !Level.BossBeaten(7) || !Level.BossBeaten(13) || !Level.BossBeaten(18))
                {
                    TextScript.ShowTempLabel("The gates are magically sealed!", 2f);
                    return;
                }

                break;

            // A sub-boss name whose beaten flag is already set returns silently, with no message.
            case "ForestSubboss":
                if (PrimaryData.forestSubBossBeaten)
                {
                    return;
                }
                break;
            case "ForestSubboss2":
                if (PrimaryData.forestSubBossBeaten2)
                {
                    return;
                }
                break;
            case "GraveyardSubboss":
                if (PrimaryData.graveyardSubBossBeaten)
                {
                    return;
                }
                break;
            case "GraveyardSubboss2":
                if (PrimaryData.graveyardSubBossBeaten2)
                {
                    return;
                }
                break;
            case "FactorySubboss":
                if (PrimaryData.factorySubBossBeaten)
                {
                    return;
                }
                break;
            case "FactorySubboss2":
                if (PrimaryData.factorySubBossBeaten2)
                {
                    return;
                }
                break;
            case "MushroomSubboss":
                if (PrimaryData.mushroomSubBossBeaten)
                {
                    return;
                }
                break;
            case "MushroomSubboss2":
                if (PrimaryData.mushroomSubBossBeaten2)
                {
                    return;
                }
                break;
            case "VolcanoSubboss":
                if (PrimaryData.volcanoSubBossBeaten)
                {
                    return;
                }
                break;
            case "VolcanoSubboss2":
                if (PrimaryData.volcanoSubBossBeaten2)
                {
                    return;
                }
                break;

            case "Dragon":

                break;

            default:
                break;
        }

        // Ignored once a trip has started, so repeated taps cannot spawn several overlays.
        if(!clicked)
        {
            target = area;
            switch (area)
            {
                case "Forest":
                    // && binds tighter than ||, so the selector opens if either sub-boss is
                    // available. For example, at level 5 with the first sub-boss unbeaten, the
                    // selector opens; at level 8 with both beaten, the party travels directly.
                    if (PrimaryData.highestForestLevel >= 4 && !PrimaryData.forestSubBossBeaten || PrimaryData.highestForestLevel >= 7 && !PrimaryData.forestSubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Forests");
                    break;
                case "Graveyard":
                    if (PrimaryData.highestGraveyardLevel >= 4 && !PrimaryData.graveyardSubBossBeaten || PrimaryData.highestGraveyardLevel >= 7 && !PrimaryData.graveyardSubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Graveyards");
                    break;
                case "Factory":
                    // The factory test uses 5 and 8, matching Start and SetAreaSelector.
                    if(PrimaryData.highestFactoryLevel >= 5 && !PrimaryData.factorySubBossBeaten || PrimaryData.highestFactoryLevel >= 8 && !PrimaryData.factorySubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Caverns");
                    break;
                case "Mushroom":
                    if(PrimaryData.highestMushroomLevel >= 7 && !PrimaryData.mushroomSubBossBeaten || PrimaryData.highestMushroomLevel >= 11 && !PrimaryData.mushroomSubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Magic Realm");
                    break;
                case "Volcano":
                    if(PrimaryData.highestVolcanoLevel >= 7 && !PrimaryData.volcanoSubBossBeaten || PrimaryData.highestVolcanoLevel >= 11 && !PrimaryData.volcanoSubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Volcano");
                    break;
                case "Lake":
                    if(PrimaryData.highestLakeLevel >= 7 && !PrimaryData.lakeSubBossBeaten || PrimaryData.highestLakeLevel >= 11 && !PrimaryData.lakeSubBossBeaten2)
                        SetAreaSelector(area);
                    else
                        TravelToArea(target, "Traveling to the Depths");
                    break;
                // The dragon, space and castle have no sub-bosses and always travel directly.
                case "Dragon":
                    TravelToArea(area, "Traveling to Hunt the Dragon");
                    break;

                case "Space":
                    TravelToArea(area, "Traveling to the Unknown");

                    break;
                case "Castle":
                    TravelToArea(area, "Traveling to Storm the Castle");
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Starts a trip. It sets clicked and target, refreshes each hero in the party, clears the
    /// town's map flags, builds the travel overlay under Canvas with the given caption, and starts
    /// the travel music. Update takes over from here.
    /// </summary>
    private void TravelToArea(string area, string traveltext)
    {
        // Setting clicked starts the countdown in Update and blocks further ClickArea calls.
        clicked = true;
        target = area;

        foreach (HeroData h in PrimaryData.HeroList())
            h.Refresh();

        TownScript.mapClicked = false;
        TownScript.clickBlocked = false;
        travelPrefab = (GameObject)Instantiate(Resources.Load("travelingPrefab"));
        travelPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
        travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = traveltext;

        // Fills the overlay's hero frames from the current party.
        SetTravelingAnimation(travelPrefab);


        SoundEffectScript.PlayMusic("galloping journey sound");


    }


    /// <summary>
    /// Static, so any overlay with children Hero1 to Hero4, each holding Frame1 to Frame3, can be
    /// filled. Each present hero gives sprites 7, 6 and 8 to the three frames, so its sprites list
    /// needs at least nine entries. An empty slot hides that hero's child.
    /// </summary>
    public static void SetTravelingAnimation(GameObject tPrefab)
    {
        if (PrimaryData.hero1 != null)
        {
            tPrefab.transform.Find("Hero1").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[7];
            tPrefab.transform.Find("Hero1").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[6];
            tPrefab.transform.Find("Hero1").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero1.sprites[8];
        }
        else
        {
            tPrefab.transform.Find("Hero1").gameObject.SetActive(false);
        }

        if (PrimaryData.hero2 != null)
        {
            tPrefab.transform.Find("Hero2").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[7];
            tPrefab.transform.Find("Hero2").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[6];
            tPrefab.transform.Find("Hero2").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero2.sprites[8];
        }
        else
        {
            tPrefab.transform.Find("Hero2").gameObject.SetActive(false);
        }

        if (PrimaryData.hero3 != null)
        {
            tPrefab.transform.Find("Hero3").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[7];
            tPrefab.transform.Find("Hero3").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[6];
            tPrefab.transform.Find("Hero3").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero3.sprites[8];
        }
        else
        {
            tPrefab.transform.Find("Hero3").gameObject.SetActive(false);
        }

        if (PrimaryData.hero4 != null)
        {
            tPrefab.transform.Find("Hero4").transform.Find("Frame1").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[7];
            tPrefab.transform.Find("Hero4").transform.Find("Frame2").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[6];
            tPrefab.transform.Find("Hero4").transform.Find("Frame3").transform.GetComponent<Image>().sprite = PrimaryData.hero4.sprites[8];
        }
        else
        {
            tPrefab.transform.Find("Hero4").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Countdown driven by frame time. Dots appear at 1.5, 2.5 and 3.5 seconds, and the scene
        // loads at 6. Each state moves at most one step per frame, so even a large time jump takes
        // several frames to reach the load.
        if (clicked)
        {
            secondsSinceClick += Time.deltaTime;
            // When TravelScript.clicked is true, time counts four times as fast in total. The
            // 6-second load then arrives after about 1.5 real seconds.
            if (TravelScript.clicked)
                secondsSinceClick += Time.deltaTime * 3;

            if (state == 0)
            {
                if (secondsSinceClick >= 1.5f)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = ".";
                    state++;
                }
            }
            else if (state == 1)
            {
                if (secondsSinceClick >= 2.5f)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "..";
                    state++;
                }
            }
            else if (state == 2)
            {
                if (secondsSinceClick >= 3.5f)
                {
                    travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "...";
                    state++;
                }
            }
            else if (state == 3)
            {
                if (secondsSinceClick >= 6)
                {
                    // Adds the time spent in this scene to the saved load timestamp before
                    // switching, so the next scene starts from a stamp that includes it.
                    PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
                    UnityEngine.SceneManagement.SceneManager.LoadScene(2);
                }
            }
        }
    }
}
