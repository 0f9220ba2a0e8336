/*
 * Shows one hero in a tavern-style bed slot. Clicking the slot opens a character panel for that
 * hero, but only when no recruitment building or other hero click is active. The click also sets
 * shared static flags, so later clicks are ignored. While the hero's secondsToRecover is positive,
 * Update shows a countdown in the slot's level text. After recovery ends, it hides the status
 * image and shows the level again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TavernBedScript : MonoBehaviour {
    public HeroData hero;
    public GameObject tavernObject;
    public bool inForest, inGraveyard, inFactory, inNest, inMagic;
    Text levelText;
    /// <summary>
    /// Lets Update restore the level text only for a hero that had a countdown, not for one that
    /// never recovered.
    /// </summary>
    bool wasRecovering;

    public void SetData(HeroData h, GameObject tavern) {
        hero = h;
        tavernObject = tavern;
    }

    public void Click() {
        if (RecruitmentBuildingScript.clicked)
            return;
        if (TownScript.heroClicked)
            return;
        HeroPanelScript.SourceIsTavern = true;
        // Set before the panel is built, so any further click returns at the check above.
        TownScript.heroClicked = true;
        GameObject newObj = Instantiate(Resources.Load("Characters/CharacterPanelPrefab")) as GameObject;
        newObj.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newObj.transform.GetComponent<HeroPanelScript>().SetData(hero, -1);
        newObj.transform.GetComponent<HeroPanelScript>().tavernBedObject = gameObject;
        newObj.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = tavernObject;

        newObj.transform.Find("Frame/OneTimeHireButton").gameObject.SetActive(false);
        newObj.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);
        newObj.transform.Find("Frame").transform.Find("RecruitButton").transform.Find("Text").transform.GetComponent<Text>().text = "Add to Party";
        // Greys the button when the hero list holds more than three heroes or the hero is still
        // recovering. For example, four listed heroes, or secondsToRecover of 1, greys it.
        if (PrimaryData.HeroList().Count > 3 || hero.secondsToRecover > 0) {
            newObj.transform.Find("Frame/AddToPartyButton").transform.GetComponent<Image>().color = Color.gray;
        }

        // Only the first true location flag is passed on. With none set, the panel is told it came
        // from the tavern.
        if (!inForest && !inGraveyard && !inFactory && !inNest && !inMagic)
            newObj.transform.GetComponent<HeroPanelScript>().inTavern = true;
        else if (inForest)
            newObj.transform.GetComponent<HeroPanelScript>().inForest = true;
        else if (inGraveyard)
            newObj.transform.GetComponent<HeroPanelScript>().inGraveyard = true;
        else if (inFactory)
            newObj.transform.GetComponent<HeroPanelScript>().inFactory = true;
        else if (inNest)
            newObj.transform.GetComponent<HeroPanelScript>().inNest = true;
        else if (inMagic)
            newObj.transform.GetComponent<HeroPanelScript>().inMagic = true;
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (hero != null && hero.secondsToRecover > 0) {

            wasRecovering = true;

            if (levelText == null) {
                levelText = gameObject.transform.Find("textLevel").transform.GetComponent<Text>();
            }

            levelText.text = IdleNumber.FormatTimeB(hero.secondsToRecover);
        } else if (hero != null && wasRecovering) {

            gameObject.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(false);
            // levelText is never null here, because wasRecovering is only set in the branch that
            // first assigns it.
            levelText.text = "Lv. " + hero.Level;

        }
	}
}
