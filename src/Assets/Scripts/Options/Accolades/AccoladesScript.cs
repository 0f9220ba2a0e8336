/*
 * Drives the accolades screen, which has three tabs: achievement bars, a stats summary and Google
 * Play leaderboard lists. There are eight achievement categories with ten tiers each. The static
 * ClaimedAchievements list holds the claimed tier IDs, and NumNeededForNext turns that list into
 * the next threshold for a category. Gameplay code calls the static AchievementCheck to raise an
 * "unlocked" notice, while the panel's bars and claim buttons use the same thresholds. Claiming
 * through ClickReward and Reward grants a jewel, records the tier, clears that category's notice
 * and redraws the bars. Start asks for four leaderboards whose results arrive later through
 * callbacks that fill the scroll views, and fills the achievement and stats panels at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using UnityEngine.SceneManagement;
using TapjoyUnity;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Sits on the accolades panel object. Achievement state is static, so AchievementCheck, HasClaimed
/// and AchievementsEarned work even when no panel exists.
/// </summary>
public class AccoladesScript : MonoBehaviour
{
    /// <summary>
    /// Per-panel guard so the close animation and the delayed Destroy are scheduled only once, even
    /// if the button is tapped again during the one-second fade.
    /// </summary>
    private bool closeClicked = false;
    /// <summary>
    /// Cleared together with TownScript.objectClicked when this panel closes.
    /// </summary>
    public static bool Clicked = false;
    /// <summary>
    /// Claimed tier IDs, each one a category base plus the tier number 1 to 10. For example, 23 is
    /// the third Monsters tier. HasClaimed, AchievementCheck and Start create the list when it is
    /// null.
    /// </summary>
    public static List<int> ClaimedAchievements;
    /// <summary>
    /// Categories already announced with "New Achievement Unlocked!", stored by base constant (for
    /// example 20 for Monsters). Reward removes the base again so the next tier of that category
    /// can be announced.
    /// </summary>
    private static List<int> NotifiedAchievements;
    /// <summary>
    /// Each constant is a category base, and its tiers use IDs base+1 through base+10: GOLD covers
    /// 1 to 10 and IDDLEVEL covers 71 to 80. NumNeededForNext, ClickReward, Reward and
    /// SetAchievementBar all depend on this layout.
    /// </summary>
    public const int GOLD = 0, HEROESUNLOCKED = 10, MONSTERS = 20, TIMEWARPS = 30, HIGHESTLEVEL = 40, WIZARDTAPS = 50, DIMENSIONS = 60, IDDLEVEL = 70; //start at 10 to allow 10 per bar

    /// <summary>
    /// Set by AchievementCheck when a notice is raised, and cleared in Start once the screen is
    /// opened.
    /// </summary>
    public static bool AchievementPending = false;

    //Get Data for these leaderboards
    private GooglePlayGames.BasicApi.LeaderboardScoreData lsd;

    /// <summary>
    /// Recreated empty on every SetLeaderboardContent call.
    /// </summary>
    private List<PlayerAlias> playerAliases;

    private class PlayerAlias
    {
        public string ID;
        public string Alias;
    }

    /// <summary>
    /// Counts claimed tiers across all categories, so a player with every tier has 80. Returns 0
    /// before the list has been created.
    /// </summary>
    public static int AchievementsEarned()
    {
        if (ClaimedAchievements == null)
            return 0;

        return ClaimedAchievements.Count;
    }

    public void ClickClose()
    {
        // The close sound plays on every tap, before the guard below returns.
        SoundEffectScript.PlayClose();

        if (closeClicked)
            return;

        closeClicked = true;

        // Destroy is delayed by one second so the "Close" animation can play out before the panel
        // disappears.
        transform.gameObject.GetComponent<Animator>().SetTrigger("Close");
        Destroy(transform.gameObject, 1f);

        // Releases the town's click lock so other town objects respond again while this panel is
        // still fading.
        TownScript.objectClicked = false;
        Clicked = false;
    }

    /// <summary>
    /// Highlights the chosen tab with the light sprite, darkens the other two and shows only the
    /// matching panel. An unrecognised tab string changes nothing.
    /// </summary>
    public void ClickTab(string tab)
    {
        switch (tab)
        {
            case "Achievements":
                transform.Find("StatsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
                transform.Find("LeaderboardsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
                transform.Find("AchievementsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");

                transform.Find("StatsPanel").gameObject.SetActive(false);
                transform.Find("LeaderboardsPanel").gameObject.SetActive(false);
                transform.Find("AchievementsPanel").gameObject.SetActive(true);
                break;
            case "Leaderboards":
                // Leaderboards need a signed-in Play Games user. Returning here leaves the current
                // tab and panels untouched and only shows the hint.
                if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
                {
                    TextScript.ShowTempLabel("You must be logged in to access the Leaderboards!  Check your settings and retry logging in.", 3f);
                    return;
                }

                transform.Find("StatsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
                transform.Find("LeaderboardsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
                transform.Find("AchievementsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");

                transform.Find("StatsPanel").gameObject.SetActive(false);
                transform.Find("LeaderboardsPanel").gameObject.SetActive(true);
                transform.Find("AchievementsPanel").gameObject.SetActive(false);

                break;
            case "Stats":
                transform.Find("StatsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
                transform.Find("LeaderboardsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
                transform.Find("AchievementsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");

                transform.Find("StatsPanel").gameObject.SetActive(true);
                transform.Find("LeaderboardsPanel").gameObject.SetActive(false);
                transform.Find("AchievementsPanel").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Rebuilds one leaderboard's rows from the scores stored in lsd. The profiles array comes from
    /// Social.LoadUsers and supplies the display names.
    /// </summary>
    private void SetLeaderboardPanels(IUserProfile[] profiles)
    {
        Transform container;
        // Any id without its own case, including LEADERBOARD_ID_MONSTERS requested in Start, is
        // drawn into the AchievementsScrollPanel viewport.
        switch (lsd.Id)
        {
            case "LEADERBOARD_ID_DIMENSIONS":
                container = transform.Find("LeaderboardsPanel/DimensionScrollPanel/Scroll View/Viewport").transform;
                break;
            case "LEADERBOARD_ID_IDD":
                container = transform.Find("LeaderboardsPanel/IDDScrollPanel/Scroll View/Viewport").transform;
                break;
            case "LEADERBOARD_ID_GOLD":
                container = transform.Find("LeaderboardsPanel/GoldScrollPanel/Scroll View/Viewport").transform;
                break;
            default:
                container = transform.Find("LeaderboardsPanel/AchievementsScrollPanel/Scroll View/Viewport").transform;
                break;
        }

        // Removes the rows from a previous load. Instantiate names each clone
        // "LeaderboardScore(Clone)", so the Contains test matches those rows and leaves other
        // children alone. Unity defers Destroy to the end of the frame, so destroying while
        // iterating the container does not skip any children.
        foreach (Transform child in container)
        {
            if (child.name.Contains("LeaderboardScore"))
                Destroy(child.gameObject);
        }

        GameObject leaderboardScorePrefab = Resources.Load<GameObject>("LeaderboardScore");

        foreach (var score in lsd.Scores)
        {
            // Matches the score to its profile by user ID. FirstOrDefault gives null when
            // LoadUsers returned no profile for that ID.
            var profile = profiles.Where(x => x.id == score.userID).FirstOrDefault();
            if (profile == null)
            {
                //Replace rank with a mysterious player
                string text3 = score.rank + ". A Mysterious Player: " + new IdleNumber(score.value).StringVersionC();
                GameObject newObject2 = Instantiate(leaderboardScorePrefab);
                newObject2.transform.Find("Text").GetComponent<Text>().text = text3;
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position under the viewport.
                newObject2.transform.SetParent(container, false);
                continue;
            }

            // Each row reads rank, a period, the user name, a colon and the score formatted by
            // IdleNumber. A rank of 4 produces "4. " followed by the name.
            string text2 = score.rank + ". " +
                        profile.userName +
                        ": " + new IdleNumber(score.value).StringVersionC();

            GameObject newObject = Instantiate(leaderboardScorePrefab);
            newObject.transform.Find("Text").GetComponent<Text>().text = text2;
            newObject.transform.SetParent(container, false);
        }
    }

    /// <summary>
    /// Keeps the player-centred score page, then asks the social API for the profiles of every user
    /// on it so that names can be shown.
    /// </summary>
    private void GetPlayerLeaderboardCallback(GooglePlayGames.BasicApi.LeaderboardScoreData data)
    {
        lsd = data;

        //Get profiles
        List<string> your_list = new List<string>();
        foreach (var item in data.Scores)
        {
            your_list.Add(item.userID);
        }
        // LoadUsers answers asynchronously. By then another leaderboard's callback may have
        // overwritten lsd, since Start requests four leaderboards that all share this field.
        Social.LoadUsers(your_list.ToArray(), (profiles) =>
        {
            // Restoring the captured data right before drawing makes SetLeaderboardPanels pick the
            // container and scores for this leaderboard, not for whichever leaderboard answered
            // last.
            lsd = data;
            SetLeaderboardPanels(profiles);
        });  //Set the object when done getting the users.
    }

    private void GetTopLeaderboardCallback(GooglePlayGames.BasicApi.LeaderboardScoreData data)
    {
    }

    /// <summary>
    /// Sends two public, all-time score requests for one leaderboard: the top three scores, and a
    /// 20-entry page centred on the player. Only the second request's callback draws rows.
    /// </summary>
    private void SetLeaderboardContent(string id)
    {
        playerAliases = new List<PlayerAlias>();

        //Top Rankings
        GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(id, GooglePlayGames.BasicApi.LeaderboardStart.TopScores, 3,
                GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime,
                (data) => GetTopLeaderboardCallback(data));

        //Get Player Leaderboards
        GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(id, GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered, 20,
            GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime, (data) => GetPlayerLeaderboardCallback(data));
    }

    /// <summary>
    /// Also creates the claimed list when it is null, so the static NumNeededForNext and
    /// AchievementCheck can call this before any data exists.
    /// </summary>
    public static bool HasClaimed(int reward)
    {
        if (ClaimedAchievements == null)
            ClaimedAchievements = new List<int>();

        return ClaimedAchievements.Contains(reward);
    }
    private bool HasEarnedAchievement(int achievement)
    {
        return false;
    }

    /// <summary>
    /// Claim button handler. Each case compares the category's current progress with its next
    /// threshold and, if the threshold is met, claims the lowest unclaimed tier. When nothing is
    /// claimable, the panel is simply redrawn.
    /// </summary>
    public void ClickReward(string rewardType)
    {
        switch (rewardType)
        {
            case "Heroes":
                if (PrimaryData.unlockedHeroClasses.Count >= NumNeededForNext(HEROESUNLOCKED))
                {
                    // Walks up from the category's first tier to the first gap. Tiers are claimed
                    // in order, so this is the tier NumNeededForNext measured: with 11 and 12
                    // claimed, spot becomes 13.
                    int spot = 11;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "Monsters":
                if (Stats.TotalKills >= NumNeededForNext(MONSTERS))
                {
                    int spot = 21;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "Gold":
                if (Stats.totalGPEarned >= NumNeededForNext(GOLD))
                {
                    int spot = 1;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "TimeWarps":
                if (PrimaryData.timesRebirthed >= NumNeededForNext(TIMEWARPS))
                {
                    int spot = 31;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "Dimensions":
                // Progress counts dimensions beyond the first. A highestDimension of 4 gives 3,
                // which meets the third tier threshold of 7 only later.
                if (PrimaryData.highestDimension - 1 >= NumNeededForNext(DIMENSIONS))
                {
                    int spot = 61;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "HighLevel":
                // Uses the highest level among unlocked heroes, or 0 when none are recorded.
                int level = 0;
                foreach (int aLevel in PrimaryData.unlockedHeroLevels)
                {
                    if (aLevel > level)
                        level = aLevel;
                }

                if (level >= NumNeededForNext(HIGHESTLEVEL))
                {
                    int spot = 41;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "WizardTaps":
                if (Stats.WizardTaps >= NumNeededForNext(WIZARDTAPS))
                {
                    int spot = 51;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            case "IDDLevel":
                if (EndlessDungeonScript.AllTimeHighLevel >= NumNeededForNext(IDDLEVEL))
                {
                    int spot = 71;
                    while (HasClaimed(spot))
                        spot++;

                    Reward(spot);
                    return;
                }
                break;
            default:
                break;
        }


        //Update the panel info
        SetAchievementPanel();
    }

    /// <summary>
    /// Appends count separate single jewel items to the shared inventory instead of stacking them.
    /// </summary>
    private void AddJewels(int count)
    {
        for (int i = 0; i < count; i++)
        {
            InventoryScript.inventory.Add(new Item("Mega-Boost Jewel", string.Empty, string.Empty, Color.white, 600, 0, 1d));
        }
    }


    /// <summary>
    /// Grants one jewel per tier, records the tier, refreshes the bars and plays the feedback
    /// sounds.
    /// </summary>
    private void Reward(int achievementNumber)
    {
        // Prevents a tier from paying out twice if it is already in the list.
        if (!HasClaimed(achievementNumber))
        {
            //Reward.
            AddJewels(1);

            ClaimedAchievements.Add(achievementNumber);
            // Turns a tier ID back into its category base: 23 becomes (22 / 10) * 10 = 20 for
            // Monsters, and 10 becomes (9 / 10) * 10 = 0 for Gold. Removing that base lets
            // AchievementCheck announce the category's next tier.
            NotifiedAchievements?.Remove((achievementNumber - 1) / 10 * 10);

            TextScript.ShowTempLabel("Achievement Claimed!  +1 Jewel awarded.", 2f);

            SetAchievementPanel();

            SoundEffectScript.PlayAchievement();
            SoundEffectScript.PlayCoins();
        }
    }

    /// <summary>
    /// Called with a category base constant. It announces a newly reachable tier once, and stays
    /// silent if the category is already announced, has not reached its threshold, or has all ten
    /// tiers claimed.
    /// </summary>
    public static void AchievementCheck(int type)
    {
        if (ClaimedAchievements == null)
            ClaimedAchievements = new List<int>();

        if (NotifiedAchievements == null)
            NotifiedAchievements = new List<int>();




        // A category stays in NotifiedAchievements until its tier is claimed, which keeps the
        // notice from repeating on every check.
        bool alreadyPending = false;
        foreach (int r in NotifiedAchievements)
        {
            if (r == type)
            {
                alreadyPending = true;
                break;
            }
        }



        // For each known category, the notice is suppressed when progress is below the threshold.
        // A threshold below 1 means NumNeededForNext returned 0 because all ten tiers are claimed.
        // Any other type value goes through the switch with only the duplicate check applied.
        switch (type)
        {
            case HEROESUNLOCKED:
                // The two conditions together: the next threshold is not yet met, or the category
                // has no tiers left to earn.
                if (PrimaryData.unlockedHeroClasses.Count < NumNeededForNext(HEROESUNLOCKED) || NumNeededForNext(HEROESUNLOCKED) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case MONSTERS:
                if (Stats.TotalKills < NumNeededForNext(MONSTERS) || NumNeededForNext(MONSTERS) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case WIZARDTAPS:
                if (Stats.WizardTaps < NumNeededForNext(WIZARDTAPS) || NumNeededForNext(WIZARDTAPS) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case DIMENSIONS:
                if (PrimaryData.highestDimension - 1 < NumNeededForNext(DIMENSIONS) || NumNeededForNext(DIMENSIONS) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case HIGHESTLEVEL:
                int level = 0;
                foreach (int aLevel in PrimaryData.unlockedHeroLevels)
                {
                    if (aLevel > level)
                        level = aLevel;
                }

                if (level < NumNeededForNext(HIGHESTLEVEL) || NumNeededForNext(HIGHESTLEVEL) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case IDDLEVEL:
                if (EndlessDungeonScript.AllTimeHighLevel < NumNeededForNext(IDDLEVEL) || NumNeededForNext(IDDLEVEL) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case TIMEWARPS:
                if (PrimaryData.timesRebirthed < NumNeededForNext(TIMEWARPS) || NumNeededForNext(TIMEWARPS) < 1)
                {
                    alreadyPending = true;
                }
                break;
            case GOLD:
                if (Stats.totalGPEarned < NumNeededForNext(GOLD) || NumNeededForNext(GOLD) < 1)
                {
                    alreadyPending = true;
                }
                break;
            default:
                break;
        }

        if (alreadyPending)
            return;

        if (!alreadyPending)
        {
            TextScript.ShowTempLabel("New Achievement Unlocked!", 4f);
            SoundEffectScript.PlayAchievement();
            AccoladesScript.AchievementPending = true;
            // The town badge is only switched on outside battle. AchievementPending still records
            // the notice for later screens.
            if (!PrimaryData.inBattle)
                TownScript.GlobalSetAchievementNotice(true);

            // Records the base so later checks for this category stay quiet until Reward removes
            // it.
            NotifiedAchievements.Add(type);
        }
    }

    /// <summary>
    /// Returns the threshold of the lowest unclaimed tier in a category. With Monsters tiers 21 and
    /// 22 claimed, it returns 500, the third tier's value.
    /// </summary>
    private static double NumNeededForNext(int type)
    {
        if (type == HEROESUNLOCKED)
        {
            if (!HasClaimed(11))
                return 1;
            if (!HasClaimed(12))
                return 3;
            if (!HasClaimed(13))
                return 7;
            if (!HasClaimed(14))
                return 12;
            if (!HasClaimed(15))
                return 19;
            if (!HasClaimed(16))
                return 28;
            if (!HasClaimed(17))
                return 36;
            if (!HasClaimed(18))
                return 50;
            if (!HasClaimed(19))
                return 65;
            if(!HasClaimed(20))
                return 73;
        }
        else if (type == MONSTERS)
        {
            if (!HasClaimed(21))
                return 10;
            if (!HasClaimed(22))
                return 100;
            if (!HasClaimed(23))
                return 500;
            if (!HasClaimed(24))
                return 1e3;
            if (!HasClaimed(25))
                return 10e3;
            if (!HasClaimed(26))
                return 100e3;
            if (!HasClaimed(27))
                return 1e6;
            if (!HasClaimed(28))
                return 10e6;
            if (!HasClaimed(29))
                return 100e6;
            if (!HasClaimed(30))
                return 1e9;
        }
        else if (type == GOLD)
        {
            if (!HasClaimed(1))
                return 1e3;
            if (!HasClaimed(2))
                return 100e3;
            if (!HasClaimed(3))
                return 10e6;
            if (!HasClaimed(4))
                return 1e9;
            if (!HasClaimed(5))
                return 1e12;
            if (!HasClaimed(6))
                return 1e15;
            if (!HasClaimed(7))
                return 1e18;
            if (!HasClaimed(8))
                return 1e21;
            if (!HasClaimed(9))
                return 1e24;
            if (!HasClaimed(10))
                return 1e27;
        }
        else if (type == TIMEWARPS)
        {
            if (!HasClaimed(31))
                return 1;
            if (!HasClaimed(32))
                return 5;
            if (!HasClaimed(33))
                return 20;
            if (!HasClaimed(34))
                return 75;
            if (!HasClaimed(35))
                return 150;
            if (!HasClaimed(36))
                return 300;
            if (!HasClaimed(37))
                return 500;
            if (!HasClaimed(38))
                return 1000;
            if (!HasClaimed(39))
                return 5000;
            if (!HasClaimed(40))
                return 10000;
        }
        else if (type == DIMENSIONS)
        {
            if (!HasClaimed(61))
                return 1;
            if (!HasClaimed(62))
                return 3;
            if (!HasClaimed(63))
                return 7;
            if (!HasClaimed(64))
                return 15;
            if (!HasClaimed(65))
                return 30;
            if (!HasClaimed(66))
                return 50;
            if (!HasClaimed(67))
                return 75;
            if (!HasClaimed(68))
                return 100;
            if (!HasClaimed(69))
                return 150;
            if (!HasClaimed(70))
                return 200;
        }
        else if (type == HIGHESTLEVEL)
        {
            if (!HasClaimed(41))
                return 10;
            if (!HasClaimed(42))
                return 50;
            if (!HasClaimed(43))
                return 100;
            if (!HasClaimed(44))
                return 500;
            if (!HasClaimed(45))
                return 1000;
            if (!HasClaimed(46))
                return 5000;
            if (!HasClaimed(47))
                return 10000;
            if (!HasClaimed(48))
                return 50000;
            if (!HasClaimed(49))
                return 100000;
            if (!HasClaimed(50))
                return 500000;
        }
        else if (type == IDDLEVEL)
        {
            if (!HasClaimed(71))
                return 10;
            if (!HasClaimed(72))
                return 50;
            if (!HasClaimed(73))
                return 150;
            if (!HasClaimed(74))
                return 300;
            if (!HasClaimed(75))
                return 500;
            if (!HasClaimed(76))
                return 750;
            if (!HasClaimed(77))
                return 1000;
            if (!HasClaimed(78))
                return 2000;
            if (!HasClaimed(79))
                return 5000;
            if (!HasClaimed(80))
                return 10000;
        }
        else if (type == WIZARDTAPS)
        {
            if (!HasClaimed(51))
                return 1;
            if (!HasClaimed(52))
                return 5;
            if (!HasClaimed(53))
                return 15;
            if (!HasClaimed(54))
                return 27;
            if (!HasClaimed(55))
                return 50;
            if (!HasClaimed(56))
                return 125;
            if (!HasClaimed(57))
                return 300;
            if (!HasClaimed(58))
                return 800;
            if (!HasClaimed(59))
                return 2500;
            if (!HasClaimed(60))
                return 10000;
        }

        // Reached when all ten tiers of a known category are claimed, or when the type is not one
        // of the eight bases. Callers treat 0 as "complete".
        return 0;
    }

    /// <summary>
    /// Draws one category row from achievementPath, the row's hierarchy prefix: the progress text,
    /// the claim button or status text, up to ten stars and a medal.
    /// </summary>
    private void SetAchievementBar(int type, string achievementPath, double currentProgressNumber)
    {
        double nextMarker = NumNeededForNext(type);

        // The bar label shows current and next values in IdleNumber form, for example 150 kills
        // against a 500 threshold. Once the category is complete, the right side shows 0.
        transform.Find(achievementPath + "BarBG/Text").GetComponent<Text>().text = new IdleNumber(currentProgressNumber).StringVersionC() + "/" + new IdleNumber(nextMarker).StringVersionC();

        // The claim button appears only while a real threshold (above 0) has been met. Otherwise
        // the status text is shown in its place.
        if (currentProgressNumber >= nextMarker && nextMarker > 0)
        {
            //Show the claim button
            transform.Find(achievementPath + "ProgressText").gameObject.SetActive(false);
            transform.Find(achievementPath + "RewardButton").gameObject.SetActive(true);
        }
        else
        {
            //Show the progress text
            transform.Find(achievementPath + "ProgressText").gameObject.SetActive(true);
            transform.Find(achievementPath + "RewardButton").gameObject.SetActive(false);

            // "COMPLETE!" stays only in this case, because the "Earned" line below is written only
            // while nextMarker is above 0.
            if (nextMarker == 0)
            {
                transform.Find(achievementPath + "ProgressText").GetComponent<TextMeshProUGUI>().text = "COMPLETE!";
            }
        }

        double numStarsEarned = 0;

        // Checks tiers 1 to 10 by ID (base + i) and lights the matching star with its animation.
        // Stars for unclaimed tiers keep whatever sprite the prefab had.
        for (int i = 1; i < 11; i++)
        {
            if (HasClaimed(type + i))
            {
                //Set the star to achieved
                numStarsEarned++;
                transform.Find(achievementPath + "Star" + i).GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Achievement Star");
                transform.Find(achievementPath + "Star" + i + "/Animation").GetComponent<Animator>().gameObject.SetActive(true);
            }
        }

        // While tiers remain, the status text is overwritten with the claimed count, for example
        // "Earned: 3 / 10". This happens even when the claim button has hidden that text.
        if(nextMarker > 0)
            transform.Find(achievementPath + "ProgressText").GetComponent<TextMeshProUGUI>().text = "Earned: " + numStarsEarned + " / 10";

        //Medal grants
        if (numStarsEarned >= 10)
        {
            // All ten stars give the gold medal, and only this rank turns on the medal animation.
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Gold Earned Medal");
            transform.Find(achievementPath + "Medal/Animation").gameObject.SetActive(true);
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().color = Color.white;
        }
        else if (numStarsEarned >= 5)
        {
            // Five to nine stars give the silver-rank medal. With no stars the medal keeps its
            // prefab look.
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Gold Earned Medal Silver Rank");
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().color = Color.white;
        }
        else if (numStarsEarned >= 1)
        {
            // One to four stars give the bronze-rank medal.
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Gold Earned Medal Bronze Rank");
            transform.Find(achievementPath + "Medal/Image").GetComponent<Image>().color = Color.white;
        }
    }

    //Set the Achievement Panel Display
    private void SetAchievementPanel()
    {
        //Heroes Unlocked
        SetAchievementBar(HEROESUNLOCKED, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/HeroesUnlocked/", PrimaryData.unlockedHeroClasses.Count);

        //Gold Won
        SetAchievementBar(GOLD, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/Gold/", Stats.totalGPEarned);

        //Monsters Slain
        SetAchievementBar(MONSTERS, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/MonstersKilled/", Stats.TotalKills);

        //Time Warps
        SetAchievementBar(TIMEWARPS, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/TimeWarps/", PrimaryData.timesRebirthed);

        //Dimensions Unlocked
        SetAchievementBar(DIMENSIONS, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/Dimensions/", PrimaryData.highestDimension - 1);

        //Wizard Taps
        SetAchievementBar(WIZARDTAPS, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/WizardTaps/", Stats.WizardTaps);

        //IDD Level
        SetAchievementBar(IDDLEVEL, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/IDDLevel/", EndlessDungeonScript.AllTimeHighLevel);

        //Highest Hero Level
        int level = 0;
        // Highest level among unlocked heroes, defaulting to 0 when the collection is empty.
        foreach (int aLevel in PrimaryData.unlockedHeroLevels)
        {
            if (aLevel > level)
                level = aLevel;
        }
        // Measured the same way as the HighLevel claim and the HIGHESTLEVEL check, so bar, button
        // and notice all agree.
        SetAchievementBar(HIGHESTLEVEL, "AchievementsPanel/ScrollPanel/Scroll View/Viewport/HighestHeroLevel/", level);
    }

    /// <summary>
    /// Builds the stats tab as one text block. Later areas and counters are added only once their
    /// recorded values are above zero.
    /// </summary>
    private void SetStatsPanel()
    {
        // Forest is always listed, as level and stage joined by a period, for example "3.7".
        string text = "Total Time Played: " + IdleNumber.FormatTime(Stats.TotalSecondsPlayed) +
            "\n\nHighest Forest Stage: " + Stats.AllTimeForestHighLevel + "." + Stats.AllTimeForestHighStage;
        
        // Each later area line is appended only when its check value is positive, so areas never
        // reached stay hidden.
        if (Stats.AllTimeGraveyardHighLevel > 0)
            text += "\nHighest Graveyard Stage: " + Stats.AllTimeGraveyardHighLevel + "." + Stats.AllTimeGraveyardHighStage;

        if (Stats.AllTimeCavesHighStage > 0)
            text += "\nHighest Factory Caves Stage: " + Stats.AllTimeCavesHighLevel + "." + Stats.AllTimeCavesHighStage;

        if (Stats.AllTimeMKHighLevel > 0)
            text += "\nHighest Magic Realm Stage: " + Stats.AllTimeMKHighLevel + "." + Stats.AllTimeMKHighStage;

        if (Stats.AllTimeVolcanoHighLevel > 0)
            text += "\nHighest Volcano Stage: " + Stats.AllTimeVolcanoHighLevel + "." + Stats.AllTimeVolcanoHighStage;

        if (EndlessDungeonScript.AllTimeHighLevel > 0)
            text += "\nHighest IDD Level: " + EndlessDungeonScript.AllTimeHighLevel;

        // Large counters are formatted with IdleNumber so very large doubles stay readable.
        text += "\n\nTotal Runs: " + new IdleNumber(Stats.totalRuns).StringVersionC();

        if (PrimaryData.timesRebirthed > 0)
        {
            text += "\nTotal Time Warps: " + PrimaryData.timesRebirthed;
            text += "\nTotal Time Mana Spent: " + new IdleNumber(Stats.totalTimeManaSpent).StringVersionC();
        }

        // Dimensions saved is highestDimension minus one, the same figure the Dimensions
        // achievement uses.
        if(PrimaryData.highestDimension > 1)
            text += "\nTotal Dimensions Saved: " + (PrimaryData.highestDimension - 1);

        text += "\n\nTotal Kills: " + new IdleNumber(Stats.TotalKills).StringVersionC();

        text += "\nTotal GP Won: " + new IdleNumber(Stats.totalGPEarned).StringVersionC();




        // The class list comes preformatted from Stats.MostUsedClasses.
        text += "\n\n~Most Used Classes~" + "\n" +
                Stats.MostUsedClasses();



        // The damage record is shown only once a hit above zero exists, with the class that dealt
        // it in parentheses.
        if (Stats.highDamageNumber > 0)
        {
            text += "\n\n~Highest Damage Dealt~" + "\n" +
                new IdleNumber(Stats.highDamageNumber).StringVersionC() + " (" + Stats.highDamageclass + ")";
        }



        // The whole block replaces the text on every call.
        transform.Find("StatsPanel/ScrollPanel/Scroll View/Viewport/Text").transform.GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Hands off to the platform's built-in leaderboard screen.
    /// </summary>
    public void ClickViewAllLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// The type argument is ignored, and every leaderboard button opens the full platform list.
    /// </summary>
    public void ClickLeaderboard(string type)
    {
        ClickViewAllLeaderboards();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Requests four leaderboards. Their rows appear later, when the asynchronous callbacks
        // finish.
        SetLeaderboardContent("LEADERBOARD_ID_MONSTERS");
        SetLeaderboardContent("LEADERBOARD_ID_DIMENSIONS");
        SetLeaderboardContent("LEADERBOARD_ID_IDD");
        SetLeaderboardContent("LEADERBOARD_ID_GOLD");

        //Clear Achievement Pending status
        AccoladesScript.AchievementPending = false;
        // Opening the screen counts as seeing the notice, so both the pending flag and the town
        // badge are cleared.
        TownScript.GlobalSetAchievementNotice(false);

        // Ensures the list exists before the bars read it, even if no achievement check ran first.
        if (ClaimedAchievements == null)
            ClaimedAchievements = new List<int>();



        // Achievements and stats are drawn immediately from local data, without waiting for the
        // leaderboards.
        SetAchievementPanel();
        SetStatsPanel();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
