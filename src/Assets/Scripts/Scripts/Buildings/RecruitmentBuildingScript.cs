/*
 * Drives the pop-up panel for one of six recruitment buildings, chosen by recruitType: it lists
 * visiting heroes that can be hired, draws beds for owned heroes and links to the upgrade, gem and
 * ad dialogs. Per-building state is kept in static fields so it outlives each panel: four upgrade
 * levels, a 7-slot visitor array, an owned-hero list and a refresh countdown. SetData(type) must
 * run before Start, because it allocates the visitor arrays and copies one building's static
 * values into the instance fields that the drawing methods read. Start then rerolls visitors if
 * the countdown has run out, and draws the visitors and the beds. Update shows the countdown, and
 * ClickLeft and ClickRight close this panel and open the next building in the ring.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RecruitmentBuildingScript : MonoBehaviour {
	/// <summary>
	/// The static methods below switch on the raw numbers 1 to 6 rather than on these names, so a
	/// new or renumbered type has to be changed in both places.
	/// </summary>
	public const int TYPE_TAVERN = 1;
	public const int TYPE_FOREST = 2;
	public const int TYPE_GRAvEYARD = 3;
	public const int TYPE_FACTORY = 4;
	public const int TYPE_NEST = 5;
	public const int TYPE_MAGIC = 6;
	/// <summary>
	/// Makes sure the close animation and the Destroy call run only once per panel; Start resets it
	/// through SetAllClicked(false).
	/// </summary>
	public static bool clicked;
	/// <summary>
	/// Instance copy of this building's countdown, taken in SetData; Start rerolls visitors when it
	/// is zero or below, and Update displays it.
	/// </summary>
	float secondsToNewHeroes;
	/// <summary>
	/// Static countdowns, one per building, in seconds; they are written back when a refresh
	/// happens so the next panel sees the new value.
	/// </summary>
	public static float secondsToNewTavernHeroes;
	public static float secondsToNewGraveyardHeroes;
	public static float secondsToNewForestHeroes;
	public static float secondsToNewFactoryHeroes;
	public static float secondsToNewNestHeroes;
	public static float secondsToNewMagicHeroes;
	/// <summary>
	/// Both labels are found in Start, and Update writes to them on every frame.
	/// </summary>
	Text newHeroesTimerText;
	Text newHeroesTimerText2;
	/// <summary>
	/// Each equals the lowest of that building's four upgrade levels once SetTavernLevels has run;
	/// it sets the level of generated visitors and appears in the panel title.
	/// </summary>
	public static int maxTavernLevel = 1;
	public static int maxForestLevel = 1;
	public static int maxGraveyardLevel = 1;
	public static int maxFactoryLevel = 1;
	public static int maxNestLevel = 1;
	public static int maxMagicLevel = 1;
	/// <summary>
	/// These stay null until the first SetData call allocates 7 slots each. Index 0 to 6 matches
	/// the UI children Slot1 to Slot7, and an existing array is kept, so visitors persist after a
	/// panel is destroyed.
	/// </summary>
	public static HeroData[] visitingTavernHeroes = null;
	public static HeroData[] visitingForestHeroes = null;
	public static HeroData[] visitingGraveyardHeroes = null;
	public static HeroData[] visitingFactoryHeroes = null;
	public static HeroData[] visitingNestHeroes = null;
	public static HeroData[] visitingMagicHeroes = null;
	/// <summary>
	/// Per-panel array of 7 that mirrors the static visitor array of recruitType; it is filled
	/// element by element, not shared by reference.
	/// </summary>
	HeroData[] visitingHeroes;
	/// <summary>
	/// Owned heroes per building; Start creates any list that is still null, and SetBeds draws the
	/// one chosen by heroList.
	/// </summary>
	public static List<HeroData> TavernHeroes;
	public static List<HeroData> ForestHeroes;
	public static List<HeroData> GraveyardHeroes;
	public static List<HeroData> FactoryHeroes;
	public static List<HeroData> NestHeroes;
	public static List<HeroData> MagicHeroes;
	/// <summary>
	/// Read and cleared by Start; when it is set, an empty tavern is given one free visitor.
	/// </summary>
	public static bool CompletedRun;
	/// <summary>
	/// Tutorial gate: most click handlers return at once while it is true, and Close and
	/// ClickVisitingHero decide when to clear it based on StoryScript.TutorialsShown[2].
	/// </summary>
	public static bool clickBlocked;
	/// <summary>
	/// These flags decide where ClickLeft and ClickRight lead; when ForestUnlocked is false, Start
	/// hides both arrow buttons.
	/// </summary>
	public static bool NestUnlocked;
	public static bool ForestUnlocked;
	public static bool GraveyardUnlocked;
	public static bool FactoryUnlocked;
	public static bool MagicUnlocked;
	/// <summary>
	/// Four upgrade tracks per building, all starting at 1. BedQuantity sets MaxBeds, Food sets the
	/// refresh interval, Stool sets the number of visitors and Drink caps a visitor's starting
	/// level at Drink squared.
	/// </summary>
	public static int TavernBedQuantityLevel = 1;
	public static int TavernFoodLevel = 1;
	public static int TavernStoolLevel = 1;
	public static int TavernDrinkLevel = 1;
	public static int ForestBedQuantityLevel = 1;
	public static int ForestFoodLevel = 1;
	public static int ForestStoolLevel = 1;
	public static int ForestDrinkLevel = 1;
	public static int GraveyardBedQuantityLevel = 1;
	public static int GraveyardFoodLevel = 1;
	public static int GraveyardStoolLevel = 1;
	public static int GraveyardDrinkLevel = 1;
	public static int FactoryBedQuantityLevel = 1;
	public static int FactoryFoodLevel = 1;
	public static int FactoryStoolLevel = 1;
	public static int FactoryDrinkLevel = 1;
	public static int NestBedQuantityLevel = 1;
	public static int NestFoodLevel = 1;
	public static int NestStoolLevel = 1;
	public static int NestDrinkLevel = 1;
	public static int MagicBedQuantityLevel = 1;
	public static int MagicFoodLevel = 1;
	public static int MagicStoolLevel = 1;
	public static int MagicDrinkLevel = 1;
	int maxLevel = 4;
	/// <summary>
	/// Instance copies of the current building's levels, filled in by SetData and read by
	/// MaxBeds(), TavernLevel, SetNewHeroes and SetOldHeroes.
	/// </summary>
	int BedQuantityLevel = 1;
	int FoodLevel = 1;
	int StoolLevel = 1;
	int DrinkLevel = 1;
	/// <summary>
	/// SetData overwrites this value; until then the panel behaves as the tavern.
	/// </summary>
	public int recruitType = TYPE_TAVERN;


	/// <summary>
	/// Moves one step left around the ring Tavern, Forest, Graveyard, Factory, Magic, Nest. From
	/// the tavern it goes to the highest unlocked building, checking Nest, Magic, Factory and
	/// Graveyard in that order and falling back to Forest.
	/// </summary>
	public void ClickLeft () {
		// Close runs first so the current panel starts its closing animation before the
		// neighbouring building opens.
		Close ();
		switch(recruitType){
		case TYPE_TAVERN:
			if(NestUnlocked){TownScript.GlobalClickBuilding("NestPrefab");}
			else if(MagicUnlocked){TownScript.GlobalClickBuilding("MagicPrefab");}
			else if(FactoryUnlocked){TownScript.GlobalClickBuilding("FactoryPrefab");}
			else if(GraveyardUnlocked){TownScript.GlobalClickBuilding("GraveyardPrefab");}
			else{TownScript.GlobalClickBuilding("ForestPrefab");}
			break;	
		case TYPE_FOREST:
			TownScript.GlobalClickBuilding("TavernPrefab");
			break;	
		case TYPE_GRAvEYARD:
			TownScript.GlobalClickBuilding("ForestPrefab");
			break;			
		case TYPE_FACTORY:
			TownScript.GlobalClickBuilding("GraveyardPrefab");
			break;
		case TYPE_MAGIC:
			TownScript.GlobalClickBuilding("FactoryPrefab");
			break;
		case TYPE_NEST:
			TownScript.GlobalClickBuilding("MagicPrefab");
			break;		
		}
	}

	/// <summary>
	/// Moves one step right around the same ring. Each step opens the next building only if its
	/// unlock flag is set and otherwise wraps back to the tavern, and Nest always wraps to the
	/// tavern.
	/// </summary>
	public void ClickRight () {
		Close ();
		switch(recruitType){
		case TYPE_TAVERN:
			// This step does not check ForestUnlocked; Start hides the arrows entirely while the
			// forest is locked.
			TownScript.GlobalClickBuilding("ForestPrefab");
			break;	
		case TYPE_FOREST:
			if(GraveyardUnlocked){TownScript.GlobalClickBuilding("GraveyardPrefab");}
			else{TownScript.GlobalClickBuilding("TavernPrefab");}
			break;	
		case TYPE_GRAvEYARD:
			if(FactoryUnlocked){TownScript.GlobalClickBuilding("FactoryPrefab");}
			else{TownScript.GlobalClickBuilding("TavernPrefab");}
			break;		
		case TYPE_FACTORY:
			if(MagicUnlocked){TownScript.GlobalClickBuilding("MagicPrefab");}
			else{TownScript.GlobalClickBuilding("TavernPrefab");}
			break;
		case TYPE_MAGIC:
			if(NestUnlocked){TownScript.GlobalClickBuilding("NestPrefab");}
			else{TownScript.GlobalClickBuilding("TavernPrefab");}
			break;
		case TYPE_NEST:
			TownScript.GlobalClickBuilding("TavernPrefab");
			break;			
		}
	}
	public void SetGoldText(){
		transform.Find("Frame/GoldText/Text").GetComponent<Text>().text = PrimaryData._gold.StringVersionC();		
	}
	/// <summary>
	/// Returns the visitor refresh interval in seconds from the building's Food level: 2→1560,
	/// 3→1260, 4→1080, 5→900, 6→750, 7→600, and 1800 for anything else. That includes level 1,
	/// levels above 7 and an unknown type, which keeps typeLevel at 1. For example, ForestFoodLevel
	/// 4 gives 1080 s.
	/// </summary>
	public static float SecondsPerNewHeroUpdate(int type){
		int typeLevel = 1;
		switch(type){
		case 1:
			typeLevel = TavernFoodLevel;
			break;
		case 2:
			typeLevel = ForestFoodLevel;
			break;
		case 3:
			typeLevel = GraveyardFoodLevel;
			break;
		case 4:
			typeLevel =	FactoryFoodLevel;
			break;
		case 5:
			typeLevel = NestFoodLevel;
			break;
		case 6:
			typeLevel = MagicFoodLevel;
			break;
		}
		if(typeLevel == 2){			
			return 1560;
		}
		if(typeLevel == 3){		
			return 1260;
		}
		if(typeLevel == 4){		
			return 1080;
		}
		if(typeLevel == 5){		
			return 900;
		}    
		if(typeLevel == 6){		
			return 750;
		}
		if(typeLevel == 7){		
			return 600;
		}
		return 1800;
	}
	/// <summary>
	/// Bed count for the open panel. Each of the thresholds 4, 5, 6 and 7 that BedQuantityLevel
	/// reaches adds one bonus bed, and a non-nest building gets 1 + level + bonus. Level 3 gives 4
	/// beds, level 5 gives 1+5+2 = 8, and level 9 gives 1+9+4 = 14. The nest returns its level
	/// alone, without the base bed or bonus.
	/// </summary>
	int MaxBeds(){
		int bonus = 0;
		if(BedQuantityLevel >= 4){
			bonus ++;
		}
		if(BedQuantityLevel >= 5){
			bonus ++;
		}
		if(BedQuantityLevel >= 6){
			bonus ++;
		}
		if(BedQuantityLevel >= 7){
			bonus ++;
		}
		if(recruitType == 5){
			return BedQuantityLevel;
		}
		return 1 + BedQuantityLevel + bonus;
	}
	/// <summary>
	/// Same formula as the instance MaxBeds, but it reads the static level of the given type, so it
	/// works without an open panel; an unknown type uses level 1 and gets 2 beds.
	/// </summary>
	public static int MaxBeds(int type){
		int level = 1;
		switch(type){
		case 1:
			level = TavernBedQuantityLevel;
            break;
		case 2:
			level = ForestBedQuantityLevel;
            break;
		case 3:
			level = GraveyardBedQuantityLevel;
			break;
		case 4:
			level = FactoryBedQuantityLevel;
			break;
		case 5:
			level = NestBedQuantityLevel;
			break;
		case 6:
			level = MagicBedQuantityLevel;
			break;
		}
		int bonus = 0;
		if(level >= 4){
			bonus ++;
		}
		if(level >= 5){
			bonus ++;
		}
		if(level >= 6){
			bonus ++;
		}
		if(level >= 7){
			bonus ++;
		}
		if(type == 5){
			return level;
		}
		return 1 + level + bonus;
	}
	/// <summary>
	/// Same Food-to-seconds table as SecondsPerNewHeroUpdate, read from the instance FoodLevel that
	/// SetData copied in.
	/// </summary>
	float SecondsPerRecover(){		
		if(FoodLevel == 2){			
			return 1560;
		}
		if(FoodLevel == 3){		
			return 1260;
		}
		if(FoodLevel == 4){		
			return 1080;
		}
		if(FoodLevel == 5){		
			return 900;
		}    
		if(FoodLevel == 6){		
			return 750;
		}
		if(FoodLevel == 7){		
			return 600;
		}
		return 1800;
	}
	/// <summary>
	/// Costs 5 gems to reroll the visitors at once; with too few gems it closes the panel and opens
	/// the in-app store instead.
	/// </summary>
	public void TryGem () {
		if(PrimaryData._gems.IsGreaterThanOrEqualTo(5)){
			TextScript.ShowTempLabel("Thank you!  New Heroes have arrived.",2);
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));
			// SetNewHeroes has to run before SetOldHeroes, because SetOldHeroes copies the static
			// array back into visitingHeroes before drawing the slots.
			SetNewHeroes();
			SetOldHeroes ();
			SetBeds();
			TownScript.SetResourceTextGlobal();
			// Saves immediately so the gem deduction and the new visitors are stored together.
			new SaveData().Save();
		}else{
			Close ();
			GameObject.Find("Canvas").GetComponent<TownScript>().ClickIAPStore();
		}
	}
	public void ClickGem () {
		// The confirmation dialog gets this panel's GameObject as its source.
		GemConfirmScript.ShowConfirm("TavernVisitors",gameObject);
	}
	public void ClickHeroRefreshGem () {
		GemConfirmScript.ShowConfirm ("TavernHeroes",gameObject);
	}
	public void ClickHelp () {		
		TextScript.ShowText ("The Tavern","The Tavern is where you'll recruit your first Heroes!  Visitors will arrive, and you can either recruit them permanently for gold, or take them along as guests.\n\nYou can upgrade various components within your Tavern.  Once all Tavern upgrades have reached a new level, you might attract new, different Heroes to recruit.");
	}
	/// <summary>
	/// Builds the refresh dialog that offers an ad or gems. The per-type sourceName and _target
	/// strings tell the dialog which building's visitors to refresh.
	/// </summary>
	public void ClickAd () {
		if(clickBlocked){return;}
		GameObject obj = (GameObject)Instantiate(Resources.Load("AdGemOptionPrefab"));
		obj.transform.SetParent( GameObject.Find("Canvas").transform, false );
		obj.transform.Find ("Frame/TextBody").GetComponent<Text>().text = "Refresh your visiting Heroes immediately?";	
		switch(recruitType){
		case TYPE_TAVERN:
			obj.transform.GetComponent<AdScript>().sourceName = "TavernVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "TavernVisitors"	;
			break;
		case TYPE_FOREST:
			obj.transform.GetComponent<AdScript>().sourceName = "ForestVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "ForestVisitors"	;
			break;
		case TYPE_FACTORY:
			obj.transform.GetComponent<AdScript>().sourceName = "FactoryVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "FactoryVisitors"	;
			break;		
		case TYPE_GRAvEYARD:
			obj.transform.GetComponent<AdScript>().sourceName = "GraveyardVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "GraveyardVisitors";
			break;
		case TYPE_NEST:
			obj.transform.GetComponent<AdScript>().sourceName = "NestVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "NestVisitors"	;
			break;
		case TYPE_MAGIC:
			obj.transform.GetComponent<AdScript>().sourceName = "MagicVisitingHeroes";
			obj.transform.GetComponent<GemConfirmScript>()._target = "MagicVisitors"	;
			break;
		}	
		obj.transform.GetComponent<AdScript>().sourceObject = gameObject;
		obj.transform.GetComponent<GemConfirmScript>().sourceObject = gameObject;
		// When no ad is loaded, the ButtonNo control is greyed out, relabelled and disabled, and
		// the rest of the dialog stays usable.
		if(AdScript.AdReady() == false){
			obj.transform.Find("ButtonNo").GetComponent<Image>().color = Color.gray;
			obj.transform.Find("ButtonNo/Text").GetComponent<Text>().text = "Ad Not Ready!";	
			obj.transform.Find("ButtonNo").GetComponent<Button>().enabled = false;
		}
	}
	public void ClickHeroAd () {
		if(clickBlocked){return;}
		GetComponent<AdScript>().ShowAd("TavernHeroes",gameObject);
	}
	/// <summary>
	/// The effective building level is the lowest of the four instance levels; for example Bed 3,
	/// Food 2, Stool 4 and Drink 3 give 2. The instance SetNewHeroes uses it as the level passed to
	/// the random hero generators.
	/// </summary>
	public int TavernLevel(){
		int level = Mathf.Min(BedQuantityLevel,FoodLevel);
		level = Mathf.Min (level,StoolLevel);
		return Mathf.Min (level, DrinkLevel);
	}
	/// <summary>
	/// Recomputes all six static max levels as the minimum of each building's four upgrade levels.
	/// It must run after any upgrade changes, or the titles and the static SetNewHeroes will use
	/// stale levels.
	/// </summary>
	public static void SetTavernLevels(){
		maxTavernLevel = Mathf.Min(TavernBedQuantityLevel,TavernFoodLevel);
		maxTavernLevel = Mathf.Min (maxTavernLevel,TavernStoolLevel);
		maxTavernLevel = Mathf.Min (maxTavernLevel, TavernDrinkLevel);		
		
		maxForestLevel = Mathf.Min(ForestBedQuantityLevel,ForestFoodLevel);
		maxForestLevel = Mathf.Min (maxForestLevel,ForestStoolLevel);
		maxForestLevel = Mathf.Min (maxForestLevel, ForestDrinkLevel);
		
		maxGraveyardLevel = Mathf.Min(GraveyardBedQuantityLevel,GraveyardFoodLevel);
		maxGraveyardLevel = Mathf.Min (maxGraveyardLevel,GraveyardStoolLevel);
		maxGraveyardLevel = Mathf.Min (maxGraveyardLevel, GraveyardDrinkLevel);
		
		maxFactoryLevel = Mathf.Min(FactoryBedQuantityLevel,FactoryFoodLevel);
		maxFactoryLevel = Mathf.Min (maxFactoryLevel,FactoryStoolLevel);
		maxFactoryLevel = Mathf.Min (maxFactoryLevel, FactoryDrinkLevel);
		
		maxNestLevel = Mathf.Min(NestBedQuantityLevel,NestFoodLevel);
		maxNestLevel = Mathf.Min (maxNestLevel,NestStoolLevel);
		maxNestLevel = Mathf.Min (maxNestLevel, NestDrinkLevel);
		
		maxMagicLevel = Mathf.Min(MagicBedQuantityLevel,MagicFoodLevel);
		maxMagicLevel = Mathf.Min (maxMagicLevel,MagicStoolLevel);
		maxMagicLevel = Mathf.Min (maxMagicLevel, MagicDrinkLevel);
	}
	/// <summary>
	/// Opens the upgrade window unless the tutorial gate is active or an upgrade window is already
	/// open.
	/// </summary>
	public void ClickUpgrade () {
		if(clickBlocked){return;}
		if(TavernUpgradeScript.open){return;}
		GameObject obj = (GameObject)Instantiate(Resources.Load("TavernUpgradePrefab"));
		obj.transform.SetParent( GameObject.Find("Canvas").transform, false );	
		switch(recruitType){
		case TYPE_TAVERN:
			// No SetData call is made for the tavern, so the upgrade prefab keeps its default
			// setup.
			break;
		case TYPE_FOREST:
			obj.transform.GetComponent<TavernUpgradeScript>().SetData("Forest");
			break;
		case TYPE_GRAvEYARD:
			obj.transform.GetComponent<TavernUpgradeScript>().SetData("Graveyard");
			break;
		case TYPE_FACTORY:
			obj.transform.GetComponent<TavernUpgradeScript>().SetData("Factory");
			break;
		case TYPE_NEST:
			obj.transform.GetComponent<TavernUpgradeScript>().SetData("Nest");
			break;
		case TYPE_MAGIC:
			obj.transform.GetComponent<TavernUpgradeScript>().SetData("Magic");
			break;
		}
		Close ();
	}
	/// <summary>
	/// index is 1-based to match the UI children Slot1 to Slot7, so array access uses index-1.
	/// </summary>
	public void ClickVisitingHero (int index) {
		// While StoryScript.TutorialsShown[2] is false, clicking a visitor lifts the tutorial
		// block; after that tutorial, a blocked click is ignored.
		if(clickBlocked){
			if(StoryScript.TutorialsShown[2] == false){
				
				clickBlocked = false;
				TextScript.RemoveTutorialTarget();
			}else{
				return;	
			}			
		}
		if(visitingHeroes == null){return;}
		if(visitingHeroes[index-1] == null){return;}
		// TownScript.heroClicked stops a second hero panel from opening while one is already up.
		if(TownScript.heroClicked == true){return;}
		TownScript.heroClicked = true;
		GameObject obj = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		obj.transform.SetParent( GameObject.Find("Canvas").transform, false );	
		obj.transform.GetComponent<HeroPanelScript>().SetData(visitingHeroes[index-1],-1);
		// The hero panel is set up for hiring: the hire and recruit buttons are shown, and the
		// party, release, help and AI buttons are hidden.
		obj.transform.Find("Frame").transform.Find("OneTimeHireButton").gameObject.SetActive(true);
		obj.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);		
		obj.transform.Find("Frame").transform.Find("HelpButton2").gameObject.SetActive(false);		
		obj.transform.Find("Frame/ReturnReleaseButton").gameObject.SetActive(false);		
		obj.transform.Find("Frame/AddToPartyButton").gameObject.SetActive(false);
		obj.transform.Find("Frame/AIButton").gameObject.SetActive(false);
		// Exactly one location flag is set on the hero panel, so it knows which building's visitor
		// it is showing.
		switch(recruitType){
		case TYPE_TAVERN:
			obj.transform.GetComponent<HeroPanelScript>().inTavern = true;
			break;	
		case TYPE_FOREST:
			obj.transform.GetComponent<HeroPanelScript>().inForest = true;
			break;
		case TYPE_FACTORY:
			obj.transform.GetComponent<HeroPanelScript>().inFactory = true;
			break;			
		case TYPE_GRAvEYARD:
			obj.transform.GetComponent<HeroPanelScript>().inGraveyard = true;
			break;
		case TYPE_NEST:
			obj.transform.GetComponent<HeroPanelScript>().inNest = true;
			break;
		case TYPE_MAGIC:
			obj.transform.GetComponent<HeroPanelScript>().inMagic = true;
			break;
		}
		// Passes this panel, the array index and the slot object to the hero panel, so it can
		// change this building's visitor and its slot after a hire.
		obj.transform.GetComponent<HeroPanelScript> ().tavernBuildingObject = gameObject;
		obj.transform.GetComponent<HeroPanelScript> ().tavernIndex = index - 1;
		obj.transform.GetComponent<HeroPanelScript>().tavernObject = transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot"+index).gameObject;
		clickBlocked = false;
		StoryScript.TutorialsShown[1] = true;
	}
	/// <summary>
	/// Plays the close sound and then closes the panel. While the tutorial gate is set and
	/// StoryScript.TutorialsShown[2] is false, it returns early, so the panel cannot be closed at
	/// that tutorial step.
	/// </summary>
	public void Close(){
		SoundEffectScript.PlayClose ();
		if(clickBlocked == true){
			if(StoryScript.TutorialsShown[2] == false){
				return;
				
			}
			// On a later tutorial step, closing lifts this panel's block, shows the next tutorial
			// line pointing at MapButton and limits town clicks to the Map.
			clickBlocked = false;
			TextScript.RemoveTutorialTarget();
			GameObject obj3 = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
			obj3.transform.SetParent( GameObject.Find("Canvas").transform, false );
			obj3.transform.GetComponent<TextScript>().SetTutorialText("Later, you'll want to construct buildings, and manage your Heroes.  For now, let's tap the Map.",GameObject.Find("Canvas").transform.Find("MapButton").gameObject);	
			TownScript.clickBlocked = true;
			TownScript.clickBlockBuilding = "Map";
		}
		if (clicked == false) {
			clicked = true;
			// Destroy is delayed by one second so the "Close" animation can play, and clicked
			// stops a second call from triggering it again.
			gameObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
			Destroy (gameObject, 1);
			TownScript.objectClicked = false;
		}

	}
	/// <summary>
	/// Shows a fixed help text for the bed upgrade; the three handlers below do the same for
	/// stools, food and drinks.
	/// </summary>
	public void ClickBed () {
		TextScript.ShowText ("Beds","Beds determine the number of permanent recruits you may have.");
	}
	public void ClickStool () {
		TextScript.ShowText ("Stools & Tables","Stools and Tables determine the number of visitors that will arrive at each refresh.\n\nIn the beginning, new guests will arrive after each completed run.");
	}
	public void ClickFood () {
		TextScript.ShowText ("Food","Food determines how frequently new visitors will arrive.");
	}
	public void ClickDrink () {
		TextScript.ShowText ("Drinks","Drinks determine the maximum starting level for visitors.");
	}
	/// <summary>
	/// Rerolls this panel's visitors. The count is StoolLevel + 1, or StoolLevel for the nest,
	/// capped at 7; for example, tavern stool 3 gives 4 visitors in slots 0 to 3, and stool 6 or
	/// higher gives all 7. Each new visitor is written to both the instance array and the
	/// building's static array.
	/// </summary>
	void SetNewHeroes(){		
		// Only the instance countdown is reset here; callers that need the static countdown reset
		// set it themselves, as Start does.
		secondsToNewHeroes = SecondsPerNewHeroUpdate(recruitType);		
		visitingHeroes = new HeroData[7];		
		int stoolLevel = StoolLevel + 1;
		if(recruitType == 5){
			stoolLevel--;
		}
		if(stoolLevel > 7){
			stoolLevel = 7;
		}
		for(int i = 0; i < stoolLevel; i++){
			switch(recruitType){
			case TYPE_TAVERN:
				visitingHeroes[i] = HeroData.RandomHero(TavernLevel(), true);
				visitingTavernHeroes[i] = visitingHeroes[i];
				break;	
			case TYPE_FOREST:
				visitingHeroes[i] = HeroData.RandomBeast(TavernLevel(), true);
				visitingForestHeroes[i] = visitingHeroes[i];
				break;
			case TYPE_GRAvEYARD:
				visitingHeroes[i] = HeroData.RandomUndead(TavernLevel(), true);
				visitingGraveyardHeroes[i] = visitingHeroes[i];
				break;
			case TYPE_FACTORY:
				visitingHeroes[i] = HeroData.RandomMachine(TavernLevel(), true);
				visitingFactoryHeroes[i] = visitingHeroes[i];
				break;				
			case TYPE_NEST:
				visitingHeroes[i] = HeroData.RandomDragon(TavernLevel (), true);
				visitingNestHeroes[i] = visitingHeroes[i];
				break;
			case TYPE_MAGIC:
				visitingHeroes[i] = HeroData.RandomMagic(TavernLevel (), true);
				visitingMagicHeroes[i] = visitingHeroes[i];
				break;
			}
		}
		// A visitor's level is Rand.Next(D*D+1) raised to at least 1, so with Drink level 3 the
		// draw is 0 to 9 and the level 1 to 9. The training timeline skips this step. Refresh runs
		// either way.
		foreach(HeroData data in visitingHeroes){
			if(data != null){
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) == false){
					data.LevelToLevel(Mathf.Max(1,PrimaryData.Rand.Next(DrinkLevel * DrinkLevel + 1)));
				}
				data.Refresh();
			}			
		}
	}
	/// <summary>
	/// Maps a type number to its static visitor array, and returns null for an unknown type.
	/// </summary>
	static HeroData[] VisitingHeroList(int type){
		switch(type){
		case 1:
			return visitingTavernHeroes;
		case 2:
			return visitingForestHeroes;
		case 3:
			return visitingGraveyardHeroes;
		case 4:
			return visitingFactoryHeroes;		
		case 5:
			return visitingNestHeroes;
		case 6:
			return visitingMagicHeroes;
		default:
			return null;	
		}
	}
	/// <summary>
	/// Maps a type number to its static Drink level, and returns 0 for an unknown type.
	/// </summary>
	static int GetDrinkLevel(int type){
		switch(type){
		case 1:
			return TavernDrinkLevel;
		case 2:
			return ForestDrinkLevel;
		case 3:
			return GraveyardDrinkLevel;
		case 4:
			return FactoryDrinkLevel;		
		case 5:
			return NestDrinkLevel;
		case 6:
			return MagicDrinkLevel;
		default:
			return 0;	
		}
	}
	/// <summary>
	/// Static reroll for a building whose panel may not be open. The static arrays must already be
	/// allocated by SetData, and type must be 1 to 6, since VisitingHeroList returns null otherwise
	/// and the foreach below would throw. Visitor levels come from the static maxXLevel fields, so
	/// SetTavernLevels must be current.
	/// </summary>
	public static void SetNewHeroes(int type){	
		// The default of 2 applies only to an unknown type; the nest uses its stool level with no
		// +1, like the instance version.
		int stoolLevel = 2;
		switch(type){
		case 1:
			stoolLevel = TavernStoolLevel + 1;			
			break;
		case 2:
			stoolLevel = ForestStoolLevel + 1;
			break;
		case 3:
			stoolLevel = GraveyardStoolLevel + 1;
			break;
		case 4:
			stoolLevel = FactoryStoolLevel + 1;			
			break;
		case 5:
			stoolLevel = NestStoolLevel;
			break;
		case 6:
			stoolLevel = MagicStoolLevel + 1;			
			break;			
		}
		
		if(stoolLevel > 7){
			stoolLevel = 7;
		}
		for(int i = 0; i < stoolLevel; i++){
			switch(type){
			case 1:
				// The countdown is set on every pass of the loop, always to the same value, so the
				// result is one reset per refresh.
				secondsToNewTavernHeroes = SecondsPerNewHeroUpdate(TYPE_TAVERN);		
				visitingTavernHeroes[i] = HeroData.RandomHero(maxTavernLevel, true);
				break;	
			case 2:
				secondsToNewForestHeroes = SecondsPerNewHeroUpdate(TYPE_FOREST);
				visitingForestHeroes[i] = HeroData.RandomBeast(maxForestLevel, true);
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ANIMAL_KINGDOM)){
					// Under the animal-kingdom timeline, the draw is repeated until it gives a
					// beast whose classNum is not 606.
					while(visitingForestHeroes[i].classNum == 606){
						visitingForestHeroes[i] = HeroData.RandomBeast(maxForestLevel, true);
					}
				}
				break;
			case 3:
				secondsToNewGraveyardHeroes = SecondsPerNewHeroUpdate(TYPE_GRAvEYARD);
				visitingGraveyardHeroes[i] = HeroData.RandomUndead(maxGraveyardLevel, true);
				break;
			case 4:
				secondsToNewFactoryHeroes = SecondsPerNewHeroUpdate(TYPE_FACTORY);
				visitingFactoryHeroes[i] = HeroData.RandomMachine(maxFactoryLevel, true);
				break;				
			case 5:
				secondsToNewNestHeroes = SecondsPerNewHeroUpdate(TYPE_NEST);
				visitingNestHeroes[i] = HeroData.RandomDragon(maxNestLevel, true);
				break;
			case 6:
				secondsToNewMagicHeroes = SecondsPerNewHeroUpdate(TYPE_MAGIC);
				visitingMagicHeroes[i] = HeroData.RandomMagic(maxMagicLevel, true);
				Debug.Log("ok?");
				break;
			}
		}
		// This leveling pass goes over every non-null entry of the building's static array, not
		// only the slots just filled. The level range is the same as in the instance version: 1 to
		// Drink squared.
		foreach(HeroData data in VisitingHeroList(type)){
			if(data != null){
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_TRAINING) == false){
					data.LevelToLevel(Mathf.Max(1,PrimaryData.Rand.Next(GetDrinkLevel(type) * GetDrinkLevel(type) + 1)));
				}
				data.Refresh();
			}			
		}
	}
	/// <summary>
	/// Redraws the seven visitor slots from the static array. Every stool is hidden first; then
	/// each slot either shows its hero or is hidden with an empty stool shown if that seat exists.
	/// A non-nest building has StoolLevel + 1 seats and the nest has StoolLevel.
	/// </summary>
	public void SetOldHeroes () {
		SetVisitingHeroList ();
		
		for(int i = 1; i < 8; i++){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool"+i).gameObject.SetActive(false);				
		}
		Transform slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot1").transform;
		slot.gameObject.SetActive(true);
		// visitingHeroes must already be allocated, which SetData does; an empty first seat always
		// shows a stool.
		if (visitingHeroes[0]==null){
			slot.gameObject.SetActive(false);
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool1").gameObject.SetActive(true);				
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[0].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[0].ClassName();		
			string starString = string.Empty;
			// Stars come from HighLevel: 10 or more gives " *", 25 gives " **" and 50 gives "
			// ***".
			if(visitingHeroes[0].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[0].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[0].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[0].Level + starString;	
		
		}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot2").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[1]==null){
			slot.gameObject.SetActive(false);
			// Seat 2 exists for every non-nest building and, for the nest, from stool level 2.
			if(recruitType != 5 || StoolLevel > 1){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool2").gameObject.SetActive(true);				
			}
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[1].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[1].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[1].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[1].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[1].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[1].Level + starString;	
		}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot3").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[2]==null){
			slot.gameObject.SetActive(false);
			// && binds tighter than ||, so this reads as (non-nest and StoolLevel > 1) or
			// StoolLevel > 2. For a tavern at stool 2, seat 3 shows a stool while seat 4 stays
			// hidden, since 2 > 2 and 2 > 3 are both false.
			if(recruitType != 5  && StoolLevel > 1|| StoolLevel > 2){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool3").gameObject.SetActive(true);				
			}
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[2].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[2].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[2].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[2].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[2].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[2].Level + starString;	
			}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot4").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[3]==null){
			slot.gameObject.SetActive(false);
			if(recruitType != 5  && StoolLevel > 2 || StoolLevel > 3){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool4").gameObject.SetActive(true);				
			}
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[3].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[3].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[3].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[3].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[3].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[3].Level + starString;	
			}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot5").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[4]==null){
			slot.gameObject.SetActive(false);
			if(recruitType != 5  && StoolLevel > 3 || StoolLevel > 4){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool5").gameObject.SetActive(true);				
		}		
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[4].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[4].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[4].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[4].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[4].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[4].Level + starString;	
			}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot6").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[5]==null){
			slot.gameObject.SetActive(false);
			if(recruitType != 5  && StoolLevel > 4 || StoolLevel > 5){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool6").gameObject.SetActive(true);				
		}		
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[5].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[5].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[5].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[5].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[5].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[5].Level + starString;	
			}
		slot = this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot7").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[6]==null){
			slot.gameObject.SetActive(false);
			if(recruitType != 5 &&StoolLevel > 5 || StoolLevel > 6){
			this.transform.Find ("Frame/VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool7").gameObject.SetActive(true);				
		}		
		}else{
		slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[6].sprites[1];
		slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[6].ClassName();		
			string starString = string.Empty;
			if(visitingHeroes[6].HighLevel() >= 10){starString = " *";}
			if(visitingHeroes[6].HighLevel() >= 25){starString += "*";}
			if(visitingHeroes[6].HighLevel() >= 50){starString += "*";}
		slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[6].Level + starString;	
			
		}
			// Both refresh buttons are hidden every time the slots are redrawn.
			transform.Find ("Frame/RefreshHeroesButton").gameObject.SetActive(false);		
			transform.Find ("Frame/RefreshHeroesGem").gameObject.SetActive(false);				

	}
	/// <summary>
	/// An unknown type gets a new empty list, so changes to it are not stored anywhere.
	/// </summary>
	List<HeroData> heroList(){
		switch(recruitType){
		case 1:
			return TavernHeroes;
		case 2:
			return ForestHeroes;
		case 4:
			return FactoryHeroes;		
		case 3:
			return GraveyardHeroes;			
		case 5:
			return NestHeroes;
		case 6:
			return MagicHeroes;
		default:
			return new List<HeroData>();
		}
	}
	/// <summary>
	/// Rebuilds the bed grid: it deletes earlier bed clones, whose names contain "TavernBedPrefab",
	/// and creates MaxBeds() beds, filling the first hList.Count with heroes. The owned list must
	/// not be null, which Start ensures before it calls this method.
	/// </summary>
	public void SetBeds () {
		SetGoldText();
		GameObject prefab = (GameObject)Resources.Load("TavernBedPrefab");
		Transform viewport =  transform.Find ("Frame/OwnedHeroPanel").transform.Find("Grid").transform;	
		
		foreach(Transform child in viewport){
			if(child.name.Contains("TavernBedPrefab")){
				// Destroy takes effect at the end of the frame, so the old beds are still children
				// while the new ones are being added.
				Destroy(child.gameObject);
			}
		}
		List<HeroData> hList = heroList();
		for(int i = 0; i < MaxBeds();i++){
			GameObject obj = (GameObject)Instantiate(prefab);
			obj.transform.SetParent( viewport, false );
			if(hList.Count > i){
				obj.transform.Find ("BedImage").gameObject.SetActive(false);
				obj.transform.Find("Image").gameObject.SetActive(true);
				obj.transform.Find ("textClass").gameObject.SetActive(true);
				obj.transform.Find ("textLevel").gameObject.SetActive(true);
				obj.transform.Find ("Button").gameObject.SetActive(true);
				obj.transform.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = hList[i].sprites[1];
				obj.transform.Find("textClass").transform.GetComponent<Text>().text = hList[i].ClassName();		
				
				string starString = string.Empty;
				if(hList[i].HighLevel() >= 10){starString = " *";}
				if(hList[i].HighLevel() >= 25){starString += "*";}
				if(hList[i].HighLevel() >= 50){starString += "*";}
				obj.transform.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + hList[i].Level.ToString() + starString;	
				obj.transform.GetComponent<TavernBedScript>().SetData(hList [i],gameObject);
				// A hero that is in the party list, recovering or training gets a status icon and
				// a green tint. The bed icon takes precedence over training, training changes the
				// tint to yellow, and a hero that is only in the party keeps the icon sprite set
				// in the prefab.
				if(PrimaryData.HeroList().Contains(hList[i]) || hList[i].secondsToRecover > 0 || hList[i].training){
					obj.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(true);
					obj.transform.Find("Image").transform.GetComponent<Image>().color = new Color(.5f,1f,.5f);
					if(hList[i].secondsToRecover > 0){
						obj.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Bed");
					}else if(hList[i].training){
						obj.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Attack");
						obj.transform.Find("Image").transform.GetComponent<Image>().color = Color.yellow;
					}
				}else{
					obj.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(false);
				}

			}

		}
		// Uses the list count even when it is larger than the bed count, for example "Beds (9/8)",
		// in which case the loop above draws only 8 heroes.
		transform.Find("Frame/textBeds").GetComponent<Text>().text = "Beds ("+hList.Count+"/"+MaxBeds()+")";	
	}
	public static void SetAllClicked (bool c) {
		clicked = c;

	}
	/// <summary>
	/// Copies all 7 entries of the chosen static array into the instance array; both must already
	/// be allocated.
	/// </summary>
	void SetVisitingHeroList(){
		switch(recruitType){
		case TYPE_TAVERN:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingTavernHeroes[i];
			}
			break;
		case TYPE_FOREST:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingForestHeroes[i];
			}
			break;
		case TYPE_GRAvEYARD:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingGraveyardHeroes[i];
			}
			break;
		case TYPE_FACTORY:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingFactoryHeroes[i];
			}
			break;		
		case TYPE_NEST:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingNestHeroes[i];
			}
			break;
		case TYPE_MAGIC:
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingMagicHeroes[i];
			}
			break;
		}
	}
	/// <summary>
	/// Sets up the panel for a building type. It allocates a fresh instance array and only the
	/// static arrays still null, so existing visitors are kept. Then it copies the four levels and
	/// the countdown, mirrors the visitors, and sets the title, label and colours; the tavern keeps
	/// the prefab colours. The title uses the static max level, so SetTavernLevels must be current.
	/// </summary>
	public void SetData (int type) {	
		recruitType = type;
		visitingHeroes = new HeroData[7];
		visitingTavernHeroes = visitingTavernHeroes == null ? new HeroData[7] : visitingTavernHeroes;
		visitingForestHeroes = visitingForestHeroes == null ? new HeroData[7] : visitingForestHeroes;
		visitingGraveyardHeroes = visitingGraveyardHeroes == null ? new HeroData[7] : visitingGraveyardHeroes;
		visitingFactoryHeroes = visitingFactoryHeroes == null ? new HeroData[7] : visitingFactoryHeroes;	
		visitingNestHeroes = visitingNestHeroes == null ? new HeroData[7] : visitingNestHeroes;
		visitingMagicHeroes = visitingMagicHeroes == null ? new HeroData[7] : visitingMagicHeroes;
		switch(type){
		case TYPE_TAVERN:
			StoolLevel = TavernStoolLevel;
			DrinkLevel = TavernDrinkLevel;
			FoodLevel = TavernFoodLevel;
			BedQuantityLevel = TavernBedQuantityLevel;
			secondsToNewHeroes = secondsToNewTavernHeroes;		
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingTavernHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Tavern, Lv. "+maxTavernLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Heroes";
			break;	
		case TYPE_FOREST:
			StoolLevel = ForestStoolLevel;
			DrinkLevel = ForestDrinkLevel;
			FoodLevel = ForestFoodLevel;
			BedQuantityLevel = ForestBedQuantityLevel;
			secondsToNewHeroes = secondsToNewForestHeroes;
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingForestHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Forest, Lv. "+maxForestLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Beasts";
			
			transform.Find("Frame/VisitingHeroPanel").GetComponent<Image>().color = new Color(.2f,.8f,.4f);		
			transform.Find("Frame/OwnedHeroPanel").GetComponent<Image>().color = new Color(.2f,.8f,.4f);
			transform.Find("Frame/Upgrades").GetComponent<Image>().color = Color.green;
			break;
		case TYPE_GRAvEYARD:
			StoolLevel = GraveyardStoolLevel;
			DrinkLevel = GraveyardDrinkLevel;
			FoodLevel = GraveyardFoodLevel;
			BedQuantityLevel = GraveyardBedQuantityLevel;
			secondsToNewHeroes = secondsToNewGraveyardHeroes;
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingGraveyardHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Graveyard, Lv. "+maxGraveyardLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Undead";
			
			transform.Find("Frame/VisitingHeroPanel").GetComponent<Image>().color = Color.gray;		
			transform.Find("Frame/OwnedHeroPanel").GetComponent<Image>().color = Color.gray;
			transform.Find("Frame/Upgrades").GetComponent<Image>().color = Color.gray;
			break;			
		case TYPE_FACTORY:
			StoolLevel = FactoryStoolLevel;
			DrinkLevel = FactoryDrinkLevel;
			FoodLevel = FactoryFoodLevel;
			BedQuantityLevel = FactoryBedQuantityLevel;
			secondsToNewHeroes = secondsToNewFactoryHeroes;
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingFactoryHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Factory, Lv. "+maxFactoryLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Machines";
			
			transform.Find("Frame/VisitingHeroPanel").GetComponent<Image>().color = new Color(1f,.6f,0f);		
			transform.Find("Frame/OwnedHeroPanel").GetComponent<Image>().color = new Color(1f,.6f,0f);	
			transform.Find("Frame/Upgrades").GetComponent<Image>().color = new Color(1f,.6f,0f);	
			break;				
		case TYPE_NEST:
			StoolLevel = NestStoolLevel;
			DrinkLevel = NestDrinkLevel;
			FoodLevel = NestFoodLevel;
			BedQuantityLevel = NestBedQuantityLevel;
			secondsToNewHeroes = secondsToNewNestHeroes;
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingNestHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Nest, Lv. "+maxNestLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Dragons";
			
			transform.Find("Frame/VisitingHeroPanel").GetComponent<Image>().color = new Color(1f,0f,0f);		
			transform.Find("Frame/OwnedHeroPanel").GetComponent<Image>().color = new Color(1f,0f,0f);		
			transform.Find("Frame/Upgrades").GetComponent<Image>().color = new Color(1f,.2f,0f);		
			break;
		case TYPE_MAGIC:
			StoolLevel = MagicStoolLevel;
			DrinkLevel = MagicDrinkLevel;
			FoodLevel = MagicFoodLevel;
			BedQuantityLevel = MagicBedQuantityLevel;
			secondsToNewHeroes = secondsToNewMagicHeroes;
			for(int i = 0; i < 7; i++){
				visitingHeroes[i] = visitingMagicHeroes[i];
			}
			transform.Find("Frame/TitleText/Text").GetComponent<Text>().text = "Mushroom Portals, Lv. "+maxMagicLevel;
			transform.Find("YourHeroesText/Text").GetComponent<Text>().text = "Your Beings";
			
			transform.Find("Frame/VisitingHeroPanel").GetComponent<Image>().color = new Color(1f,0f,1f);		
			transform.Find("Frame/OwnedHeroPanel").GetComponent<Image>().color = new Color(1f,0f,1f);		
			transform.Find("Frame/Upgrades").GetComponent<Image>().color = new Color(.75f,.2f,.75f);					
			break;
		}
		
		// Hides the slots beyond StoolLevel + 1: stool 1 leaves Slot1 and Slot2, stool 4 leaves
		// Slot1 to Slot5, and stool 5 or more leaves all seven. The nest is treated the same way
		// here.
		if(StoolLevel < 5){
			transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot7").gameObject.SetActive(false);
			transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot6").gameObject.SetActive(false);
		}
		if(StoolLevel < 4){
			transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot5").gameObject.SetActive(false);
		}
		if(StoolLevel < 3){
			transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot4").gameObject.SetActive(false);
		}
		if(StoolLevel < 2){
			transform.Find ("Frame/VisitingHeroPanel").transform.Find("Slot3").gameObject.SetActive(false);
		}
		// The upgrade badges show derived values rather than raw levels: visitor seats, bed count,
		// the formatted refresh interval and the Drink-squared level cap.
		transform.Find("Frame/Upgrades/StoolImage/StoolImage/Text").GetComponent<Text>().text = 	(1 + StoolLevel).ToString();
		transform.Find("Frame/Upgrades/BedImage/BedImage/Text").GetComponent<Text>().text = 	MaxBeds().ToString();
		transform.Find("Frame/Upgrades/FoodImage/FoodImage/Text").GetComponent<Text>().text = 	IdleNumber.FormatTimeB(SecondsPerNewHeroUpdate(type));
		transform.Find("Frame/Upgrades/DrinkImage/DrinkImage/Text").GetComponent<Text>().text = 	(DrinkLevel * DrinkLevel).ToString();
	}
	/// <summary>
	/// Unity calls Start after SetData has filled the panel; it relies on visitingHeroes and
	/// recruitType already being set.
	/// </summary>
	void Start () {
		SetGoldText();
		SetAllClicked (false);
		if(ForestUnlocked == false){
			transform.Find("LeftButton").gameObject.SetActive(false);   
			transform.Find("RightButton").gameObject.SetActive(false);
		}
		if(TavernHeroes == null){
			TavernHeroes = new List<HeroData>();
		}
		if(ForestHeroes == null){
			ForestHeroes = new List<HeroData>();
		}
		if(FactoryHeroes == null){
			FactoryHeroes = new List<HeroData>();
		}
		if(GraveyardHeroes == null){
			GraveyardHeroes = new List<HeroData>();
		}
		if(NestHeroes == null){
			NestHeroes = new List<HeroData>();
		}
		if(MagicHeroes == null){
			MagicHeroes = new List<HeroData>();
		}
		
		newHeroesTimerText = transform.Find("Frame/RefreshPanel").transform.Find("textNewHeroes").transform.GetComponent<Text>();
		newHeroesTimerText2 = transform.Find("Frame/RefreshPanel").transform.Find("textNewHeroes (1)").transform.GetComponent<Text>();		
		// After a completed run, when no visitor is waiting and no owned hero has finished
		// recovering (secondsToRecover at or below 0), the tavern alone gets one guaranteed
		// visitor in slot 0, stored in both arrays.
		if(CompletedRun == true && visitingHeroes != null){
			bool anyHeroAvailable = false;
			for(int i = 0; i < visitingHeroes.Length; i++){
				if(visitingHeroes[i] != null){
					anyHeroAvailable = true;
				}
			}
			foreach(HeroData data in heroList()){
				if(data.secondsToRecover <= 0){
					anyHeroAvailable = true;				
				}				
			}
			if(anyHeroAvailable == false && recruitType == TYPE_TAVERN){
				visitingHeroes[0] = HeroData.RandomHero(TavernLevel(), true);
				visitingTavernHeroes[0] = visitingHeroes[0];
				SetOldHeroes();
			}			
		}		
		// An expired countdown rerolls the visitors and then resets both the instance countdown
		// and the static countdown of this building, so the next panel does not reroll again.
		if(secondsToNewHeroes<=0){
			SetNewHeroes ();
			SetOldHeroes();
			secondsToNewHeroes = SecondsPerNewHeroUpdate(recruitType);
			switch(recruitType){
			case TYPE_TAVERN:
				secondsToNewTavernHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;	
			case TYPE_FOREST:
				secondsToNewForestHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;
			case TYPE_GRAvEYARD:
				secondsToNewGraveyardHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;
			case TYPE_FACTORY:
				secondsToNewFactoryHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;		
			case TYPE_NEST:
				secondsToNewNestHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;
			case TYPE_MAGIC:
				secondsToNewMagicHeroes = SecondsPerNewHeroUpdate(recruitType);
				break;
			}
		}else{
			SetOldHeroes();
		}
		// CompletedRun is cleared whichever building is open, so only the first panel opened after
		// a run can grant the free tavern visitor.
		CompletedRun = false;	    
		SetBeds ();
		// On the first visit, shows the tutorial speech and sets the click gate, which
		// ClickVisitingHero and Close later lift.
		if(StoryScript.TutorialsShown[1] == false){
			GameObject obj3 = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
			obj3.transform.SetParent( GameObject.Find("Canvas").transform, false );					  obj3.transform.GetComponent<TextScript>().SetTutorialText("Here you'll find visiting Heroes to either Recruit or add as temporary Guests.  Select a Hero.  (And don't worry - you'll be able to choose from many others in due time!)",null
			);		
			clickBlocked = true;
			StoryScript.TutorialsShown[0] = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only displays the instance countdown; once it reaches zero, the first label is cleared
		// and the second announces new visitors.
		if(secondsToNewHeroes > 0){
			newHeroesTimerText.text = (IdleNumber.FormatTimeB(secondsToNewHeroes));
		}else{
			newHeroesTimerText.text = "";
			newHeroesTimerText2.text = "New Heroes Next Visit!";
		}
	}
}
