/*
 * Redeems typed promo codes for in-game rewards. TryCode lowercases the input, rejects any code
 * already in the static RedeemedCodes list, then asks CodeHasExpired, which treats every code as
 * expired when IdleTime.SetTime fails. A known code that passes both checks is appended to
 * RedeemedCodes, its items or currency are granted, a message is shown and a SaveData is saved. An
 * unknown code only shows a label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PromoCode {


	/// <summary>
	/// Shared for the whole session. TryCode adds only lowercased codes, so any lookup must also be
	/// lowercased.
	/// </summary>
	public static List<string> RedeemedCodes = new List<string>();

	/// <summary>
	/// Linear scan using ordinal, case-sensitive string equality; an empty list gives false.
	/// </summary>
	public static bool HasUsedCode(string code)
	{
		foreach (string _code in RedeemedCodes) {
			if (_code == code) {return true;}
		}
		return false;
	}
	/// <summary>
	/// Returns true for the codes listed below and for any code when IdleTime.SetTime fails, so
	/// nothing is redeemed without a time check. Any other code, unknown ones included, returns
	/// false and is left to TryCode's switch.
	/// </summary>
	public static bool CodeHasExpired(string code)
	{
		if(!IdleTime.SetTime())
		{TextScript.ShowTempLabel("Unable to check system time.  Make sure you have connection, then try again!", 3f); return true;}
		switch (code) {


		case "the wheel returns": return true;
		case "hey, this is easy!": return true;
		case "hey, this is even easier!": return true;
		case "all that glitters": return true;
		case "wise man say": return true;
		case "roses are red": return true;
		case "violets are blue": return true;

		}
		return false;
	}

	public static void TryCode(string code)
	{
		// Lowercasing makes matching case-insensitive: "They All Float Down Here" becomes "they
		// all float down here" and hits its case below.
		code = code.ToLower ();

		// The redeemed check comes before the expiry check, so a code used earlier reports as
		// redeemed without needing the time lookup.
		if (HasUsedCode (code)) {
			TextScript.ShowTempLabel ("That code has been redeemed, already!", 2f);
			return;
		}
		if (CodeHasExpired (code)) {
			TextScript.ShowTempLabel ("That code has expired!", 2f);
			return;
		}
		// Each known code is recorded before its reward is granted and the save comes last, so a
		// repeat call with the same text stops at HasUsedCode.
		switch (code) {
		case "the wheel returns": 
			RedeemedCodes.Add (code);
			InventoryScript.AddItem (new Item ("Class Tablet", string.Empty, string.Empty, Color.white, 601, 1, 1) {tier = 2}, true);
			TextScript.ShowText ("Code Redeemed!", "Thank you for returning, Time Wizard!  Please take this tablet to help your new soldiers along.");
			new SaveData ().Save ();
			break;
		case "hey, this is easy!": 
			RedeemedCodes.Add (code);
			InventoryScript.AddItem (new Item ("Excalibur", "Adaptable", "Efficiency", Color.white, 1, 0, 1.5), true);
			TextScript.ShowText ("Code Redeemed!", "Using this thing is a piece of cake.  Anyone could do it!");
			new SaveData ().Save ();
			break;
		case "hey, this is even easier!": 
			RedeemedCodes.Add (code);
			InventoryScript.AddItem (new Item ("Excalibur", "Adaptable", "Efficiency", Color.white, 1, 0, 1.75) {Imbued = true}, true);
			TextScript.ShowText ("Code Redeemed!", "Using this thing is a really big piece of cake.  Anyone could do it!");
			new SaveData ().Save ();
			break;
		case "all that glitters": 
			RedeemedCodes.Add (code);
			for(int i = 0; i < 5; i++) InventoryScript.AddItem (new Item ("Gold Potion", string.Empty, string.Empty, Color.white, 600, 0, 1), true);
			TextScript.ShowText ("Code Redeemed!", "Must be gold!");
			new SaveData ().Save ();
			break;
		case "wise man say": 
			RedeemedCodes.Add (code);
			for(int i = 0; i < 5; i++) InventoryScript.AddItem (new Item ("Experience Potion", string.Empty, string.Empty, Color.white, 600, 0, 1), true);
			TextScript.ShowText ("Code Redeemed!", "Work smarter, not harder!");
			new SaveData ().Save ();
			break;
		case "roses are red": 
			RedeemedCodes.Add (code);
			for(int i = 0; i < 4; i++) InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 6, 1), true);
			TextScript.ShowText ("Code Redeemed!", "Ooh, shiny!");
			new SaveData ().Save ();
			break;
		case "violets are blue": 
			RedeemedCodes.Add (code);
			for(int i = 0; i < 4; i++) InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 1), true);
			TextScript.ShowText ("Code Redeemed!", "Ooh, shiny!");
			new SaveData ().Save ();
			break;
		// Grants eight Gem Stones that differ only in their sixth constructor argument, 1 through
		// 8, all with 2 as the last argument.
		case "a color wheel": 
			RedeemedCodes.Add (code);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 1, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 6, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 2, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 3, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 5, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 4, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 7, 2), true);
			InventoryScript.AddItem (new Item ("Gem Stone", string.Empty, string.Empty, Color.white, 1001, 8, 2), true);
			TextScript.ShowText ("Code Redeemed!", "So many pretty colors!  (8 Gemstones awarded.)");
			new SaveData ().Save ();
			break;
		case "i have the power!": 
			RedeemedCodes.Add (code);
			InventoryScript.AddItem (new Item ("Excalibur", string.Empty, string.Empty, Color.white, 1, 0, 2), true);
			TextScript.ShowText ("Code Redeemed!", "Nothing beats a blade of high quality!");
			new SaveData ().Save ();
			break;
		case "they all float down here": 
			RedeemedCodes.Add (code);
			// The balance can be null here. It is created at zero so AddNumber has something to
			// add 500 to, and the town's resource text is refreshed after the change.
			if(PrimaryData.seasonalCurrency == null) PrimaryData.seasonalCurrency = new IdleNumber (0);
			PrimaryData.seasonalCurrency.AddNumber (500);
			TextScript.ShowText ("Code Redeemed!", "Don't you want your balloon?!  (+500 Pumpkins Awarded!)");
			TownScript.SetResourceTextGlobal ();
			new SaveData ().Save ();
			break;
		default:
			// Unknown codes are neither recorded nor saved, so they can be typed again.
			TextScript.ShowTempLabel ("That code is not valid!", 2f);
			break;
		}
	}
}
