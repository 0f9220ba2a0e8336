/*
 * Builds an achievements panel with one tab per hero class type, and keeps seven static stat
 * multipliers earned through those achievements. SetMultipliers recomputes the multipliers from
 * two parallel lists, PrimaryData.unlockedHeroClasses and unlockedHeroLevels, and ClickTotal
 * reports them as percentages. The tab handlers set currentTab, rebuild the grid rows with
 * SetList, and restyle and hide tab buttons with SetButtons. The rows, the multipliers and the
 * count in Start all use the same level tiers 1, 10, 25, 50, 100, 250 and 500. The multipliers
 * change only inside the Set*Multiplier methods, and nothing in this class calls SetMultipliers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsScript : MonoBehaviour
{
    /// <summary>
    /// Shared flag that ClickClose clears; nothing in this class sets it to true.
    /// </summary>
    public static bool Clicked = false;

    /// <summary>
    /// Guards ClickClose so the close animation trigger and the delayed Destroy run only once, even
    /// if Close is pressed again while the panel fades out during its one-second delay.
    /// </summary>
    private bool closeClicked = false;

    /// <summary>
    /// Tabs 1 to 5 match the values returned by HeroData.ClassType; SetButtons also handles 100,
    /// which dims every button, though no method here assigns 100.
    /// </summary>
    private int currentTab = 1;

    /// <summary>
    /// A multiplier of 1 means no bonus, and each earned tier adds to it. For example, one hero at
    /// level 60 whose BonusStat1 and BonusStat2 are both "Strength" gives 1 + .1 + .15 + .5 = 1.75.
    /// </summary>
    public static double StrengthMultiplier = 1;
    public static double VitalityMultiplier = 1;
    public static double AgilityMultiplier = 1;
    public static double IntelligenceMultiplier = 1;
    public static double SpiritMultiplier = 1;
    public static double CharmMultiplier = 1;
    public static double LuckMultiplier = 1;

    /// <summary>
    /// Passes the current text of the child InputField to PromoCode.TryCode; this method does not
    /// clear the field.
    /// </summary>
    public void ClickRedeem()
    {
        PromoCode.TryCode(this.transform.Find("InputField").GetComponent<InputField>().text);
    }

    public void ShowAchievements()
    {
        // Opens the platform achievements screen only for a signed-in local user; otherwise it
        // shows a short temporary label pointing to settings.
        GooglePlayGames.PlayGamesPlatform platform;
        platform = GooglePlayGames.PlayGamesPlatform.Instance;

        if (platform.localUser.authenticated)
        {
            platform.ShowAchievementsUI();
        }
        else
        {
            TextScript.ShowTempLabel("Not logged in!  (Check settings.)", 1.25f);
        }
    }

    /// <summary>
    /// Order does not matter here, because each setter resets and writes only its own field; every
    /// call rebuilds all seven values from scratch.
    /// </summary>
    public static void SetMultipliers()
    {
        SetStrengthMultiplier();
        SetVitalityMultiplier();
        SetAgilityMultiplier();
        SetLuckMultiplier();
        SetCharmMultiplier();
        SetIntelligenceMultiplier();
        SetSpiritMultiplier();
    }

    /// <summary>
    /// Pairs index i of the class list with index i of the level list, so the level list must be at
    /// least as long as the class list. Bonus slots by tier: level 1 slot 1 (+.1), 10 slot 2
    /// (+.15), 25 slot 3 (+.25), 50 slot 2 (+.5), 100 slot 3 (+1), 250 slot 1 (+1.25), 500 slot 2
    /// (+1.5).
    /// </summary>
    private static void SetStrengthMultiplier()
    {
        // Reset so repeated calls do not stack bonuses; with no unlocked heroes the loop does
        // nothing and the value stays 1.
        StrengthMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            // The level-1 tier has no level check: every unlocked hero counts, whatever its level.
            if (HeroData.BonusStat1(heroClass) == "Strength") StrengthMultiplier += .1;

            // The tiers add up rather than replace each other. A level-500 hero with all three
            // slots set to "Strength" adds 4.75, giving 5.75 for that hero alone.
            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Strength") StrengthMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Strength") StrengthMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Strength") StrengthMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Strength") StrengthMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Strength") StrengthMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Strength") StrengthMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Vitality".
    /// </summary>
    private static void SetVitalityMultiplier()
    {
        VitalityMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Vitality") VitalityMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Vitality") VitalityMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Vitality") VitalityMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Vitality") VitalityMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Vitality") VitalityMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Vitality") VitalityMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Vitality") VitalityMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Agility".
    /// </summary>
    private static void SetAgilityMultiplier()
    {
        AgilityMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Agility") AgilityMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Agility") AgilityMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Agility") AgilityMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Agility") AgilityMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Agility") AgilityMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Agility") AgilityMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Agility") AgilityMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Intelligence".
    /// </summary>
    private static void SetIntelligenceMultiplier()
    {
        IntelligenceMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Intelligence") IntelligenceMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Intelligence") IntelligenceMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Intelligence") IntelligenceMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Intelligence") IntelligenceMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Intelligence") IntelligenceMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Intelligence") IntelligenceMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Intelligence") IntelligenceMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Spirit".
    /// </summary>
    private static void SetSpiritMultiplier()
    {
        SpiritMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Spirit") SpiritMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Spirit") SpiritMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Spirit") SpiritMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Spirit") SpiritMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Spirit") SpiritMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Spirit") SpiritMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Spirit") SpiritMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Luck".
    /// </summary>
    private static void SetLuckMultiplier()
    {
        LuckMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Luck") LuckMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Luck") LuckMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Luck") LuckMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Luck") LuckMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Luck") LuckMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Luck") LuckMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Luck") LuckMultiplier += 1.50;
        }
    }

    /// <summary>
    /// Same tier schedule and slots as SetStrengthMultiplier, matched against "Charm".
    /// </summary>
    private static void SetCharmMultiplier()
    {
        CharmMultiplier = 1;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            var heroClass = PrimaryData.unlockedHeroClasses[i];
            var heroLevel = PrimaryData.unlockedHeroLevels[i];

            if (HeroData.BonusStat1(heroClass) == "Charm") CharmMultiplier += .1;

            if (heroLevel >= 10 && HeroData.BonusStat2(heroClass) == "Charm") CharmMultiplier += .15;

            if (heroLevel >= 25 && HeroData.BonusStat3(heroClass) == "Charm") CharmMultiplier += .25;

            if (heroLevel >= 50 && HeroData.BonusStat2(heroClass) == "Charm") CharmMultiplier += .50;

            if (heroLevel >= 100 && HeroData.BonusStat3(heroClass) == "Charm") CharmMultiplier += 1;

            if (heroLevel >= 250 && HeroData.BonusStat1(heroClass) == "Charm") CharmMultiplier += 1.25;

            if (heroLevel >= 500 && HeroData.BonusStat2(heroClass) == "Charm") CharmMultiplier += 1.50;
        }
    }

    /// <summary>
    /// currentTab must be assigned before SetButtons, which reads it to choose the highlighted
    /// button; SetList gets the type as an argument instead.
    /// </summary>
    public void ClickHumans()
    {
        currentTab = 1;
        SetList(1);
        SetButtons();
    }

    /// <summary>
    /// Tab 2 shows heroes whose ClassType is 2.
    /// </summary>
    public void ClickNature()
    {
        currentTab = 2;
        SetList(2);
        SetButtons();
    }

    /// <summary>
    /// Tab 3 shows heroes whose ClassType is 3.
    /// </summary>
    public void ClickUndead()
    {
        currentTab = 3;
        SetList(3);
        SetButtons();
    }

    /// <summary>
    /// Reads the static multipliers as they were last computed by SetMultipliers, without
    /// recomputing them. Each is shown as (multiplier - 1) * 100, so 1.75 is displayed as "+75%".
    /// </summary>
    public void ClickTotal()
    {
        var s = string.Empty;
        s += "Strength: +" + (StrengthMultiplier - 1) * 100 + "%";
        s += "\nVitality: +" + (VitalityMultiplier - 1) * 100 + "%";
        s += "\nAgility: +" + (AgilityMultiplier - 1) * 100 + "%";
        s += "\nIntelligence: +" + (IntelligenceMultiplier - 1) * 100 + "%";
        s += "\nSpirit: +" + (SpiritMultiplier - 1) * 100 + "%";
        s += "\nCharm: +" + (CharmMultiplier - 1) * 100 + "%";
        s += "\nLuck: +" + (LuckMultiplier - 1) * 100 + "%";

        TextScript.ShowText("Hero Achievement Stat Bonuses", s);
    }

    /// <summary>
    /// Tab 4 shows heroes whose ClassType is 4.
    /// </summary>
    public void ClickMachine()
    {
        currentTab = 4;
        SetList(4);
        SetButtons();
    }

    /// <summary>
    /// Tab 5 shows heroes whose ClassType is 5.
    /// </summary>
    public void ClickDragon()
    {
        currentTab = 5;
        SetList(5);
        SetButtons();
    }

    public void ClickClose()
    {
        // The sound and the reset of Clicked happen on every press; only the steps after the guard
        // are limited to one run.
        SoundEffectScript.PlayClose();
        Clicked = false;
        if (closeClicked) return;
        closeClicked = true;
        gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
        // The one-second delay gives the "Close" animation time to play before the object is
        // removed.
        Destroy(gameObject, 1);
        TownScript.objectClicked = false;
    }

    /// <summary>
    /// Any name not listed, including null, falls through to "STR", so a row never gets an empty
    /// label.
    /// </summary>
    public static string ConvertStatToAbbreviation(string stat)
    {
        switch (stat)
        {
            case "Strength":
                return "STR";
            case "Vitality":
                return "VIT";
            case "Agility":
                return "AGI";
            case "Luck":
                return "LUC";
            case "Charm":
                return "CHA";
            case "Spirit":
                return "SPI";
            case "Intelligence":
                return "INT";
        }

        return "STR";
    }

    /// <summary>
    /// Gives the selected tab's button full alpha and the others half alpha. It then hides the
    /// Nature, Undead, Machine and Dragon buttons and shows again each one that has at least one
    /// unlocked hero of its ClassType. HumanButton is never hidden.
    /// </summary>
    private void SetButtons()
    {
        // These buttons are made active before their colors are set, and the visibility pass at
        // the end of the method decides their final state.
        transform.Find("Frame").transform.Find("NatureButton").gameObject.SetActive(true);
        transform.Find("Frame").transform.Find("UndeadButton").gameObject.SetActive(true);
        transform.Find("Frame").transform.Find("MachineButton").gameObject.SetActive(true);
        transform.Find("Frame").transform.Find("DragonButton").gameObject.SetActive(true);

        if (currentTab == 1)
        {
            transform.Find("Frame").transform.Find("HumanButton").transform.GetComponent<Image>().color = Color.white;
            transform.Find("Frame").transform.Find("NatureButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("MachineButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
        }
        else if (currentTab == 2)
        {
            transform.Find("Frame").transform.Find("NatureButton").transform.GetComponent<Image>().color = Color.white;
            transform.Find("Frame").transform.Find("HumanButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("MachineButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
        }
        else if (currentTab == 3)
        {
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color = Color.white;
            transform.Find("Frame").transform.Find("HumanButton").transform
                .GetComponent<Image>().color = new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("NatureButton").transform
                .GetComponent<Image>().color = new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("MachineButton").transform
                .GetComponent<Image>().color = new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform
                .GetComponent<Image>().color = new Color(1, 1, 1, .5f);
        }
        else if (currentTab == 4)
        {
            transform.Find("Frame").transform.Find("MachineButton").transform.GetComponent<Image>().color = Color.white;
            transform.Find("Frame").transform.Find("HumanButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("NatureButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
        }
        else if (currentTab == 5)
        {
            // Tab 5 uses an explicit alpha of 1, which gives the same color as Color.white on the
            // other branches.
            transform.Find("Frame").transform.Find("MachineButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("HumanButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("NatureButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, 1f);
        }
        else if (currentTab == 100)
        {
            transform.Find("Frame").transform.Find("MachineButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("HumanButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("NatureButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("UndeadButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
            transform.Find("Frame").transform.Find("DragonButton").transform.GetComponent<Image>().color =
                new Color(1, 1, 1, .5f);
        }


        // Hides the conditional buttons first, so a button stays visible only if the loop below
        // finds a hero of its type.
        transform.Find("Frame").transform.Find("NatureButton").gameObject.SetActive(false);
        transform.Find("Frame").transform.Find("UndeadButton").gameObject.SetActive(false);
        transform.Find("Frame").transform.Find("MachineButton").gameObject.SetActive(false);
        transform.Find("Frame").transform.Find("DragonButton").gameObject.SetActive(false);

        // Several heroes of the same type just set the same button active more than once.
        foreach (var heroClass in PrimaryData.unlockedHeroClasses)
        {
            if (HeroData.ClassType(heroClass) == 2)
                transform.Find("Frame").transform.Find("NatureButton").gameObject.SetActive(true);
            if (HeroData.ClassType(heroClass) == 3)
                transform.Find("Frame").transform.Find("UndeadButton").gameObject.SetActive(true);
            if (HeroData.ClassType(heroClass) == 4)
                transform.Find("Frame").transform.Find("MachineButton").gameObject.SetActive(true);
            if (HeroData.ClassType(heroClass) == 5)
                transform.Find("Frame").transform.Find("DragonButton").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the grid for one class type. It removes the old rows, copies the matching classes
    /// and their levels into two parallel lists, and adds one prefab row per hero. Each tier label
    /// shows the same percentage and bonus slot that the multiplier setters use.
    /// </summary>
    private void SetList(int type)
    {
        var container = transform.Find("Frame").transform.Find("InventoryPanel").transform.Find("Scroll View")
            .transform.Find("Grid").transform;

        // Only children whose name contains the prefab name are removed, so other children of the
        // grid stay. Destroy takes effect at the end of the frame, so the old rows still exist
        // while the new ones are added.
        foreach (Transform child in container)
            if (child.name.Contains("AchievementItemPrefab"))
                Destroy(child.gameObject);

        var heroClassList = new List<int>();
        var heroLevelList = new List<int>();


        // Keeps the class and level lists aligned by adding to both under the same condition, so
        // index i refers to the same hero in both.
        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
            if (HeroData.ClassType(PrimaryData.unlockedHeroClasses[i]) == type)
            {
                heroClassList.Add(PrimaryData.unlockedHeroClasses[i]);
                heroLevelList.Add(PrimaryData.unlockedHeroLevels[i]);
            }

        for (var i = 0; i < heroClassList.Count; i++)
        {
            var item = (GameObject) Instantiate(Resources.Load("AchievementItemPrefab"));
            // Uses the sprite at index 1 of the hero's sprite array for the row image.
            item.transform.Find("Image").transform.GetComponent<Image>().sprite = HeroData.GetSprites(heroClassList[i])[1];
            item.transform.Find("TextName").transform.GetComponent<Text>().text = HeroData.ClassName(heroClassList[i]);

            // Tier 1 is always filled in. The higher tier labels are set only when the hero has
            // reached that level; otherwise they keep whatever text the prefab gives them.
            item.transform.Find("TextLvl1").transform.GetComponent<Text>().text =
                "+10%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat1(heroClassList[i]));

            if (heroLevelList[i] >= 10)
            {
                item.transform.Find("TextLvl10").transform.GetComponent<Text>().text =
                    "+15%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat2(heroClassList[i]));
            }

            if (heroLevelList[i] >= 25)
            {
                item.transform.Find("TextLvl25").transform.GetComponent<Text>().text =
                    "+25%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat3(heroClassList[i]));
            }

            if (heroLevelList[i] >= 50)
            {
                item.transform.Find("TextLvl50").transform.GetComponent<Text>().text =
                    "+50%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat2(heroClassList[i]));
            }

            if (heroLevelList[i] >= 100)
            {
                item.transform.Find("TextLvl100").transform.GetComponent<Text>().text =
                    "+100%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat3(heroClassList[i]));
            }

            if (heroLevelList[i] >= 250)
            {
                item.transform.Find("TextLvl250").transform.GetComponent<Text>().text =
                    "+125%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat1(heroClassList[i]));
            }

            if (heroLevelList[i] >= 500)
            {
                item.transform.Find("TextLvl500").transform.GetComponent<Text>().text =
                    "+150%" + "\n" + ConvertStatToAbbreviation(HeroData.BonusStat2(heroClassList[i]));
            }

            // Passing false for worldPositionStays keeps the prefab's local layout, so the grid
            // positions the row.
            item.transform.SetParent(container, false);
        }
    }

    /// <summary>
    /// Thresholds are checked from highest to lowest and the first match wins. For example, 3.0
    /// fails 6.5, 5.0 and 3.5, then passes 2.5 and returns "B". Anything below 1.02, including
    /// negative values and NaN, returns "F".
    /// </summary>
    public static string StatRateToRank(float statRate)
    {
        if (statRate >= 6.5f) return "S+";

        if (statRate >= 5.0f) return "S";

        if (statRate >= 3.5f) return "A";

        if (statRate >= 2.5f) return "B";

        if (statRate >= 2.0f) return "C";

        if (statRate >= 1.45) return "D";

        if (statRate >= 1.02) return "E";

        return "F";
    }

    public static void OtherAchievementCheck()
    {
    }

    public static void googleAchievementCheck(int classNum)
    {
    }

    /// <summary>
    /// The panel opens on the first tab: buttons and rows are built for type 1 before the counter
    /// text is set.
    /// </summary>
    private void Start()
    {
        currentTab = 1;
        SetButtons();
        SetList(1);

        // Counts one achievement per unlocked hero plus one per level tier reached, up to 7 per
        // hero. For example, a level-120 hero counts 1 + 4 (tiers 10, 25, 50 and 100) = 5.
        var achievementCount = 0;

        for (var i = 0; i < PrimaryData.unlockedHeroClasses.Count; i++)
        {
            achievementCount++;
            if (PrimaryData.unlockedHeroLevels[i] >= 10) achievementCount++;

            if (PrimaryData.unlockedHeroLevels[i] >= 25) achievementCount++;

            if (PrimaryData.unlockedHeroLevels[i] >= 50) achievementCount++;

            if (PrimaryData.unlockedHeroLevels[i] >= 100) achievementCount++;

            if (PrimaryData.unlockedHeroLevels[i] >= 250) achievementCount++;

            if (PrimaryData.unlockedHeroLevels[i] >= 500) achievementCount++;
        }

        gameObject.transform.Find("TextDescription").transform.GetComponent<Text>().text =
            "Achievements Unlocked: " + achievementCount;
    }

    private void Update()
    {
    }
}
