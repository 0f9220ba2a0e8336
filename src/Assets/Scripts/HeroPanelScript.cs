/*
 * Shows one hero's details in a panel prefab and handles every action the player can take on that
 * hero from it. SetData fills the name, stats, skills and equipment slots and records the hero's
 * slot index. Start, which Unity runs after the spawning code has already called SetData, then
 * shows or hides buttons depending on whether the hero is owned, in the party, a guest, training
 * or only visiting a recruitment building. The button handlers recruit, hire or dismiss guests,
 * add heroes to or return them from the party, fire, train, equip and auto-equip. They work on
 * static state shared with PrimaryData, RecruitmentBuildingScript, InventoryScript, StorageScript
 * and TrainingScript. Paging and most state changes spawn a fresh panel or close this one rather
 * than refreshing it in place, and the clicked flag keeps a second tap from starting a second
 * action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class HeroPanelScript : MonoBehaviour  {

    /// <summary>
    /// Chooses the paging mode for ClickLeft and ClickRight. When true they step through every
    /// owned hero in AllHeroesList order; when false they step through the four party slots. Start
    /// also uses it to pick the header label. It is static, so one setting applies to every panel
    /// spawned while paging.
    /// </summary>
    public static bool SourceIsTavern = false;

    /// <summary>
    /// Equipment tab codes used across this class: 1 weapon, 2 armour, 3 helmet, 4 shield, 9 boots,
    /// 500 accessory and 1000 skill gem. The same codes are passed to
    /// EquipPopupScript.RemoveEquipment and matched by the switches in SetEquipPanel. Because the
    /// field is static, a panel opened later starts on whichever tab was chosen last.
    /// </summary>
    public static int CharEquipType = 1; //also determines first-listed type of equipment when opning panel

    /// <summary>
    /// The hero being displayed. Start reads it without a null check, so SetData must run before
    /// Start.
    /// </summary>
    public HeroData h;
    /// <summary>
    /// Set by actions that open a popup, spawn a replacement panel or change the roster, so that a
    /// second tap is ignored. The recruit and add-to-party handlers clear it again on their failure
    /// paths so the player can retry.
    /// </summary>
    public bool clicked = false;

    /// <summary>
    /// These building flags are tested in a fixed order: forest, graveyard, factory, nest, magic,
    /// then tavern as the fallback. If more than one is set, the first in that order decides which
    /// static lists and bed limits are used.
    /// </summary>
    public bool inTavern = false;
    public bool inForest = false;
    public bool inGraveyard = false;
    public bool inFactory = false;
    public bool inNest = false;
	public bool inMagic = false;
    /// <summary>
    /// Debounce for ClickAI; Update clears it two seconds after the click.
    /// </summary>
    public bool aiclicked = false;

    /// <summary>
    /// Position of this hero in the building's visiting-hero array. Recruiting or hiring as a guest
    /// sets that entry to null so the visitor is not offered again; a negative value skips that
    /// step.
    /// </summary>
    public int tavernIndex = -1;
    /// <summary>
    /// Copied from hero.training by SetData. It switches the train button to "Finish Training", and
    /// ClickTrain then removes the hero from training instead of adding it.
    /// </summary>
    public bool inTraining = false;

    /// <summary>
    /// The visiting-hero sprite in the building view. It is deactivated once the hero is recruited
    /// or hired as a guest, and both of those paths use it without a null check.
    /// </summary>
    public GameObject tavernObject;
    /// <summary>
    /// Starts at 0, so Update counts up to 2 once even without a click and then stops. ClickAI
    /// resets it to 0 to start a new two-second window.
    /// </summary>
    float secondsSinceAiClicked = 0;
    /// <summary>
    /// Set by ClickClose even when the tutorial blocks the actual close. The item-slot handlers
    /// check it so that taps made during the close animation open no popup.
    /// </summary>
    bool closed = false;

    /// <summary>
    /// In party paging this is the party slot, 1 to 4. In all-heroes paging it is the 0-based
    /// position in AllHeroesList. A negative value marks the recruit view, which Start uses to show
    /// costs instead of party controls.
    /// </summary>
    public int index = 0;

    /// <summary>
    /// Non-null when the panel was opened from a recruited hero's bed. Start, ClickRecruit, the
    /// item-slot handlers and ClickAI use it to tell that case apart from a visiting recruit, and
    /// ClickReturnRelease recolours it.
    /// </summary>
    public GameObject tavernBedObject;
    /// <summary>
    /// The recruitment building whose RecruitmentBuildingScript is refreshed after a roster change.
    /// In ClickOneTimeHire a non-null value means the panel was opened from a building rather than
    /// from the party.
    /// </summary>
    public GameObject tavernBuildingObject;
    /// <summary>
    /// Set only by SetForBattle. It hides storage items from equip lists, blocks item popups and
    /// makes help texts close the panel and draw on the UI layer.
    /// </summary>
    bool inBattle = false;
    /// <summary>
    /// Set when the recruit tutorial is shown. While it is set, ClickClose and ClickOneTimeHire do
    /// nothing useful, which leaves the tutorial's recruit button as the way forward; ClickRecruit
    /// clears it.
    /// </summary>
    bool clickBlocked = false;

	bool editNameActive = false;

	/// <summary>
	/// Runs after SetData, because the spawning code calls SetData in the same frame as
	/// Instantiate. It only changes button visibility, colours and labels; the hero's data was
	/// already written by SetData.
	/// </summary>
	void Start () {

        if(SourceIsTavern) { transform.Find("InfoLabel/Text").GetComponent<Text>().text = "All Heroes"; }
        else { transform.Find("InfoLabel/Text").GetComponent<Text>().text = "Party Members"; }

        // The skill power arrows on both skill rows start hidden.
        transform.Find("SkillPowerPanel").transform.Find("ClickLeft").gameObject.SetActive(false);
        transform.Find("SkillPowerPanel").transform.Find("ClickRight").gameObject.SetActive(false);
        transform.Find("SkillPowerPanel").transform.Find("ClickLeftB").gameObject.SetActive(false);
        transform.Find("SkillPowerPanel").transform.Find("ClickRightB").gameObject.SetActive(false);
        // Every panel plays the open sound, including the ones spawned by paging.
        SoundEffectScript.PlayOpen();

        // Heroes that are not owned, and guests, cannot be renamed, released, given AI settings or
        // shown the second help button.
        if (!PrimaryData.AllHeroesList().Contains(h) || h.OneTimeHire)
        {
            transform.Find("Frame").Find("EditNameButton").gameObject.SetActive(false);
            transform.Find("Frame/ReturnReleaseButton").gameObject.SetActive(false);
            transform.Find("Frame/AIButton").gameObject.SetActive(false);
            transform.Find("Frame/HelpButton2").gameObject.SetActive(false);
        }
        else if(!PrimaryData.HeroList().Contains(h))
        {
            // An owned hero who is not in the party gets a red trash icon on this button, because
            // ClickReturnRelease takes such a hero to the fire confirmation instead of returning
            // it to the tavern.
            transform.Find("Frame/ReturnReleaseButton").GetComponent<Image>().color = Color.red;
            transform.Find("Frame/ReturnReleaseButton/Image (1)").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Trash");
        }
        if (PrimaryData.HeroList().Contains(h) || h.training)
        {
            // Party members and heroes in training cannot be added to the party again.
            transform.Find("Frame/AddToPartyButton").gameObject.SetActive(false);
        }

        //show training points
        if (h.TP > 0)
        {
            // Training points are only shown when positive, so the label keeps its prefab text at
            // zero.
            transform.Find("Frame").Find("txtTP").GetComponent<Text>().text = "TP: " + new IdleNumber(h.TP).StringVersionC();
        }
        // The train button appears for a hero already training, so that training can be finished.
        // Otherwise it needs all of these: the training building is built, at least one training
        // slot is free, the hero is not a guest, there is no battle, and the panel came from a bed
        // or the party. For example, with TrainingLevel 1, TrainingScript.hero1 set and hero2
        // null, an owned hero opened from the party shows the button.
        if( h.training || (BuilderScript.TrainingLevel > 0 && (TrainingScript.hero1 == null || TrainingScript.hero2 == null) && (!h.OneTimeHire && !PrimaryData.inBattle) && (tavernBedObject != null || index >= 0)))
        {
            transform.Find("Frame").Find("TrainButton").gameObject.SetActive(true);
        }

        //if in recruit panel, show gem cost instead of gold:
        if (index < 0)
        {//"Recruit" panel (not party panel):

            if(!PrimaryData.AllHeroesList().Contains(h))
            {
                // A visiting hero that is not owned has no neighbours to page to, so both arrows
                // are hidden.
                transform.Find("Frame").Find("ButtonLeft").gameObject.SetActive(false);
                transform.Find("Frame").Find("ButtonRight").gameObject.SetActive(false);
            }

            // With no bed object this is a visiting recruit, so the recruit button shows a price.
            // Gem cost takes precedence: when it is above zero the gem icon and gem amount are
            // shown, otherwise the gold hire cost is shown.
            if (tavernBedObject == null)
            {
                if (h.GemCost() > 0)
                {
                    transform.Find("Frame").Find("RecruitButton").transform.Find("Text").transform.GetComponent<Text>().text = "Recruit";
                    transform.Find("Frame").Find("RecruitButton").transform.Find("Text").transform.GetComponent<Text>().color = new Color(0, .5f, 0);
                    transform.Find("Frame/RecruitButton/Image").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Gems");
                    transform.Find("Frame/RecruitButton/CostText").GetComponent<Text>().text = new IdleNumber(h.GemCost()).StringVersionC();
                }
                else
                {
                    transform.Find("Frame").Find("RecruitButton").transform.Find("Text").transform.GetComponent<Text>().text = "Recruit";
                    transform.Find("Frame/RecruitButton/CostText").GetComponent<Text>().text = h.HireCost().StringVersionC();
                }
            }
            else
            {
                // A hero opened from its bed is already hired, so the recruit button loses its
                // cost label and icon.
                transform.Find("Frame/RecruitButton/CostText").gameObject.SetActive(false);
                transform.Find("Frame/RecruitButton/Image").gameObject.SetActive(false);
            }
            if (PrimaryData.HeroList().Contains(h))
            {
                // Party members cannot be recruited again or hired as guests.
                transform.Find("Frame").Find("RecruitButton").gameObject.SetActive(false);
                transform.Find("Frame").Find("OneTimeHireButton").gameObject.SetActive(false);
                
            }
        }
        else if (h.OneTimeHire)
        {
            
            // For a guest viewed from the party, the guest-hire button becomes a red Dismiss
            // button. ClickOneTimeHire, with no building object, then releases the guest from the
            // party.
            transform.Find("Frame").Find("OneTimeHireButton").transform.Find("Text").transform.GetComponent<Text>().text = "Dismiss";
            transform.Find("Frame/OneTimeHireButton").GetComponent<Image>().color = Color.red;

        }
        else
        {
            // Owned party members have no guest action, so this button is hidden.
            transform.Find("Frame").Find("OneTimeHireButton").gameObject.SetActive(false);
            transform.Find("Frame").Find("OneTimeHireButton").transform.Find("Text").transform.GetComponent<Text>().text = "Return to Tavern";
        }

        //Hide OneRun text for main Heroes - shows only for OneRun guests
        if (h.OneTimeHire)
        {
            // Marks guests with the one-run label; tapping it opens the guest help text through
            // ClickOneTimeText.
            transform.Find("Frame").Find("OneRunText").gameObject.SetActive(true);
        }

        // With fewer than two owned heroes there is nothing to page to.
        if(PrimaryData.AllHeroesList().Count < 2)
        {
            transform.Find("Frame").Find("ButtonRight").gameObject.SetActive(false);
            transform.Find("Frame").Find("ButtonLeft").gameObject.SetActive(false);
        }

        // Rank stars unlock at HighLevel 10, 25 and 50. Each lit star is tinted green, shows its
        // rankText and reveals the next star unlit. For example, HighLevel 30 lights stars 1 and 2
        // and shows star 3 still unlit.
        if (h.HighLevel() >= 10)
        {
           
            transform.Find("Frame").Find("StarImage1").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f, 1);
            transform.Find("Frame").Find("StarImage1").transform.Find("Text").transform.GetComponent<Text>().text = rankText(1);
            transform.Find("Frame").Find("StarImage1").transform.Find("Text").transform.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            transform.Find("Frame").Find("StarImage1").transform.Find("Text").transform.GetComponent<Shadow>().effectColor = new Color(0, 0, 0, 1);
            transform.Find("Frame").Find("StarImage2").gameObject.SetActive(true);
        }

        if (h.HighLevel() >= 25)
        {
            transform.Find("Frame").Find("StarImage2").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f, 1);
            transform.Find("Frame").Find("StarImage2").transform.Find("Text").transform.GetComponent<Text>().text = rankText(2);
            transform.Find("Frame").Find("StarImage2").transform.Find("Text").transform.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            transform.Find("Frame").Find("StarImage2").transform.Find("Text").transform.GetComponent<Shadow>().effectColor = new Color(0, 0, 0, 1);
            transform.Find("Frame").Find("StarImage3").gameObject.SetActive(true);
        }

        if (h.HighLevel() >= 50)
        {
            transform.Find("Frame").Find("StarImage3").transform.GetComponent<Image>().color = new Color(.5f, 1, .5f, 1);
            transform.Find("Frame").Find("StarImage3").transform.Find("Text").transform.GetComponent<Text>().text = rankText(3);
            transform.Find("Frame").Find("StarImage3").transform.Find("Text").transform.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            transform.Find("Frame").Find("StarImage3").transform.Find("Text").transform.GetComponent<Shadow>().effectColor = new Color(0, 0, 0, 1);
        }

        //Tutorial
        if(!StoryScript.TutorialsShown[2])
        {
            // The panel tutorial (index 2 in TutorialsShown) is shown once. It points at the
            // recruit button and sets clickBlocked, so the panel cannot close until ClickRecruit
            // is tapped.
            GameObject newText = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
            newText.transform.SetParent(GameObject.Find("Canvas").transform, false);
            newText.transform.GetComponent<TextScript>().SetTutorialText("This panel displays details about this Hero's stats, skills and equipment.  When you're ready, tap the Recruit button.", transform.Find("Frame").Find("RecruitButton").gameObject); 
            clickBlocked = true;
            // The tutorial is marked as shown at once, so panels opened later do not repeat it.
            StoryScript.TutorialsShown[2] = true;
        }

        bool hasScalableSkill = false;
        if(h.Skill.isPowerScalable())
        {
            hasScalableSkill = true;
        }
        if(h.skillgem != null)
        {
            // The gem skill text is only made visible when a skill gem is equipped.
            transform.Find("Frame").Find("SkillsPanel").Find("GemSkill").Find("txtSkillGem").gameObject.SetActive(true);
            if(h.GemSkill.isPowerScalable())
            {
                hasScalableSkill = true;
            }
        }

        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HEROES_DESTINY))
        {
            // While the HEROES_DESTINY timeline is active, the guest hire and dismiss button is
            // always hidden, whatever the checks above decided.
            transform.Find("Frame").Find("OneTimeHireButton").gameObject.SetActive(false);
        }

        if (inTraining)
        {
            // A training hero can only finish training from this panel, so recruit and guest hire
            // are hidden. SetData applies the same change when the panel is refreshed.
            transform.Find("Frame").Find("TrainButton").transform.Find("Text").transform.GetComponent<Text>().text = "Finish Training";
            transform.Find("Frame").Find("RecruitButton").gameObject.SetActive(false);
            transform.Find("Frame").Find("OneTimeHireButton").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the name input field. ConfirmNameChange also calls it to hide the field again after
    /// a rename or a rejected name.
    /// </summary>
    public void ClickNameChange()
    {
        editNameActive = !editNameActive;
        transform.Find("Frame").transform.Find("InputField").gameObject.SetActive(editNameActive);

    }

    public void ConfirmNameChange()
    {
        // Reads the input field's displayed Text child rather than the InputField component.
        String newname = transform.Find("Frame").transform.Find("InputField").transform.Find("Text").transform.GetComponent<Text>().text;


        // An empty name is refused: a message is shown and the field closes, with the hero's name
        // left unchanged.
        if (newname.Length < 1)
        {
            TextScript.ShowTempLabel("Hero names must contain at least 1 character!", 1.25f);
            ClickNameChange();
            return;
        }

        // The new name is written to the hero, shown on the panel and saved straight away.
        h.characterName = newname;
        transform.Find("Frame").transform.Find("txtCharacterName").transform.GetComponent<Text>().text = newname;
        SaveData s = new SaveData();
        s.Save();
        ClickNameChange();
    }

    /// <summary>
    /// Switches the panel to battle mode. Management buttons are hidden, and the canvas sorts on
    /// UILayer so the panel draws above the battle scene. It must run after SetData, because it
    /// overwrites the HP text with current/max health where SetData wrote only the maximum;
    /// RemoveAll, AutoEquip and the paging code call it in that order.
    /// </summary>
    public void SetForBattle()
    {
        inBattle = true;
        transform.Find("Frame/RecruitButton").gameObject.SetActive(false);
        transform.Find("Frame/OneTimeHireButton").gameObject.SetActive(false);
        transform.Find("Frame/ReturnReleaseButton").gameObject.SetActive(false);
        transform.GetComponent<Canvas>().overrideSorting = true;
        transform.GetComponent<Canvas>().sortingLayerName = "UILayer";
        transform.Find("Frame/HelpButton").gameObject.SetActive(false);

        gameObject.transform.Find("Frame").transform.Find("txtHP").transform.GetComponent<Text>().text = "HP: " + h.currentHealth.StringVersionC() + "/" + h.MaxHealth().StringVersionC();
    }

    /// <summary>
    /// Raises the skill power level to the seventh power; for example, a SkillPowerA of 2 gives 128
    /// and a level of 1 gives 1.
    /// </summary>
    public double skillPowerMultiplierA()
    {
        return Math.Pow(h.SkillPowerA, 7);
    }
    public double skillPowerMultiplierB()
    {
        return Math.Pow(h.SkillPowerB, 7);
    }

    /// <summary>
    /// Lowers skill A's power level by one with a floor of 1: a level of 3 becomes 2, and a level
    /// of 1 drops to 0 and is reset to 1. SetSkillPowerPanel is called afterwards.
    /// </summary>
    public void ClickSkillALeft()
    {
        h.SkillPowerA -= 1;
        if (h.SkillPowerA <= 0)
        {
            h.SkillPowerA = 1;
        }

        SetSkillPowerPanel();
    }
    public void ClickSkillARight()
    {
    }
    public void ClickSkillBLeft()
    {
    }
    public void ClickSkillBRight()
    {
    }
    public void ClickSkillPercentRight()
    {
    }
    public void ClickSkillPercentLeft()
    {
        
    }
    public void ClickSkillPercentBRight()
    {
    }
    public void ClickSkillPercentBLeft()
    {
        
    }

    void SetSkillPowerPanel()
    {
    }
    public void clickSkillPower()
    {
    }

    /// <summary>
    /// Tapping the one-run label opens the same guest explanation as the help button.
    /// </summary>
    public void ClickOneTimeText()
    {
        ClickGuestHelp();
    }

    /// <summary>
    /// The flag is set and the sound plays even when the tutorial blocks the close, so the
    /// item-slot handlers stop reacting at once. Otherwise the town's heroClicked flag is cleared,
    /// the Close animation is triggered and the object is destroyed one second later, which leaves
    /// time for the animation to play.
    /// </summary>
    public void ClickClose()
    {
        closed = true;
        SoundEffectScript.PlayClose();

        if(clickBlocked)
        {
            return;
        }

        TownScript.heroClicked = false;
        gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
        Destroy(gameObject, 1f);
    }

    /// <summary>
    /// Opens the panel of the previous hero and closes this one. Party mode steps down through the
    /// slots, wrapping from 1 to 4. All-heroes mode steps back through AllHeroesList, wrapping from
    /// the first entry to the last.
    /// </summary>
    public void ClickLeft()
    {

        if(!SourceIsTavern)
        { 
            // The clicked check and the count check keep a double tap, or a roster with a single
            // hero, from spawning more than one replacement panel.
            if (clicked)
            {
                return;
            }
            if (PrimaryData.HeroList().Count < 2)
            {
                return;
            }

            clicked = true;
            int prevIndex = index;
            HeroData newHero = null;
            // The loop skips empty slots and stops at the first filled one. For example, at index
            // 1 with hero4 empty and hero3 set, the index goes to 0, wraps to 4, finds hero4
            // empty, then lands on 3.
            while(newHero == null)
            {
                prevIndex -= 1;
                if(prevIndex < 1)
                {
                    prevIndex = 4;
                }
                if(prevIndex == 4)
                {
                    newHero = PrimaryData.hero4;

                }
                else if(prevIndex == 3)
                {
                    newHero = PrimaryData.hero3;
                }
                else if(prevIndex == 2)
                {
                    newHero = PrimaryData.hero2;
                }
                else if(prevIndex == 1)
                {
                    newHero = PrimaryData.hero1;
                }
            }

            // The new panel receives SetData before its own Start runs, so Start sees the right
            // hero and slot; battle mode is passed on to it before this panel closes.
            GameObject newPanel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
            newPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);

            newPanel.transform.GetComponent<HeroPanelScript>().SetData(newHero, prevIndex);
            if(inBattle)
            {
                newPanel.transform.GetComponent<HeroPanelScript>().SetForBattle();
            }
            
            ClickClose();
        }
        else
        {
            if (clicked)
            {
                return;
            }
            if (PrimaryData.AllHeroesList().Count < 2)
            {
                return;
            }

            clicked = true;

            int currentIndex1 = 0;
            // Finds h's position by reference. If h is not in the list the loop ends at Count, and
            // the step back then lands on the last hero.
            for (currentIndex1 = 0; currentIndex1 < PrimaryData.AllHeroesList().Count; ++currentIndex1)
            {
                if (PrimaryData.AllHeroesList()[currentIndex1] == h)
                {
                    break;
                }
            }
            // Moves back one with wraparound. For example, with three heroes and h at position 0,
            // the index becomes -1 and wraps to 2.
            currentIndex1 -= 1;
            if (currentIndex1 < 0)
            {
                currentIndex1 = PrimaryData.AllHeroesList().Count - 1;
            }
           
                HeroData newHero1 = PrimaryData.AllHeroesList()[currentIndex1];

            GameObject newPanel1 = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
            newPanel1.transform.SetParent(GameObject.Find("Canvas").transform, false);

            // The list position becomes the new panel's index. It is never negative, so Start
            // treats that panel as a party view rather than a recruit view.
            newPanel1.transform.GetComponent<HeroPanelScript>().SetData(newHero1, currentIndex1);
            if (inBattle)
            {
                newPanel1.transform.GetComponent<HeroPanelScript>().SetForBattle();
            }

            ClickClose();
        }
    }

    public void ClickCloseEquip()
    {
        transform.Find("CharEquipPanel").gameObject.SetActive(false);
    }


    public void clickCloseSkillPower()
    {
        transform.Find("SkillPowerPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// Each tab handler stores its code in the static CharEquipType and rebuilds the list for it;
    /// the next panel opened starts on that tab.
    /// </summary>
    public void ClickEquipWeapons()
    {
        CharEquipType = 1;
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipArmours()
    {
        CharEquipType = 2;
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipHelmets()
    {
        CharEquipType = 3;
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipShields()
    {
        CharEquipType = 4;
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipBoots()
    {
        CharEquipType = 9;
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipAccessories()
    {
        // Accessories use the code 500, matching Item.ACCESSORY's slot in AutoEquip and the
        // switches in SetEquipPanel.
        CharEquipType = 500; 
        SetEquipPanel(CharEquipType);
    }

    public void ClickEquipGems()
    {
        // Skill gems use the code 1000, the one tab whose list may contain SKILL_GEM items.
        CharEquipType = 1000;
        SetEquipPanel(CharEquipType);
    }
      
    /// <summary>
    /// Guests and heroes that are not owned only get a text describing what they can equip. An
    /// owned hero gets the list for the current tab rebuilt, then the equip panel is toggled open
    /// or shut.
    /// </summary>
    public void ClickEquip()
    {
        if(clicked)
        {
            return;
        }
        if(h.OneTimeHire || !PrimaryData.AllHeroesList().Contains(h))
        {
            TextScript.ShowText("Hero Can Equip", h.CanEquipText(true));
        }
        else
        {
            SetEquipPanel(CharEquipType);
            transform.Find("CharEquipPanel").gameObject.SetActive(!transform.Find("CharEquipPanel").gameObject.active);
        }
    }

    /// <summary>
    /// Takes every equipped item off the hero, passing false as the third argument of
    /// RemoveEquipment. SetData and SetEquipPanel then rebuild the slots and the list, and battle
    /// mode is reapplied because SetData reset the HP text.
    /// </summary>
    public void RemoveAll()
    {
        SoundEffectScript.PlayEquip();
        foreach (Item i in h.AllEquipment())
        {
            EquipPopupScript.RemoveEquipment(h, i.type, false);
        }
        TextScript.ShowTempLabel("Equipment removed.", 1f);
        SetData(h, index);
        SetEquipPanel(CharEquipType);
        if(inBattle)
        {
            SetForBattle();
        }
    }

    /// <summary>
    /// Fills each slot with the best candidate, using the comparison mode passed on to
    /// Item.isBetterThan: 1 treasure find, 2 gold find, 3 XP and 4 estimated best gear. Any other
    /// value shows no label but still runs the comparisons. Slots are handled in the order weapon,
    /// shield, armour, helmet, boots and accessory; skill gems are never auto-equipped because
    /// EquipList excludes them.
    /// </summary>
    public void AutoEquip(int comparetype)
    {
        if(comparetype == 2)
        {
            TextScript.ShowTempLabel("+Gold Find items equipped!", 1f);
        }
        else if(comparetype == 1)
        {
            TextScript.ShowTempLabel("+Treasure Find items equipped!", 1f);
        }
        else if(comparetype == 3)
        {
            TextScript.ShowTempLabel("+XP items equipped!", 1f);
        }
        else if(comparetype == 4)
        {
            TextScript.ShowTempLabel("Estimated best gear equipped!", 1f);
        }

        // The candidate list is rebuilt before each slot so it reflects the inventories after the
        // previous slot's removal and equip.
        List<Item> eList = EquipList();
        //weapons
        Item best = null;
        // The best item is picked by pairwise comparison: the current choice is only replaced when
        // isBetterThan returns true. When no item beats another, the earliest in list order wins,
        // and inventory items come before storage items in EquipList.
        foreach (Item i in eList.Where(x => x.type == Item.WEAPON))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if(i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if(best != null)
        {
            // The hero only swaps when the slot is empty or the candidate beats what is worn, so
            // running this twice in a row changes nothing the second time.
            if(h.weapon == null || best.isBetterThan(h.weapon, comparetype, h))
            {
                // The old weapon (slot code 1) is removed first so the slot is empty before Equip.
                // The third argument tells RemoveEquipment whether the new item's location is 2.
                EquipPopupScript.RemoveEquipment(h, 1, best.location == 2);
                // The chosen item is taken out of whichever collection holds it, inventory first;
                // an item found in neither is equipped without any removal.
                if (InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if (StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        //shields
        eList = EquipList();
        best = null;
        foreach (Item i in eList.Where(x => x.type == Item.SHIELD))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if (i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if (best != null)
        {
            if (h.shield == null || best.isBetterThan(h.shield, comparetype, h))
            {
                // Same steps as for the weapon, with slot code 4 for shields.
                EquipPopupScript.RemoveEquipment(h, 4, best.location == 2);
                if (InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if (StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        //armor
        eList = EquipList();
        best = null;
        foreach (Item i in eList.Where(x => x.type == Item.ARMOUR))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if (i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if (best != null)
        {
            if (h.armor == null || best.isBetterThan(h.armor, comparetype, h))
            {
                // Same steps, with slot code 2 for armour.
                EquipPopupScript.RemoveEquipment(h, 2, best.location == 2);
                if(InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if(StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        //helmets
        eList = EquipList();
        best = null;
        foreach (Item i in eList.Where(x => x.type == Item.HELMET))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if (i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if (best != null)
        {
            if (h.helmet == null || best.isBetterThan(h.helmet, comparetype, h))
            {
                // Same steps, with slot code 3 for helmets.
                EquipPopupScript.RemoveEquipment(h, 3, best.location == 2);
                if (InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if (StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        //boots
        eList = EquipList();
        best = null;
        foreach (Item i in eList.Where(x => x.type == Item.BOOTS))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if (i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if (best != null)
        {
            if (h.boots == null || best.isBetterThan(h.boots, comparetype, h))
            {
                // Same steps, with slot code 9 for boots.
                EquipPopupScript.RemoveEquipment(h, 9, best.location == 2);
                if (InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if (StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        //accessories
        eList = EquipList();
        best = null;
        foreach (Item i in eList.Where(x => x.type == Item.ACCESSORY))
        {
            if (best == null)
            {
                best = i;
            }
            else
            {
                if (i.isBetterThan(best, comparetype, h))
                {
                    best = i;
                }
            }
        }
        if (best != null)
        {
            if (h.accessory == null || best.isBetterThan(h.accessory, comparetype, h))
            {
                // Same steps, with slot code 500 for accessories.
                EquipPopupScript.RemoveEquipment(h, 500, best.location == 2);
                if (InventoryScript.inventory.Contains(best))
                {
                    InventoryScript.inventory.Remove(best);
                }
                else if (StorageScript.inventory.Contains(best))
                {
                    StorageScript.inventory.Remove(best);
                }
                best.Equip(h);
            }
        }

        // After all slots the panel is rebuilt once, and battle mode is reapplied over SetData's
        // HP text.
        SoundEffectScript.PlayEquip();
        SetData(h, index);
        SetEquipPanel(CharEquipType);
        if(inBattle)
        {
            SetForBattle();
        }
    }

    /// <summary>
    /// Builds AutoEquip's candidate pool. Inventory items always come first, storage items are
    /// added only outside battle, and consumables, tablets, skill gems and anything HeroCanEquip
    /// rejects are left out.
    /// </summary>
    List<Item> EquipList()
    {
        List<Item> eList = new List<Item>();
        foreach (Item i in InventoryScript.inventory)
        {
            if (i.type != Item.CONSUMABLE && i.type != Item.TABLET && i.type != Item.SKILL_GEM && i.HeroCanEquip(h))
            {
                eList.Add(i);
            }
        }

        if (!inBattle)
        {
            foreach (Item st in StorageScript.inventory)
            {
                if (st.type != Item.CONSUMABLE && st.type != Item.SKILL_GEM && st.type != Item.TABLET && st.HeroCanEquip(h))
                {

                    eList.Add(st);
                }
            }
        }

        return eList;
    }

    /// <summary>
    /// Rebuilds the equip tab for one slot code. Candidates are inventory items of exactly that
    /// type, plus storage items outside battle. The equipped item is put at the top and passed as
    /// the selected item, and the matching tab button is highlighted.
    /// </summary>
    public void SetEquipPanel(int _type)
    {
        ItemListScript previewList = transform.Find("CharEquipPanel").transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
        // The preview list is set to five items per page before SetInventory is called.
        previewList.numItemsPerPage = 5;
        List<Item> eList = new List<Item>();
        foreach (Item i in InventoryScript.inventory)
        {
            // Unlike EquipList, this filter does not exclude skill gems, which is what lets the
            // 1000 tab list them.
            if (i.type != Item.CONSUMABLE && i.type != Item.TABLET && i.HeroCanEquip(h) && i.type == _type)
            {
                eList.Add(i);
            }
        }

        if (!inBattle) { 
            foreach (Item st in StorageScript.inventory)
            {
                if (st.type != Item.CONSUMABLE && st.type == _type && st.type != Item.TABLET && st.HeroCanEquip(h))
                {

                    eList.Add(st);
                }
            }
        }
        Item itemToEquip = null;

        // The three sorts are stable LINQ orderings, so the last one is the primary key: type,
        // then rarity descending, then bonusLevel descending. For example, a rarity-4 bonus-0
        // weapon comes before a rarity-3 bonus-5 weapon, which comes before a rarity-3 bonus-2
        // weapon.
        eList = eList.OrderByDescending(x => x.bonusLevel).ToList();
        eList = eList.OrderByDescending(x => x.rarity).ToList();
        eList = eList.OrderBy(x => x.type).ToList();

        // The equipped item is inserted at position 0, after sorting, so it heads the list and is
        // passed as itemToEquip. An empty slot, or a code not listed here, adds nothing and passes
        // null.
        switch (_type)
        {
            case (1):
                if(h.weapon != null)
                {
                    eList.Insert(0, h.weapon);
                    itemToEquip = h.weapon;
                }
                break;
            case (2):
                if (h.armor != null)
                {
                    eList.Insert(0, h.armor);
                    itemToEquip = h.armor;
                }
                break;
            case (3):
                if (h.helmet != null)
                {
                    eList.Insert(0, h.helmet);
                    itemToEquip = h.helmet;
                }
                break;
            case (4):
                if (h.shield != null)
                {
                    eList.Insert(0, h.shield);
                    itemToEquip = h.shield;
                }
                break;
            case (500):
                if (h.accessory != null)
                {
                    eList.Insert(0, h.accessory);
                    itemToEquip = h.accessory;
                }
                break;
            case (9):
                if (h.boots != null)
                {
                    eList.Insert(0, h.boots);
                    itemToEquip = h.boots;
                }
                break;
            case (1000):
                if (h.skillgem != null)
                {
                    eList.Insert(0, h.skillgem);
                    itemToEquip = h.skillgem;
                }
                break;
            default:
                break;
        }
        previewList.SetInventory(eList, 8, this, itemToEquip);


        // Every tab is reset to the green sprite first, then only the selected code's tab gets the
        // blue one; an unlisted code leaves none highlighted.
        Sprite spr = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        Sprite selectedSpr = Resources.Load<Sprite>("UI/Blue Button 6x6");
        
        transform.Find("CharEquipPanel").transform.Find("EquipWeapons").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipShields").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipArmors").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipBoots").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipHelmets").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipAccessories").transform.GetComponent<Image>().sprite = spr;
        transform.Find("CharEquipPanel").transform.Find("EquipGems").transform.GetComponent<Image>().sprite = spr;
        switch (_type)
        {
            case (1):
                transform.Find("CharEquipPanel").transform.Find("EquipWeapons").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (2):
                transform.Find("CharEquipPanel").transform.Find("EquipArmors").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (4):
                transform.Find("CharEquipPanel").transform.Find("EquipShields").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (9):
                transform.Find("CharEquipPanel").transform.Find("EquipBoots").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (3):
                transform.Find("CharEquipPanel").transform.Find("EquipHelmets").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (500):
                transform.Find("CharEquipPanel").transform.Find("EquipAccessories").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
            case (1000):
                transform.Find("CharEquipPanel").transform.Find("EquipGems").transform.GetComponent<Image>().sprite = selectedSpr;
                break;
        }
    }

    /// <summary>
    /// Creates a ListTextPrefab line with the given text under the parent transform t, keeping
    /// local layout.
    /// </summary>
    void AddEquipText(string text, Transform t)
    {
        GameObject newObj = (GameObject)Instantiate(Resources.Load("ListTextPrefab"));
        newObj.transform.GetComponent<Text>().text = text;
        newObj.transform.SetParent(t, false);
        
    }

    /// <summary>
    /// Mirror of ClickLeft that moves forward. Party mode wraps from slot 4 to 1; all-heroes mode
    /// wraps from the last hero to the first.
    /// </summary>
    public void ClickRight()
    {
        if(!SourceIsTavern)
        { 
            if (clicked)
            {
                return;
            }
            if (PrimaryData.HeroList().Count < 2)
            {
                return;
            }
            clicked = true;
            int nextIndex = index;
            HeroData newHero = null;
            // Steps upward and skips empty slots. For example, at index 4 the index becomes 5 and
            // wraps to 1, so hero1 is shown if set.
            while (newHero == null)
            {
                nextIndex += 1;
                if (nextIndex > 4)
                {
                    nextIndex = 1;
                }
                if (nextIndex == 4)
                {
                    newHero = PrimaryData.hero4;

                }
                else if (nextIndex == 3)
                {
                    newHero = PrimaryData.hero3;
                }
                else if (nextIndex == 2)
                {
                    newHero = PrimaryData.hero2;
                }
                else if (nextIndex == 1)
                {
                    newHero = PrimaryData.hero1;
                }
            }

            GameObject newPanel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
            newPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);

            newPanel.transform.GetComponent<HeroPanelScript>().SetData(newHero, nextIndex);
            if (inBattle)
            {
                newPanel.transform.GetComponent<HeroPanelScript>().SetForBattle();
            }
            
            ClickClose();
        }
        else
        {
            if (clicked)
            {
                return;
            }
            if (PrimaryData.AllHeroesList().Count < 2)
            {
                return;
            }
            clicked = true;

            int currentIndex1 = 0;
            for (currentIndex1 = 0; currentIndex1 < PrimaryData.AllHeroesList().Count; ++currentIndex1)
            {
                if (PrimaryData.AllHeroesList()[currentIndex1] == h)
                {
                    break;
                }
            }
            // Moves forward with wraparound. For example, with three heroes and h at position 2,
            // the index becomes 3 and wraps to 0. A hero missing from the list also ends at 0,
            // because the search leaves the index at Count.
            currentIndex1 += 1;
            if (currentIndex1 >= PrimaryData.AllHeroesList().Count)
            {
                currentIndex1 = 0;
            }

            HeroData newHero1 = PrimaryData.AllHeroesList()[currentIndex1];

            GameObject newPanel1 = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
            newPanel1.transform.SetParent(GameObject.Find("Canvas").transform, false);

            newPanel1.transform.GetComponent<HeroPanelScript>().SetData(newHero1, currentIndex1);

            if (inBattle)
            {
                newPanel1.transform.GetComponent<HeroPanelScript>().SetForBattle();
            }

            ClickClose();
        }
    }

    /// <summary>
    /// Explains guest rules. In battle the panel is closed first so the text window is not hidden
    /// behind it.
    /// </summary>
    public void ClickGuestHelp()
    {
        string msg = "Hiring a Guest requires no gold, but is only temporary!\n\nYou cannot issue commands to Guest characters, and they will leave your party after your next run.  Guests acquire no experience and can not have their equipment modified.  Additionally, Guests will take 10% of your final gold total from the run that they participate in.\n\nTake advantage of Guest characters when your recruits are recovering, or when you'd like to try one that you cannot yet recruit!";

        if(inBattle)
        {
            ClickClose();
            TextScript.ShowText("Guest Characters", msg, "UILayer", -200); //if it's behind the hero frame (which it should be) we can only see the left part of the text window
        }
        else
        {
            TextScript.ShowText("Guest Characters", msg);
        }
    }

    /// <summary>
    /// Builds a fixed glossary of what each stat affects and shows it in a text window.
    /// </summary>
    public void ClickHelp()
    {
        string msg = "Contains details about your character.\n\n";
        msg += "HP: Health Points\n";
        msg += "Strength: Physical Attack\n";
        msg += "Vitality: Maximum HP\n";
        msg += "Intelligence: Spell Offense, Ambush %\n";
        msg += "Spirit: Spell Offense, Status Effect Resistance\n";
        msg += "Agility: Turn Order, Accuracy, Dodge %, Crit %\n";
        msg += "Charm: Dodge %, Status Effect Resistance, Loot Chance\n";
        msg += "Luck: Dodge %, Crit %, Ambush %, Loot Chance";
        msg += "\n\nTP: Training Points (+% to All Stats)";
        TextScript.ShowText("Character Status", msg);
    }

    /// <summary>
    /// Shows skill A's name and description, closing the panel first in battle so the text is not
    /// drawn behind it.
    /// </summary>
    public void ClickSkillAHelp()
    {
        string add = string.Empty;
        if (inBattle)
        {
            ClickClose();
            TextScript.ShowText(h.Skill.skillname, h.Skill.Description() + add, "UILayer", -200); //if it's behind the hero frame (which it should be) we can only see the left part of the text window
        }
        else
        {
            TextScript.ShowText(h.Skill.skillname, h.Skill.Description() + add);
        }
    }

    /// <summary>
    /// Same as the skill A help, using SkillB.
    /// </summary>
    public void ClickSkillBHelp()
    {
        if (inBattle)
        {
            ClickClose();
            TextScript.ShowText(h.SkillB.skillname, h.SkillB.Description(), "UILayer", -200); //if it's behind the hero frame (which it should be) we can only see the left part of the text window
        }
        else
        {
            TextScript.ShowText(h.SkillB.skillname, h.SkillB.Description());
        }
    }

    /// <summary>
    /// Adds a note when the gem skill's power is scalable, then shows the text the same way as the
    /// other skill help windows.
    /// </summary>
    public void ClickSkillGemHelp()
    {
        string add = string.Empty;
        if (h.GemSkill.isPowerScalable())
        {
            add = "\n\nScalable Power Level";

        }
        if (inBattle)
        {
            ClickClose();
            TextScript.ShowText(h.GemSkill.skillname, h.GemSkill.Description() + add, "UILayer", -200); //if it's behind the hero frame (which it should be) we can only see the left part of the text window
        }
        else
        {
            TextScript.ShowText(h.GemSkill.skillname, h.GemSkill.Description() + add);
        }
    }

    /// <summary>
    /// Each item-slot handler passes the same chain of checks before opening an item popup. The
    /// panel must not be closing; the hero must be owned or opened from a bed; it must not be a
    /// guest or in battle; the slot must be filled; and no other click may be in progress. The
    /// popup gets this panel as heroOwner.
    /// </summary>
    public void ClickSkillGem()
    {

        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.skillgem == null || clicked) { return; }

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.skillgem);
    }

    /// <summary>
    /// The weapon slot also ignores taps while the equip panel is open.
    /// </summary>
    public void ClickWeapon()
    {
        // The equip panel being open blocks only the weapon popup; the other slots do not check
        // it.
        if (closed || transform.Find("CharEquipPanel").gameObject.active)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.weapon == null || clicked) {return;}

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.weapon);
    }

    /// <summary>
    /// Same checks as the skill gem slot, opening the armour popup.
    /// </summary>
    public void ClickArmor()
    {

        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.armor == null || clicked) {return;}

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.armor);
    }

    /// <summary>
    /// Same checks, opening the shield popup.
    /// </summary>
    public void ClickShield()
    {

        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.shield == null || clicked) {return;}

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.shield);
    }

    /// <summary>
    /// Same checks, opening the helmet popup.
    /// </summary>
    public void ClickHelmet()
    {

        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.helmet == null || clicked) {return;}

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.helmet);
    }

    /// <summary>
    /// Same checks, opening the boots popup.
    /// </summary>
    public void ClickBoots()
    {
        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.boots == null || clicked) { return; }

        clicked = true;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.boots);
    }

    /// <summary>
    /// Same checks, opening the accessory popup.
    /// </summary>
    public void ClickAccessory()
    {

        if (closed)
        {
            return;
        }

        if (tavernBedObject == null && !PrimaryData.AllHeroesList().Contains(h)) { return; }

        if (h.OneTimeHire || inBattle)
        {
            return;
        }

        if (h.accessory == null || clicked) {return;}

        clicked = true;
        
        GameObject newItem = (GameObject)Instantiate(Resources.Load("ItemPopupPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<InventoryPopupScript>().heroOwner = this;
        newItem.transform.GetComponent<InventoryPopupScript>().SetItem(h.accessory);
    }

    /// <summary>
    /// Opens the AI settings for the hero at most once per two seconds. SetHero's second argument
    /// is true only for a non-guest hero that comes from a bed or is in the party.
    /// </summary>
    public void ClickAI()
    {
        if(aiclicked)
        {
            return;
        }
        aiclicked = true;
        secondsSinceAiClicked = 0;

        GameObject newItem = (GameObject)Instantiate(Resources.Load("AIPrefab"));
        newItem.transform.SetParent(GameObject.Find("Canvas").transform, false);
        newItem.transform.GetComponent<AIScript>().SetHero(h, (tavernBedObject != null || PrimaryData.HeroList().Contains(h)) && !h.OneTimeHire);

    }

    /// <summary>
    /// Does one of two things. Opened from a building with no bed, it hires the visitor as a guest
    /// into the first empty party slot. Opened without a building, for a guest, it dismisses that
    /// guest from the party.
    /// </summary>
    public void ClickOneTimeHire()
    {
        if(clickBlocked)
        {
            return;
        }

        if(clicked)
        {
            return;
        }
        clicked = true;

        if (tavernBuildingObject != null)
        {
            if (tavernBedObject == null)
            {
                // Four heroes means every party slot is taken, so the guest hire is refused.
                if (PrimaryData.HeroList().Count >= 4)
                {
                    TextScript.ShowTempLabel("Party is full!", 1.25f);
                    return;
                }
                // The guest flag is set before the hero takes a slot; the slots are filled in
                // order 1 to 4.
                h.OneTimeHire = true;

                if (PrimaryData.hero1 == null)
                {
                    PrimaryData.hero1 = h;
                    TownScript.SetHero(h, 1);
                }
                else if (PrimaryData.hero2 == null)
                {
                    PrimaryData.hero2 = h;
                    TownScript.SetHero(h, 2);
                }
                else if (PrimaryData.hero3 == null)
                {
                    PrimaryData.hero3 = h;
                    TownScript.SetHero(h, 3);
                }
                else if (PrimaryData.hero4 == null)
                {
                    PrimaryData.hero4 = h;
                    TownScript.SetHero(h, 4);
                }
                // The visitor disappears from the building view and its visiting-array entry is
                // cleared, so it is not offered again.
                tavernObject.SetActive(false);

                if(tavernIndex >= 0)
                {
                    if(inForest)
                    {
                        RecruitmentBuildingScript.visitingForestHeroes[tavernIndex] = null;
                    }
                    else if(inGraveyard)
                    {
                        RecruitmentBuildingScript.visitingGraveyardHeroes[tavernIndex] = null;
                    }
                    else if(inFactory)
                    {
                        RecruitmentBuildingScript.visitingFactoryHeroes[tavernIndex] = null;
                    }
                    else if(inNest)
                    {
                        RecruitmentBuildingScript.visitingNestHeroes[tavernIndex] = null;
                    }
					else if(inMagic)
					{
						RecruitmentBuildingScript.visitingMagicHeroes[tavernIndex] = null;
					}
                    else
                    {
                        RecruitmentBuildingScript.visitingTavernHeroes[tavernIndex] = null;
                    }
                }

                if(inForest)
                {
                    // Every building branch refreshes the building's visitor list the same way,
                    // through SetOldHeroes.
                    tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
                }
                else if(inGraveyard)
                {
                    tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
                }
                else if(inFactory)
                {
                    tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
                }
                else if(inNest)
                {
                    tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
                }
				else if(inMagic)
				{
					tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
				}
                else {
                    tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
                }
                

                // Party stats are recomputed because the roster changed, then the panel closes.
                PrimaryData.CalculateAllPartyStats();

                ClickClose();
            }
        }
        else if (h.OneTimeHire)
        {
            // Dismissing a guest clears every slot that holds it, not just the first match, and
            // then the town party display is refreshed.
            if (h == PrimaryData.hero1)
            {
                PrimaryData.hero1 = null;
            }
            if (h == PrimaryData.hero2)
            {
                PrimaryData.hero2 = null;
            }
            if (h == PrimaryData.hero3)
            {
                PrimaryData.hero3 = null;
            }
            if (h == PrimaryData.hero4)
            {
                PrimaryData.hero4 = null;
            }
            TownScript.SetHeros();
            TextScript.ShowTempLabel("Guest released!", 1f);
            ClickClose();
        }
    }

    /// <summary>
    /// Puts an owned hero from the tavern into the first empty party slot. For example, with hero1
    /// and hero3 set, the hero goes into slot 2.
    /// </summary>
    public void ClickAddToParty()
    {
        // A recovering hero cannot join; clicked is cleared so the player can try again later.
        if (h.secondsToRecover > 0)
        {
            TextScript.ShowTempLabel("Hero is recovering!", 1);
            clicked = false;
        }
        else
        {
            // Under the ONLY_ONE timeline a hero may only join an empty party; otherwise the
            // four-slot limit applies.
            if ((!AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE)) || PrimaryData.HeroList().Count <= 0)
            {
                if (PrimaryData.HeroList().Count < 4)
                {
                    if (PrimaryData.hero1 == null)
                    {
                        PrimaryData.hero1 = h;
                        TownScript.SetHero(h, 1);
                    }
                    else if (PrimaryData.hero2 == null)
                    {
                        PrimaryData.hero2 = h;
                        TownScript.SetHero(h, 2);
                    }
                    else if (PrimaryData.hero3 == null)
                    {
                        PrimaryData.hero3 = h;
                        TownScript.SetHero(h, 3);
                    }
                    else if (PrimaryData.hero4 == null)
                    {
                        PrimaryData.hero4 = h;
                        TownScript.SetHero(h, 4);
                    }
                    // The open tavern is found by its clone name, and its beds are refreshed to
                    // show the change.
                    if (GameObject.Find("TavernPrefab(Clone)") != null)
                    {
                        GameObject.Find("TavernPrefab(Clone)").transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                    }
                    PrimaryData.CalculateAllPartyStats();
                    TextScript.ShowTempLabel("Hero joins the party!", 1f);
                    // The roster change is saved before the panel closes.
                    SaveData s = new SaveData();
                    s.Save();
                    ClickClose();
                }
                else
                {
                    clicked = false;
                    TextScript.ShowTempLabel("Party is full!", 1);
                }
            }
            else
            {
                clicked = false;
                TextScript.ShowTempLabel("Party is full!", 1);
            }
        }

    }

    /// <summary>
    /// Does one of three things depending on the hero. A party member goes back to the tavern. A
    /// guest outside HeroList is released. Any other owned hero is passed to a fire confirmation
    /// dialog.
    /// </summary>
    public void ClickReturnRelease()
    {
        if(PrimaryData.HeroList().Contains(h))
        {


            if (h == PrimaryData.hero1)
            {
                PrimaryData.hero1 = null;
            }
            if(h == PrimaryData.hero2)
            {
                PrimaryData.hero2 = null;
            }
            if(h == PrimaryData.hero3)
            {
                PrimaryData.hero3 = null;
            }
            if(h == PrimaryData.hero4)
            {
                PrimaryData.hero4 = null;
            }

            TextScript.ShowTempLabel("Returned to Tavern!", 1);

            // When opened from a bed, the bed's status icon is hidden and the bed is tinted
            // translucent orange, showing the hero as out of the party.
            if (tavernBedObject != null)
            {
                tavernBedObject.transform.Find("Image/StatusImage").gameObject.SetActive(false);
                tavernBedObject.transform.Find("Image").transform.GetComponent<Image>().color = new Color(1f, .55f, .15f, .5f);

            }

            TownScript.SetHeros();
            SaveData s = new SaveData();
            s.Save();
            ClickClose();
        }
        else if(h.OneTimeHire)
        {
            if(h == PrimaryData.hero1)
            {
                PrimaryData.hero1 = null;
            }
            if(h == PrimaryData.hero2)
            {
                PrimaryData.hero2 = null;
            }
            if(h == PrimaryData.hero3)
            {
                PrimaryData.hero3 = null;
            }
            if(h == PrimaryData.hero4)
            {
                PrimaryData.hero4 = null;
            }
            TownScript.SetHeros();
            TextScript.ShowTempLabel("Guest released!", 1);
            ClickClose();
        }
        else
        {
            // Firing is handed to FireScript along with the building object, and this panel closes
            // at once while the confirmation stays open.
            GameObject newText = (GameObject)Instantiate(Resources.Load("FireHeroPrefab"));
            newText.transform.SetParent(GameObject.Find("Canvas").transform, false);
            newText.transform.Find("Frame/TextBody").transform.GetComponent<Text>().text = "Really fire " + h.characterName + "?"; 
            newText.transform.GetComponent<FireScript>().SetHero(h, tavernBuildingObject);
            ClickClose();
        }


    }

    /// <summary>
    /// Hires a visiting hero into a building: it checks the price and the building's free space,
    /// adds the hero, places it in the party if there is room, pays and saves.
    /// </summary>
    public void ClickRecruit()
    {
        // The tutorial step is handled before the clicked check. It lifts this panel's close
        // block, shows the next tutorial line and blocks the recruitment building instead, so the
        // recruit still goes ahead.
        if(clickBlocked)
        {
            clickBlocked = false;
            TextScript.RemoveTutorialTarget();
            GameObject newText = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
            newText.transform.SetParent(GameObject.Find("Canvas").transform, false);
            newText.transform.GetComponent<TextScript>().SetTutorialText("Excellent choice, Time Wizard.  Now, tap the Close button, and let's get this Hero into some action!", null);
            RecruitmentBuildingScript.clickBlocked = true;
        }

        if(clicked)
        {
            return;
        }
        clicked = true;

        // Guests cannot be recruited; they get the guest help text instead.
        if (h.OneTimeHire)
        {
            ClickOneTimeText();
            clicked = false;
            return;
        }

        // The purchase below only runs when the panel came from a visiting hero rather than a bed.
        if (tavernBedObject == null)
        {
            // When a gem cost is set, only gems are checked and charged; gold is used only when
            // the gem cost is zero. For example, a gem cost of 50 with 30 gems held stops here
            // with "Not enough gems!".
            if (h.GemCost() > 0 && !PrimaryData._gems.IsGreaterThanOrEqualTo(new IdleNumber(h.GemCost())))
            {
                TextScript.ShowTempLabel("Not enough gems!", 1.25f);
                clicked = false;
                return;
            }
            else if (h.GemCost() == 0 && !PrimaryData._gold.IsGreaterThanOrEqualTo(h.HireCost()))
            {
                TextScript.ShowTempLabel("Not enough gold!", 1.25f);
                clicked = false;
                return;
            }

            //test for beds
            if (inForest)
            {
                // Each building has its own hero list and its own MaxBeds argument: 1 tavern, 2
                // forest, 3 graveyard, 4 factory, 5 nest, 6 magic. Each shows its own wording when
                // full.
                if (RecruitmentBuildingScript.ForestHeroes.Count >= RecruitmentBuildingScript.MaxBeds(2))
                {
                    TextScript.ShowTempLabel("No available beds!", 1.25f);
                    clicked = false;
                    return;
                }
            }
            else if (inGraveyard)
            {
                if (RecruitmentBuildingScript.GraveyardHeroes.Count >= RecruitmentBuildingScript.MaxBeds(3))
                {
                    TextScript.ShowTempLabel("No available coffins!", 1.25f);
                    clicked = false;
                    return;
                }
            }
            else if (inFactory)
            {
                if (RecruitmentBuildingScript.FactoryHeroes.Count >= RecruitmentBuildingScript.MaxBeds(4))
                {
                    TextScript.ShowTempLabel("No available bays!", 1.25f);
                    clicked = false;
                    return;
                }
            }
            else if (inNest)
            {
                if (RecruitmentBuildingScript.NestHeroes.Count >= RecruitmentBuildingScript.MaxBeds(5))
                {
                    TextScript.ShowTempLabel("No available nests!", 1.25f);
                    clicked = false;
                    return;
                }
            }
			else if (inMagic)
			{
				if(RecruitmentBuildingScript.MagicHeroes.Count >= RecruitmentBuildingScript.MaxBeds(6))
				{
					TextScript.ShowTempLabel("No available portals!", 1.25f);
					clicked = false;
					return;
				}
			}
            else if (RecruitmentBuildingScript.TavernHeroes.Count >= RecruitmentBuildingScript.MaxBeds(1))
            {
                TextScript.ShowTempLabel("No available beds!", 1.25f);
                clicked = false;
                return;
            }

            // The hero's AI is no longer flagged as a guest once recruited.
            h.ai.isGuest = false;

            if (inForest)
            {
                RecruitmentBuildingScript.ForestHeroes.Add(h);
            }
            else if (inGraveyard)
            {
                RecruitmentBuildingScript.GraveyardHeroes.Add(h);
            }
            else if (inFactory)
            {
                RecruitmentBuildingScript.FactoryHeroes.Add(h);
            }
            else if (inNest)
            {
                RecruitmentBuildingScript.NestHeroes.Add(h);
            }
			else if (inMagic)
			{
				RecruitmentBuildingScript.MagicHeroes.Add(h);
			}
            else {
                RecruitmentBuildingScript.TavernHeroes.Add(h);
            }

            // A recruit only fills slot 1 if it is empty. Under the ONLY_ONE timeline slots 2 to 4
            // are never considered, so a recruit made while slot 1 is taken stays in the building
            // only.
            if (PrimaryData.hero1 == null)
            {
                PrimaryData.hero1 = h;
                TownScript.SetHero(h, 1);
            }
            else if(!AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_ONLY_ONE))
            {
                if (PrimaryData.hero2 == null)
                {
                    PrimaryData.hero2 = h;
                    TownScript.SetHero(h, 2);
                }
                else if (PrimaryData.hero3 == null)
                {
                    PrimaryData.hero3 = h;
                    TownScript.SetHero(h, 3);
                }
                else if (PrimaryData.hero4 == null)
                {
                    PrimaryData.hero4 = h;
                    TownScript.SetHero(h, 4);
                }
            }

            // Payment happens after all the checks pass, in the same currency that was checked.
            if (h.GemCost() > 0)
            {
                PrimaryData._gems.SubtractNumber(new IdleNumber(h.GemCost()));
            }
            else
            {
                
                PrimaryData._gold.SubtractNumber(h.HireCost());
            }
             
           // The town's resource display is refreshed right after the payment.
           GameObject.Find("Canvas").transform.GetComponent<TownScript>().SetResourceText();

           //show sprite as recruited in bed list
           tavernObject.SetActive(false);

            //remove me from visiting list:
            if (tavernIndex >= 0)
            {
                if (inForest)
                {
                    RecruitmentBuildingScript.visitingForestHeroes[tavernIndex] = null;
                }
                else if (inGraveyard)
                {
                    RecruitmentBuildingScript.visitingGraveyardHeroes[tavernIndex] = null;
                }
                else if (inFactory)
                {
                    RecruitmentBuildingScript.visitingFactoryHeroes[tavernIndex] = null;
                }
                else if(inNest)
                {
                    RecruitmentBuildingScript.visitingNestHeroes[tavernIndex] = null;
                }
				else if(inMagic)
				{
					RecruitmentBuildingScript.visitingMagicHeroes[tavernIndex] = null;
				}
                else
                {
                    RecruitmentBuildingScript.visitingTavernHeroes[tavernIndex] = null;
                }
            }

            if (inForest)
            {
                // Each building branch refreshes both the beds, to show the new resident, and the
                // visitor list, to drop the recruit.
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
            }
            else if (inGraveyard)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
            }
            else if (inFactory)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
            }
            else if(inNest)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
            }
			else if(inMagic)
			{
				tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
				tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes();
			}
            else {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetOldHeroes(); 
            }

            
           // Level records, achievement multipliers and party stats are updated before the hero's
           // class blurb is shown and the game is saved.
           HeroData.HighLevelCheck(h);
		   AchievementsScript.SetMultipliers();

            PrimaryData.CalculateAllPartyStats();

            TextScript.ShowSpeakerText(HeroData.GetBlurb(h.classNum), h, 3);
            SaveData s = new SaveData();
            s.Save();
            ClickClose();
        }
    }

    /// <summary>
    /// Fills the panel from a hero and stores it with its slot index; it runs before Start and is
    /// called again after equipment changes. It sets the sprites, element tint, name, level, class,
    /// maximum HP, stats, attack, defense, XP, skill names and every equipment slot.
    /// </summary>
    public void SetData(HeroData hero, int indx)
    {
        h = hero;
        inTraining = hero.training;
        index = indx;
        Transform t = gameObject.transform.Find("Frame").transform.Find("Sprite").gameObject.transform;
        // The hero's sprites are expected to hold at least three frames, one per sprite image.
        t.Find("Frame1").transform.GetComponent<Image>().sprite = hero.sprites[0];
        t.Find("Frame2").transform.GetComponent<Image>().sprite = hero.sprites[1];
        t.Find("Frame3").transform.GetComponent<Image>().sprite = hero.sprites[2];

        // The background pixels take the element's colour at 30% alpha.
        transform.Find("Frame").transform.Find("Pixels").GetComponent<Image>().color = new Color(hero.element.color().r, hero.element.color().g, hero.element.color().b, .3f);
        gameObject.transform.Find("Frame").transform.Find("txtCharacterName").transform.GetComponent<Text>().text = hero.characterName;
        if (h.OneTimeHire)
        {
            // Guests get " (GUEST)" after their name.
            gameObject.transform.Find("Frame").transform.Find("txtCharacterName").transform.GetComponent<Text>().text += " (GUEST)";
        }
        gameObject.transform.Find("Frame").transform.Find("txtLevel").transform.GetComponent<Text>().text = "Lvl. " + hero.Level;
        gameObject.transform.Find("Frame").transform.Find("txtClass").transform.GetComponent<Text>().text = hero.ClassName();
        gameObject.transform.Find("Frame").transform.Find("txtHP").transform.GetComponent<Text>().text = "HP: " + hero.MaxHealth().StringVersionC();

        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtStrength").transform.GetComponent<Text>().text = "Strength: " + hero.Strength().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtAgility").transform.GetComponent<Text>().text = "Agility: " + hero.Agility().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtIntelligence").transform.GetComponent<Text>().text = "Intelligence: " + hero.Intelligence().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtVitality").transform.GetComponent<Text>().text = "Vitality: " + hero.Vitality().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtLuck").transform.GetComponent<Text>().text = "Luck: " + hero.Luck().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtCharm").transform.GetComponent<Text>().text = "Charm: " + hero.Charm().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/txtSpirit").transform.GetComponent<Text>().text = "Spirit: " + hero.Spirit().StringVersionC();

        gameObject.transform.Find("Frame").transform.Find("StatPanel/AttDefPanel/txtAttack").transform.GetComponent<Text>().text = "ATK: " + hero.TotalCurrentAttack().StringVersionC();
        gameObject.transform.Find("Frame").transform.Find("StatPanel/AttDefPanel/txtDefense").transform.GetComponent<Text>().text = "DEF: " + hero.FlatDefense().StringVersionC();

        gameObject.transform.Find("Frame").transform.Find("txtXP").transform.GetComponent<Text>().text = "XP: " + hero.currentXP.StringVersionC() + "/" + hero.XPToLevel().StringVersionC();

        gameObject.transform.Find("Frame").transform.Find("SkillsPanel/SkillA/txtSkillA").transform.GetComponent<Text>().text = hero.Skill.skillname;
        gameObject.transform.Find("Frame").transform.Find("SkillsPanel/SkillB/txtSkillB").transform.GetComponent<Text>().text = hero.SkillB.skillname;

        gameObject.transform.Find("Frame").transform.Find("SkillsPanel/SkillA/SkillAIcon").transform.GetComponent<Image>().sprite = hero.Skill.skillImage;

        // The element icon is only replaced when trait is not 1; otherwise the prefab's default
        // image stays.
        if (hero.element.trait != 1)
        {
            transform.Find("Frame").transform.Find("ElementImage").transform.GetComponent<Image>().sprite = hero.element.Image();
        }

        //equipment

        if (hero.weapon != null)
        {
            // A filled slot shows the item's name, text colour, image and sprite colour.
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.Find("Text").transform.GetComponent<Text>().text = hero.weapon.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.Find("Text").transform.GetComponent<Text>().color = hero.weapon.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.GetComponent<Image>().sprite = hero.weapon.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.GetComponent<Image>().color = hero.weapon.SpriteColor();
            // Socketed items show a socket icon; non-socketed items hide it.
            if (hero.weapon.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").gameObject.SetActive(true);
                // Only the weapon socket looks at AttachedSkillGem. A non-empty one, when the hero
                // has no passive skill gem, shows the active gem icon.
                if (hero.weapon.AttachedSkillGem != string.Empty && !hero.HasPassiveSkillGem())
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/ActiveSkillGem");
                }
                else if(hero.weapon.AttachedSkillGem != string.Empty && !hero.HasPassiveSkillGem())
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/PassiveSkillGem");
                }
                else if(hero.weapon.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.weapon.gemstone.Family, hero.weapon.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            // An empty slot clears its text and turns its image fully transparent; the old sprite
            // stays assigned but cannot be seen.
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Weapon").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        if (hero.shield != null)
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.Find("Text").transform.GetComponent<Text>().text = hero.shield.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.Find("Text").transform.GetComponent<Text>().color = hero.shield.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.GetComponent<Image>().sprite = hero.shield.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.GetComponent<Image>().color = hero.shield.SpriteColor();
            // The other slots choose their socket icon the same way but only check for a gemstone.
            if (hero.shield.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield/Socket").gameObject.SetActive(true);
                if (hero.shield.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.shield.gemstone.Family, hero.shield.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Shield").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        if (hero.armor != null)
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.Find("Text").transform.GetComponent<Text>().text = hero.armor.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.Find("Text").transform.GetComponent<Text>().color = hero.armor.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.GetComponent<Image>().sprite = hero.armor.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.GetComponent<Image>().color = hero.armor.SpriteColor();
            if (hero.armor.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour/Socket").gameObject.SetActive(true);
                if (hero.armor.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.armor.gemstone.Family, hero.armor.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Armour").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        if (hero.boots != null)
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.Find("Text").transform.GetComponent<Text>().text = hero.boots.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.Find("Text").transform.GetComponent<Text>().color = hero.boots.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.GetComponent<Image>().sprite = hero.boots.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.GetComponent<Image>().color = hero.boots.SpriteColor();
            if (hero.boots.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots/Socket").gameObject.SetActive(true);
                if (hero.boots.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.boots.gemstone.Family, hero.boots.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Boots").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        if (hero.helmet != null)
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.Find("Text").transform.GetComponent<Text>().text = hero.helmet.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.Find("Text").transform.GetComponent<Text>().color = hero.helmet.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.GetComponent<Image>().sprite = hero.helmet.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.GetComponent<Image>().color = hero.helmet.SpriteColor();
            if (hero.helmet.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet/Socket").gameObject.SetActive(true);
                if (hero.helmet.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.helmet.gemstone.Family, hero.helmet.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Helmet").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        if (hero.accessory != null)
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.Find("Text").transform.GetComponent<Text>().text = hero.accessory.Name();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.Find("Text").transform.GetComponent<Text>().color = hero.accessory.TextColor();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.GetComponent<Image>().sprite = hero.accessory.Image();
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.GetComponent<Image>().color = hero.accessory.SpriteColor();
            if (hero.accessory.IsSocketed())
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory/Socket").gameObject.SetActive(true);
                if (hero.accessory.gemstone != null)
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory/Socket").transform.GetComponent<Image>().sprite = Gemstone.Image(hero.accessory.gemstone.Family, hero.accessory.gemstone.Quality);
                }
                else
                {
                    gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory/Socket").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dimension 6 9 Patch 6x6");
                }
            }
            else
            {
                gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory/Socket").gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.Find("Text").transform.GetComponent<Text>().text = string.Empty;
            gameObject.transform.Find("Frame").transform.Find("EquipmentPanel/Accessory").transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        // The gem skill row is shown only when a skill gem is equipped; it displays the gem's
        // suffix and switches to the active gem icon for active skills.
        if (hero.skillgem != null)
        {
            transform.Find("Frame").transform.Find("SkillsPanel").transform.Find("GemSkill").gameObject.SetActive(true);
            gameObject.transform.Find("Frame").transform.Find("SkillsPanel/GemSkill/txtSkillGem").transform.GetComponent<Text>().text = h.skillgem._suffix;
            if(hero.GemSkill.isActiveSkill())
            {
                gameObject.transform.Find("Frame").transform.Find("SkillsPanel/GemSkill/SkillGem").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/ActiveSkillGem");
            }
        }
        else
        {
            transform.Find("Frame").transform.Find("SkillsPanel").transform.Find("GemSkill").gameObject.SetActive(false);

        }

        // Training heroes get the same button changes here as in Start, so a refreshed panel keeps
        // them.
        if (inTraining)
        {
            transform.Find("Frame").Find("TrainButton").transform.Find("Text").transform.GetComponent<Text>().text = "Finish Training";
            transform.Find("Frame").Find("RecruitButton").gameObject.SetActive(false);
            transform.Find("Frame").Find("OneTimeHireButton").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the two-second ClickAI cooldown. The timer stops once it reaches 2, until ClickAI
    /// resets it.
    /// </summary>
    void Update()
    {
        if(secondsSinceAiClicked < 2)
        {
            secondsSinceAiClicked += Time.deltaTime;
            if(secondsSinceAiClicked >= 2)
            {
                aiclicked = false;
            }
        }
    }

    /// <summary>
    /// Toggles the hero in or out of training, refreshes the building's beds, saves and closes.
    /// </summary>
    public void ClickTrain()
    {
        if (clicked) { return; }

        // While the FASTER_STRONGER timeline is active, training is refused.
        if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_FASTER_STRONGER))
        {
            TextScript.ShowTempLabel("The Training Grounds are currently closed.", 1.5f);
            return;
        }

        if (!inTraining)
        {
            // The hero goes into training slot 1 if it is free, otherwise slot 2. Start only shows
            // the button when at least one slot is free.
            if(TrainingScript.hero1 == null)
            {
                TrainingScript.SetHero(h, 1);
            }
            else
            {
                TrainingScript.SetHero(h, 2);
            }
            if (PrimaryData.HeroList().Contains(h))
            {

                // A hero in training cannot stay in the party, so every slot holding it is
                // cleared.
                if (h == PrimaryData.hero1)
                {
                    PrimaryData.hero1 = null;
                }
                if (h == PrimaryData.hero2)
                {
                    PrimaryData.hero2 = null;
                }
                if (h == PrimaryData.hero3)
                {
                    PrimaryData.hero3 = null;
                }
                if (h == PrimaryData.hero4)
                {
                    PrimaryData.hero4 = null;
                }


                TownScript.SetHeros();
            }

            // The message depends on whether both training slots are now filled; with one slot
            // filled the player is reminded to add a partner.
            if(TrainingScript.hero2 == null || TrainingScript.hero1 == null)
            {
                TextScript.ShowTempLabel("Make sure to add a second character, in order to start training!", 2.5f);
            }
            else
            {
                TextScript.ShowTempLabel(h.characterName + " has been sent to train!", 2f);
            }
        }
        else
        {
            // A hero already training is taken out through TrainingScript.
            TrainingScript.RemoveHero(h);
        }

        // The building's beds are refreshed whenever the panel came from a building; every branch
        // makes the same SetBeds call.
        if (tavernBuildingObject != null)
        {
            if (inForest)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
            }
            else if (inGraveyard)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
            }
            else if (inFactory)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
            }
            else if(inNest)
            {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
            }
			else if(inMagic)
			{
				tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
			}
            else {
                tavernBuildingObject.transform.GetComponent<RecruitmentBuildingScript>().SetBeds();
            }
        }

        SaveData s = new SaveData();
        s.Save();
        ClickClose();
    }

    /// <summary>
    /// Builds a star's label from the rank's stat and multiplier. Known stat names are shortened to
    /// three letters, unknown names are kept as they are, and the bonus is shown as 1 plus the
    /// stored value. For example, Rank1Stat "Agility" with a Rank1Bonus of 0.5 gives "AGI", a line
    /// break and "x1.5". A rank number outside 1 to 3 gives an empty stat and "x0".
    /// </summary>
    string rankText(int ranknum)
    {
        string stat = string.Empty;
        float bonus = 0;
        switch(ranknum)
        {
            case (1):
                stat = h.Rank1Stat;
                bonus = 1 + h.Rank1Bonus;
                break;
            case (2):
                stat = h.Rank2Stat;
                bonus = 1 + h.Rank2Bonus;
                break;
            case (3):
                stat = h.Rank3Stat;
                bonus = 1 + h.Rank3Bonus;
                break;
        }

        switch(stat)
        {
            case ("Strength"):
                stat = "STR";
                break;
            case ("Vitality"):
                stat = "VIT";
                break;
            case ("Agility"):
                stat = "AGI";
                break;
            case ("Luck"):
                stat = "LUC";
                break;
            case ("Charm"):
                stat = "CHA";
                break;
            case ("Spirit"):
                stat = "SPI";
                break;
            case ("Intelligence"):
                stat = "INT";
                break;
        }

        return stat + "\nx" + bonus;
    }
}
