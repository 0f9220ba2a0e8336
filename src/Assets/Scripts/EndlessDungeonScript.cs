/*
 * Drives the endless-dungeon panel in the town scene: it tracks daily and weekly high levels, runs
 * a 30-minute entry cooldown that can be skipped for 10 gems, and grants a daily prize. Start
 * syncs a local clock from server time and rolls the daily record over at midnight. Update then
 * ticks that clock and the countdown labels. ClickEnter sets the map targets and raises the
 * clicked flag, which switches Update to the travel animation that ends by loading scene 2. Static
 * fields hold the player's records between scenes, and SetLastAttemptData writes to them when a
 * run finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;

public class EndlessDungeonScript : MonoBehaviour {

	/// <summary>
	/// Best levels and attempt times are static, so they outlive this panel; LastHighDaily holds
	/// the previous day's high until its prize is claimed.
	/// </summary>
	public static int AllTimeHighLevel = 0;
	public static int DailyHighLevel = 0;
	public static int WeeklyHighLevel = 0;
	public static int LastHighDaily = 0;

	public static List<string> DailyDungeonItems;

	float secondsSinceClick = 0f;
    int state = 0;
    GameObject travelPrefab;
    int currentTravelLevel = 1;

    public static DateTime TimeLastAttemptFinished = new DateTime();
	public static DateTime TimeLastAttemptStarted = new DateTime();

    bool clicked = false;

    public static DateTime CurrentDateTime;

    Text timeToAttemptText;
    Text EnterButtonText;
    Text dailyTimeRemainingText;
    Text weeklyTimeRemainingText;
    GameObject gemImageObject;
    bool dailyPrizeReady = false;
    bool weeklyPrizeReady = false;

    // Use this for initialization
    void Start () {
        
        // Without server time the panel cannot judge the cooldown or the day boundary, so it shows
        // an error and closes.
        if (IdleTime.SetTime())
        {
            CurrentDateTime = IdleTime.GetTime();
			currentTravelLevel = highestTravelLevel ();
			SetTravelData ();
			transform.Find ("FrameDaily").transform.Find ("Text").transform.GetComponent<Text> ().text = DailyPrizeText ();
        }
        else
        {
            TextScript.ShowText("Unable to Connect!", "There was difficulty connecting to retrieve server time.  Please ensure you have connectivity, and try again.  If the problem persists, please notify support@studio.example.");
            ClickClose();
            return;
        }
			
		// Rolls over when a prize is still unclaimed or the last attempt ended before today's
		// midnight. The day's high moves into LastHighDaily unless it already holds a value, and
		// DailyHighLevel restarts at 0.
		if (LastHighDaily > 0 || TimeLastAttemptFinished < new DateTime(CurrentDateTime.Year, CurrentDateTime.Month, CurrentDateTime.Day, 0, 0, 0)) {
			
			if (LastHighDaily == 0) {
				LastHighDaily = DailyHighLevel;
			}

			if (LastHighDaily > 0)
				dailyPrizeReady = true;

			DailyHighLevel = 0;
			currentTravelLevel = highestTravelLevel ();
			SetTravelData ();
			transform.Find ("FrameDaily").transform.Find ("Text").transform.GetComponent<Text> ().text = DailyPrizeText ();
		}
			
		if (!dailyPrizeReady)
			transform.Find ("ClaimDailyButton").gameObject.SetActive (false);
		if (!weeklyPrizeReady)
			transform.Find ("ClaimWeeklyButton").gameObject.SetActive (false);
	}

	string DailyPrizeText() {
		string retterm = "High Lvl: " + DailyHighLevel + "\n\nCurrent Prize:\n" + DailyPrizeString (DailyHighLevel) + "\n\nNext Prize @ Lvl " + nextPrizeTierLevel() + ":\n" + DailyPrizeString (nextPrizeTierLevel());
		return retterm;
	}

	double nextPrizeTierLevel() {
		// Next multiple of 10 above the high: 23 gives 30, 20 gives 30, 0 gives 10.
		return (Math.Floor (DailyHighLevel / 10d) + 1) * 10;
	}

	string DailyPrizeString(double level) {
		// Levels below 10 earn nothing, so the first tier starts at 10.
		if (level < 10)
			return "None";
		string retterm = String.Empty;

		if (DailyPrizeItems (level) > 0) {
			if (DailyPrizeItems (level) == 1)
				retterm += DailyPrizeItems (level) + " Bonus Item, ";
			else
				retterm += DailyPrizeItems (level) + " Bonus Items, ";
		}
		if (DailyPrizeTokens (level) > 0)
			retterm += DailyPrizeTokens (level) + " Ascension Tokens, ";
		if (DailyPrizeGems (level) > 0)
			retterm += DailyPrizeGems (level) + " Gems, ";
		if (DailyPrizeTimeMana (level) > 0)
			retterm += DailyPrizeTimeMana (level) + " Time Mana";
		return retterm;
	}

	/// <summary>
	/// Keeps the larger of each stored high and the level just reached.
	/// </summary>
	public static void SetLastAttemptData() {

		if (PrimaryData.currentLevel > DailyHighLevel)
			DailyHighLevel = PrimaryData.currentLevel;
		if (PrimaryData.currentLevel > WeeklyHighLevel)
			WeeklyHighLevel = PrimaryData.currentLevel;
		TimeLastAttemptFinished = PrimaryData.dateTimeAtSceneLoad;
		// If a run crosses midnight, the start time is kept as the finish time, so the stored
		// finish falls before the next midnight and Start's rollover still fires on the next open.
		if (TimeLastAttemptFinished.Date > TimeLastAttemptStarted.Date) {
			TimeLastAttemptFinished = TimeLastAttemptStarted;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Once clicked, the frame clock drives the dot animation. While TravelScript.clicked is
		// set, time runs four times as fast.
		if (clicked)
        {
            secondsSinceClick += Time.deltaTime;
            if (TravelScript.clicked)
            {
                secondsSinceClick += (Time.deltaTime * 3);
            }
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
                if (secondsSinceClick >= 6f)
                {
                    // Advances the stored scene-load time by the time spent in this scene before
                    // switching scenes.
                    PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
                    SceneManager.LoadScene(2);
                }
            }
        }
        else
        {
            // Advances the server-synced clock locally by frame time rather than asking the server
            // again.
            CurrentDateTime = CurrentDateTime.AddSeconds(Time.deltaTime);
            // Caches the UI references on the first non-clicked frame.
            if (timeToAttemptText == null)
            {
                timeToAttemptText = transform.Find("TimeText").transform.GetComponent<Text>();
                EnterButtonText = transform.Find("EnterButton").transform.Find("Text").transform.GetComponent<Text>();
                gemImageObject = transform.Find("EnterButton").transform.Find("GemImage").gameObject;
				dailyTimeRemainingText = transform.Find ("FrameDaily").transform.Find ("TimeLeftText").transform.GetComponent<Text> ();
				weeklyTimeRemainingText = transform.Find ("FrameWeekly").transform.Find ("TimeLeftText").transform.GetComponent<Text> ();
            }

            // 1800 seconds is the 30-minute gate. Until it passes, the button shows the 10-gem
            // price and the remaining time.
            if ((CurrentDateTime - TimeLastAttemptFinished).TotalSeconds > 1800)
            {
                timeToAttemptText.text = string.Empty;
                gemImageObject.SetActive(false);
                EnterButtonText.text = "ENTER";
				transform.Find("TimeText (1)").gameObject.SetActive(false);
            }
            else
            {
                timeToAttemptText.text = IdleNumber.FormatTime(1800 - (CurrentDateTime - TimeLastAttemptFinished).TotalSeconds); 
                gemImageObject.SetActive(true);
                EnterButtonText.text = "Enter:10     ";
                transform.Find("EnterButton").transform.GetComponent<Image>().color = Color.red;
            }
				
			// Counts down to the next local midnight, when the daily record rolls over.
			dailyTimeRemainingText.text = IdleNumber.FormatTime (( timeDailyClosed () - CurrentDateTime).TotalSeconds);

		}
    }

    public void ClickLeft()
    {
		// Steps by 10 so levels stay on 1, 11, 21, ..., with 1 as the minimum.
		currentTravelLevel -= 10;
        if (currentTravelLevel < 1)
            currentTravelLevel = 1;

        SetTravelData();
    }

    public void ClickRight()
    {
		currentTravelLevel += 10;
        // The Right button only shows below highestTravelLevel, so a step from a tier start never
        // goes past the high.
        if (currentTravelLevel > DailyHighLevel)
            currentTravelLevel = DailyHighLevel;

        SetTravelData();
    }

    void SetTravelData()
    {
        transform.Find("LevelText").transform.GetComponent<Text>().text = "Lvl " + currentTravelLevel;
        
        if (currentTravelLevel <= 1)
            transform.Find("LeftButton").gameObject.SetActive(false);
        else
            transform.Find("LeftButton").gameObject.SetActive(true);
        
        if (currentTravelLevel < highestTravelLevel())
            transform.Find("RightButton").gameObject.SetActive(true);
        else
            transform.Find("RightButton").gameObject.SetActive(false);
    }

    int highestTravelLevel() {
		// Integer division gives the start of the high's tier: 23 gives 21, 11 gives 11, and 10 or
		// 0 give 1 (C# rounds -1/10 toward zero).
		return (10 * Convert.ToInt32((DailyHighLevel - 1) / 10)) + 1;
    }

    public void ClickClose()
    {
        SoundEffectScript.PlayClose();
        // The flag makes close run only once and also switches Update out of its idle branch.
        if (!clicked)
        {
            clicked = true;
            TownScript.objectClicked = false;
            gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
            Destroy(gameObject, 1f);
        }
    }

	double DailyPrizeItems(double highlevel) {
		// Items grow slowly and cap at 10. Level 10 gives 0 (10^0.57 is about 3.7), and level 100
		// gives 1 (about 13.8 / 10).
		return Math.Min( (int)(Math.Pow(highlevel, .57) / 10), 10);
	}
	double DailyPrizeGems(double highlevel) {
		// Level 100 gives floor(6.9) = 6 gems.
		return Math.Floor(Math.Pow(highlevel, .42));
	}
	double DailyPrizeTimeMana(double highlevel) {
		double tm = 0;
		// Adds i^1.33 for each lower multiple of 10. Level 30 sums 0, 10 and 20, which is about 0
		// + 21.4 + 53.7, floored to 75.
		for (double i = 0; i < highlevel; i += 10) {
			tm += Math.Pow(i, 1.33);
		}
		return Math.Floor(tm);
	}
	double DailyPrizeTokens(double highlevel) {
		// Zero below level 500, 1 at 500, and never more than 5.
		return Math.Min( 5, Math.Floor(Math.Pow((highlevel) / 500, .84)));
	}
	DateTime timeDailyClosed() {
		
		return new DateTime(CurrentDateTime.Year, CurrentDateTime.Month, CurrentDateTime.Day, 0, 0, 0).AddDays(1);
	}

	public static void SetNextDaily() {
		DailyDungeonItems = new List<string>();
		// Pre-rolls 20 bonus items, each with a 25% chance of a jewel and otherwise a tablet
		// scaled by LastHighDaily. Class tablets get their bonus level appended as a third word so
		// ClickDailyPrize can read it back.
		for (int i = 0; i < 20; i++) {
			if (PrimaryData.Rand.NextDouble() < .25)
				DailyDungeonItems.Add ("Mega-Boost Jewel");
			else {
				Item it = Item.RandomTablet (LastHighDaily, 1);
				if (it._name == "Class Tablet")
					DailyDungeonItems.Add ("Class Tablet " + it.bonusLevel);
				else
					DailyDungeonItems.Add (it._name);
			}
		}
	}

	public void ClickDailyPrize()
	{
		// All amounts come from LastHighDaily, the recorded high of the finished day, not today's.
		double numTokens = DailyPrizeTokens (LastHighDaily);
		double numMana = DailyPrizeTimeMana (LastHighDaily);
		double numGems = DailyPrizeGems (LastHighDaily);

		PrimaryData._ascensionTokens += numTokens;
		PrimaryData._timeMana.AddNumber (numMana);
		PrimaryData._gems.AddNumber (numGems);

		string prizestring = "Congratulations on your Inter-Dimensional Training!\n\n";
		prizestring += "High Level: " + new IdleNumber (LastHighDaily).StringVersionC () + "\n";
		prizestring += "Time Mana Gained: " + new IdleNumber (numMana).StringVersionC () + "\n";
		prizestring += "Ascension Tokens Gained: " + new IdleNumber (numTokens).StringVersionC () + "\n";
		prizestring += "Gems Gained: " + new IdleNumber (numGems).StringVersionC () + "\n";
		prizestring += "Bonus Items Gained: ";

		// Rebuilds the pre-rolled list if it is missing or shorter than the number of items owed,
		// so the index below stays in range.
		if (DailyDungeonItems == null || DailyDungeonItems.Count < DailyPrizeItems (LastHighDaily))
			SetNextDaily ();
		
		List<Item> itemlist = new List<Item> ();
		for (int i = 0; i < DailyPrizeItems(LastHighDaily); i++) {
			string itemname = DailyDungeonItems [i];
			string itemnameprime = itemname;
			if (itemname == "Mega-Boost Jewel") {
				itemlist.Add(new Item("Mega-Boost Jewel", String.Empty, String.Empty, Color.white, 600, 0, 1));
			}
			else if (itemname.Contains("Class Tablet")) {
				// Reads the bonus level from the third space-separated word of the stored name.
				Item it = new Item("Class Tablet", String.Empty, String.Empty, Color.white, 601, int.Parse(itemname.Split(' ')[2]), 1);
				itemlist.Add(it);
				itemnameprime = it.Name ();
			}
			else {
				itemlist.Add(new Item(itemname, String.Empty, String.Empty, Color.white, 601, 0, 1));
			}
			if (i != 0)
				prizestring += ", ";
			prizestring += itemnameprime;

			// Exactly one item is added to itemlist per loop pass, so itemlist[i] is the item just
			// built.
			InventoryScript.AddItem(itemlist[i], false);
		}


		TextScript.ShowText ("Daily Dungeon Prize!", prizestring);

		transform.Find ("ClaimDailyButton").gameObject.SetActive (false);
		// Clearing LastHighDaily stops Start from reopening the prize, and the list is rolled
		// again and saved for the next claim.
		LastHighDaily = 0;
		dailyPrizeReady = false;
		TownScript.SetResourceTextGlobal ();
		SetNextDaily ();
		new SaveData().Save ();
	}

	void SetDaily() {

	}

	void SetWeekly() {

	}
	public void ClickWeeklyPrize()
	{
		
	}

	public void ClickEnter()
	{
		// Entry waits until any ready prize is claimed.
		if (dailyPrizeReady || weeklyPrizeReady) {
			TextScript.ShowTempLabel ("First, collect your prize!", 2f);
			return;
		}
		if (clicked)
			return;
		// Inside the 30-minute gate, entry costs 10 gems; with fewer gems, entry is refused.
		if ((CurrentDateTime - TimeLastAttemptFinished).TotalSeconds < 1800)
		{
			if (PrimaryData._gems.IsGreaterThanOrEqualTo(10)) {
				PrimaryData._gems.SubtractNumber(new IdleNumber(10));
			}
			else {
				TextScript.ShowTempLabel("Not enough gems!  You must wait for the gate to open.", 2f);
				return;
			}
		}	

		if (PrimaryData.HeroList().Count < 1)
        {
            TextScript.ShowTempLabel("You must bring at least one hero!", 1.25f);
            return;
        }

		TownScript.objectClicked = false;
		foreach (HeroData data in PrimaryData.HeroList())
        {
            data.Refresh();
        }

        TownScript.mapClicked = false;
        // Setting clicked here hands control to Update's travel animation, which loads the dungeon
        // scene when it finishes.
        clicked = true;
        MapScript.target = "Endless";
        MapScript.targetLevel = currentTravelLevel;
		Level.level = 17;
		travelPrefab = Instantiate(Resources.Load("travelingPrefab")) as GameObject;
        travelPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
        SoundEffectScript.PlayMusic("galloping journey sound");
		travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Entering the Inter-Dimensional Dungeon";
		MapScript.SetTravelingAnimation(travelPrefab);
    }
}
