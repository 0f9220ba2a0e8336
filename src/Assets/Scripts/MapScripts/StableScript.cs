/*
 * Runs the stable's travel menu, which pages through four areas (Forest, Graveyard, Factory,
 * Mushroom) and charges gold to start a journey at a chosen level. Left and right clicks change
 * the page in currentIndex, and up and down clicks step the custom level in currentTravelLevel.
 * After each change SetButtons redraws the labels, the prices and the locked state from the
 * PrimaryData highest-level values. A travel click checks the party, the lock and the gold,
 * subtracts the cost, and calls Travel, which sets clicked, hands the target to MapScript and
 * shows the traveling prefab. From then on Update counts time, draws one to three dots, and loads
 * scene 2 after six counted seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StableScript : MonoBehaviour {

    /// <summary>
    /// Set to true only by Travel. It never resets in this script, so once a journey starts it
    /// blocks page changes and further travel clicks, and it keeps the Update countdown running.
    /// </summary>
    private bool clicked;

    /// <summary>
    /// Counted time since Travel. It grows faster while TravelScript.clicked is set, so it is not
    /// always real seconds.
    /// </summary>
    private float secondsSinceClick;

    /// <summary>
    /// Step of the loading text in Update: 0 means no dots yet, 1 to 3 means that many dots are
    /// shown, and step 3 waits to load the scene.
    /// </summary>
    private int state;

    /// <summary>
    /// Area page from 1 (Forest) to 4 (Mushroom). Every area switch, the title, the prices and the
    /// button layout are chosen by this value.
    /// </summary>
    private int currentIndex = 1;

    /// <summary>
    /// The traveling overlay made by Travel. Update writes the dots into it, so it must exist
    /// before state starts to advance.
    /// </summary>
    private GameObject travelPrefab;

    /// <summary>
    /// Level picked on the custom button (Button3). It stays at 10 until a left or right click
    /// resets it from the area's highest level.
    /// </summary>
    public int currentTravelLevel = 10;

    /// <summary>
    /// Moves one page back. Like ClickRight, it then puts the custom level at the new area's
    /// highest reached level minus 2.
    /// </summary>
    public void ClickLeft()
    {
        if (clicked)
            return;

        // No bound is checked here, but SetButtons hides LeftButton on page 1.
        currentIndex--;

        // Example: with highestGraveyardLevel 15, moving to the Graveyard page sets the custom
        // level to 13.
        switch (AreaMapName())
        {
            case "Forest":
                currentTravelLevel = PrimaryData.highestForestLevel - 2;
                break;
            case "Graveyard":
                currentTravelLevel = PrimaryData.highestGraveyardLevel - 2;
                break;
            case "Factory":
                currentTravelLevel = PrimaryData.highestFactoryLevel - 2;
                break;
            case "Mushroom":
                currentTravelLevel = PrimaryData.highestMushroomLevel - 2;
                break;
            default:
                break;
        }

        SetButtons();
    }

    /// <summary>
    /// Raises the custom level by one and wraps back to 5 past the area's highest level minus 1.
    /// This click is not blocked by clicked.
    /// </summary>
    public void ClickUp()
    {
       currentTravelLevel++;

        switch (AreaMapName())
        {
            case "Forest":
                // Example: with highestForestLevel 12 the top level is 11, so a click at 11 gives
                // 12, which is more than 11, and the level becomes 5.
                if (currentTravelLevel > PrimaryData.highestForestLevel - 1)
                    currentTravelLevel = 5;
                break;
            case "Graveyard":
                if (currentTravelLevel > PrimaryData.highestGraveyardLevel - 1)
                    currentTravelLevel = 5;
                break;
            case "Factory":
                if (currentTravelLevel > PrimaryData.highestFactoryLevel - 1)
                    currentTravelLevel = 5;
                break;
            case "Mushroom":
                if (currentTravelLevel > PrimaryData.highestMushroomLevel - 1)
                    currentTravelLevel = 5;
                break;
            default:
                break;
        }

        SetButtons();
    }

    /// <summary>
    /// Lowers the custom level by one. Below 5 it wraps to the area's highest level minus 2, so the
    /// down wrap lands one step under the highest level that ClickUp allows.
    /// </summary>
    public void ClickDown()
    {
        currentTravelLevel--;

        // Example: with highestForestLevel 12, a click at 5 gives 4, which is under 5, so the
        // level becomes 10.
        if(currentTravelLevel < 5)
        {
            switch (AreaMapName())
            {
                case "Forest":
                    currentTravelLevel = PrimaryData.highestForestLevel - 2;
                    break;
                case "Graveyard":
                    currentTravelLevel = PrimaryData.highestGraveyardLevel - 2;
                    break;
                case "Factory":
                    currentTravelLevel = PrimaryData.highestFactoryLevel - 2;
                    break;
                case "Mushroom":
                    currentTravelLevel = PrimaryData.highestMushroomLevel - 2;
                    break;
                default:
                    break;
            }
        }

        SetButtons();
    }

    /// <summary>
    /// Buys travel to the custom level. The checks run in order: at least one hero, not already
    /// traveling and not locked, then enough gold. Gold is taken only after all of them pass.
    /// </summary>
    public void PickCustomTravel()
    {      
        if (PrimaryData.HeroList().Count < 1)
        {
            TextScript.ShowTempLabel("You must bring at least one hero!", 1.25f);
            return;
        }
            
        // The custom button checks the same locked1 flag as the level 4 button, so it follows the
        // area's level 4 lock.
        if (clicked || locked1)
            return;
        // travelCost is worked out again for the subtraction, so both calls use the same
        // currentIndex and level and give the same price.
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(travelCost(currentTravelLevel)))
        {
            TextScript.ShowTempLabel("Not enough gold to travel there!", 1.5f);
            return;
        }

        PrimaryData._gold.SubtractNumber(travelCost(currentTravelLevel));

        Travel(currentTravelLevel);
    }


    /// <summary>
    /// Moves one page forward, resetting the custom level the same way ClickLeft does. SetButtons
    /// hides RightButton on page 4 and until the area's unlock level is reached.
    /// </summary>
    public void ClickRight()
    {
        if (clicked)
            return;

        currentIndex++;

        switch (AreaMapName())
        {
            case "Forest":
                currentTravelLevel = PrimaryData.highestForestLevel - 2;
                break;
            case "Graveyard":
                currentTravelLevel = PrimaryData.highestGraveyardLevel - 2;
                break;
            case "Factory":
                currentTravelLevel = PrimaryData.highestFactoryLevel - 2;
                break;
            case "Mushroom":
                currentTravelLevel = PrimaryData.highestMushroomLevel - 2;
                break;
            default:
                break;
        }

        SetButtons();
    }
    /// <summary>
    /// Fixed travel to level 4 of the current area, with the same hero, lock and gold checks as
    /// PickCustomTravel. Its lock flag is locked1.
    /// </summary>
    public void Click4_1()
    {
        if (PrimaryData.HeroList().Count < 1)
        {
            TextScript.ShowTempLabel("You must bring at least one hero!", 1.25f);
            return;
        }

        if (clicked || locked1)
            return;
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(travelCost(4)))
        {
            TextScript.ShowTempLabel("Not enough gold to travel there!", 1.5f);
            return;
        }

        PrimaryData._gold.SubtractNumber(travelCost(4));

        Travel(4);
    }

    /// <summary>
    /// Starts the journey after the price is paid. It resets the TownScript click flags, refreshes
    /// every hero in the party, tells MapScript the area name and level, and builds the overlay
    /// under the Canvas.
    /// </summary>
    void Travel(int levelNum)
    {
        TownScript.objectClicked = false;

        foreach (HeroData hero in PrimaryData.HeroList())
            hero.Refresh();

        TownScript.mapClicked = false;
        // From here on the travel and page buttons return early, and Update begins the timed scene
        // change.
        clicked = true;
        MapScript.target = AreaMapName();
        MapScript.targetLevel = levelNum;
        // The overlay is loaded by name from Resources. Update looks up its "Text (1)" child
        // later.
        travelPrefab = (GameObject)Instantiate(Resources.Load("travelingPrefab"));
        // Passing false keeps the prefab's own local layout, so it is not moved to keep its world
        // position.
        travelPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
        SoundEffectScript.PlayMusic("galloping journey sound");
        // Only the four stable areas get a heading. An empty area name leaves the prefab's text
        // unchanged.
        switch (AreaMapName())
        {
            case "Forest":
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to Figaro Forest";
                break;
            case "Graveyard":
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Graveyards";
                break;
            case "Factory":
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Factory Caves";
                break;
            case "Mushroom":
                travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Traveling to the Magic Realm";
                break;
            default:
                break;
        }
        MapScript.SetTravelingAnimation(travelPrefab);
    }

    /// <summary>
    /// Fixed travel to level 7. It matches Click4_1 but checks locked2, which SetButtons sets while
    /// the area's highest level is under 7.
    /// </summary>
    public void Click7_1()
    {
        if (PrimaryData.HeroList().Count < 1)
        {
            TextScript.ShowTempLabel("You must bring at least one hero!", 1.25f);
            return;
        }

        if (clicked || locked2)
            return;
        if (!PrimaryData._gold.IsGreaterThanOrEqualTo(travelCost(7)))
        {
            TextScript.ShowTempLabel("Not enough gold to travel there!", 1.5f);
            return;
        }

        PrimaryData._gold.SubtractNumber(travelCost(7));

        Travel(7);
    }

    /// <summary>
    /// Recomputed by every SetButtons call. They are false until the first call, which Start makes.
    /// </summary>
    private bool locked1 = false;
    private bool locked2 = false;

    /// <summary>
    /// Rebuilds the stable panel for the current page. It first writes the level 4 and level 7
    /// prices and the title, then may overwrite a price with "LOCKED", so this order matters. It
    /// also sets the page arrows and the custom button.
    /// </summary>
    private void SetButtons()
    {
        locked1 = false;
        locked2 = false;

        // Prices are written to child objects found by path. A renamed child in the prefab makes
        // Find return null.
        transform.Find("SubFrame").transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(4).StringVersionC();
        transform.Find("SubFrame").transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(7).StringVersionC();
        transform.Find("SubFrame").transform.Find("TextTitle").transform.GetComponent<Text>().text = areaText();

        // Every page runs the same checks on that area's highest level. Only the threshold for
        // RightButton differs.
        switch (currentIndex)
        {
            case 1:
                transform.Find("LeftButton").gameObject.SetActive(false);

                // The next page opens at 11 plus 3 per dimension warp. Example: after one warp,
                // Forest must reach 14 before RightButton shows.
                if (PrimaryData.highestForestLevel < 11 + (3 * PrimaryData.timesDimensionWarped))
                    transform.Find("RightButton").gameObject.SetActive(false);
                else transform.Find("RightButton").gameObject.SetActive(true);

                // Below level 4 the first fixed button reads LOCKED, and locked1 blocks both
                // Click4_1 and PickCustomTravel.
                if (PrimaryData.highestForestLevel < 4)
                {
                    transform.Find("SubFrame").transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                    locked1 = true;
                }

                if (PrimaryData.highestForestLevel < 7)
                {
                    transform.Find("SubFrame").transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                    locked2 = true;
                }

                // The custom level button appears only once the area's highest level reaches 11.
                if (PrimaryData.highestForestLevel < 11)
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(true);

                    // Half-alpha shows that the up arrow is at its top. At the top ClickUp wraps
                    // to 5 rather than stopping.
                    if (currentTravelLevel >= PrimaryData.highestForestLevel - 1)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    // The down arrow dims only at 3 or less, a value that ClickDown itself never
                    // leaves behind.
                    if (currentTravelLevel <= 3)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    // The level is shown as the number followed by ".1". Example: 9 shows "9.1",
                    // priced at travelCost(9) plus " GP".
                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("TextLevelNumber").transform.GetComponent<Text>().text = currentTravelLevel + ".1";
                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(currentTravelLevel).StringVersionC() + " GP";
                }

                break;
            case 2:
                transform.Find("LeftButton").gameObject.SetActive(true);

                if (PrimaryData.highestGraveyardLevel < 11 + (3 * PrimaryData.timesDimensionWarped))
                    transform.Find("RightButton").gameObject.SetActive(false);
                else transform.Find("RightButton").gameObject.SetActive(true);

                if (PrimaryData.highestGraveyardLevel < 4)
                {
                    locked1 = true;
                    transform.Find("SubFrame").transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestGraveyardLevel < 7)
                {
                    locked2 = true;
                    transform.Find("SubFrame").transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestGraveyardLevel < 11)
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(true);

                    if (currentTravelLevel >= PrimaryData.highestGraveyardLevel - 1)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    if (currentTravelLevel <= 3)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("TextLevelNumber").transform.GetComponent<Text>().text = currentTravelLevel + ".1";
                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(currentTravelLevel).StringVersionC() + " GP";
                }
                break;
            case 3:
                transform.Find("LeftButton").gameObject.SetActive(true);

                // The Factory page needs 16 plus 3 per warp before the Mushroom page opens, where
                // Forest and Graveyard need 11.
                if (PrimaryData.highestFactoryLevel < 16 + (3 * PrimaryData.timesDimensionWarped))
                    transform.Find("RightButton").gameObject.SetActive(false);
                else transform.Find("RightButton").gameObject.SetActive(true);

                if (PrimaryData.highestFactoryLevel < 4)
                {
                    locked1 = true;
                    transform.Find("SubFrame").transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestFactoryLevel < 7)
                {
                    locked2 = true;
                    transform.Find("SubFrame").transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestFactoryLevel < 11 )
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(true);

                    if (currentTravelLevel >= PrimaryData.highestFactoryLevel - 1)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    if (currentTravelLevel <= 3)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("TextLevelNumber").transform.GetComponent<Text>().text = currentTravelLevel + ".1";
                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(currentTravelLevel).StringVersionC() + " GP";
                }
                break;
            case 4:
                transform.Find("LeftButton").gameObject.SetActive(true);
                // Page 4 is the last page, so RightButton is always hidden here.
                transform.Find("RightButton").gameObject.SetActive(false);

                if (PrimaryData.highestMushroomLevel < 4)
                {
                    locked1 = true;
                    transform.Find("SubFrame").transform.Find("Button1").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestMushroomLevel < 7)
                {
                    locked2 = true;
                    transform.Find("SubFrame").transform.Find("Button2").transform.Find("Text").transform.GetComponent<Text>().text = "LOCKED";
                }

                if (PrimaryData.highestMushroomLevel < 11)
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("SubFrame").transform.Find("Button3").gameObject.SetActive(true);

                    if (currentTravelLevel >= PrimaryData.highestMushroomLevel - 1)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("UpArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    if (currentTravelLevel <= 3)
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    else
                        transform.Find("SubFrame").transform.Find("Button3").transform.Find("DownArrow").transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("TextLevelNumber").transform.GetComponent<Text>().text = currentTravelLevel + ".1";
                    transform.Find("SubFrame").transform.Find("Button3").transform.Find("Text").transform.GetComponent<Text>().text = travelCost(currentTravelLevel).StringVersionC() + " GP";
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Panel title for the current page. Any page outside 1 to 4 gives an empty string.
    /// </summary>
    private string areaText()
    {
        switch (currentIndex)
        {
            case 1:
                return "Figaro Forest";
           
            case 2:
                return "Graveyards";

            case 3:
                return "Factory Caves";

            case 4:
                return "Magic Realm";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Display name keyed by an area's first level index (1, 4, 7, 10, 13, 16, 17), not by page
    /// number. Any other number gives an empty string.
    /// </summary>
    public static string AreaText(int areaNumber)
    {
        switch (areaNumber)
        {
            case 1:
                return "Figaro Forest";

            case 4:
                return "Graveyards";

            case 7:
                return "Factory Caves";

            case 10:
                return "Magic Realm";

            case 13:
                return "Mt. Firax";
            case 16:
                return "Dragon's Pike";
            case 17:
                return "Inter-Dimensional Dungeon";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Map key for a level index. Indexes 1, 4, 7, 10, 13, 16 and 17 give the area names, the two
    /// indexes after each of the first five give their Subboss and Subboss2 keys, and 18 and 20 to
    /// 23 give the Lake and other keys. Index 19 and unknown values give an empty string.
    /// </summary>
    public static string AreaMapName(int LevelIndex)
    {
        switch (LevelIndex)
        {
            case 1:
                return "Forest";

            case 4:
                return "Graveyard";

            case 7:
                return "Factory";

            case 10:
                return "Mushroom";

            case 13:
                return "Volcano";

            case 16:
                return "Dragon";

            case 17:
                return "Endless";

            case 2:
                return "ForestSubboss";

            case 3:
                return "ForestSubboss2";

            case 5:
                return "GraveyardSubboss";

            case 6:
                return "GraveyardSubboss2";

            case 8:
                return "FactorySubboss";

            case 9:
                return "FactorySubboss2";

            case 11:
                return "MushroomSubboss";

            case 12:
                return "MushroomSubboss2";

            case 14:
                return "VolcanoSubboss";

            case 15:
                return "VolcanoSubboss2";
            case 18:
                return "Lake";
            case 21:
                return "LakeSubboss";
            case 22:
                return "LakeSubboss2";
            case 23:
                return "DWBoss";
            case 20:
                return "Castle";
            default:
                return string.Empty;
               
        }
    }

    /// <summary>
    /// Map key for the current page. It drives every per-area switch here and MapScript.target.
    /// Outside pages 1 to 4 it is empty and no switch case matches.
    /// </summary>
    private string AreaMapName()
    {
        switch (currentIndex)
        {
            case 1:
                return "Forest";

            case 2:
                return "Graveyard";

            case 3:
                return "Factory";

            case 4:
                return "Mushroom";

            default:
                return string.Empty;

        }
    }

    /// <summary>
    /// Price grows in a straight line with the level past 4, scaled per area: 1, 20, 500 or 5000.
    /// </summary>
    private IdleNumber travelCost(int levelNum)
    {
        float multiplier = 1;

        switch (currentIndex)
        {
            case 1:
                multiplier = 1;
                break;

            case 2:
                multiplier = 20;
                break;

            case 3:
                multiplier = 500;
                break;

            case 4:
                multiplier = 5000;
                break;

            default:
                break;
        }

        // Example: Forest level 7 costs 50 + 1 × (3 × 66) = 248. Graveyard level 7 costs 50 + 20 ×
        // 198 = 4010. Level 4 costs 50 in every area.
        return new IdleNumber(50 + (multiplier * ((levelNum - 4)*66)));
    }

    // Use this for initialization
    void Start () {
        // Draws the panel once at load so the prices and locks are correct before any click.
        SetButtons();
    }
	
	// Update is called once per frame
	void Update () {
	    // Does nothing until Travel sets clicked. Then it advances a timed sequence with one step
	    // per frame at most.
	    if (clicked)
        {
            secondsSinceClick += Time.deltaTime;

            // Adds three more deltas on top of the first, so time counts four times as fast.
            // Example: the 6 second load then comes after 1.5 real seconds.
            if (TravelScript.clicked)
                secondsSinceClick += Time.deltaTime * 3;

            // Each step waits for its own threshold, so the dots appear at 1.5, 2.5 and 3.5
            // counted seconds.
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
                // State stays at 3, so this branch runs every frame once the time is reached,
                // until the scene changes.
                if (secondsSinceClick >= 6) 
                {
                    // Moves the stored load time forward by the time spent in this scene before
                    // leaving it.
                    PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
                    // Build index 2 is loaded. MapScript.target and targetLevel were set in Travel
                    // beforehand.
                    SceneManager.LoadScene(2);
                }
            }
        }
	}
}
