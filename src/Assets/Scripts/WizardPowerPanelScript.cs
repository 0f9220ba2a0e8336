/*
 * Drives the wizard power menu: it keeps the selected power's name, and each button handler
 * updates the shared PrimaryData.WizardPowers list or the static XP and slot counters, then calls
 * SetData to redraw every label. Unlocking and levelling share one handler, which pays LevelUpCost
 * and either creates a level-1 power or raises the level. Equipping is capped by the number of
 * bought slots. The XP, slot count and open flag are static, so they outlive any one panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

public class WizardPowerPanelScript : MonoBehaviour {
	
	public static bool open = false;
	public static int WizardPowerSlots = 1;
	public static double WizardPowerXP = 0;
	/// <summary>
	/// Display name of the power shown in the info panel; it must match a Name() string for the
	/// lookups to find it.
	/// </summary>
	private string currentPower = "Fireball";
	
	public void ClickPowerButton(string powerName)
	{
		SoundEffectScript.PlayOpen();
		this.currentPower = powerName;
		this.SetData();
	}
	
	public void ClickEquip()
	{
		var power = PrimaryData.WizardPowers.Where(x => x.Name() == this.currentPower).FirstOrDefault();
		if (power == null) return; //Unavailable
		// Only equipping is limited by free slots; unequipping always goes through.
		if (!power.Equipped && WizardPower.EquippedPowers().Count >= WizardPowerPanelScript.WizardPowerSlots)
		{
			TextScript.ShowTempLabel("Wizard Power Slots are all filled!", 1);
			return;
		}
		power.Equipped = !power.Equipped;
		
		this.SetData();
	}
	
	public void ClickLevelUp()
	{
		// The price is worked out from the current level before it changes, so buying level 2
		// costs the level 1 price.
		if (WizardPowerPanelScript.WizardPowerXP < this.LevelUpCost(this.currentPower))
		{
			TextScript.ShowTempLabel("Not enough Wizard Power XP!", 1);
			return;
		}
		WizardPowerPanelScript.WizardPowerXP -= this.LevelUpCost(this.currentPower);
		var power = PrimaryData.WizardPowers.Where(x => x.Name() == this.currentPower).FirstOrDefault();
		if (power == null)
		{
			// A power missing from the list is locked, so paying its cost creates it at level 1.
			var wiz = new WizardPower(WizardPower.NameToNum(this.currentPower), 1);
			PrimaryData.WizardPowers.Add(wiz);
			TextScript.ShowTempLabel("Wizard Power Unlocked!", 2);
			SoundEffectScript.PlayAchievement();
		}
		else
		{
			power.PowerLevel += 1;
			TextScript.ShowTempLabel("Wizard Power Upgraded!", 2);
			SoundEffectScript.PlayAchievement();
		}
		this.SetData();
	}
	
	public void ClickBuySlot()
	{
		if (WizardPowerPanelScript.WizardPowerXP < this.SlotCost())
		{
			TextScript.ShowTempLabel("Not enough Wizard Power XP!", 1);
			return;
		}
		
		WizardPowerPanelScript.WizardPowerXP -= this.SlotCost();
		WizardPowerPanelScript.WizardPowerSlots += 1;
		TextScript.ShowTempLabel("Wizard Power Slot Unlocked!", 2);
		SoundEffectScript.PlayAchievement();
		this.SetData();
	}
	
	/// <summary>
	/// Price of the next slot by slots already owned: 300 for the second, 3000 for the third, then
	/// a far larger amount. SetData hides the buy button from 3 slots on.
	/// </summary>
	private int SlotCost()
	{
		switch (WizardPowerPanelScript.WizardPowerSlots)
		{
		case 1:
			return 300;
		case 2:
			return 3000;
		default:
			return 10000000;
		}
	}
	
	/// <summary>
	/// A locked or level-1 power costs its base price; higher levels cost round(level^1.5 × base).
	/// Fireball at level 2 costs 283 and at level 4 costs 800.
	/// </summary>
	private double LevelUpCost(string powername)
	{
		double powerlvl = 1;
		var power = PrimaryData.WizardPowers.Where(x => x.Name() == powername).FirstOrDefault();
		if (power != null)
		{
			powerlvl = power.PowerLevel;
		}
		if (powerlvl <= 1)
		{
			return WizardPower.BaseXPCost(powername);
		}
		return Math.Round(Math.Pow(powerlvl, 1.5) * WizardPower.BaseXPCost(powername)); 
	}
	
	public void ClickClose()
	{
		SoundEffectScript.PlayClose();
		WizardPowerPanelScript.open = false;
		this.gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
		// The one-second delay lets the close animation play before the panel is removed.
		Destroy(this.gameObject, 1f);
	}
	
	private void SetData()
	{
		if (WizardPowerPanelScript.WizardPowerSlots >= 3)
		{
			this.transform.Find("Frame/BuySlotButton").gameObject.SetActive(false);
		}
		else if (WizardPowerPanelScript.WizardPowerSlots <= 1)
		{
			// These labels repeat the 300 and 3000 prices from SlotCost and must be changed
			// together with it.
			this.transform.Find("Frame/BuySlotButton/Text").GetComponent<Text>().text = "Buy Slot: 300 XP";
		}
		else
		{
			this.transform.Find("Frame/BuySlotButton/Text").GetComponent<Text>().text = "Buy Slot: 3k XP";
		}
		this.transform.Find("Frame/XPText").GetComponent<Text>().text = "Wizard Power XP: " + new IdleNumber(WizardPowerPanelScript.WizardPowerXP).StringVersionC() + ", Slots: " + WizardPower.EquippedPowers().Count + "/" + WizardPowerSlots;
		
		this.SetButtonData("Fireball");
		this.SetButtonData("Sap");
		this.SetButtonData("Poison Rain");
		this.SetButtonData("Restoration");
		this.SetButtonData("Stealth");
		this.SetButtonData("Divine Shield");
		this.SetButtonData("Vivify");
		this.SetButtonData("Bolster");
		this.SetButtonData("Greed");
		this.SetButtonData("Mastery");
		this.SetButtonData("Treasure Hunt");
		this.SetButtonData("Acceleration");
		
		var data = string.Empty;
		var status = string.Empty;
		var level = 1;
		var power = PrimaryData.WizardPowers.Where(x => x.Name() == this.currentPower).FirstOrDefault();
		if (power != null)
		{
			level = power.PowerLevel;
			if (power.Equipped)
			{
				status += " (ACTIVE)";
				this.transform.Find("Frame/EquipButton/Text").GetComponent<Text>().text = "Unequip";
			}
			else
			{
				this.transform.Find("Frame/EquipButton/Text").GetComponent<Text>().text = "Equip";
			}
			this.transform.Find("Frame/EquipButton").gameObject.SetActive(true);
			this.transform.Find("Frame/LevelUpButton/Text").GetComponent<Text>().text = "Level Up";
		}
		else
		{
			// A locked power hides the equip button, and the level-up button reads "Unlock".
			this.transform.Find("Frame/EquipButton").gameObject.SetActive(false);
			this.transform.Find("Frame/LevelUpButton/Text").GetComponent<Text>().text = "Unlock";
		}
		
		data += "Cooldown: " + WizardPower.Cooldown(this.currentPower, level) + "s";
		if (PrimaryData.WizardPowers.Where(x => x.Name() == this.currentPower).ToList().Count > 0)
			data += "\nTo Level Up: " + this.LevelUpCost(this.currentPower) + " XP";
		else
			data += "\nUnlock: " + this.LevelUpCost(this.currentPower) + " XP";
		
		if (power != null)
		{
			this.transform.Find("Frame/InfoPanel/NameText").GetComponent<Text>().text = this.currentPower + ", Lv. " + power.PowerLevel + status;
			this.transform.Find("Frame/InfoPanel/DescriptionText").GetComponent<Text>().text = WizardPower.Description(this.currentPower, level);
			this.transform.Find("Frame/InfoPanel/DataText").GetComponent<Text>().text = data;
		}
		else
		{
			this.transform.Find("Frame/InfoPanel/NameText").GetComponent<Text>().text = this.currentPower;
			this.transform.Find("Frame/InfoPanel/DescriptionText").GetComponent<Text>().text = WizardPower.Description(this.currentPower, 1);
			this.transform.Find("Frame/InfoPanel/DataText").GetComponent<Text>().text = data;
		}
		
		if (power != null)
		{
			this.transform.Find("Frame/InfoPanel/Image").GetComponent<Image>().sprite = power.image;
		}
		else
		{
			// A locked power has no instance in the list, so a temporary level-1 one is built just
			// to load its icon.
			var wizPower = new WizardPower(WizardPower.NameToNum(this.currentPower), 1);
			this.transform.Find("Frame/InfoPanel/Image").GetComponent<Image>().sprite = wizPower.image;
		}
	}
	
	private void SetButtonData(string name)
	{
		// The child is found by name as "Frame/" + display name + "Button". Locked powers return
		// early and keep whatever look the scene gave them.
		var buttonTransform = this.transform.Find("Frame/" + name + "Button").transform;
		var power = PrimaryData.WizardPowers.Where(x => x.Name() == name).FirstOrDefault();
		if (power == null) return;
		buttonTransform.GetComponent<Image>().color = Color.white;
		buttonTransform.Find("Image").GetComponent<Image>().color = Color.white;
		
		buttonTransform.Find("LevelText").GetComponent<Text>().text = "" + power.PowerLevel;
		if (power.Equipped)
		{
			buttonTransform.GetComponent<Image>().color = Color.green;
		}
		else
		{
			buttonTransform.GetComponent<Image>().color = Color.white;
		}
	}
	
	
	
	// Use this for initialization
	void Start () {
		// Makes sure at least one slot exists before the first draw.
		if (WizardPowerPanelScript.WizardPowerSlots < 1)
			WizardPowerPanelScript.WizardPowerSlots = 1;
		this.SetData();	
	}
	
	void Update () {
	}
}
