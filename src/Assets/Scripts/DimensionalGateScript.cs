/*
 * Runs a Unity gate window with four pages cycled by left and right buttons: hero unlock, skill
 * gems, item imbuing and orb respec. It also has buttons that spawn a confirmation window to warp
 * to the next dimension or return to an earlier one. The confirmation window uses this same
 * script, and the spawning window sets its targetDimension. ClickYesYes on that window does the
 * warp itself: it banks pending tokens, resets gold, buildings, recruits and progress flags, moves
 * eternal items and detached gems into storage, re-homes the kept party heroes, saves and reloads
 * scene 1. Shared game state lives in static fields of other scripts, while the static clicked
 * flag makes each window's Close run once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing.Extension;

public class DimensionalGateScript : MonoBehaviour {

	/// <summary>
	/// Static, so one flag serves every instance: Start sets it false and the first Close sets it
	/// true, so later Close calls on any instance do nothing until another window's Start runs.
	/// </summary>
	public static bool clicked = false;
	/// <summary>
	/// Set by SetRespecPanel only when at least one of the four statue levels is 1 or more; both
	/// respec buttons do nothing while it is false, and ResetOrbs clears it again.
	/// </summary>
	bool respecEnabled;
	/// <summary>
	/// Page number in the range 1..4: 1 character, 2 skill gems, 3 item imbue, 4 respec; Start sets
	/// it to 2 each time a window opens.
	/// </summary>
	int index = 2;
	/// <summary>
	/// One-based dimension to warp to, read by ClickYesYes, which stores targetDimension - 1 in
	/// timesDimensionWarped; the current dimension is therefore timesDimensionWarped + 1.
	/// </summary>
	public int targetDimension = 1;

    public void ClickRight()
    {
        index++;
        // Wraps forward, so pressing right on page 4 shows page 1.
        if (index > 4)
            index = 1;
        SetPanel();
    }

    public void ClickLeft()
    {
        index--;
        // Wraps backward, so pressing left on page 1 shows page 4.
        if (index < 1)
            index = 4;
        SetPanel();
    }

    /// <summary>
    /// Refunds every level of the four orb statues; for each statue the loop counter only fixes the
    /// number of passes, and each pass lowers the level by one and then adds that statue's OrbCost.
    /// A statue at level 3 gets three passes, three OrbCost additions and ends at 0; afterwards the
    /// resource text is refreshed and the window closes.
    /// </summary>
    void ResetOrbs()
    {
        for (int i = PrimaryData.StatueLevelSkip - 1; i >= 0; i--)
        {
            PrimaryData.StatueLevelSkip--;
            PrimaryData.DimensionOrbs += TempleTimeScript.OrbCost("Preemption");
        }
        for (int i = PrimaryData.StatueLevelTimelinePicker - 1; i >= 0; i--)
        {
            PrimaryData.StatueLevelTimelinePicker--;
            PrimaryData.DimensionOrbs += TempleTimeScript.OrbCost("Worlds");
        }
        for (int i = PrimaryData.StatueLevelTreasureFind - 1; i >= 0; i--)
        {
            PrimaryData.StatueLevelTreasureFind--;
            PrimaryData.DimensionOrbs += TempleTimeScript.OrbCost("Treasure");
        }
        for (int i = PrimaryData.StatueLevelHeroKeeper - 1; i >= 0; i--)
        {
            PrimaryData.StatueLevelHeroKeeper--;
            PrimaryData.DimensionOrbs += TempleTimeScript.OrbCost("Reincarnation");
        }
        TownScript.SetResourceTextGlobal();
        TextScript.ShowTempLabel("Dimension Orbs have been returned!", 2f);
        respecEnabled = false;
        Close();
    }

    public void ClickRespecAT()
    {
        if (!respecEnabled)
            return;
        // The token price grows with each paid respec: (1 + TimesRespeced) * 100, so the first
        // costs 100, the second 200, the third 300.
        if (PrimaryData._ascensionTokens < (1 + PrimaryData.TimesRespeced) * 100)
        {
            TextScript.ShowTempLabel("Not enough tokens!", 1f);
            return;
        }
        PrimaryData._ascensionTokens -= (1 + PrimaryData.TimesRespeced) * 100;
        // The counter is raised before the refund, so the next respec price shown by
        // SetRespecPanel is already the higher one.
        PrimaryData.TimesRespeced++;
        ResetOrbs();
    }

    public void ClickRespecGems()
    {
        if (!respecEnabled)
            return;
        // Gem respec has a flat price of 500 and, unlike the token path, does not raise
        // TimesRespeced.
        if (!PrimaryData._gems.IsGreaterThanOrEqualTo(500d))
        {
            TextScript.ShowTempLabel("Not enough gems!", 1f);
            return;
        }
        PrimaryData._gems.SubtractNumber(500d);
        ResetOrbs();
    }

    /// <summary>
    /// Writes the button captions on the respec page; with all four statue levels below 1 both
    /// buttons read "No Orbs Spent!" and respec stays disabled.
    /// </summary>
    void SetRespecPanel()
    {
        if (PrimaryData.StatueLevelSkip < 1 && PrimaryData.StatueLevelHeroKeeper < 1
            && PrimaryData.StatueLevelTimelinePicker < 1 && PrimaryData.StatueLevelTreasureFind < 1)
        {
            respecEnabled = false;
            transform.Find("SubFrame").transform.Find("RespecPanel").transform.Find("RespecOrbs").transform.Find("Text").transform.GetComponent<Text>().text = "No Orbs Spent!";
            transform.Find("SubFrame").transform.Find("RespecPanel").transform.Find("RespecGems").transform.Find("Text").transform.GetComponent<Text>().text = "No Orbs Spent!";
            return;
        }
        respecEnabled = true;
        // The token caption uses the same (1 + TimesRespeced) * 100 formula that ClickRespecAT
        // charges, so the shown and charged prices agree.
        transform.Find("SubFrame").transform.Find("RespecPanel").transform.Find("RespecOrbs").transform.Find("Text").transform.GetComponent<Text>().text = "Reset Orbs\n" + ((1 + PrimaryData.TimesRespeced) * 100) + " AT";
        transform.Find("SubFrame").transform.Find("RespecPanel").transform.Find("RespecGems").transform.Find("Text").transform.GetComponent<Text>().text = "Reset Orbs\n500 Gems";
    }

    void SetPanel()
    {
        // Exactly one of the four SubFrame pages is active for index 1..4; any other index leaves
        // the pages unchanged.
        if (index == 1)
        {
            transform.Find("SubFrame").transform.Find("CharacterPanel").gameObject.SetActive(true);
            transform.Find("SubFrame").transform.Find("SkillGemPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("ItemImbuePanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("RespecPanel").gameObject.SetActive(false);
        }
        if (index == 2)
        {
            transform.Find("SubFrame").transform.Find("CharacterPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("SkillGemPanel").gameObject.SetActive(true);
            transform.Find("SubFrame").transform.Find("ItemImbuePanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("RespecPanel").gameObject.SetActive(false);

            // Pages 2, 3 and 4 rebuild their contents each time they are shown, so they reflect
            // current inventory, unlocked classes and statue levels; page 1 is only toggled.
            SetSkillGemPanel();
        }
        if (index == 3)
        {
            transform.Find("SubFrame").transform.Find("CharacterPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("SkillGemPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("ItemImbuePanel").gameObject.SetActive(true);
            transform.Find("SubFrame").transform.Find("RespecPanel").gameObject.SetActive(false);
            SetImbuePanel();
        }
        if (index == 4)
        {
            transform.Find("SubFrame").transform.Find("CharacterPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("SkillGemPanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("ItemImbuePanel").gameObject.SetActive(false);
            transform.Find("SubFrame").transform.Find("RespecPanel").gameObject.SetActive(true);
            SetRespecPanel();
        }
    }

    /// <summary>
    /// Unlocks hero class 18 for 10 ascension tokens; all checks run before tokens are taken, so a
    /// refusal costs nothing.
    /// </summary>
    public void ClickBuyWizard()
    {
        // A second purchase is ignored once class 18 is in the unlocked list.
        if (PrimaryData.unlockedHeroClasses.Contains(18))
            return;
        if (PrimaryData._ascensionTokens < 10)
        {
            TextScript.ShowTempLabel("Not enough Ascension Tokens!", 1.25f);
            return;
        }
        // The new hero goes to the tavern list, so a free tavern bed (MaxBeds(1)) is required
        // before any tokens are spent.
        if (RecruitmentBuildingScript.TavernHeroes.Count >= RecruitmentBuildingScript.MaxBeds(1))
        {
            TextScript.ShowTempLabel("You should make sure the Wizard has a bed at the tavern, first!", 2f);
            return;
        }
        PrimaryData._ascensionTokens -= 10;
        HeroData wizard = new HeroData();
        wizard.SetClass(18, false);
        wizard.CalculateStats();
        // The class and its level 1 entry are added in the same step, with the level appended to
        // unlockedHeroLevels alongside the class.
        PrimaryData.unlockedHeroClasses.Add(18);
        PrimaryData.unlockedHeroLevels.Add(1);
        AccoladesScript.AchievementCheck(10);
        AccoladesScript.AchievementCheck(40);
        RecruitmentBuildingScript.TavernHeroes.Add(wizard);
        TextScript.ShowText("Dimensional Wizard Unlocked!", "Congratulations!  You've unlocked the Wizard of Dimension!  Unlike most Heroes, this character's passive skill is in effect, even while not in the party!  Check his details for more information.");
        TownScript.SetResourceTextGlobal();
        Close();
    }

    public void Close()
    {
        if (!clicked)
        {
            clicked = true;
            // The Animator plays its Close trigger, and Destroy waits one second so the animation
            // can finish; code later in the same call can still read this window's children.
            transform.gameObject.GetComponent<Animator>().SetTrigger("Close");
            Destroy(gameObject, 1f);
            TownScript.objectClicked = false;
        }
    }

    public static void GlobalClose()
    {
        // Requires an open window whose object is named DimensionPrefab(Clone); with none, Find
        // returns null and the GetComponent call throws.
        GameObject.Find("DimensionPrefab(Clone)").transform.GetComponent<DimensionalGateScript>().Close();
        TownScript.objectClicked = false;
    }

    public void ClickYes()
    {
        // Pending tokens stand for the current dimension being conquered; with none, only a
        // message is shown.
        if (PrimaryData._ascensionTokensPending >= 1)
        {
            Close();
            GameObject newFrame = (GameObject)Instantiate(Resources.Load("DimensionConfirmPrefab"));
            newFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
            // Targets the next dimension: timesDimensionWarped + 2. For example, 0 warps gives
            // target 2.
            newFrame.transform.GetComponent<DimensionalGateScript>().targetDimension = (int)PrimaryData.timesDimensionWarped + 2;
        }
        else
        {
            TextScript.ShowTempLabel("You must have conquered this Dimension's villains to activate the Gate!", 3f);
        }
    }

    public void ClickRevert()
    {
        // Dropdown options are "1".."highestDimension", built in Start, so value v means dimension
        // v + 1, and a value equal to timesDimensionWarped is the current dimension. For example,
        // in dimension 3 (timesDimensionWarped 2), picking "3" gives value 2 and is refused, while
        // picking "1" gives value 0 and target 1.
        if (PrimaryData.timesDimensionWarped == transform.Find("SubFrame").transform.Find("RevertButton").transform.Find("Dropdown").transform.GetComponent<Dropdown>().value)
        {
            TextScript.ShowTempLabel("What - are you crazy?!", 2f);
            return;
        }
        if (PrimaryData.highestDimension >= 2)
        {
            // Close only schedules destruction, so the dropdown is still readable on the following
            // lines.
            Close();
            GameObject newFrame = (GameObject)Instantiate(Resources.Load("DimensionConfirmPrefab"));
            newFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
            newFrame.transform.GetComponent<DimensionalGateScript>().targetDimension = transform.Find("SubFrame").transform.Find("RevertButton").transform.Find("Dropdown").transform. GetComponent<Dropdown>().value + 1;
            string body = string.Empty;
            body += "You are returning to a previously visited dimension.  You will retain all that you " +
                "would normally retain by executing a Time Warp.\n\nAre you ready to step into the Gate???";
            // Replaces the confirmation window's default text, shown in yellow, with a message
            // about returning to a visited dimension.
            newFrame.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text = body;
            newFrame.transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().color = Color.yellow;
        }
        else
        {
            TextScript.ShowTempLabel("You must be beyond the first dimension!", 3f);
        }
    }

    /// <summary>
    /// Lists equipment that can still be imbued: inventory items that are not imbued and not skill
    /// gems, consumables, tablets or gemstones.
    /// </summary>
    public void SetImbuePanel()
    {
        Transform newContent = transform.Find("SubFrame").transform.Find("ItemImbuePanel").transform.Find("Scroll View").transform.Find("Grid1").transform;
        Transform newContent2 = transform.Find("SubFrame").transform.Find("ItemImbuePanel").transform.Find("Scroll View2").transform.Find("Grid1").transform;
        // Old entries are removed by name; Unity destroys them at the end of the frame, so
        // destroying while iterating the children does not disturb the loop.
        foreach (Transform child in newContent)
            if (child.name.Contains("ListItemPrefab"))
                Destroy(child.gameObject);

        foreach (Transform child in newContent2)
            if (child.name.Contains("ListItemPrefab"))
                Destroy(child.gameObject);


        bool toggle = false;
        foreach (Item item in InventoryScript.inventory)
        {
            if (item.Imbued == false && item.type != Item.SKILL_GEM && item.type != Item.CONSUMABLE && item.type != Item.TABLET && item.type != Item.GEMSTONE)
            {
                // Items alternate between the two grids: the 1st, 3rd and 5th go to the first
                // scroll view, the 2nd, 4th and 6th to the second.
                toggle = !toggle;
                Transform newTrans = newContent;
                if (!toggle)
                    newTrans = newContent2;
                GameObject newListItem = (GameObject)Instantiate(ItemListScript.ListItemObject());
               newListItem.transform.SetParent(newTrans, false);
                newListItem.transform.GetComponent<ListItemScript>().SetItem(item, 7);

                newListItem.transform.Find("Text").transform.GetComponent<TextMeshProUGUI>().text = item.ListFormattedName();
                newListItem.transform.Find("Image").transform.GetComponent<Image>().sprite = (item.Image());
                newListItem.transform.Find("Image").transform.GetComponent<Image>().color = (item.SpriteColor());
            }
        }
    }
    /// <summary>
    /// Rebuilds the skill gem page with one character prefab per unlocked hero class, in list
    /// order, after removing the old ones.
    /// </summary>
    public void SetSkillGemPanel()
    {
        Transform newContent = transform.Find("SubFrame").transform.Find("SkillGemPanel").transform.Find("Scroll View").transform.Find("Grid").transform;
        foreach (Transform child in newContent)
            if (child.name.Contains("SkillGemCharacterPrefab"))
                Destroy(child.gameObject);

        foreach (int i in PrimaryData.unlockedHeroClasses)
        {
            GameObject newStatPrefab = (GameObject)Instantiate(Resources.Load("SkillGemCharacterPrefab"));
            newStatPrefab.transform.SetParent(newContent, false);
            newStatPrefab.transform.GetComponent<SkillGemCharacterPrefabScript>().SetCharacter(i);
        }
    }

    public void ClickYesYes()
    {
        // Entering a dimension at or beyond the highest reached needs dwBossBeaten; otherwise
        // story 13 is shown and nothing is reset. This also holds when reverting to exactly
        // highestDimension before that boss is beaten.
        if (!PrimaryData.dwBossBeaten && targetDimension >= PrimaryData.highestDimension)
        {
            //first time doing this dimension
            GameObject newFrame = (GameObject)Instantiate(Resources.Load("NewStoryPrefab"));
            newFrame.transform.SetParent(GameObject.Find("Canvas").transform, false);
            newFrame.transform.GetComponent<StoryScript>().InitText(13);
            return;
        }
        // Clearing the boss story flags lets every boss story play again in the new dimension.
        StoryScript.Boss5StoryShown = false;
        StoryScript.Boss4StoryShown = false;
        StoryScript.Boss3StoryShown = false;
        StoryScript.Boss2StoryShown = false;
        StoryScript.Boss1StoryShown = false;
        StoryScript.Boss6StoryShown = false;
        StoryScript.Boss7StoryShown = false;
        StoryScript.DimensionWizardBossShown = false;
        bool notFirst = true;
        // notFirst becomes false only when the target is a new highest dimension, and it decides
        // both the gold amount and the Eternal Time bonus below.
        if (targetDimension > PrimaryData.highestDimension)
        {
            notFirst = false;
            PrimaryData.highestDimension = targetDimension;
        }
        // Recorded only when the new dimension number is lower than the current one
        // (targetDimension - 1 below timesDimensionWarped).
        if (targetDimension - 1 < PrimaryData.timesDimensionWarped)
            TownScript.wentDownDimension = true;
        PrimaryData.timesDimensionWarped = targetDimension - 1;
        if (notFirst)
            PrimaryData._gold = new IdleNumber(100d + TempleTimeScript.StatueStartingGold(PrimaryData.StatueLevelStartingGold) / 5d);
        else
            PrimaryData._gold = new IdleNumber(500d + TempleTimeScript.StatueStartingGold(PrimaryData.StatueLevelStartingGold));
         // Pending tokens are banked to the spendable balance and then cleared.
         PrimaryData._ascensionTokens += PrimaryData._ascensionTokensPending;
        PrimaryData._ascensionTokensPending = 0;
        PrimaryData.dimensionBeaten = false;

        BuilderScript.AccessoryShopLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.WeaponShopLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.ArmorShopLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.PotionShopLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.StableLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.BlacksmithLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.EnchanterLevel = PrimaryData.StatueLevelConstruction;
        BuilderScript.JewelerLevel = PrimaryData.StatueLevelConstruction;
        // Manasmith starts at StatueLevelConstruction / 2 and is then set to 1 for any level above
        // 1, so levels 0 and 1 give 0 and every level from 2 gives 1.
        BuilderScript.ManasmithLevel = PrimaryData.StatueLevelConstruction / 2;
        if (PrimaryData.StatueLevelConstruction > 1)
            BuilderScript.ManasmithLevel = 1;
        // Alchemist is 1 only when the construction statue level is above 2, otherwise 0.
        if (PrimaryData.StatueLevelConstruction > 2)
            BuilderScript.AlchemistLevel = 1;
         else
            BuilderScript.AlchemistLevel = 0;
        BuilderScript.TrainingLevel = PrimaryData.StatueLevelConstruction;
        // The shop countdowns are zeroed.
        ShopScript.secondsToAccessoryShopUpdate = 0;
        ShopScript.secondsToArmorShopUpdate = 0;
        ShopScript.secondsToPotionShopUpdate = 0;
        ShopScript.secondsToWeaponShopUpdate = 0;
        List<Item> newStorage = new List<Item>();
        List<HeroData> permHeroes = new List<HeroData>();
        // With the HeroKeeper statue at 1 or more, the four party slots are kept; empty slots add
        // null entries, which the re-homing loop below skips.
        if (PrimaryData.StatueLevelHeroKeeper > 0)
        {
            permHeroes.Add(PrimaryData.hero1);
            permHeroes.Add(PrimaryData.hero2);
            permHeroes.Add(PrimaryData.hero3);
            permHeroes.Add(PrimaryData.hero4);
        }
        // Every hero not kept loses their gear. A skill gem on the weapon becomes a stand-alone
        // item of type 1000, every gemstone is removed through RebirthScript.RemoveGemstone, and
        // only eternal equipment goes on to storage.
        foreach (HeroData hero in PrimaryData.AllHeroesList())
            if (!permHeroes.Contains(hero))
            {
                if (hero.weapon != null && hero.weapon.AttachedSkillGem != string.Empty)
                {
                    Item skillGem = new Item("Active Skill Gem", string.Empty, hero.weapon.AttachedSkillGem, Color.white, 1000, 0, 1);
                    newStorage.Add(skillGem);
                    hero.weapon.AttachedSkillGem = string.Empty;
                }
                foreach(Item item in hero.AllEquipment())
                    RebirthScript.RemoveGemstone(item);
                foreach (Item item in hero.AllEquipment())
                    if (item.isEternal())
                        newStorage.Add(item);
            }
        // For each inventory item, an attached skill gem is split off into its own item; only when
        // there is none is a socketed gemstone turned into a type 1001 item with the same family
        // and quality. Loose gemstone items are left as they are.
        for (int i = 0; i < InventoryScript.inventory.Count; i++)
            if (InventoryScript.inventory[i].AttachedSkillGem != string.Empty)
            {
                Item skillGem = new Item("Active Skill Gem", string.Empty, InventoryScript.inventory[i].AttachedSkillGem, Color.white, 1000, 0, 1);
                newStorage.Add(skillGem);
                InventoryScript.inventory[i].AttachedSkillGem = string.Empty;
            }
            else if (InventoryScript.inventory[i].gemstone != null && InventoryScript.inventory[i].type != Item.GEMSTONE)
            {
                Item gemStone = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, InventoryScript.inventory[i].gemstone.Family,
                    InventoryScript.inventory[i].gemstone.Quality);
                newStorage.Add(gemStone);
                InventoryScript.inventory[i].gemstone = null;
            }
        // Same extraction for items already in storage.
        for (int i = 0; i < StorageScript.inventory.Count; i++)
            if (StorageScript.inventory[i].AttachedSkillGem != string.Empty)
            {
                Item skillGem = new Item("Active Skill Gem", string.Empty, StorageScript.inventory[i].AttachedSkillGem, Color.white, 1000, 0, 1);
                newStorage.Add(skillGem);
                StorageScript.inventory[i].AttachedSkillGem = string.Empty;
            }
            else if (StorageScript.inventory[i].gemstone != null && StorageScript.inventory[i].type != Item.GEMSTONE)
            {
                Item gemStone = new Item("Gem Stone", string.Empty, string.Empty, Color.white, 1001, StorageScript.inventory[i].gemstone.Family,
                    StorageScript.inventory[i].gemstone.Quality);
                newStorage.Add(gemStone);
                StorageScript.inventory[i].gemstone = null;
            }

        // Only eternal inventory and storage items survive; they are added after their gems were
        // split off above, so the gems are not also carried inside them.
        foreach (Item item in InventoryScript.inventory)
            if (item.isEternal())
                newStorage.Add(item);
        foreach (Item item in StorageScript.inventory)
            if (item.isEternal())
                newStorage.Add(item);
        // Every kept item gets location 2. On entering a new dimension, items with prefix
        // "Eternal" and suffix "Time" also gain a bonus level and recompute their values.
        foreach (Item item in newStorage)
        {
            item.location = 2;
            if (!notFirst && item._prefix == "Eternal" && item._suffix == "Time")
            {
                item.bonusLevel++;
                item.SetEquipmentValues();
            }
        }

        // Recruit lists start empty, visiting groups are cleared and recruit timers are zeroed.
        RecruitmentBuildingScript.TavernHeroes = new List<HeroData>();
        RecruitmentBuildingScript.GraveyardHeroes = new List<HeroData>();
        RecruitmentBuildingScript.FactoryHeroes = new List<HeroData>();
        RecruitmentBuildingScript.ForestHeroes = new List<HeroData>();
        RecruitmentBuildingScript.NestHeroes = new List<HeroData>();
        RecruitmentBuildingScript.MagicHeroes = new List<HeroData>();
        RecruitmentBuildingScript.visitingTavernHeroes = null;
        RecruitmentBuildingScript.visitingForestHeroes = null;
        RecruitmentBuildingScript.visitingGraveyardHeroes = null;
        RecruitmentBuildingScript.visitingFactoryHeroes = null;
        RecruitmentBuildingScript.visitingNestHeroes = null;
        RecruitmentBuildingScript.visitingMagicHeroes = null;
        RecruitmentBuildingScript.secondsToNewFactoryHeroes = 0;
        RecruitmentBuildingScript.secondsToNewForestHeroes = 0;
        RecruitmentBuildingScript.secondsToNewGraveyardHeroes = 0;
        RecruitmentBuildingScript.secondsToNewNestHeroes = 0;
        RecruitmentBuildingScript.secondsToNewTavernHeroes = 0;
        RecruitmentBuildingScript.secondsToNewMagicHeroes = 0;

        // The new storage replaces the old one and the inventory starts empty.
        StorageScript.inventory = newStorage;
        InventoryScript.inventory = new List<Item>();
        for (int i = 0; i < StorageScript.inventory.Count; i++)
        {
            // Tablets move from storage back to the inventory; RemoveAt shifts later items down
            // one place, so i-- makes the next pass look at the item that moved into this slot.
            if (StorageScript.inventory[i].type == Item.TABLET)
            {
                InventoryScript.AddItem(StorageScript.inventory[i], false);
                StorageScript.inventory.RemoveAt(i);
                i--;
            }
            // Moving stops once the inventory reaches maxInventorySize; remaining tablets stay in
            // storage.
            if (InventoryScript.inventory.Count >= InventoryScript.maxInventorySize)
                break;
        }

        // Building upgrades reset to 1 before heroes are re-homed, so the bed checks below compare
        // against level-1 capacity.
        RecruitmentBuildingScript.TavernBedQuantityLevel = 1;
        RecruitmentBuildingScript.TavernDrinkLevel = 1;
        RecruitmentBuildingScript.TavernFoodLevel = 1;
        RecruitmentBuildingScript.TavernStoolLevel = 1;
        RecruitmentBuildingScript.ForestBedQuantityLevel = 1;
        RecruitmentBuildingScript.ForestDrinkLevel = 1;
        RecruitmentBuildingScript.ForestFoodLevel = 1;
        RecruitmentBuildingScript.ForestStoolLevel = 1;
        RecruitmentBuildingScript.GraveyardBedQuantityLevel = 1;
        RecruitmentBuildingScript.GraveyardDrinkLevel = 1;
        RecruitmentBuildingScript.GraveyardFoodLevel = 1;
        RecruitmentBuildingScript.GraveyardStoolLevel = 1;
        RecruitmentBuildingScript.FactoryBedQuantityLevel = 1;
        RecruitmentBuildingScript.FactoryDrinkLevel = 1;
        RecruitmentBuildingScript.FactoryFoodLevel = 1;
        RecruitmentBuildingScript.FactoryStoolLevel = 1;
        RecruitmentBuildingScript.NestBedQuantityLevel = 1;
        RecruitmentBuildingScript.NestDrinkLevel = 1;
        RecruitmentBuildingScript.NestFoodLevel = 1;
        RecruitmentBuildingScript.NestStoolLevel = 1;
        RecruitmentBuildingScript.MagicBedQuantityLevel = 1;
        RecruitmentBuildingScript.MagicDrinkLevel = 1;
        RecruitmentBuildingScript.MagicFoodLevel = 1;
        RecruitmentBuildingScript.MagicStoolLevel = 1;

        PrimaryData.forestSubBossBeaten = false;
        PrimaryData.forestSubBossBeaten2 = false;
        PrimaryData.graveyardSubBossBeaten = false;
        PrimaryData.graveyardSubBossBeaten2 = false;
        PrimaryData.factorySubBossBeaten = false;
        PrimaryData.factorySubBossBeaten2 = false;
        PrimaryData.mushroomSubBossBeaten = false;
        PrimaryData.mushroomSubBossBeaten2 = false;
        PrimaryData.volcanoSubBossBeaten = false;
        PrimaryData.volcanoSubBossBeaten2 = false;
        PrimaryData.lakeBossBeaten = false;
        PrimaryData.lakeSubBossBeaten = false;
        PrimaryData.lakeSubBossBeaten2 = false;
        // dwBossBeaten is cleared, so the next new dimension again requires beating that boss
        // first (see the check at the top).
        PrimaryData.dwBossBeaten = false;

        PrimaryData.highestForestLevel = 1;
        PrimaryData.highestGraveyardLevel = 1;
        PrimaryData.highestFactoryLevel = 1;
        PrimaryData.highestMushroomLevel = 1;
        PrimaryData.highestVolcanoLevel = 1;
        PrimaryData.highestDragonLevel = 1;
        PrimaryData.highestCastleLevel = 1;
        PrimaryData.highestLakeLevel = 1;
        PrimaryData.highestSpaceLevel = 1;
        // The party and both training slots are emptied; kept heroes are seated again by SetHero
        // below.
        PrimaryData.hero1 = null;
        PrimaryData.hero2 = null;
        PrimaryData.hero3 = null;
        PrimaryData.hero4 = null;
        TownScript.justDimensionWarped = true;
        AlternateTimeline.currentTimelineA = -1;
        AlternateTimeline.currentTimelineB = -1;
        AlternateTimeline.timelineA = null;
        AlternateTimeline.timelineB = null;
        TrainingScript.hero1 = null;
        TrainingScript.hero2 = null;
        // k counts only non-null kept heroes, so they fill party slots 1, 2, 3 and so on without
        // gaps.
        int k = 0;
        foreach (HeroData hero in permHeroes)
            if (hero != null)
            {
                // ClassType picks the building: 1 tavern, 2 forest, 3 graveyard, 4 factory, 5
                // nest, 6 magic. If the hero would exceed MaxBeds, that building's bed level is
                // raised once before adding. A class type outside 1..6 joins no list but is still
                // seated in the party.
                if (HeroData.ClassType(hero.classNum) == 1)
                {
                    if (RecruitmentBuildingScript.TavernHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(1))
                        RecruitmentBuildingScript.TavernBedQuantityLevel++;
                    RecruitmentBuildingScript.TavernHeroes.Add(hero);
                }
                else if (HeroData.ClassType(hero.classNum) == 2)
                {
                    if (RecruitmentBuildingScript.ForestHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(2))
                        RecruitmentBuildingScript.ForestBedQuantityLevel++;
                    RecruitmentBuildingScript.ForestHeroes.Add(hero);
                }
                else if (HeroData.ClassType(hero.classNum) == 3)
                {
                    if (RecruitmentBuildingScript.GraveyardHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(3))
                        RecruitmentBuildingScript.GraveyardBedQuantityLevel++;
                    RecruitmentBuildingScript.GraveyardHeroes.Add(hero);
                }
                else if (HeroData.ClassType(hero.classNum) == 4)
                {
                    if (RecruitmentBuildingScript.FactoryHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(4))
                        RecruitmentBuildingScript.FactoryBedQuantityLevel++;
                    RecruitmentBuildingScript.FactoryHeroes.Add(hero);
                }
                else if (HeroData.ClassType(hero.classNum) == 5)
                {
                    if (RecruitmentBuildingScript.NestHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(5))
                        RecruitmentBuildingScript.NestBedQuantityLevel++;
                    RecruitmentBuildingScript.NestHeroes.Add(hero);
                }
                else if (HeroData.ClassType(hero.classNum) == 6)
                {
                    if (RecruitmentBuildingScript.MagicHeroes.Count + 1 > RecruitmentBuildingScript.MaxBeds(6))
                        RecruitmentBuildingScript.MagicBedQuantityLevel++;
                    RecruitmentBuildingScript.MagicHeroes.Add(hero);
                }                                
                k++;
                TownScript.SetHero(hero, k);
            }

        // The save is written before the scene reload.
        new SaveData().Save();
        // The seconds spent in this scene are added to dateTimeAtSceneLoad before loading scene
        // index 1.
        PrimaryData.dateTimeAtSceneLoad = PrimaryData.dateTimeAtSceneLoad.AddSeconds(Time.timeSinceLevelLoad);
        SceneManager.LoadScene(1);
    }

    public void ClickSkillGemHelp()
    {
        string body = "Creates an equippable item from the soul of a recruited character.\n\n";
        body += "Select either the Active or Passive skill of a previously recruited character.  ";
        body += "The resulting Skill Gem will be equippable by any future character, and will grant the ";
        body += "equipped character access to the chosen ability.";
        TextScript.ShowText("Character Status", body);
    }

    public void ClickItemImbueHelp()
    {
        string body = "Imbues a piece of equipment with extraordinary power.\n\n";
        body += "Select a piece of equipment to render it Eternal, to withstand the effects of Time.  In addition, grant the item a bonus to all character statistics.";
        TextScript.ShowText("Character Status", body);
    }

    // Use this for initialization
    void Start () {
		// Opening a window re-arms Close for all instances through the static flag.
		clicked = false;
        // Page setup runs only on objects that have a SubFrame child.
        if (transform.Find("SubFrame") != null)
        {
            // Without pending tokens the warp button reads "Gate Inactive"; ClickYes refuses it
            // anyway.
            if (PrimaryData._ascensionTokensPending <= 0)
                transform.Find("SubFrame").transform.Find("TimeWarpButton").transform.Find("Text").transform.GetComponent<Text>().text = "Gate Inactive";
            // Revert is hidden until the second dimension has been reached. Otherwise the dropdown
            // lists 1..highestDimension, whose zero-based value ClickRevert maps back to a
            // dimension.
            if (PrimaryData.highestDimension < 2)
                transform.Find("SubFrame").transform.Find("RevertButton").gameObject.SetActive(false); 
            else
            {
                Dropdown dropdown = transform.Find("SubFrame").transform.Find("RevertButton").transform.Find("Dropdown").transform.GetComponent<Dropdown>();
                List<string> opts = new List<string>();
                for (int i = 1; i <= PrimaryData.highestDimension; i++)
                    opts.Add(i.ToString());
                dropdown.AddOptions(opts);
            }
            // Class 18 is the hero sold by ClickBuyWizard, so its button caption shows that it is
            // already owned.
            if (PrimaryData.unlockedHeroClasses.Contains(18))
                transform.Find("SubFrame").transform.Find("CharacterPanel").transform.Find("Buy").transform.Find("Text").transform.GetComponent<Text>().text = "Already Unlocked!";
            index = 2;
            SetPanel();
        }
    }
	

	// Update is called once per frame
	void Update () {
		
	}
}
