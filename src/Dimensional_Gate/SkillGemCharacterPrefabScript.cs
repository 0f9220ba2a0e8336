/*
 * Shows one hero class in the dimensional gate and sells a Skill Gem for either of its two skills
 * at one Ascension Token each. SetCharacter has to run first, because it fills in the skill names
 * that the click handlers show and store in the gem. Each skill button takes two taps. The first
 * tap arms it and shows a prompt. The second spends the token, adds the gem to the inventory,
 * closes the gate and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGemCharacterPrefabScript : MonoBehaviour
{
    /// <summary>
    /// Each button has its own arm flag. A first tap sets it, and while it is set every further tap
    /// on that button makes a purchase.
    /// </summary>
    private bool ActiveSkillSelected = false;
    private bool PassiveSkillSelected = false;

    private string skillNameA = string.Empty;
    private string skillNameB = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Creates a HeroData for the class only to read its two skill names. It then writes the class
    /// sprite at index 1 and both names into child objects found by path.
    /// </summary>
    public void SetCharacter(int classNum)
    {
        HeroData hr = new HeroData();
        hr.SetClass(classNum, false);

        skillNameA = hr.Skill.skillname;
        skillNameB = hr.SkillB.skillname;

        transform.Find("Image").transform.GetComponent<Image>().sprite = HeroData.GetSprites(classNum)[1];
        transform.Find("ActiveSkillButton").transform.Find("Text").transform.GetComponent<Text>().text = skillNameA;
        transform.Find("PassiveSkillButton").transform.Find("Text").transform.GetComponent<Text>().text = skillNameB;
    }

    public void ClickActive()
    {
        //if we clicked too close to opening the gate return            
        if (DimensionalGateScript.clicked == true)
            return;

        // Tokens are checked before arming, so with zero tokens the button is never armed and only
        // the warning shows.
        if (PrimaryData._ascensionTokens < 1)
        {
            TextScript.ShowTempLabel("Not enough Ascension Tokens available!", 1.25f);
            return;
        }

        if (ActiveSkillSelected == false)
        {
            ActiveSkillSelected = true;

            TextScript.ShowTempLabel(skillNameA + " selected.  Tap the skill again to purchase a Skill Gem!", 4);
        }
        else
        {
            // The token is spent before the gem is added, and saving comes last so the stored
            // state has both the lower count and the new item.
            PrimaryData._ascensionTokens--;
            TownScript.SetResourceTextGlobal();

            Item chip = new Item("Active Skill Gem", string.Empty, skillNameA, Color.white, 1000, 0, 1);
            InventoryScript.AddItem(chip,false);

            TextScript.ShowTempLabel("Congratulations!  You have captured the essence of " + skillNameA + "!", 4);

            // The gate is found by the name of its instantiated clone.
            GameObject.Find("DimensionPrefab(Clone)").transform.GetComponent<DimensionalGateScript>().Close();

            new SaveData().Save();
        }

    }

    public void ClickPassive()
    {
        //if we clicked too close to opening the gate return            
        if (DimensionalGateScript.clicked == true)
            return;

        if (PrimaryData._ascensionTokens < 1)
        {
            TextScript.ShowTempLabel("Not enough Ascension Tokens available!", 1.25f);
            return;
        }

        if (PassiveSkillSelected == false)
        {
            PassiveSkillSelected = true;

            TextScript.ShowTempLabel(skillNameB + " selected.  Tap the skill again to purchase a Skill Gem!", 4);
        }
        else
        {
            PrimaryData._ascensionTokens--;
            TownScript.SetResourceTextGlobal();

            Item chip = new Item("Passive Skill Gem", string.Empty, skillNameB, Color.white, 1000, 0, 1);
            InventoryScript.AddItem(chip, false);

            TextScript.ShowTempLabel("Congratulations!  You have capture the essence of " + skillNameB + "!", 4);

            GameObject.Find("DimensionPrefab(Clone)").transform.GetComponent<DimensionalGateScript>().Close();

            new SaveData().Save();
        }
    }


}
