/*
 * Holds the player's options as static fields that the rest of the game reads, and drives the
 * options panel that shows and edits them. Start copies the statics into the number and keyword
 * fields, and SetText writes an On or Off label for each toggle. ClickOption flips one static and
 * redraws the labels. ClickClose reads the typed values back, saves them through SaveData, plays
 * the close animation and destroys the panel. The static helpers for the language file, music
 * volume, boost bonus and keyword matching work without a panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class Settings : MonoBehaviour {
	public static bool AutoBattle;
	public static bool AutoPotion;
	public static bool AutoSkill;
	public static bool PermBoostOn;
	public static bool PermBoostPurchased;
	public static bool GoldBoostPurchased;
	public static bool AdRemoverPurchased;
	public static bool AutoSell;
	public static bool AutoSellRare;
	public static bool AutoSellLegendary;
	public static int AutoSellNumber;
	public static int AutoSellRareNumber;
	public static int AutoSellLegendaryNumber;
	public static bool KeepSocketed;
	public static bool LootToStorage;
	public static bool BatterySaving;
	public static bool PagedStorage;
	public static bool BossPause;
	public static bool AutoNextArea;
	public static bool HideDamage;
	public static bool TruncateItems;
	public static string KeepKeywords = "";

	/// <summary>
	/// SetForBattle sets this flag. While it is true, the PermBoostOn row is hidden and clicks on
	/// that row change nothing.
	/// </summary>
	bool inBattle;
	/// <summary>
	/// Guards ClickClose, so a second tap during the one-second close animation neither reads the
	/// fields again nor saves again.
	/// </summary>
	bool clicked;

	/// <summary>
	/// File.Create replaces any existing language.binary in the persistent data folder, so only the
	/// last language index is kept.
	/// </summary>
	public static void SaveLanguage(int language) {
		LanguageSave ls = new LanguageSave();
		ls.Language = language;
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/language.binary");
		bf.Serialize(file, ls);
		file.Close();
	}

	public static void SetVolume() {
		// Needs an object named "Music Audio Source" in the scene, because GameObject.Find gives
		// null when no object has that name.
		GameObject.Find("Music Audio Source").transform.GetComponent<AudioSource>().volume = SoundEffectScript.MusicVolume;
	}

	// "% Additional Boost when any Boost is active" of the party's equipment
	public static float BoostBonus() {
		// Adds up the prefix boost addition of every hero's equipment. For example, items giving 5
		// and 10 return 15, and a party with no items returns 0.
		float bonus = 0;
		foreach (HeroData hero in PrimaryData.HeroList()) {
			foreach (Item item in hero.AllEquipment())
				bonus += item.PrefixBoostAddition();
		}
		return bonus;
	}

	// loot to keep from auto-selling: its name holds one of the comma-separated keywords
	public static bool ItemMatchesLootKeyword(Item item) {
		// With no keywords, no item is kept by name.
		if (string.IsNullOrEmpty(KeepKeywords))
			return false;
		string name = item.Name().ToLower();
		foreach (string keyword in KeepKeywords.Split(',')) {
			// Matching is a case-insensitive substring test, so "sword, ring" keeps "Rusty Sword".
			// Blank entries, as in "a,,b" or after a trailing comma, are skipped because an empty
			// keyword would match every name.
			if (keyword.Trim() != string.Empty && name.Contains(keyword.Trim().ToLower()))
				return true;
		}
		return false;
	}

	public void SetForBattle() {
		inBattle = true;
		SetText();
	}

	void Start() {
		// The fields start with the current values, so ClickClose, which reads them back, leaves
		// the values unchanged unless the player edits them.
		transform.Find("Frame/AutoSell/InputField").GetComponent<InputField>().text = AutoSellNumber.ToString();
		transform.Find("Frame/AutoSellRare/InputField").GetComponent<InputField>().text = AutoSellRareNumber.ToString();
		transform.Find("Frame/AutoSellLegendary/InputField").GetComponent<InputField>().text = AutoSellLegendaryNumber.ToString();
		transform.Find("Frame/KeepKeywords/InputField").GetComponent<InputField>().text = KeepKeywords;
		SetText();
	}

	void SetText() {
		SetOption("AutoBattle", AutoBattle);
		SetOption("AutoPotion", AutoPotion);
		SetOption("AutoSkill", AutoSkill);
		SetOption("BossPause", BossPause);
		SetOption("AutoSell", AutoSell);
		SetOption("AutoSellRare", AutoSellRare);
		SetOption("AutoSellLegendary", AutoSellLegendary);
		SetOption("LootToStorage", LootToStorage);
		SetOption("PagedStorage", PagedStorage);
		SetOption("TruncateItems", TruncateItems);
		SetOption("HideDamage", HideDamage);
		SetOption("BatterySaving", BatterySaving);
		SetOption("Sound", SoundEffectScript.on);
		SetOption("Music", SoundEffectScript.MusicVolume > 0);
		SetOption("PermBoostOn", PermBoostOn);
		// The row is shown only after the boost is purchased and only outside battle, which is the
		// same test ClickOption applies.
		transform.Find("Frame/PermBoostOn").gameObject.SetActive(PermBoostPurchased && !inBattle);
	}

	void SetOption(string option, bool on) {
		// Each option needs a row under Frame with a TextLevel child, which this method looks up
		// by the option's name.
		transform.Find("Frame/" + option + "/TextLevel").GetComponent<Text>().text = on ? "On" : "Off";
	}

	public void ClickOption(string option) {
		switch (option) {
		case "AutoBattle":
			AutoBattle = !AutoBattle;
			break;
		case "AutoPotion":
			AutoPotion = !AutoPotion;
			break;
		case "AutoSkill":
			AutoSkill = !AutoSkill;
			break;
		case "BossPause":
			BossPause = !BossPause;
			break;
		case "AutoSell":
			AutoSell = !AutoSell;
			break;
		case "AutoSellRare":
			AutoSellRare = !AutoSellRare;
			break;
		case "AutoSellLegendary":
			AutoSellLegendary = !AutoSellLegendary;
			break;
		case "LootToStorage":
			LootToStorage = !LootToStorage;
			break;
		case "PagedStorage":
			PagedStorage = !PagedStorage;
			break;
		case "TruncateItems":
			TruncateItems = !TruncateItems;
			break;
		case "HideDamage":
			HideDamage = !HideDamage;
			break;
		case "BatterySaving":
			BatterySaving = !BatterySaving;
			// Battery saving turns vsync off and caps the rate at 30 frames per second. Turning it
			// off restores vsync and sets -1, Unity's platform default frame rate.
			QualitySettings.vSyncCount = BatterySaving ? 0 : 1;
			Application.targetFrameRate = BatterySaving ? 30 : -1;
			break;
		case "Sound":
			SoundEffectScript.on = !SoundEffectScript.on;
			break;
		case "Music":
			// Music works as a two-state switch: any volume above 0 becomes 0, and 0 becomes 0.8,
			// whatever level was set before.
			SoundEffectScript.MusicVolume = SoundEffectScript.MusicVolume > 0 ? 0f : 0.8f;
			SetVolume();
			break;
		case "PermBoostOn":
			// Uses the same test that hides the row, so a click while the row is hidden changes
			// nothing.
			if (PermBoostPurchased && !inBattle)
				PermBoostOn = !PermBoostOn;
			break;
		}
		// The labels are redrawn after every click, even for an option name that no case matches.
		SetText();
	}

	// the bonus level below which auto-sell sells; a typo keeps the old number
	int ReadNumber(string option, int number) {
		int typed;
		// Text that is negative or not a number keeps the old value. With 5 stored, "abc" or "-3"
		// returns 5, while "07" returns 7.
		if (int.TryParse(transform.Find("Frame/" + option + "/InputField").GetComponent<InputField>().text, out typed) && typed >= 0)
			return typed;
		return number;
	}

	public void ClickClose() {
		SoundEffectScript.PlayClose();
		if (clicked)
			return;
		clicked = true;
		// The typed values are read before Save, so the saved file holds what the player entered.
		AutoSellNumber = ReadNumber("AutoSell", AutoSellNumber);
		AutoSellRareNumber = ReadNumber("AutoSellRare", AutoSellRareNumber);
		AutoSellLegendaryNumber = ReadNumber("AutoSellLegendary", AutoSellLegendaryNumber);
		KeepKeywords = transform.Find("Frame/KeepKeywords/InputField").GetComponent<InputField>().text;
		new SaveData().Save();
		// The panel stays for one second so the Close animation can play, but
		// TownScript.objectClicked is cleared at once.
		gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
		Destroy(gameObject, 1);
		TownScript.objectClicked = false;
	}
}
