/*
 * Drives a story dialogue panel. InitText fills three parallel lists (lines, colours, left or
 * right side) for a story number, sets that story's static shown flag and shows the first line.
 * Update then fades each line in and reveals a Next button, and ClickNext steps through the lines
 * until FadeOut closes the panel. After a rebirth the same panel offers the normal path, a rolled
 * alternate timeline or a seasonal timeline, reading and writing the static timeline slots on
 * AlternateTimeline and saving after each change. The tutorial flags are a static array that
 * InitTutorials must create before SetFirstTutorialsTrue writes to it. The evil Dimension Wizard
 * story does not destroy the panel on fade-out; Update instead runs a timed travel sequence that
 * loads the duel scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
	
public class StoryScript : MonoBehaviour {
	/// <summary>
	/// Static so they outlive each panel; InitText sets the matching flag to true whenever it fills
	/// in that story's lines.
	/// </summary>
	public static bool RebirthStoryShown = false;
	public static bool IntroStoryShown = false;
	public static bool Boss1StoryShown = false;
	public static bool Boss2StoryShown = false;
	public static bool Boss3StoryShown = false;
	public static bool Boss4StoryShown = false;
	public static bool Boss5StoryShown = false;
	public static bool Boss6StoryShown = false;
	public static bool Boss7StoryShown = false;
	public static bool FinalBossReadyShown = false;
	public static bool DimensionWizardBossShown = false;
	/// <summary>
	/// Story numbers accepted by InitText. Numbers with no case there, such as 2 or 9, add no
	/// lines, so the panel shows nothing for them.
	/// </summary>
	public const int INTRO_STORY = 0;
	public const int FOREST_BOSS = 1;
	public const int GRAVEYARD_BOSS = 3;
	public const int CAVE_BOSS = 4;
	public const int MUSHROOM_BOSS = 5;
	public const int LAKE_BOSS = 6;
	public const int VOLCANO_BOSS = 7;
	public const int BOSS_STORY_CASTLE_READY = 10;
	public const int BOSS_STORY_CASTLE_BEATEN = 11;
	public const int RANDOM_DIMENSION = 8;
	public const int RANDOM_REBIRTH = 12;
	public const int DIMENSION_WIZARD_BOSS = 13;
	
	/// <summary>
	/// Text tint for each speaker; ShowText and Update copy only the rgb and drive alpha
	/// themselves.
	/// </summary>
	private static Color DWColor = new Color(1, .1f, 1);
	private static Color ScoutColor = new Color(.1f, 1, .1f);
	private static Color IllusionistColor = new Color(1, .5f, .5f);
	private static Color DragoonColor = Color.cyan;
	
	/// <summary>
	/// Refresh buttons are turned on in InitText only while timesRefreshed is below this cap, and
	/// SetNewRandomTimeline hides them once the count goes above it.
	/// </summary>
	public static int maxTimelineRefreshes = 5;
	
	/// <summary>
	/// Parallel lists filled together by AddText: entry i in each gives the line, its colour and
	/// whether it belongs in the right frame.
	/// </summary>
	private List<string> texts = new List<string>();
	private List<Color> colors = new List<Color>();
	private List<bool> isRights = new List<bool>();
	/// <summary>
	/// Null until InitTutorials runs; indexed by the tutorial constants below, with NUM_TUTORIALS
	/// as its length.
	/// </summary>
	public static bool[] TutorialsShown;
	public const int FIRST_TUTORIAL = 0;
	public const int TAVERN_TUTORIAL = 1;
	public const int HERO_RECRUIT_TUTORIAL = 2;
	public const int MAP_TUTORIAL = 3;
	public const int POST_RUN_TUTORIAL = 4;
	public const int NUM_TUTORIALS = 5;
	
	/// <summary>
	/// Index into the three lists of the line on screen; ClickNext advances it and ShowText reads
	/// it.
	/// </summary>
	private int currentTextIndex;
	private Color currentTextColor = Color.white;
	/// <summary>
	/// Time since the current line appeared. Update fades the text in over the first 2 seconds and
	/// stops counting at 3.
	/// </summary>
	private float secondsSinceText;
	/// <summary>
	/// Duel countdown in seconds. Any value of 0 or below means idle, and FadeOut sets it to 8 only
	/// for the evil wizard story.
	/// </summary>
	private float secondsToDWBoss = -1f;
	
	private Text textObject;
	private Text textObjectLeft;
	private Text textObjectRight;
	/// <summary>
	/// Timelines offered on the alternate button. They stay null outside the rebirth choice, and
	/// Update keeps the Next button hidden while atla is set.
	/// </summary>
	private AlternateTimeline atla;
	private AlternateTimeline atlb;
	/// <summary>
	/// Raised by every SetNewRandomTimeline call, including the one InitText makes when it first
	/// builds the rebirth choice.
	/// </summary>
	public int timesRefreshed;
	/// <summary>
	/// Static guard that stops a second gem confirmation from opening; TryGem and Start clear it.
	/// </summary>
	public static bool gemClicked = false;
	
	/// <summary>
	/// Set only by the DIMENSION_WIZARD_BOSS story. It picks the evil portrait and makes FadeOut
	/// start the duel sequence instead of destroying the panel.
	/// </summary>
	private bool evilWizard;
	/// <summary>
	/// True for stories told through the single TextFrame; false means the left and right frames
	/// with two portraits.
	/// </summary>
	private bool isSingleStory;
	
	private GameObject travelPrefab;
	private bool dwbossupdated;
	/// <summary>
	/// Step of the travel animation in Update: 0 to 2 add one, two and three dots, and 3 waits for
	/// the scene load.
	/// </summary>
	private int state;
	
	public static void InitTutorials () {
		// Every flag starts false; this replaces any earlier array.
		TutorialsShown = new bool[NUM_TUTORIALS];
	}
	
	/// <summary>
	/// Marks every tutorial except POST_RUN_TUTORIAL as shown. It throws if InitTutorials has not
	/// created the array yet.
	/// </summary>
	public static void SetFirstTutorialsTrue () {
		TutorialsShown[FIRST_TUTORIAL] = true;
		TutorialsShown[TAVERN_TUTORIAL] = true;
		TutorialsShown[HERO_RECRUIT_TUTORIAL] = true;
		TutorialsShown[MAP_TUTORIAL] = true;
	}

	/// <summary>
	/// Writes the seasonal timeline's description and reward onto the second alternate button. The
	/// reward is that one timeline's TM modifier, with no second timeline multiplied in.
	/// </summary>
	public void SetSeasonalTimeline (int number) {
		AlternateTimeline alta = new AlternateTimeline(number);
		string str = "Seasonal Timeline\n\n";
		str += "* " + alta.TimelineDescription() + "\n";
		float total = alta.TMModifier();
		string nextDesc ="\n\nRewards: "+total+"x TM, Unique Equipment and/or Modifiers";
		str += nextDesc;
		transform.Find("ButtonAlternateOption2").transform.Find("Text").transform.GetComponent<Text>().text = str;
	}
	
	/// <summary>
	/// Rerolls the alternate timeline offer. The queued "next" pair becomes the offer, each queued
	/// pair moves up one slot (3 to 2 to next), and a fresh pair is rolled into slot 3, so players
	/// see offers three rolls ahead of when they were made. Each call counts as a refresh and
	/// saves.
	/// </summary>
	public void SetNewRandomTimeline () {
		timesRefreshed++;
		// Replaces the story lines with a single choice prompt for the rebirth screen.
		texts = AlternatePathText();
		
		atla = new AlternateTimeline(AlternateTimeline.nextTimelineA);
		AlternateTimeline.currentTimelineA = AlternateTimeline.nextTimelineA;
		// A B slot of -1 or 0 means no second timeline, so the offer carries only atla.
		if (AlternateTimeline.nextTimelineB > 0) {
			atlb = new AlternateTimeline(AlternateTimeline.nextTimelineB);
			AlternateTimeline.currentTimelineB = AlternateTimeline.nextTimelineB;
		}
		else {
			atlb = null;
			AlternateTimeline.currentTimelineB = -1;
		}
		
		AlternateTimeline.nextTimelineA = AlternateTimeline.nextTimelineA2;
		AlternateTimeline.nextTimelineB = AlternateTimeline.nextTimelineB2;
		AlternateTimeline.nextTimelineA2 = AlternateTimeline.nextTimelineA3;
		AlternateTimeline.nextTimelineB2 = AlternateTimeline.nextTimelineB3;
		AlternateTimeline.nextTimelineA3 = RandomTimelineNumber();
		// The second timeline of each new roll is present half the time; -1 marks it absent.
		if (PrimaryData.Rand.NextDouble() < .5)
			AlternateTimeline.nextTimelineB3 = RandomTimelineNumber();
		else
			AlternateTimeline.nextTimelineB3 = -1;
		
		// Only the two slot-3 IDs matter here; the AlternateTimeline objects passed alongside are
		// locals that are dropped afterwards.
		AlternateTimeline nextAtlA3 = null, nextAtlB3 = null;
		IncompatibleTLCheck(ref AlternateTimeline.nextTimelineA3, ref AlternateTimeline.nextTimelineB3, ref nextAtlA3, ref nextAtlB3);
		// Applies the same pairing rule to the offer now on screen. Dropping its B also nulls
		// atlb, so the text and reward below reflect the cleaned pair.
		IncompatibleTLCheck(ref AlternateTimeline.currentTimelineA, ref AlternateTimeline.currentTimelineB, ref atla, ref atlb);
		
		string str = "Alternate Timeline\n\n";
		str += "* " + atla.TimelineDescription() + "\n";
		if (atlb != null)
			str += "* " + atlb.TimelineDescription();
		// The reward multiplies both modifiers. For example, modifiers of 1.5 and 2 show as "3x
		// TM"; with no B the total is A's modifier alone.
		float total = atla.TMModifier();
		if (atlb != null)
			total *= atlb.TMModifier();
		string nextDesc ="\n\nRewards: "+total+"x TM, Unique Equipment and/or Modifiers";
		str += nextDesc;
		transform.Find("ButtonAlternateOption").transform.Find("Text").transform.GetComponent<Text>().text = str;
		
		// The buttons disappear only once the count passes the cap. With a cap of 5, they hide
		// when timesRefreshed reaches 6.
		if (timesRefreshed > maxTimelineRefreshes) {
			transform.Find("RefreshAd").gameObject.SetActive(false);
			transform.Find("RefreshGem").gameObject.SetActive(false);
		}
		new SaveData().Save();
	}
	
	/// <summary>
	/// Drops the second timeline of a pair when it cannot go with the first: when both IDs are
	/// equal, or when the pair is 6 and 15 in either order. Dropping sets tl2 to -1 and atlb to
	/// null; every other pair passes through unchanged.
	/// </summary>
	private void IncompatibleTLCheck (ref int tl1, ref int tl2, ref AlternateTimeline atla, ref AlternateTimeline atlb) {
		if (tl1 == tl2) {
			tl2 = -1;
			atlb = null;
			return;
		}
		// IDs 6 and 15 are treated as exclusive. With tl1 of 6 and tl2 of 15, tl2 becomes -1; with
		// tl2 of 3, nothing changes.
		if (tl1 == 6) {
			if (tl2 == 15) {
				tl2 = -1;
				atlb = null;
			}
			return;
		}
		if (tl1 == 15) {
			if (tl2 == 6) {
				tl2 = -1;
				atlb = null;
			}
			return;
		}
	}
	
	public void ClickAdRefresh () {
		// AdScript receives "Timeline" and this object; what happens once the ad finishes is
		// handled there.
		transform.GetComponent<AdScript>().ShowAd("Timeline", this.gameObject);
	}
	
	public void ClickGemRefresh () {
		// The flag keeps repeated taps from stacking confirmations; it stays set until TryGem runs
		// or a new panel's Start clears it.
		if (!gemClicked){
			GemConfirmScript.ShowConfirm("Timeline", this.gameObject);
			gemClicked = true;
		}
	}
	
	/// <summary>
	/// Runs after the gem confirmation. It clears the guard first, so the player can ask again
	/// whether or not the purchase succeeds.
	/// </summary>
	public void TryGem () {
		gemClicked = false;
		// A refresh costs 5 gems; below that, nothing is spent and only a short label appears.
		if (PrimaryData._gems.IsGreaterThanOrEqualTo(5)) {
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));
			// The remaining count is worked out before SetNewRandomTimeline raises timesRefreshed.
			// With a cap of 5 and 1 refresh used, the label says 4 and the count then becomes 2.
			TextScript.ShowTempLabel("Thank you!  "+(maxTimelineRefreshes - timesRefreshed)+" refreshes remaining!", 3f);
			SetNewRandomTimeline();
			TownScript.SetResourceTextGlobal();
		}
		else
			TextScript.ShowTempLabel("Not enough gems!", 1.5f);
	}
	
	private void AddText (string text, Color c, bool isRight) {
		// All three lists must grow together, because ShowText reads each at the same index.
		texts.Add(text);
		colors.Add(c);
		isRights.Add(isRight);
	}
	
	/// <summary>
	/// Sets both speaker sprites from fixed entries of each class's sprite array. Portraits are set
	/// only for class numbers 18, 603, 608 and 605; any other number leaves a frame's portrait as
	/// it was.
	/// </summary>
	private void SetNewStoryCharacters (int classnum1, int classnum2) {
		//set the char speaker images
		this.transform.Find("SpeakerImage").GetComponent<Image>().sprite = HeroData.GetSprites(classnum1)[8];
		this.transform.Find("SpeakerBImage").GetComponent<Image>().sprite = HeroData.GetSprites(classnum2)[5];
		switch (classnum1) {
			case 18:
				// Class 18 has two portraits. evilWizard must therefore be set before this call,
				// as the DIMENSION_WIZARD_BOSS case does.
				if (evilWizard)
					this.transform.Find("TextFrameLeft/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Evil Dimensional Wizard Portrait");
				else
					this.transform.Find("TextFrameLeft/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Dimensional Wizard Portrait");
				break;
			case 603:
				this.transform.Find("TextFrameLeft/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Dragoon Portrait");
				break;
			case 608:
				this.transform.Find("TextFrameLeft/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Scout Portrait");
				break;
			case 605:
				this.transform.Find("TextFrameLeft/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Illusionist Portrait");
				break;
		}
		switch (classnum2) {
			case 18:
				if (evilWizard)
					this.transform.Find("TextFrameRight/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Evil Dimensional Wizard Portrait");
				else
					this.transform.Find("TextFrameRight/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Dimensional Wizard Portrait");
				break;
			case 603:
				this.transform.Find("TextFrameRight/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Dragoon Portrait");
				break;
			case 608:
				this.transform.Find("TextFrameRight/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Scout Portrait");
				break;
			case 605:
				this.transform.Find("TextFrameRight/Portrait").GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Portraits/Illusionist Portrait");
				break;
		}
	}

	/// <summary>
	/// Fills the dialogue for one story number and shows its first line. The lists are appended to
	/// rather than cleared, so each panel is expected to get a single call. Two-speaker stories
	/// call SetNewStoryCharacters first; single stories set isSingleStory before any line is shown.
	/// </summary>
	public void InitText (int storyNumber) {
		switch (storyNumber) {
			case INTRO_STORY:
				// The intro and forest stories use classes 18 and 608; the first number fills the
				// left frame and the second the right, matching each line's isRight flag.
				SetNewStoryCharacters(18, 608);
				AddText("Elthara, my most trusted scout.  What have you found...?", DWColor, false);
				AddText("At last, I believe there is new light, Dimension Wizard.  There may yet be hope.  I have found another!", ScoutColor, true);
				AddText("Another?  Surely there is only one in the Realm that commands the flow of time...", DWColor, false);
				AddText("They are but a child in the ways of war, but whispers say they have this power.  They reside far from Figaro, away from the gaze of the Fallen One.", ScoutColor, true);
				AddText("Then we must wait, and observe, until their power grows... Until, at long last, we see the return of the Wizard's Wheel!", DWColor, false);
				IntroStoryShown = true;
				break;
			case FOREST_BOSS:
				SetNewStoryCharacters(18, 608);
				AddText("I KNEW that the one-eyed giant would be no match for the next Wizard of Time.  He was felled within the blink of an eye!", ScoutColor, true);
				AddText("...  You may just be right.  Let's continue to observe, for now, before we interfere with their progress.", DWColor, false);
				AddText("You're just angry that I found the new Time Wizard, and YOU didn't!", ScoutColor, true);
				AddText("Perhaps, Elthara!  Let's see what they do now that this wizard-to-be commands the Beasts of the forest...", DWColor, false);
				Boss1StoryShown = true;
				break;
			case GRAVEYARD_BOSS:
				SetNewStoryCharacters(18, 605);
				AddText("Mastery over the Undead is no small feat...  The question is, will this power lead them toward the Fallen One's path, or toward a better one?", DWColor, false);
				AddText("Have faith, Wizard of Dimensions.  This is the next Time Wizard.  I have seen great things in them.", IllusionistColor, true);
				AddText("I do hope you're right.  The Fallen One's strength grows in the Castle of Eons, and it's only a matter of Time before he returns to claim the rest of this realm's energy.", DWColor, false);
				Boss2StoryShown = true;
				break;
			case CAVE_BOSS:
				// The cave story is narrated by one speaker in the single frame, so no portraits
				// are set.
				isSingleStory = true;
				AddText("The time has come for me to reveal myself.  I am the Wizard of Dimension.  Whether you know it, or not, you may be the next Wizard of Time.", DWColor, false);
				AddText("I have seen you command the Wizard's Wheel.  I have seen you slay creatures of great strength in this Realm.  However, your work has only just begun...", DWColor, false);
				AddText("There was another, like yourself.  He grew great strength by conquering Realm upon Realm, gathering precious Time Mana to do his bidding.", DWColor, false);
				AddText("However, his thirst was never quenched, and soon no living thing which contained the essence of Time was safe from his wrath.", DWColor, false);
				AddText("You may be the only hope that this Realm, and many others like it, have.  You must gain more strength, unlock the gates to the Castle of Eons, and slay the Fallen Time Wizard!", DWColor, false);
				Boss3StoryShown = true;
				break;
			case MUSHROOM_BOSS:
				SetNewStoryCharacters(18, 605);
				AddText("The potential of this Wizard is growing by the day.  Perhaps you could lend your magical forces to render aid?", DWColor, false);
				AddText("If they've conquered my Realm of Magic, I have no doubt that they can face the Fallen One.  My forces are their's.", IllusionistColor, true);
				Boss4StoryShown = true;
				break;
			case VOLCANO_BOSS:
				SetNewStoryCharacters(603, 18);
				AddText("I saw it with mine own eyes, Elthara!  This IS the next Wizard of Time, and the one which will save us from the Fallen One!", DragoonColor, false);
				AddText("I feel it, too.  This is no mere mortal, but a true Wizard of Time if ever one has existed.  The reign of terror will soon be at an end.", DWColor, true);
				AddText("If only the Dragons weren't still slumbering, and were their's to command...", DragoonColor, false);
				Boss5StoryShown = true;
				break;
			case LAKE_BOSS:
				SetNewStoryCharacters(608, 18);
				AddText("... and there it was.  The most enormous, monsterous, ferocious, MASSIVE BEAST OF A FISH THAT EVER I SAW!", ScoutColor, false);
				AddText(".... uh huh...?", DWColor, true);
				AddText("The battle was epic!  The Wizard of Time and the mega-fish traded blow for blow, parry for parry.  It must have lasted for 3 days!", ScoutColor, false);
				AddText("... ok, and then?", DWColor, true);
				AddText("Then, at the last, when the gaping maws of the fish were about to consume the Time Wizard whole, the Time Wizard unleashed a final, mighty spell which slew the 20-ton animal, once and for all!", ScoutColor, false);
				AddText("Sure... don't you just love fish stories?", DWColor, true);
				Boss6StoryShown = true;
				break;
			case DIMENSION_WIZARD_BOSS:
				// Must come before SetNewStoryCharacters so that class 18 receives the evil
				// portrait; it also makes FadeOut start the duel.
				evilWizard = true;
				SetNewStoryCharacters(18, 608);
				AddText("... How could this be?  But, you've aided the Wizard of Time throughout this journey!", ScoutColor, true);
				AddText("Nay - the other Dimension Wizards have lost their way.  Dimension is to rule over all - Time among it!", DWColor, false);
				AddText("Now, I've been locked in this filthy dimensional loop since the days of the first Time Wizard...  No longer.", DWColor, false);
				AddText("What then will you do?!", ScoutColor, true);
				AddText("I shall put a stop to this greedy Time Wizard's plans, and his traitor Dimension Wizard friend.  This Dimension is MINE!", DWColor, false);
				DimensionWizardBossShown = true;
				break;
			case BOSS_STORY_CASTLE_READY:
				isSingleStory = true;
				AddText("The time has come at last!  YOU are the Wizard of Time, and the gates of the Castle of Eons are open!", DWColor, false);
				AddText("Ready your mightiest warriors, and free us from the cycle of despair, once and for all!", DWColor, false);
				FinalBossReadyShown = true;
				break;
			case BOSS_STORY_CASTLE_BEATEN:
				isSingleStory = true;
				AddText("You've done it!!!  You've vanquished the evil that was looming over this dimension!", DWColor, false);
				AddText("However...  You've seen the Wheel turn.  And so, you know that evil does not truly die - it merely slumbers.", ScoutColor, true);
				AddText("There is another Dimension - one controlled by another instance of the Fallen One, only more terrible, and more powerful...", DWColor, false);
				AddText("If you truly possess the valor and good that it seems, will you not do battle, and the next realm, oh master of Time???", ScoutColor, true);
				Boss7StoryShown = true;
				break;
			case RANDOM_REBIRTH:
				isSingleStory = true;
				// RandomRebirthText yields one of six lines, all voiced in the Dimension Wizard
				// colour.
				foreach (string str in RandomRebirthText())
					AddText(str, DWColor, false);
				
				// The timeline choice appears only from the second rebirth onward; on a first
				// rebirth the panel is just a line with a Next button.
				if (PrimaryData.timesRebirthed > 1) {
					transform.Find("ButtonAlternateOption").gameObject.SetActive(true);
					transform.Find("ButtonNormalOption").gameObject.SetActive(true);
					// Picker level 1 unlocks a chooser for timeline A and level 2 adds one for B.
					// SetPickerData fills both dropdowns, checking the level again for B.
					if (PrimaryData.StatueLevelTimelinePicker > 0) {
						transform.Find("DropdownA").gameObject.SetActive(true);
						SetPickerData();
					}
					if (PrimaryData.StatueLevelTimelinePicker > 1) {
						transform.Find("DropdownB").gameObject.SetActive(true);
					}
					// Refresh buttons appear only while refreshes remain. The SetNewRandomTimeline
					// call below already uses one of them.
					if (timesRefreshed < maxTimelineRefreshes) {
						transform.Find("RefreshAd").gameObject.SetActive(true);
						transform.Find("RefreshGem").gameObject.SetActive(true);
					}
					
					// Next is hidden so the panel can only be closed by picking one of the option
					// buttons.
					this.transform.Find("TextFrame/NextButton").gameObject.SetActive(false);
					// This builds the first offer and counts as a refresh. It also swaps texts for
					// the choice prompt, after the rebirth line was added.
					SetNewRandomTimeline();
					
					// A seasonal number above 0 shows the third option. Otherwise, once the clock
					// reads past the year 2000, leftover seasonal currency turns into Time Mana.
					if (IdleTime.SeasonalTimelineNumber() > 0) {
						transform.Find("ButtonAlternateOption2").gameObject.SetActive(true);
						SetSeasonalTimeline(IdleTime.SeasonalTimelineNumber());
					}
					else if (IdleTime.GetTime().Year > 2000) {
						if (PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(1)) {
							// The exchange is 25 Time Mana per unit, so 4 units give 100. The
							// label and the added amount use the same product.
							TextScript.ShowText("Seasonal Currency Converted", "Seasonal Currency Converted: "+(new IdleNumber(PrimaryData.seasonalCurrency.toDouble() * 25)).StringVersionC()+" Time Mana acquired!");
							PrimaryData._timeMana.AddNumber(PrimaryData.seasonalCurrency.toDouble() * 25);
						}
						// Reset even when the balance was below 1, so any fraction left over is
						// dropped without being paid out.
						PrimaryData.seasonalCurrency = new IdleNumber(0);
					}
				}
				break;
			case RANDOM_DIMENSION:
				isSingleStory = true;
				foreach (string str in RandomDimensionText())
					AddText(str, DWColor, false);
				break;
		}
		// Story numbers with no case leave the lists empty; skipping ShowText avoids indexing an
		// empty list.
		if (texts.Count > 0)
			ShowText(0);
		// Two-speaker stories freeze the speaker animation; single stories leave it running.
		if (!isSingleStory)
			this.transform.Find("SpeakerImage").GetComponent<Animator>().enabled = false;
	}

	/// <summary>
	/// Fills the timeline dropdowns with every timeline name, so option i stands for timeline ID
	/// i+1.
	/// </summary>
	private void SetPickerData () {
		Dropdown dda = transform.Find("DropdownA").transform.GetComponent<Dropdown>();
		Dropdown ddb = transform.Find("DropdownB").transform.GetComponent<Dropdown>();
		List<string> strs = new List<string>();
		// IDs run from 1 to numTimelines inclusive; option 0 is timeline 1.
		for (int i = 1; i < AlternateTimeline.numTimelines+1; i++) {
			strs.Add(AlternateTimeline.TimelineName(i));
		}
		dda.AddOptions(strs);
		if (PrimaryData.StatueLevelTimelinePicker > 1) {
			ddb.AddOptions(strs);
			// Starts B on timeline 2 so it differs from A, which starts on option 0 (timeline 1).
			ddb.value = 1;
		}
	}

	private float ChanceForAlternate () {
		// A fixed 50% chance that ignores any game state.
		return 0.5f;
	}
	
	public static int RandomTimelineNumber () {
		// Next(n) returns 0 to n-1, so the +1 yields IDs from 1 to numTimelines and never the -1
		// or 0 used for "none".
		return PrimaryData.Rand.Next(AlternateTimeline.numTimelines)+1;
	}
	
	/// <summary>
	/// Returns one of two choice prompts at random; callers assign it to texts, replacing the story
	/// lines.
	/// </summary>
	private List<string> AlternatePathText () {
		List<string> strs = new List<string>();
		switch (PrimaryData.Rand.Next(2)) {
			case 0:
				strs.Add("Before you lay two parallel timelines.  Which will you choose?");
				break;
			case 1:
				strs.Add("You must make a choice, Time Wizard!");
				break;
		}
		return strs;
	}
	
	private List<string> RandomRebirthText () {
		List<string> strs = new List<string>();
		// Picks one of six congratulation lines with equal odds.
		switch (PrimaryData.Rand.Next(6)) {
			case 0:
				strs.Add("Your powers over time grow!  You'll no doubt rid this land of evil, soon...");
				break;
			case 1:
				strs.Add("Every Time Warp you perform, the powers of evil in this Dimension grow weaker!");
				break;
			case 2:
				strs.Add("Congratulations, Time Wizard!  Safe travels, until we meet again...");
				break;
			case 3:
				strs.Add("The Wheel is ever spinning.  Fantastic work!");
				break;
			case 4:
				// Shows the Time Mana already held plus the amount still waiting, formatted as one
				// number.
				strs.Add((new IdleNumber(PrimaryData._timeMana.toDouble() + PrimaryData._timeManaWaiting.toDouble())).StringVersionC()+" Time Mana to spend...  What powers will you gain, now?");
				break;
			case 5:
				strs.Add("The enemies of this dimension are crushed beneath your wheel!");
				break;
		}
		return strs;
	}
	
	/// <summary>
	/// Returns two fixed lines whose wording depends on whether the player went down a dimension.
	/// Each branch has only case 0.
	/// </summary>
	private List<string> RandomDimensionText () {
		List<string> strs = new List<string>();
		if (TownScript.wentDownDimension) {
			switch (PrimaryData.Rand.Next(1)) {
				case 0:
					strs.Add("Retracing thy steps, on order to gain more power for the challenges ahead?");
					strs.Add("A wise strategy, mighty Wizard.  Grow in power, until the Time is right!");
					break;
			}
		}
		else {
			switch (PrimaryData.Rand.Next(1)) {
				case 0:
					strs.Add("Brave and noble, indeed...  Of the Universe's wizards, you are undoubtedly one of import.");
					strs.Add("The enemies in this dimension may be stronger than the last.  But do not fret!  Your powers are staggering!");
					break;
			}
		}
		return strs;
	}
	
	/// <summary>
	/// Commits the seasonal timeline as the only alternate timeline. It first rereads the seasonal
	/// number, because the offer may have ended while the panel was open.
	/// </summary>
	public void ClickAlternateTimeline2 () {
		int snum = IdleTime.SeasonalTimelineNumber();
		// A negative number means the season is over; the panel then stays open so another option
		// can be picked.
		if (snum < 0) {
			TextScript.ShowTempLabel("Timeline is no longer available!", 1f);
			return;
		}
		// Every choice control is hidden before the fade so no second pick can be made during it.
		transform.Find("ButtonNormalOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption2").gameObject.SetActive(false);
		transform.Find("DropdownA").gameObject.SetActive(false);
		transform.Find("DropdownB").gameObject.SetActive(false);
		
		AlternateTimeline.timelineA = new AlternateTimeline(snum);
		AlternateTimeline.timelineB = null;
		AlternateTimeline.currentTimelineA = snum;
		// B is set to 0 here, while the other paths in this file use -1 for an empty B slot.
		AlternateTimeline.currentTimelineB = 0;
		
		// Saves before the town reads the timeline data, and both happen before the fade.
		new SaveData().Save();
		TownScript.GlobalSetTimelineData();
		
		FadeOut();
	}
	
	/// <summary>
	/// Applies the dropdown picks to the current timeline IDs and rebuilds the alternate button's
	/// text. Dropdown value v maps to timeline v+1, and the code keeps A and B from naming the same
	/// timeline.
	/// </summary>
	public void SetTimelinePickers () {
		if (PrimaryData.StatueLevelTimelinePicker > 0) {
			AlternateTimeline.currentTimelineA = transform.Find("DropdownA").transform.GetComponent<Dropdown>().value + 1;
			// On a clash with B, the A dropdown is moved to option 0 (timeline 1). Because A is at
			// least 1, B is never 0 here, so option 1 is not used. currentTimelineA keeps the
			// clashing value in this call.
			if (AlternateTimeline.currentTimelineB == AlternateTimeline.currentTimelineA) {
				if (AlternateTimeline.currentTimelineB == 0)
					transform.Find("DropdownA").transform.GetComponent<Dropdown>().value = 1;
				else
					transform.Find("DropdownA").transform.GetComponent<Dropdown>().value = 0;
			}
		}
		if (PrimaryData.StatueLevelTimelinePicker > 1) {
			AlternateTimeline.currentTimelineB = transform.Find("DropdownB").transform.GetComponent<Dropdown>().value + 1;
			// On a clash, B moves to timeline 1 unless A is 1, in which case it moves to timeline
			// 2. For example, A=1 and B=1 leaves B at 2.
			if (AlternateTimeline.currentTimelineB == AlternateTimeline.currentTimelineA) {
				if (AlternateTimeline.currentTimelineA > 1)
					transform.Find("DropdownB").transform.GetComponent<Dropdown>().value = 0;
				else
					transform.Find("DropdownB").transform.GetComponent<Dropdown>().value = 1;
				// Reads the corrected dropdown back so currentTimelineB matches what the player
				// now sees.
				AlternateTimeline.currentTimelineB = transform.Find("DropdownB").transform.GetComponent<Dropdown>().value + 1;
			}
		}
		texts = AlternatePathText();
		atla = new AlternateTimeline(AlternateTimeline.currentTimelineA);
		// Without the level-2 picker, atlb stays whatever the last random roll produced, which may
		// be null.
		if (PrimaryData.StatueLevelTimelinePicker > 1)
			atlb = new AlternateTimeline(AlternateTimeline.currentTimelineB);
		string str = "Alternate Timeline\n\n";
		str += "* " + atla.TimelineDescription() + "\n";
		if (atlb != null)
			str += "* " + atlb.TimelineDescription();
		// As in SetNewRandomTimeline, the reward is the product of both modifiers when B is
		// present.
		float total = atla.TMModifier();
		if (atlb != null)
			total *= atlb.TMModifier();
		string nextDesc ="\n\nRewards: "+total+"x TM, Unique Equipment and/or Modifiers";
		str += nextDesc;
		transform.Find("ButtonAlternateOption").transform.Find("Text").transform.GetComponent<Text>().text = str;
	}
	
	/// <summary>
	/// Commits the offered pair as the active timelines, applies start-of-run changes that some
	/// timelines require, saves and closes the panel. atla must be non-null, so this depends on
	/// SetNewRandomTimeline or SetTimelinePickers having built an offer.
	/// </summary>
	public void ClickAlternateTimeline () {
		transform.Find("ButtonNormalOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption2").gameObject.SetActive(false);
		AlternateTimeline.timelineA = atla;
		AlternateTimeline.timelineB = atlb;
		AlternateTimeline.currentTimelineA = atla.timelineID;
		// When no B is offered, currentTimelineB keeps its earlier value; SetNewRandomTimeline
		// sets it to -1 when it drops B.
		if (atlb != null)
			AlternateTimeline.currentTimelineB = atlb.timelineID;
		TownScript.GlobalSetTimelineData();
		
		//initialization and changes on start
		if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HEROES_DESTINY)) {
			//if the player has the starting gear timeline, take all their equipment and put it in the inventory
			foreach (HeroData hero in PrimaryData.HeroList()) {
				// Adds every equipped item of each hero to storage before the party is replaced
				// below.
				foreach (Item item in hero.AllEquipment()) {
					StorageScript.AddItem(item);
				}
			}
			// All recruitment pools are emptied, so only the heroes rolled below appear in them.
			RecruitmentBuildingScript.TavernHeroes = new List<HeroData>();
			RecruitmentBuildingScript.ForestHeroes = new List<HeroData>();
			RecruitmentBuildingScript.FactoryHeroes = new List<HeroData>();
			RecruitmentBuildingScript.GraveyardHeroes = new List<HeroData>();
			RecruitmentBuildingScript.NestHeroes = new List<HeroData>();
			RecruitmentBuildingScript.MagicHeroes = new List<HeroData>();
			// Counts unlocked buildings from 0 to 4. It only widens the random range; it does not
			// say which buildings can be picked.
			int max = 0;
			if (RecruitmentBuildingScript.ForestUnlocked)
				max++;
			if (RecruitmentBuildingScript.GraveyardUnlocked)
				max++;
			if (RecruitmentBuildingScript.FactoryUnlocked)
				max++;
			if (RecruitmentBuildingScript.NestUnlocked)
				max++;
			// Fills slots 1 to 4, so four heroes are made unless the single-hero timeline stops
			// the loop early.
			for (int i = 1; i < 5; i++) {
				HeroData h = HeroData.RandomHero(1, true);
				// Pools are chosen by position, not by which buildings are unlocked. With two
				// unlocked, max is 2, so only the tavern, forest and graveyard pools (0 to 2) can
				// come up.
				int switchFrom = PrimaryData.Rand.Next(max+1);
				// This timeline forces every starting hero to be a beast from the forest pool.
				if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM))
					switchFrom = 1;
				// switchFrom is always between 0 and 4, so one case always replaces the hero
				// rolled above. Each new hero goes both into its party slot and into the matching
				// recruitment pool.
				switch (switchFrom) {
					case 0:
						h = HeroData.RandomHero(1, true);
						TownScript.SetHero(h, i);
						RecruitmentBuildingScript.TavernHeroes.Add(h);
						break;
					case 1:
						h = HeroData.RandomBeast(1, true);
						TownScript.SetHero(h, i);
						RecruitmentBuildingScript.ForestHeroes.Add(h);
						break;
					case 2:
						h = HeroData.RandomUndead(1, true);
						TownScript.SetHero(h, i);
						RecruitmentBuildingScript.GraveyardHeroes.Add(h);
						break;
					case 3:
						h = HeroData.RandomMachine(1, true);
						TownScript.SetHero(h, i);
						RecruitmentBuildingScript.FactoryHeroes.Add(h);
						break;
					case 4:
						h = HeroData.RandomDragon(1, true);
						TownScript.SetHero(h, i);
						RecruitmentBuildingScript.NestHeroes.Add(h);
						break;
				}
				switch (i) {
					case 1:
						PrimaryData.hero1 = h;
						break;
					case 2:
						PrimaryData.hero2 = h;
						break;
					case 3:
						PrimaryData.hero3 = h;
						break;
					case 4:
						PrimaryData.hero4 = h;
						break;
				}
				// Setting i to 5 ends the loop after the first hero, and slots 2 to 4 are cleared.
				if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE)) {
					i = 5;
					PrimaryData.hero2 = null;
					PrimaryData.hero3 = null;
					PrimaryData.hero4 = null;
				}
			}
			// The destiny path saves here, and the save after the if runs on every path.
			new SaveData().Save();
		}
		else if (AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE)) {
			// For the single-hero timeline without the destiny reset, heroes 2 to 4 have their
			// equipment removed through EquipPopupScript before their slots are cleared.
			if (PrimaryData.hero2 != null)
				foreach (Item item in PrimaryData.hero2.AllEquipment())
					EquipPopupScript.RemoveEquipment(PrimaryData.hero2, item.type, true);
			if (PrimaryData.hero3 != null)
				foreach (Item item in PrimaryData.hero3.AllEquipment())
					EquipPopupScript.RemoveEquipment(PrimaryData.hero3, item.type, true);
			if (PrimaryData.hero4 != null)
				foreach (Item item in PrimaryData.hero4.AllEquipment())
					EquipPopupScript.RemoveEquipment(PrimaryData.hero4, item.type, true);
			PrimaryData.hero2 = null;
			PrimaryData.hero3 = null;
			PrimaryData.hero4 = null;
		}
		
		// Runs on every branch so the committed timelines and party changes are stored before the
		// fade.
		new SaveData().Save();
		FadeOut();
	}
	
	/// <summary>
	/// Takes the normal path. It clears the active timelines, rolls the next pair for later use,
	/// saves, and lets ClickNext finish the dialogue. A and B follow the same rules as a fresh
	/// roll: B appears half the time and is dropped if it equals A.
	/// </summary>
	public void ClickNormal () {
		transform.Find("DropdownA").gameObject.SetActive(false);
		transform.Find("DropdownB").gameObject.SetActive(false);
		AlternateTimeline.timelineA = null;
		AlternateTimeline.timelineB = null;
		AlternateTimeline.currentTimelineA = -1;
		AlternateTimeline.currentTimelineB = -1;
		// Only the first queued pair is rerolled; slots 2 and 3 keep their values.
		AlternateTimeline.nextTimelineA = RandomTimelineNumber();
		if (PrimaryData.Rand.NextDouble() < .5)
			AlternateTimeline.nextTimelineB = RandomTimelineNumber();
		else
			AlternateTimeline.nextTimelineB = -1;
		if (AlternateTimeline.nextTimelineB == AlternateTimeline.nextTimelineA)
			AlternateTimeline.nextTimelineB = -1;
		new SaveData().Save();
		// On the rebirth screen texts holds a single prompt, so ClickNext reaches the end and
		// fades out.
		ClickNext();
	}

	/// <summary>
	/// Advances to the next line or closes the panel after the last one. The buttons are hidden
	/// first so each line has to fade in before Next reappears.
	/// </summary>
	public void ClickNext () {
		if (isSingleStory)
			this.transform.Find("TextFrame/NextButton").gameObject.SetActive(false);
		else {
			this.transform.Find("TextFrameLeft/NextButton").gameObject.SetActive(false);
			this.transform.Find("TextFrameRight/NextButton").gameObject.SetActive(false);
		}
		// Resetting secondsSinceText restarts the fade and the 3-second wait in Update. Without
		// the reset, Update would not run its fade block again.
		if (currentTextIndex < texts.Count-1) {
			secondsSinceText = 0;
			currentTextIndex++;
			ShowText(currentTextIndex);
		}
		else {
			// The town refreshes its timeline display before the panel disappears.
			TownScript.GlobalSetTimelineData();
			FadeOut();
		}
	}
	
	/// <summary>
	/// Starts the screen fade. Normal stories destroy the panel 1.5 seconds later; the evil wizard
	/// story keeps it alive so Update can run the 8-second duel countdown.
	/// </summary>
	public void FadeOut () {
		GraphicFunctions.FadeOutIn();
		if (!evilWizard) {
			Destroy(this.gameObject, 1.5f);
		}
		if (evilWizard) {
			secondsToDWBoss = 8.0f;
		}
	}

	/// <summary>
	/// Looks up the Text components on first use, then shows the entry at currentTextIndex; the
	/// index argument itself is not read. Alpha starts at 0 so that Update fades the line in.
	/// </summary>
	public void ShowText (int index) {
		if (textObject == null && isSingleStory)
			textObject = this.transform.Find("TextFrame").transform.Find("Text").transform.GetComponent<Text>();
		else if (textObjectLeft == null && !isSingleStory) {
			textObjectLeft = this.transform.Find("TextFrameLeft").transform.Find("Text").transform.GetComponent<Text>();
			textObjectRight = this.transform.Find("TextFrameRight").transform.Find("Text").transform.GetComponent<Text>();
		}
		// Reads the colour at currentTextIndex; every call in this file passes a value equal to
		// it.
		currentTextColor = colors[currentTextIndex];
		if (isSingleStory) {
			textObject.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, 0);
			textObject.text = texts[currentTextIndex];
		}
		else {
			// Only the speaker's frame stays active: a right-side line shows the right frame and
			// hides the left, and a left-side line does the reverse.
			if (isRights[currentTextIndex]) {
				textObjectRight.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, 0);
				textObjectRight.text = texts[currentTextIndex];
				this.transform.Find("TextFrameLeft").gameObject.SetActive(false);
				this.transform.Find("TextFrameRight").gameObject.SetActive(true);
			}
			else {
				textObjectLeft.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, 0);
				textObjectLeft.text = texts[currentTextIndex];
				this.transform.Find("TextFrameLeft").gameObject.SetActive(true);
				this.transform.Find("TextFrameRight").gameObject.SetActive(false);
			}
		}
	}

	// Use this for initialization
	void Start () {
		// A new panel clears the gem guard left by an earlier one, so the gem button works again.
		gemClicked = false;
		// Next stays hidden until Update decides the line has been on screen long enough.
		if (isSingleStory)
			this.transform.Find("TextFrame/NextButton").gameObject.SetActive(false);
		else {
			this.transform.Find("TextFrameLeft/NextButton").gameObject.SetActive(false);
			this.transform.Find("TextFrameRight/NextButton").gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Duel sequence: the counter runs down from 8. At 6.5 remaining it does one-time setup,
		// dots appear at 1.5, 2.5 and 3.5 seconds after that point, and the scene loads at 0.5
		// remaining.
		if (secondsToDWBoss > 0) {
			secondsToDWBoss -= Time.deltaTime;
			// Runs once, 1.5 seconds into the countdown. It refreshes the heroes, points the map
			// at the duel target and builds the traveling overlay under the Canvas.
			if (!dwbossupdated && secondsToDWBoss <= 6.5f) {
				dwbossupdated = true;
				TownScript.objectClicked = false;
				foreach (HeroData hero in PrimaryData.HeroList())
					hero.Refresh();
				TownScript.mapClicked = false;
				MapScript.target = "DWBoss";
				MapScript.targetLevel = 1;
				Level.level = 23;
				travelPrefab = (GameObject) Instantiate(Resources.Load("travelingPrefab"));
				travelPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
				travelPrefab.transform.Find("Text").transform.GetComponent<Text>().text = "Preparing to Duel the Wizard";
				MapScript.SetTravelingAnimation(travelPrefab);
			}
			// totsecs is 6.5, so secs counts from the setup point. For example, 5.0 remaining
			// gives secs 1.5 and the first dot. The first dot cannot come before the setup, so
			// travelPrefab exists when it is used.
			float totsecs = 5.0f + 1.5f;
			float secs = totsecs - secondsToDWBoss;
			// Each state step fires once, the first time its threshold is crossed, and then moves
			// to the next.
			if (state == 0) {
				if (secs >= 1.5f) {
					travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = ".";
					state++;
				}
			}
			else if (state == 1) {
				if (secs >= 2.5f) {
					travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "..";
					state++;
				}
			}
			else	if (state == 2) {
				if (secs >= 3.5f) {
					travelPrefab.transform.Find("Text (1)").transform.GetComponent<Text>().text = "...";
					state++;
				}
			}
			else	if (state == 3) {
				// Fires at secs 6.0, when 0.5 seconds remain. It may fire on several frames before
				// the scene change takes effect.
				if (secs >= (totsecs-.5f)) {
					// Moves the stored load time forward by the time spent in this scene before
					// leaving it.
					PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
					SceneManager.LoadScene(2);
				}
			}
		}
		// Same lazy lookup as in ShowText, so the fade below has its Text components even before
		// the first line is shown.
		if (textObject == null && isSingleStory)
			textObject = this.transform.Find("TextFrame").transform.Find("Text").transform.GetComponent<Text>();
		else if (textObjectLeft == null && !isSingleStory) {
			textObjectLeft = this.transform.Find("TextFrameLeft").transform.Find("Text").transform.GetComponent<Text>();
			textObjectRight = this.transform.Find("TextFrameRight").transform.Find("Text").transform.GetComponent<Text>();
		}
		// Both side frames are tinted because the hidden frame costs nothing; alpha is
		// secondsSinceText/2, so 1 second gives 0.5 and full opacity comes at 2.
		if (secondsSinceText < 3) {
			secondsSinceText += Time.deltaTime;
			if (secondsSinceText < 2) {
				if (isSingleStory)
					textObject.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, secondsSinceText/2);
				else {
					textObjectLeft.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, secondsSinceText/2);
					textObjectRight.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, secondsSinceText/2);
				}
			}
			
			// Players past dimension 2 get the Next button at once instead of after 3 seconds,
			// while the fade still runs.
			if (secondsSinceText >= 3 || PrimaryData.highestDimension > 2) {
				if (atla == null)//we are showing alternate timeline options right now, don't want this button popping up
				if (isSingleStory)
					this.transform.Find("TextFrame/NextButton").gameObject.SetActive(true);
				else {
					this.transform.Find("TextFrameLeft/NextButton").gameObject.SetActive(true);
					this.transform.Find("TextFrameRight/NextButton").gameObject.SetActive(true);
				}
			}
		}
	}
}
