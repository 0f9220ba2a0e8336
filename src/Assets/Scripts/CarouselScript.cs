/*
 * Drives a tabbed collection browser made of a horizontal scroll strip of entries (enemies, hero
 * classes or equipment) and an info panel. The panel shows details of the entry nearest the scroll
 * position, and how much it reveals depends on the player's progress with that entry. Each tab
 * handler highlights its tab, rebuilds the strip through SetElements, SetElementImages and
 * SetElementSizes, and shows the panel only when the strip has entries. The scroll view's change
 * event feeds ScrollRectListener, which maps the horizontal position to an index into Elements,
 * refreshes the panel when that index changes and reshapes nearby entries. Entry object names
 * carry their lookup key after a four-character "Item" prefix, which SetPanel parses back.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Lives on the carousel window root, and every lookup is a transform.Find path relative to it. The
/// child names used below (the five tabs, MasteryTotalsButton, InfoPanel/...,
/// CarouselPanel/ScrollPanel/Scroll View/Viewport) must therefore exist under this object.
/// </summary>
public class CarouselScript : MonoBehaviour {
	
	/// <summary>
	/// Tab identifiers stored in currentType. SetElements has entry-building branches only for
	/// enemy, hero and equipment, so selecting the modifier or timeline tab leaves the strip empty.
	/// </summary>
	private const int TYPE_ENEMY = 0;
	private const int TYPE_MODIFIER = 1;
	private const int TYPE_EQUIPMENT = 2;
	private const int TYPE_TIMELINES = 3;
	private const int TYPE_HEROES = 4;
	
	/// <summary>
	/// Heroes is the starting tab; Start assigns it again before the first build.
	/// </summary>
	private int currentType = TYPE_HEROES;
	
	/// <summary>
	/// Cached in Start; its onValueChanged event is what keeps the panel in step with scrolling.
	/// </summary>
	private ScrollRect scrollRect;
	/// <summary>
	/// Holds only the real entries, in strip order. The blank padding objects that SetElements
	/// places around them are parented to the viewport but never added here, so indexes into this
	/// list skip them.
	/// </summary>
	private List<Transform> Elements = new List<Transform>();
	/// <summary>
	/// Last normalized horizontal scroll value from the ScrollRect event, 0 at the left end and 1
	/// at the right. CurrentElementIndex and SetElementSizes both read it.
	/// </summary>
	private float currentValue;
	/// <summary>
	/// Index into Elements of the entry the panel shows. ScrollRectListener compares the new
	/// position against it, so the panel is rebuilt only when the selected entry changes.
	/// </summary>
	private int currentIndex;
	private float totalPanelWidth;
	
	/// <summary>
	/// Icon slots filled in Start from the children w1 to w9 and a1 to a12. The array sizes must
	/// match the fixed loop bounds of 9 and 12 used in Start and in every SetPanel branch.
	/// </summary>
	private Image[] WeaponImages = new Image[9];
	private Image[] ArmorImages = new Image[12];
	
	/// <summary>
	/// Shared info-panel labels. Each tab in SetPanel writes its own captions into them, so one
	/// field can mean different things per tab.
	/// </summary>
	private TextMeshProUGUI NameText;
	private TextMeshProUGUI ZoneText; //Base Offense in Equipment
	private TextMeshProUGUI BaseLVLText; //Base Defense in Equipment
	private TextMeshProUGUI AttackText;
	private TextMeshProUGUI ElementText; //CHA
	private TextMeshProUGUI GoldText; //LUK
	private TextMeshProUGUI XPText; //INT
	private TextMeshProUGUI HPText;
	private TextMeshProUGUI AgilityText; //AGI
	private TextMeshProUGUI SpecialText; //SPI
	private TextMeshProUGUI NumDefeatedText;
	private TextMeshProUGUI MasteryText;
	private TextMeshProUGUI MasteryL1Text;
	private TextMeshProUGUI MasteryL2Text;
	private TextMeshProUGUI MasteryL3Text;
	private TextMeshProUGUI MasteryL4Text;
	private TextMeshProUGUI MasteryL5Text;
	private TextMeshProUGUI MasteryL6Text;
	private TextMeshProUGUI MasteryL7Text;
	private TextMeshProUGUI DescriptionText;
	/// <summary>
	/// Header above the mastery lines; Start binds it to the object named NumDefeated (2).
	/// </summary>
	private TextMeshProUGUI MasteryBonusesText;
	/// <summary>
	/// Latches the first close click so that repeated clicks during the closing animation do not
	/// fire it again.
	/// </summary>
	private bool closeClicked;
	
    /// <summary>
    /// The sound plays on every click, but only the first click fires the Close trigger and
    /// schedules destruction one second later, which gives the animation time to run. It then
    /// clears the town's click flag and its new-items list. With that list null, the Add methods
    /// skip the Notice badge check.
    /// </summary>
    public void ClickClose() {
        SoundEffectScript.PlayClose();
        if (closeClicked) { return; }
        closeClicked = true;

        gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
        Destroy(gameObject, 1.0f);

        TownScript.objectClicked = false;
        TownScript.NewCollectionItems = null;
    }

    /// <summary>
    /// Holds a single sprite; none of the methods shown here create it.
    /// </summary>
    private class CarouselElement {
        public Sprite Image;
    }

    /// <summary>
    /// Shows the hero totals button, resets to the first entry and lights the heroes tab by giving
    /// it the light sprite while the other four get the dark one. It then rebuilds the strip.
    /// SetPanel is guarded because it indexes Elements[currentIndex] and cannot run on an empty
    /// list.
    /// </summary>
    public void ClickHeroes () {
	    transform.Find("MasteryTotalsButton").gameObject.SetActive(true);
        currentIndex = 0;
        currentType = TYPE_HEROES;

        transform.Find("EnemiesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ItemsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ModifiersTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("TimelinesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("HeroesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");

        SetElements();
        SetElementImages();
        SetElementSizes();
        if (Elements.Count > 0) {
            SetPanel();
        }
    }

    /// <summary>
    /// Shows each achievement multiplier as a percentage above the base of 1. For example, a
    /// multiplier of 1.25 gives (1.25 - 1) * 100 = 25, displayed as "Strength: +25%", and a
    /// multiplier of exactly 1 shows "+0%".
    /// </summary>
    public void ClickHeroTotals () {
        string output = string.Empty;
        output += "Strength: +" + (AchievementsScript.StrengthMultiplier - 1d) * 100d + "%";
        output += "\nVitality: +" + (AchievementsScript.VitalityMultiplier - 1d) * 100d + "%";
        output += "\nAgility: +" + (AchievementsScript.AgilityMultiplier - 1d) * 100d + "%";
        output += "\nIntelligence: +" + (AchievementsScript.IntelligenceMultiplier - 1d) * 100d + "%";
        output += "\nSpirit: +" + (AchievementsScript.SpiritMultiplier - 1d) * 100d + "%";
        output += "\nCharm: +" + (AchievementsScript.CharmMultiplier - 1d) * 100d + "%";
        output += "\nLuck: +" + (AchievementsScript.LuckMultiplier - 1d) * 100d + "%";
        TextScript.ShowText("Hero Achievement Stat Bonuses", output);
    }
	
	/// <summary>
	/// Follows the same sequence as ClickHeroes with the enemies tab lit, but hides the hero totals
	/// button.
	/// </summary>
	public void ClickEnemies () {
	    transform.Find("MasteryTotalsButton").gameObject.SetActive(false);
        currentIndex = 0;
        currentType = TYPE_ENEMY;

        transform.Find("EnemiesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
        transform.Find("ItemsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ModifiersTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("TimelinesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("HeroesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");

        SetElements();
        SetElementImages();
        SetElementSizes();
        if (Elements.Count > 0) {
            SetPanel();
        }
    }
    /// <summary>
    /// Changes neither the totals button nor currentIndex. SetElements has no branch for this type,
    /// so it only clears the strip. Elements ends up empty, SetPanel is skipped and the info panel
    /// keeps the previous tab's text.
    /// </summary>
    public void ClickModifiers () {
        currentType = TYPE_MODIFIER;

        transform.Find("EnemiesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ItemsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ModifiersTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
        transform.Find("TimelinesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("HeroesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");

        SetElements();
        SetElementImages();
        SetElementSizes();
        if (Elements.Count > 0) {
            SetPanel();
        }
    }
    /// <summary>
    /// Follows the same sequence with the items tab lit, selecting TYPE_EQUIPMENT, whose entries
    /// are built by AddEquipment and described by the equipment branch of SetPanel.
    /// </summary>
    public void ClickItems () {
	    transform.Find("MasteryTotalsButton").gameObject.SetActive(false);
        currentIndex = 0;
        currentType = TYPE_EQUIPMENT;

        transform.Find("EnemiesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ItemsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
        transform.Find("ModifiersTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("TimelinesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("HeroesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        
        SetElements();
        SetElementImages();
        SetElementSizes();
        if (Elements.Count > 0) {
            SetPanel();
        }
    }
    /// <summary>
    /// Resets the index, but as with the modifier tab SetElements only clears the strip for this
    /// type, so SetPanel is not reached. The totals button keeps whatever visibility it had before.
    /// </summary>
    public void ClickTimelines () {
        currentIndex = 0;
        currentType = TYPE_TIMELINES;

        transform.Find("EnemiesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ItemsTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("ModifiersTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");
        transform.Find("TimelinesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Light Green Button 6x6");
        transform.Find("HeroesTab").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Dark Green Button 6x6");

        SetElements();
        SetElementImages();
        SetElementSizes();
        if (Elements.Count > 0) {
            SetPanel();
        }
    }
    /// <summary>
    /// Registered on the ScrollRect in Start. Only x is read because the strip scrolls
    /// horizontally. The panel is rebuilt only when the computed index differs from the shown one
    /// and lies inside Elements, so scrolling within one entry costs only the resize.
    /// SetElementSizes runs on every event so the size falloff follows the drag continuously.
    /// </summary>
    public void ScrollRectListener (Vector2 value) {
        currentValue = value.x;
        
        if (CurrentElementIndex() != currentIndex && Elements.Count > 0) {
            currentIndex = CurrentElementIndex();
            if (currentIndex >= 0 && currentIndex < Elements.Count) SetPanel();
        }
        SetElementSizes();
    }

    /// <summary>
    /// Creates one strip entry from the prefab. An enemy whose collection count under category 1 is
    /// below 1 shows as a black silhouette named "???". Category 1 is also the key SetPanel passes
    /// to CollectionData.Rank for enemies, so the two must match.
    /// </summary>
    private void AddEnemy (GameObject ElementObject, string name) {
        var t = Instantiate(ElementObject);

        t.transform.Find("Image").GetComponent<Image>().sprite = EnemyData.GetEnemySprite(name, false);
        if (CollectionData.Count(1, name) < 1) {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = "???";
            t.transform.Find("Image").GetComponent<Image>().color = Color.black;
        }
        else {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = name;
        }
        
        // SetPanel recovers the enemy name from this object name with Substring(4), so the "Item"
        // prefix length must stay in sync with it.
        t.name = "Item" + name;
        // Passing false for worldPositionStays keeps the prefab's local layout values under the
        // viewport.
        t.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
        
        // The Notice badge appears only for names in the town's new-items set. The null check
        // covers the state after ClickClose clears that set.
        if (TownScript.NewCollectionItems != null && TownScript.NewCollectionItems.Contains(name)) {
            t.transform.Find("Notice").gameObject.SetActive(true);
        }

        Elements.Add(t.transform);
    }
    /// <summary>
    /// A class counts as unlocked when it appears in PrimaryData.unlockedHeroClasses. The linear
    /// search leaves savedClassIndex at -1 otherwise, which selects the "???" silhouette. The
    /// displayed sprite is element 1 of the class's sprite array.
    /// </summary>
    private void AddHero (GameObject ElementObject, int classNum) {
        int savedClassIndex = -1;
        for (int count = 0; count < PrimaryData.unlockedHeroClasses.Count; count++) {
            if (PrimaryData.unlockedHeroClasses[count] == classNum) {
                savedClassIndex = count;
                break;
            }
        }
        string className = HeroData.BaseClassName(classNum);
        
        var t = Instantiate(ElementObject);

        t.transform.Find("Image").GetComponent<Image>().sprite = HeroData.GetSprites(classNum)[1];
        if (savedClassIndex == -1) {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = "???";
            t.transform.Find("Image").GetComponent<Image>().color = Color.black;
        }
        else {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = className;
        }
        
        // Stores the bare class number after the prefix; SetPanel converts it back with int.Parse,
        // so this suffix must stay purely numeric.
        t.name = "Item" + classNum;
        
        // The badge check uses the class name, so a locked class can still show the Notice badge
        // when its name is in the new-items set.
        if (TownScript.NewCollectionItems != null && TownScript.NewCollectionItems.Contains(className)) {
            t.transform.Find("Notice").gameObject.SetActive(true);
        }
        
        t.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
        Elements.Add(t.transform);
    }
    /// <summary>
    /// Equipment uses collection category 5, matching the key SetPanel passes for equipment. The
    /// picture is loaded from the Equipment resources folder under the name Item.ImageName returns.
    /// </summary>
    private void AddEquipment (GameObject ElementObject, string name, string equipmentType) {
        var t = Instantiate(ElementObject);

        t.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Equipment/" + Item.ImageName(name));
        if (CollectionData.Count(5, name) < 1) {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = "???";
            t.transform.Find("Image").GetComponent<Image>().color = Color.black;
        }
        else {
            t.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = name;
        }

        // Packs the item name and slot type around '#', for example "ItemIron Sword#Weapon".
        // SetPanel splits on '#' to get "Iron Sword" and "Weapon", so item names must not contain
        // '#'.
        t.name = "Item" + name + "#" + equipmentType;
        t.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
        
        if (TownScript.NewCollectionItems != null && TownScript.NewCollectionItems.Contains(name)) {
            t.transform.Find("Notice").gameObject.SetActive(true);
        }

        Elements.Add(t.transform);
    }

	/// <summary>
	/// Rebuilds the strip for currentType. It clears the old entries, then for enemies, heroes and
	/// equipment adds two blank padding objects, the real entries in a fixed order, and two more
	/// blanks. The order of the Add calls becomes the order of Elements, so it decides which entry
	/// each scroll position selects.
	/// </summary>
	public void SetElements () {
	    // Destroys any existing elements and removes them from the list
	    for (int i = 0; i < Elements.Count; i--, i++) {
            Destroy(Elements[i].gameObject);
	        Elements.RemoveAt(i);
	    }

	    Elements.Clear();
	    // Removes viewport children that were never in Elements, mainly the Empty padding objects,
	    // by matching name fragments. Unity defers Destroy to the end of the frame, so old objects
	    // stay in the hierarchy briefly alongside the new ones.
	    foreach (Transform child in transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport").transform) {
            if (child.name.Contains("Empty") || child.name.Contains("Item") || child.name.Contains("Element")) {
                Destroy(child.gameObject);
            }
        }
	    
	    if (currentType == TYPE_ENEMY) {
            // Every tab uses the same UI/Element prefab. The padding copies get a clear image and
            // an empty name so they take up layout space without showing anything.
            var enemyTabPrefab = Resources.Load<GameObject>("UI/Element");

            var emptyElement = Instantiate(enemyTabPrefab);
            var emptyElement2 = Instantiate(enemyTabPrefab);

            emptyElement.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement2.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement2.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            // The padding names contain "Empty" so that the cleanup scan above removes them on the
            // next rebuild.
            emptyElement.name = "Empty1";
            emptyElement2.name = "Empty2";

            emptyElement.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement2.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            
            // Instantiates the enemy tabs and adds them to the list, then adds them as children of the scroll area
            AddEnemy(enemyTabPrefab, "Slime");
	        AddEnemy(enemyTabPrefab, "Troll");
	        AddEnemy(enemyTabPrefab, "Wolf");
	        AddEnemy(enemyTabPrefab, "Goblin");
	        AddEnemy(enemyTabPrefab, "Ent");
	        AddEnemy(enemyTabPrefab, "Bear");
	        AddEnemy(enemyTabPrefab, "Cyclops");
	        AddEnemy(enemyTabPrefab, "Skeleton");
	        AddEnemy(enemyTabPrefab, "Graveyard Troll");
            AddEnemy(enemyTabPrefab, "Floating Skull");
            AddEnemy(enemyTabPrefab, "Lich");
            AddEnemy(enemyTabPrefab, "Death Beast");
            AddEnemy(enemyTabPrefab, "Drillbot");
            AddEnemy(enemyTabPrefab, "Cave Bat");
            AddEnemy(enemyTabPrefab, "Cave Viper");
            AddEnemy(enemyTabPrefab, "MK-III");
            AddEnemy(enemyTabPrefab, "MK-IV");
            AddEnemy(enemyTabPrefab, "Serpent");
            AddEnemy(enemyTabPrefab, "Plant Elemental");
            AddEnemy(enemyTabPrefab, "Elf");
            AddEnemy(enemyTabPrefab, "Mushroom Troll");
            AddEnemy(enemyTabPrefab, "Enchanted Armor");
            AddEnemy(enemyTabPrefab, "Ogre");
            AddEnemy(enemyTabPrefab, "Magma Elemental");
            AddEnemy(enemyTabPrefab, "Firehawk");
            AddEnemy(enemyTabPrefab, "Firax Ram");
            AddEnemy(enemyTabPrefab, "Flaming Skull");
            AddEnemy(enemyTabPrefab, "Malus");
            AddEnemy(enemyTabPrefab, "Water Crab");
            AddEnemy(enemyTabPrefab, "Frost Hawk");
            AddEnemy(enemyTabPrefab, "Sea Viper");
            AddEnemy(enemyTabPrefab, "Water Elemental");
            AddEnemy(enemyTabPrefab, "Sea Drake");
            AddEnemy(enemyTabPrefab, "Fire Crab");
            AddEnemy(enemyTabPrefab, "Dragon");
            AddEnemy(enemyTabPrefab, "Living Armor");
            AddEnemy(enemyTabPrefab, "Goblin King");
            AddEnemy(enemyTabPrefab, "Corrupted Astronaut");
            AddEnemy(enemyTabPrefab, "Alien");
            AddEnemy(enemyTabPrefab, "Star Serpent");
            
            // The trailing padding mirrors the leading pair, so the last real entry also gets
            // blank neighbours in the layout.
            var emptyElement3 = Instantiate(enemyTabPrefab);
            var emptyElement4 = Instantiate(enemyTabPrefab);

            emptyElement3.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement4.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement3.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement4.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            emptyElement3.name = "Empty3";
            emptyElement4.name = "Empty4";
            
            emptyElement3.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement4.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
	    }
	    // Hero
	    else if (currentType == TYPE_HEROES) {
            var heroTabPrefab = Resources.Load<GameObject>("UI/Element");

            var emptyElement = Instantiate(heroTabPrefab);
            var emptyElement2 = Instantiate(heroTabPrefab);

            emptyElement.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement2.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement2.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            emptyElement.name = "Empty1";
            emptyElement2.name = "Empty2";

            emptyElement.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement2.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            
            // Hero entries come from the HeroData group lists with the bound 10, interleaved with
            // single class numbers added by hand. The resulting sequence is the strip order and
            // therefore the index order SetPanel sees.
            foreach (var i in HeroData.classesAtOrBelowTier(10)) {
                AddHero(heroTabPrefab, i);
            }
            AddHero(heroTabPrefab, 2003);
            foreach (var i in HeroData.beastsAtOrBelowTier(10)) {
                AddHero(heroTabPrefab, i);
            }

            AddHero(heroTabPrefab, 1000);
            AddHero(heroTabPrefab, 2002);
            foreach (var i in HeroData.undeadAtOrBelowTier(10)) {
                AddHero(heroTabPrefab, i);
            }

            AddHero(heroTabPrefab, 2000);
            AddHero(heroTabPrefab, 2001);
            foreach (var i in HeroData.machinesAtOrBelowTier(10)) {
                AddHero(heroTabPrefab, i);
            }
            foreach (var i in HeroData.dragonsAtOrBelow(10)) {
                AddHero(heroTabPrefab, i);
            }
            foreach (var i in HeroData.magicAtOrBelow(10)) {
                AddHero(heroTabPrefab, i);
            }
            
            var emptyElement3 = Instantiate(heroTabPrefab);
            var emptyElement4 = Instantiate(heroTabPrefab);

            emptyElement3.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement4.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement3.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement4.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            emptyElement3.name = "Empty3";
            emptyElement4.name = "Empty4";
            
            emptyElement3.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement4.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
	    }
	    else if (currentType == TYPE_EQUIPMENT) {
            // The second argument to AddEquipment is the slot string that SetPanel later passes to
            // Item.stringToType. The groups below appear in the strip exactly in the order
            // written.
            var equipmentTabPrefab = Resources.Load<GameObject>("UI/Element");

            var emptyElement = Instantiate(equipmentTabPrefab);
            var emptyElement2 = Instantiate(equipmentTabPrefab);

            emptyElement.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement2.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement2.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            emptyElement.name = "Empty1";
            emptyElement2.name = "Empty2";

            emptyElement.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement2.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            
            // Instantiates the weapon equipment tabs and adds them to the list, then adds them as children of the scroll area
            AddEquipment(equipmentTabPrefab, "Iron Sword", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Broadsword",  "Weapon");
	        AddEquipment(equipmentTabPrefab, "Scimitar", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Katana", "Weapon");
            AddEquipment(equipmentTabPrefab, "Soul Slicer", "Weapon");
            AddEquipment(equipmentTabPrefab, "The Spark", "Weapon");
            AddEquipment(equipmentTabPrefab, "Blood Blade", "Weapon");
            AddEquipment(equipmentTabPrefab, "Excalibur", "Weapon");
            AddEquipment(equipmentTabPrefab, "Excalibur II", "Weapon");
            AddEquipment(equipmentTabPrefab, "Zoltan's Vengeance", "Weapon");
            
            AddEquipment(equipmentTabPrefab, "Shortbow", "Weapon");
            AddEquipment(equipmentTabPrefab, "Yew Bow", "Weapon");
            AddEquipment(equipmentTabPrefab, "Elven Bow", "Weapon");
            AddEquipment(equipmentTabPrefab, "Titan Bow", "Weapon");

            AddEquipment(equipmentTabPrefab, "Shortsword", "Weapon");
            AddEquipment(equipmentTabPrefab, "Broad Dagger", "Weapon");
            AddEquipment(equipmentTabPrefab, "Dirk", "Weapon");
            AddEquipment(equipmentTabPrefab, "Poignard", "Weapon");
            AddEquipment(equipmentTabPrefab, "Dragon Tooth", "Weapon");
            AddEquipment(equipmentTabPrefab, "Twin Fang", "Weapon");
            AddEquipment(equipmentTabPrefab, "Beast's Claw", "Weapon");
            AddEquipment(equipmentTabPrefab, "Wyrmling Paw", "Weapon");
            AddEquipment(equipmentTabPrefab, "Dragon Claw", "Weapon");
	        
	        AddEquipment(equipmentTabPrefab, "War Axe", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Double Axe", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Handaxe", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Dwarven Axe", "Weapon");
            AddEquipment(equipmentTabPrefab, "The Pendulum", "Weapon");
            
	        AddEquipment(equipmentTabPrefab, "Oak Staff", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Minor Mage Staff", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Greater Mage Staff", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Lava Staff", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Staff of Growth", "Weapon");
            AddEquipment(equipmentTabPrefab, "Staff of Divinity", "Weapon");
            AddEquipment(equipmentTabPrefab, "Shaman's Conduit", "Weapon");

            AddEquipment(equipmentTabPrefab, "Candy Cane", "Weapon");
            AddEquipment(equipmentTabPrefab, "Wooden Wand", "Weapon");
            AddEquipment(equipmentTabPrefab, "Necromancer's Rod", "Weapon");
            AddEquipment(equipmentTabPrefab, "Acolyte's Wand", "Weapon");
            AddEquipment(equipmentTabPrefab, "Merlin's Wand", "Weapon");
            
	        AddEquipment(equipmentTabPrefab, "Spear", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Javelin", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Trident", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Midas' Spear", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Halberd of the Mountain", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Bardiche", "Weapon");
	        
	        AddEquipment(equipmentTabPrefab, "Mace", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Morning Star", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Hammer", "Weapon");
	        AddEquipment(equipmentTabPrefab, "Bone Crusher", "Weapon");

            // Instantiates the armor equipment tabs and adds them to the list, then adds them as children of the scroll area
            AddEquipment(equipmentTabPrefab, "Leather Hood", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Elven Helm", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Rogue's Hood", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Horned Helm", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Chain Coif", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Pumpkin Helm", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Knight's Helm", "Helmet");
            AddEquipment(equipmentTabPrefab, "Lancelot's Visage", "Helmet");
            AddEquipment(equipmentTabPrefab, "Helm of the Gladiator", "Helmet");
	        
	        AddEquipment(equipmentTabPrefab, "Leather Collar", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Wyrmhide Collar", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Gold Plated Collar", "Helmet");
	        AddEquipment(equipmentTabPrefab, "Cerberus' Collar", "Helmet");
	        
	        AddEquipment(equipmentTabPrefab, "Fur Coat", "Armor");
	        AddEquipment(equipmentTabPrefab, "Apprentice's Robe", "Armor");
	        AddEquipment(equipmentTabPrefab, "Enchanted Tunic", "Armor");
	        AddEquipment(equipmentTabPrefab, "King's Mantle", "Armor");
            AddEquipment(equipmentTabPrefab, "Vivirax's Cloak", "Armor");
            AddEquipment(equipmentTabPrefab, "Komi's Armor", "Armor");

            AddEquipment(equipmentTabPrefab, "Elven Chestplate", "Armor");
            AddEquipment(equipmentTabPrefab, "Leather Pauldrons", "Armor");
	        AddEquipment(equipmentTabPrefab, "Chainmail Tunic", "Armor");
	        AddEquipment(equipmentTabPrefab, "Golden Breastplate", "Armor");
	        AddEquipment(equipmentTabPrefab, "Half Platemail", "Armor");
	        AddEquipment(equipmentTabPrefab, "Full Platemail", "Armor");
	        AddEquipment(equipmentTabPrefab, "Dwarven Cuirass", "Armor");
	        AddEquipment(equipmentTabPrefab, "Thor's Breastplate", "Armor");
	        AddEquipment(equipmentTabPrefab, "Knight's Wall", "Armor");
	        AddEquipment(equipmentTabPrefab, "Ghostly Curtain", "Armor");
	        AddEquipment(equipmentTabPrefab, "Pumpkin Armor", "Armor");
	        
	        AddEquipment(equipmentTabPrefab, "Round Shield", "Shield");
	        AddEquipment(equipmentTabPrefab, "Targe", "Shield");
	        AddEquipment(equipmentTabPrefab, "Buckler", "Shield");
	        AddEquipment(equipmentTabPrefab, "Victor's Target", "Shield");
	        AddEquipment(equipmentTabPrefab, "Iron Shield", "Shield");
	        AddEquipment(equipmentTabPrefab, "Kite Shield", "Shield");
	        AddEquipment(equipmentTabPrefab, "Sir Duck's Shield", "Shield");
	        AddEquipment(equipmentTabPrefab, "Knight's Shield", "Shield");
            AddEquipment(equipmentTabPrefab, "Minor Aegis", "Shield");
	        
	        AddEquipment(equipmentTabPrefab, "Leather Jackboots", "Boots");
	        AddEquipment(equipmentTabPrefab, "Elven Greaves", "Boots");
	        AddEquipment(equipmentTabPrefab, "Sandals", "Boots");
	        AddEquipment(equipmentTabPrefab, "Ice Talons", "Boots");
	        AddEquipment(equipmentTabPrefab, "Wyrmhide Boots", "Boots");
	        AddEquipment(equipmentTabPrefab, "Plated Jackboots", "Boots");
	        AddEquipment(equipmentTabPrefab, "Boots of Avarice", "Boots");
	        AddEquipment(equipmentTabPrefab, "Pumpkin Boots", "Boots");
	        
	        var emptyElement3 = Instantiate(equipmentTabPrefab);
            var emptyElement4 = Instantiate(equipmentTabPrefab);

            emptyElement3.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement4.transform.Find("Image").GetComponent<Image>().color = Color.clear;
            emptyElement3.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;
            emptyElement4.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = string.Empty;

            emptyElement3.name = "Empty3";
            emptyElement4.name = "Empty4";
            
            emptyElement3.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
            emptyElement4.transform.SetParent(transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport"), false);
	    }
	}
	
	/// <summary>
	/// Fills the info panel for Elements[currentIndex]; callers must ensure the list is non-empty
	/// and the index is in range. Each branch first writes placeholder text to its fields and then
	/// overwrites them in tiers. Each tier is a separate if, so a higher rank passes through every
	/// lower tier and the last mastery label assigned wins.
	/// </summary>
	public void SetPanel () {
	    // Drops the "Item" prefix and anything after '#'. "ItemSlime" becomes "Slime" and
	    // "ItemIron Sword#Weapon" becomes "Iron Sword".
	    var elementName = Elements[currentIndex].name.Substring(4).Split('#')[0];
	    if (currentType == TYPE_ENEMY) {
	        MasteryBonusesText.text = "Mastery Bonuses:";
	        // Only the hero branch uses the icons, so every other branch hides all 21 slots first.
	        for (int i = 0; i < 9; i++) {
	           WeaponImages[i].enabled = false;
	        }
	        for (int i = 0; i < 12; i++) {
	           ArmorImages[i].enabled = false;
	        }
	        // Creates a throwaway enemy instance so EnemyData.SetCarouselData can fill an
	        // EnemyScript with this enemy's stats. The instance is destroyed at the end of this
	        // branch.
	        var enemyTabPrefab = Instantiate(Resources.Load("EnemySprites/EnemyPrefabBasic"));

	        var enemyScript =  ((GameObject) enemyTabPrefab).transform.GetComponent<EnemyScript>();
            EnemyData.SetCarouselData(enemyScript, elementName);
            
            var rank = CollectionData.Rank(1, elementName);
            
            NameText.text = "???";
            ZoneText.text = "Zone: ???";
            BaseLVLText.text = "Base LVL: ???";
            HPText.text = "HP: ???";
            AttackText.text = "Max Attack: ???";
            AgilityText.text = "Agility: ???";
            XPText.text = "XP: ???";
            GoldText.text = "Gold: ???";
            ElementText.text = "Element: ???";
            var specialText = "???";
            var masteryText = "Rank F";
            MasteryL1Text.text =  "* ???";
            MasteryL2Text.text =  "* ???";
            MasteryL3Text.text =  "* ???";
            MasteryL4Text.text =  "* ???";
            // The enemy tab has only four mastery lines, so the last three are blanked instead of
            // showing placeholders.
            MasteryL5Text.text =  string.Empty;
            MasteryL6Text.text =  string.Empty;
            MasteryL7Text.text =  string.Empty;
            DescriptionText.text =  "???";
            
	        // The defeated count is shown at every rank, including rank 0, and is keyed by the
	        // enemy component's name after SetCarouselData has run.
	        NumDefeatedText.text = "Defeated: " + new IdleNumber(CollectionData.Count(1, enemyScript.name)).StringVersionC();
            
            if (rank > 0) {
                NameText.text = enemyScript.name;
                ZoneText.text = "Zone: " + EnemyData.FirstZone(enemyScript.name);
                BaseLVLText.text = "Base LVL: " + enemyScript.enemyLevel;
                XPText.text = "XP: " + (new IdleNumber(enemyScript.xpReward).StringVersionC());
                GoldText.text = "Gold: " + enemyScript.gold.StringVersionC();
                masteryText = "Rank D (Next at 100 kills)";
            }
            if (rank > 1) {
                HPText.text = "HP: " + enemyScript.maxHealth.StringVersionC();
                AttackText.text = "Max Attack: " + enemyScript.maxAttack.StringVersionC();
                AgilityText.text = "Agility: " + enemyScript.Agility.StringVersionC();
                ElementText.text = "Element: " + ElementalTrait.elementName(enemyScript.element.trait);
                MasteryL1Text.text =  "* +20% XP/GP per " + enemyScript.name + " Kill";
                masteryText = "Rank C (Next at 500 kills)";
            }
            if (rank > 2) {
                specialText = enemyScript.SpecialText();
                DescriptionText.text = EnemyData.Description(enemyScript.name);
                MasteryL2Text.text =  "* Special Drop Unlocked";
                masteryText = "Rank B (Next at 10k kills)";
            }
            if (rank > 3) {
                MasteryL3Text.text =  "* +5% Chance to Drop Time Mana";
                masteryText = "Rank A (Next at 100k kills)";
            }
            if (rank > 4) {
                MasteryL4Text.text =  "* Epic Drop Unlocked";
                masteryText = "Rank S";
            }
            
            MasteryText.text = "Mastery: " + masteryText;
            // specialText is kept in a local and written once here, so the "Special: " prefix is
            // added to both the placeholder and the revealed text.
            SpecialText.text = "Special: " + specialText;
	        
	        Destroy(enemyTabPrefab);
	    }
	    else if (currentType == TYPE_HEROES) {
	        MasteryBonusesText.text = "Mastery Bonuses (Apply to ALL Heroes):";
	        // Parses the class number out of the entry name. highLvl comes from unlockedHeroLevels
	        // at the same position the class holds in unlockedHeroClasses, so those two lists must
	        // stay aligned. A class that is not found keeps highLvl at 0 and everything stays
	        // hidden.
	        int classNum = int.Parse(Elements[currentIndex].name.Substring(4));
            double highLvl = 0;
            for (int count = 0; count < PrimaryData.unlockedHeroClasses.Count; count++) {
                if (PrimaryData.unlockedHeroClasses[count] == classNum) {
                    highLvl = PrimaryData.unlockedHeroLevels[count];
                    break;
                }
            }
	        for (int i = 0; i < 9; i++) {
	           WeaponImages[i].enabled = false;
	        }
	        for (int i = 0; i < 12; i++) {
	           ArmorImages[i].enabled = false;
	        }
	        
	        // On this tab the shared fields carry other captions. ZoneText shows the high level,
	        // BaseLVLText the element, the stat fields show stat-rate ranks, NumDefeatedText the
	        // passive skill and MasteryText the active skill.
	        NameText.text = "???";
            ZoneText.text = "High LVL: 0";
            BaseLVLText.text = "Element: ???";
            HPText.text = "STR: ???";
            AttackText.text = "VIT: ???";
            AgilityText.text = "AGI: ???";
            XPText.text = "CHA: ???";
            GoldText.text = "LUK: ???";
            ElementText.text = "INT: ???";
            SpecialText.text = "SPI: ???";
            MasteryL1Text.text =  "* ???";
            MasteryL2Text.text =  "* ???";
            MasteryL3Text.text =  "* ???";
            MasteryL4Text.text =  "* ???";
            MasteryL5Text.text =  "* ???";
            MasteryL6Text.text =  "* ???";
            MasteryL7Text.text =  "* ???";
            DescriptionText.text =  "???";
            
            NumDefeatedText.text = "Passive: ???";
            MasteryText.text = "Active: ???";
            DescriptionText.text = string.Empty;
            // A fresh HeroData is configured for the class only so its skills, element, stat rates
            // and equip flags can be read.
            HeroData heroScript = new HeroData();
            heroScript.SetClass(classNum, false);
            // A level above 0 reveals the name, skills, element, equipment icons and the first
            // mastery line. Weapon slots 0 to 8 and armour slots 0 to 6, 8 and 9 follow the equip
            // flags in the order written. Armour slots 7, 10 and 11 depend on the beast check and
            // the literal class numbers 106 and 206.
            if (highLvl > 0) {
	            NameText.text = HeroData.BaseClassName(classNum);
	            ZoneText.text = "High LVL: " + highLvl;
                MasteryText.text = "Active: " + heroScript.Skill.skillname;
                NumDefeatedText.text = "Passive: " + heroScript.SkillB.skillname;
                BaseLVLText.text = "Element: " + ElementalTrait.elementName(heroScript.element.trait);
                if (heroScript.canEquipClaws) {WeaponImages[0].enabled = true;}
                if (heroScript.canEquipLongSwords) {WeaponImages[1].enabled = true;}
                if (heroScript.canEquipShortSwords) {WeaponImages[2].enabled = true;}
                if (heroScript.canEquipAxes) {WeaponImages[3].enabled = true;}
                if (heroScript.canEquipSpears) {WeaponImages[4].enabled = true;}
                if (heroScript.canEquipMaces) {WeaponImages[5].enabled = true;}
                if (heroScript.canEquipStaves) {WeaponImages[6].enabled = true;}
                if (heroScript.canEquipWands) {WeaponImages[7].enabled = true;}
                if (heroScript.canEquipBows) {WeaponImages[8].enabled = true;}
                if (heroScript.canEquipHeavyShields) {ArmorImages[0].enabled = true;}
                if (heroScript.canEquipLightShields) {ArmorImages[1].enabled = true;}
                if (heroScript.canEquipHeavyArmour) {ArmorImages[2].enabled = true;}
                if (heroScript.canEquipMediumArmour) {ArmorImages[3].enabled = true;}
                if (heroScript.canEquipLightArmour) {ArmorImages[4].enabled = true;}
                if (heroScript.canEquipHeavyHelmets) {ArmorImages[5].enabled = true;}
                if (heroScript.canEquipLightHelmets) {ArmorImages[6].enabled = true;}
                if (heroScript.isBeast() || classNum == 206) {ArmorImages[7].enabled = true;}
                if (heroScript.canEquipHeavyBoots) {ArmorImages[8].enabled = true;}
                if (heroScript.canEquipLightBoots) {ArmorImages[9].enabled = true;}
                if (!heroScript.isBeast() && classNum != 106 && classNum != 206) {ArmorImages[10].enabled = true;}
                if (classNum != 106) {ArmorImages[11].enabled = true;}
                MasteryL1Text.text =  "*+ 10% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat1(heroScript.classNum));
            }
            if (highLvl >= 10) {
	            HPText.text = "STR: " + AchievementsScript.StatRateToRank(heroScript.strRate);
                AttackText.text = "VIT: " + AchievementsScript.StatRateToRank(heroScript.vitRate);
                AgilityText.text = "AGI: " + AchievementsScript.StatRateToRank(heroScript.agiRate);
                XPText.text = "CHA: " + AchievementsScript.StatRateToRank(heroScript.chaRate);
                GoldText.text = "LUK: " + AchievementsScript.StatRateToRank(heroScript.lucRate);
                ElementText.text = "INT: " + AchievementsScript.StatRateToRank(heroScript.intRate);
                SpecialText.text = "SPI: " + AchievementsScript.StatRateToRank(heroScript.spiRate);
                MasteryL2Text.text =  "*+ 15% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat2(heroScript.classNum));
	        }
	        if (highLvl >= 25) {
                MasteryL3Text.text =  "*+ 25% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat3(heroScript.classNum));
	        }
	        if (highLvl >= 50) {
                MasteryL4Text.text =  "*+ 50% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat2(heroScript.classNum));
	        }
	        if (highLvl >= 100) {
                MasteryL5Text.text =  "*+ 100% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat3(heroScript.classNum));
	        }
	        if (highLvl >= 250) {
                MasteryL6Text.text =  "*+ 125% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat1(heroScript.classNum));
	        }
	        if (highLvl >= 500) {
                MasteryL7Text.text =  "*+ 150% " + AchievementsScript.ConvertStatToAbbreviation(HeroData.BonusStat2(heroScript.classNum));
	        }
	    }
	    else if (currentType == TYPE_EQUIPMENT) {
            // Index 1 of the '#' split is the slot type written by AddEquipment. An entry name
            // without '#' has no index 1, so every equipment entry must carry the suffix.
            var elementName2 = Elements[currentIndex].name.Substring(4).Split('#')[1];
            MasteryBonusesText.text = "Mastery Bonuses:";
	        for (int i = 0; i < 9; i++) {
	           WeaponImages[i].enabled = false;
	        }
	        for (int i = 0; i < 12; i++) {
	           ArmorImages[i].enabled = false;
	        }
	        // Collection category 5 matches the key AddEquipment uses, so the silhouette and the
	        // rank refer to the same record.
	        var rank = CollectionData.Rank(5, elementName);

            NameText.text = "???";
            ZoneText.text = "Offense: ???";
            BaseLVLText.text = "Defense: ???";
            HPText.text = "STR: ???";
            AttackText.text = "VIT: ???";
            AgilityText.text = "AGI: ???";
            XPText.text = "INT: ???";
            GoldText.text = "SPI: ???";
            ElementText.text = "CHA: ???";
            var specialText = "LUK: ???";
            var masteryText = "Rank F";
            MasteryL1Text.text =  "* ???";
            MasteryL2Text.text =  "* ???";
            MasteryL3Text.text =  "* ???";
            MasteryL4Text.text =  "* ???";
            MasteryL5Text.text =  string.Empty;
            MasteryL6Text.text =  string.Empty;
            MasteryL7Text.text =  string.Empty;
            DescriptionText.text =  "???";
            
	        // The collected count is shown at every rank, including rank 0.
	        NumDefeatedText.text = "Collected: " + new IdleNumber(CollectionData.Count(5, elementName)).StringVersionC();
            // Builds a base Item from the recovered name and slot type, then calls
            // SetEquipmentValues to fill in its stats for display. Base offense and defense appear
            // from rank 1, and the seven stats from rank 2.
            var baseItem = new Item(elementName, string.Empty, string.Empty, Color.white, Item.stringToType(elementName2), 0, 1);
            baseItem.SetEquipmentValues();
            if (rank > 0) {
                NameText.text = elementName;
                masteryText = "Rank D";
                ZoneText.text = "Base Offense: " + baseItem.Offense().StringVersionC();
                BaseLVLText.text = "Base Defense: " + baseItem.Defense().StringVersionC();
            }
            if (rank > 1) {
                masteryText = "Rank C";
                HPText.text = "STR: " + baseItem._Strength.StringVersionC();
                AttackText.text = "VIT: " + baseItem._Vitality.StringVersionC();
                AgilityText.text = "AGI: " + baseItem._Agility.StringVersionC();
                XPText.text = "INT: " + baseItem._Intelligence.StringVersionC();
                GoldText.text = "SPI: " + baseItem._Spirit.StringVersionC();
                ElementText.text = "CHA: " + baseItem._Charm.StringVersionC();
                specialText = "LUK: " + baseItem._Luck.StringVersionC();
                MasteryL1Text.text =  "* +20% to Average Quality";
            }
            if (rank > 2) {
                masteryText = "Rank B";
                MasteryL2Text.text =  "* +20% to Base Offense and Defense";
            }
            if (rank > 3) {
                masteryText = "Rank A";
                MasteryL3Text.text =  "* +30% to Base Offense and Defense";
            }
            if (rank > 4) {
                masteryText = "Rank S";
                MasteryL4Text.text =  "* +50% to Base Offense and Defense";
            }
                
            MasteryText.text = "Mastery: " + masteryText;
            // LUK goes into SpecialText without an extra prefix because specialText already
            // carries "LUK: ". DescriptionText keeps "???" at every rank on this tab.
            SpecialText.text = specialText;
	    }
	    else if (currentType == TYPE_TIMELINES) {
	        // Only the header is written for timelines; every other field keeps its previous text.
	        MasteryBonusesText.text = "Mastery Bonuses:";
	    }
	}
	
	private void SetElementImages () {
	    if (currentType == TYPE_ENEMY) {
	        foreach (var t in Elements) {
	            
	        }
	    }
	}
	
	/// <summary>
	/// Refreshes the panel and images for the current index without rebuilding the strip. Does
	/// nothing when the strip is empty.
	/// </summary>
	public void Open () {
	    if (Elements.Count > 0) {
            SetPanel();
            SetElementImages();
        }
	}
	
	/// <summary>
	/// Shrinks entries by their distance from the scroll position. Entry i sits at i / (Count - 1)
	/// in scroll space, and the gap to currentValue is scaled by Count / 12 and 168, then raised to
	/// the power 1.3. With 11 entries at value 0.5, entry 5 keeps height 168, entry 6 loses about
	/// 35 (height ≈ 133), entry 7 loses about 86 and entry 8 loses about 146 (height ≈ 22).
	/// </summary>
	private void SetElementSizes () {
        var current = CurrentElementIndex();
        // Requiring more than one entry keeps the spacing divisor Count - 1 from being zero.
        if (Elements.Count > 1) {
            for (int i = 0; i < Elements.Count; i++) {
                // Only entries within 3 of the current index are resized, so entries farther away
                // keep the last size they were given. Width stays at 188.
                if (Math.Abs(current - i) <= 3) {
                    var spacing = 1f / (Elements.Count - 1);
                    var heightDecrease = Mathf.Pow(168 * Math.Abs((currentValue - i * spacing) * (Elements.Count / 12f)), 1.3f);
                    Elements[i].GetComponent<RectTransform>().sizeDelta = new Vector2(188, 168 - heightDecrease);
                }
            }
        }
    }
    
    /// <summary>
    /// Scales the value to Count - 1 and truncates it, after adding half of 1/Count to lean toward
    /// the next entry. With 11 entries, 0 gives (0 + 0.045) * 10 = 0.45, which becomes 0. The value
    /// 0.5 gives 5.45, which becomes 5, and 1 gives 10.45, which becomes 10. ScrollRectListener
    /// range-checks the result before using it as an index.
    /// </summary>
    private int CurrentElementIndex() {
        // Adding half the width of one of the larger elements to the current value so that the updates align better
        // Necessary due to the fact that these elements are not all the same size
        return (int) ((currentValue + .5 / Elements.Count) * (Elements.Count - 1));
    }

    /// <summary>
    /// Caches every info-panel text and icon reference by path before anything can call SetPanel,
    /// then hooks up the scroll listener, builds the hero strip and shows its first entry.
    /// </summary>
    private void Start () {
	    currentType = TYPE_HEROES;
	    NameText = transform.Find("InfoPanel/Name").GetComponent<TextMeshProUGUI>();
	    HPText = transform.Find("InfoPanel/HP").GetComponent<TextMeshProUGUI>();
	    ZoneText = transform.Find("InfoPanel/Zone").GetComponent<TextMeshProUGUI>();
	    XPText = transform.Find("InfoPanel/XP").GetComponent<TextMeshProUGUI>();
        BaseLVLText = transform.Find("InfoPanel/BaseLVL").GetComponent<TextMeshProUGUI>();
        DescriptionText = transform.Find("InfoPanel/Description").GetComponent<TextMeshProUGUI>();
        AttackText = transform.Find("InfoPanel/Attack").GetComponent<TextMeshProUGUI>();
        ElementText = transform.Find("InfoPanel/Element").GetComponent<TextMeshProUGUI>();
        GoldText = transform.Find("InfoPanel/Gold").GetComponent<TextMeshProUGUI>();
        AgilityText = transform.Find("InfoPanel/Agility").GetComponent<TextMeshProUGUI>();
        SpecialText = transform.Find("InfoPanel/Special").GetComponent<TextMeshProUGUI>();
        NumDefeatedText = transform.Find("InfoPanel/NumDefeated").GetComponent<TextMeshProUGUI>();
        MasteryText = transform.Find("InfoPanel/Mastery").GetComponent<TextMeshProUGUI>();
        MasteryL1Text = transform.Find("InfoPanel/MasteryLevel1").GetComponent<TextMeshProUGUI>();
        MasteryL2Text = transform.Find("InfoPanel/MasteryLevel2").GetComponent<TextMeshProUGUI>();
        MasteryL3Text = transform.Find("InfoPanel/MasteryLevel3").GetComponent<TextMeshProUGUI>();
        MasteryL4Text = transform.Find("InfoPanel/MasteryLevel4").GetComponent<TextMeshProUGUI>();
        MasteryL5Text = transform.Find("InfoPanel/MasteryLevel5").GetComponent<TextMeshProUGUI>();
        MasteryL6Text = transform.Find("InfoPanel/MasteryLevel6").GetComponent<TextMeshProUGUI>();
        MasteryL7Text = transform.Find("InfoPanel/MasteryLevel7").GetComponent<TextMeshProUGUI>();
        MasteryBonusesText = transform.Find("InfoPanel/NumDefeated (2)").GetComponent<TextMeshProUGUI>();
        
        // Icons start hidden; only the hero branch of SetPanel turns any of them on.
        for (int i = 0; i < 9; i++) {
	        WeaponImages[i] = transform.Find("InfoPanel/w" + (i + 1)).GetComponent<Image>();
            WeaponImages[i].enabled = false;
        }
        for (int i = 0; i < 12; i++) {
	        ArmorImages[i] = transform.Find("InfoPanel/a" + (i + 1)).GetComponent<Image>();
            ArmorImages[i].enabled = false;
        }

        totalPanelWidth = transform.Find("CarouselPanel/ScrollPanel/Scroll View/Viewport").transform.GetComponent<RectTransform>().sizeDelta.x;
        // The ScrollRect sits on the Scroll View object, one level above the viewport that holds
        // the entries.
        scrollRect = transform.Find("CarouselPanel/ScrollPanel/Scroll View").transform.GetComponent<ScrollRect>();
        
        // The listener is added before the strip is built. SetElementSizes and SetPanel are also
        // called directly below, so the first layout does not wait for a scroll event.
        scrollRect.onValueChanged.AddListener(ScrollRectListener);
        
        SetElements();
        SetElementImages();
        SetElementSizes();
        
        if (Elements.Count > 0) {
            SetPanel();
        }
    }
    
    void Update () {

    }
}
