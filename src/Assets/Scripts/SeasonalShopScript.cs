/*
 * Runs a seasonal shop popup that exchanges the shared seasonal currency held in PrimaryData for
 * equipment or hero unlocks, with the Halloween or the winter timeline choosing both the goods and
 * the wording. ClickButton receives a button index: indexes 1, 4, 2 and 5 buy equipment straight
 * into InventoryScript, while 3 and 6 hand off to BuyCharacter. Start hides the buttons for heroes
 * already unlocked. After a hero purchase the popup destroys itself and clears
 * TownScript.objectClicked. After an equipment purchase it stays open and refreshes both its own
 * currency label and the town's resource text.
 */
using UnityEngine;
using UnityEngine.UI;


public class SeasonalShopScript : MonoBehaviour {

	/// <summary>
	/// Prices by index are 1 = 500, 4 = 1000, 2 = 5000 and 5 = 10000 for equipment, and 3 = 10000
	/// and 6 = 50000 for heroes. For example, pressing 4 with 1200 in stock leaves 200 and grants
	/// the shield or helm of the active timeline.
	/// </summary>
	public void ClickButton(int index)
	{
		// The socket count is rolled once per click, before the price check. NextDouble() returns
		// a value in [0, 1), so about one purchase in four gets a single socket and the rest get
		// none.
		int numSockets = 0;
		if(PrimaryData.Rand.NextDouble() < 0.25)
			numSockets = 1;
		switch(index)
		{
		case 1:
			if(PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(500))
			{
				PrimaryData.seasonalCurrency.SubtractNumber(500);
				// The currency is subtracted before the timeline is tested, so the item given
				// depends on the timeline active at the moment of purchase.
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					// The last argument is NextDouble() + 1, a random factor in [1, 2). For
					// example, a draw of 0.37 yields 1.37.
					Item item = new Item("Pumpkin Helm", string.Empty, string.Empty, Color.white, 3, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					Item item = new Item("Elven Greaves", string.Empty, string.Empty, Color.white, 9, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
			}
			else
			{
				// A failed price check returns early. This skips the success label and the
				// resource refresh at the end of the method.
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
				}
				return;
			}
			break;
		case 4:
			if(PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(1000))
			{
				PrimaryData.seasonalCurrency.SubtractNumber(1000);
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					Item item = new Item("Pumpkin Shield", string.Empty, string.Empty, Color.white, 4, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					Item item = new Item("Elven Helm", string.Empty, string.Empty, Color.white, 3, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
			}
			else
			{
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
				}
				return;
			}
			break;
		case 2:
			if(PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(5000))
			{
				PrimaryData.seasonalCurrency.SubtractNumber(5000);
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					Item item = new Item("Pumpkin Boots", string.Empty, string.Empty, Color.white, 9, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					Item item = new Item("Elven Chestplate", string.Empty, string.Empty, Color.white, 2, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
			}
			else
			{
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
				}
				return;
			}
			break;
		case 5:
			if(PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(10000))
			{
				PrimaryData.seasonalCurrency.SubtractNumber(10000);
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					Item item = new Item("Pumpkin Armor", string.Empty, string.Empty, Color.white, 2, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					Item item = new Item("Candy Cane", string.Empty, string.Empty, Color.white, 1, 0, PrimaryData.Rand.NextDouble() + 1) { numSockets = numSockets };
					InventoryScript.AddItem(item, false);
				}
			}
			else
			{
				if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
				}
				else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
				}
				return;
			}
			break;
		// Hero purchases return straight after BuyCharacter, because that method shows its own
		// messages and may destroy this popup.
		case 3:
			BuyCharacter(1);
			return;
		case 6:
			BuyCharacter(2);
			return;
		}
		// This point is reached only by a completed equipment purchase. Every failure path above
		// it returns.
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
		{
			TextScript.ShowTempLabel("Halloween Equipment Purchased!", 2.0f);
		}
		else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
		{
			TextScript.ShowTempLabel("Winter Equipment Purchased!", 2.0f);
		}
		// The town's resource display and this popup's own label are separate texts, so both are
		// refreshed.
		TownScript.SetResourceTextGlobal();
		SetResourceText();
	}

	/// <summary>
	/// Writes the seasonal currency, formatted by StringVersionC, into the "GoldText/Text" child.
	/// The label is set at Start and after each equipment purchase.
	/// </summary>
	void SetResourceText()
	{
		transform.Find("GoldText/Text").GetComponent<Text>().text = PrimaryData.seasonalCurrency.StringVersionC();
	}

	// Use this for initialization
	void Start () {
		SetResourceText();
		if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
		{
			// Each hero offer is hidden once its class ID is in unlockedHeroClasses. The
			// Button3/Button6 pair and its caption are reused for different class IDs in each
			// timeline, so the IDs checked here must match those granted in BuyCharacter.
			if(PrimaryData.unlockedHeroClasses.Contains(2000))
			{
                transform.Find("Frame").transform.Find("Button3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Text1 (2)").gameObject.SetActive(false);
			}

			if(PrimaryData.unlockedHeroClasses.Contains(2001))
			{
				transform.Find("Frame").transform.Find("Button6").gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("Text1 (5)").gameObject.SetActive(false);
			}
		}
		else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
		{
			if(PrimaryData.unlockedHeroClasses.Contains(2002))
			{
                transform.Find("Frame").transform.Find("Button3").gameObject.SetActive(false);
                transform.Find("Frame").transform.Find("Text1 (2)").gameObject.SetActive(false);
			}

			if(PrimaryData.unlockedHeroClasses.Contains(2003))
			{
				transform.Find("Frame").transform.Find("Button6").gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("Text1 (5)").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// x selects the cheaper (1) or dearer (2) hero of the active timeline. The checks run in a
	/// fixed order: already unlocked (silent return), enough currency, room in the target building.
	/// Currency is subtracted only after all three pass, so a refusal costs nothing.
	/// </summary>
	void BuyCharacter(int x)
	{
		if(x == 1)
		{
			if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
			{
				if(PrimaryData.unlockedHeroClasses.Contains(2000))
					return;
				if(PrimaryData.seasonalCurrency.toDouble() < 10000)
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
					return;
				}
				// The new hero goes into GraveyardHeroes, so the capacity check uses the same list
				// together with MaxBeds(3).
				if(RecruitmentBuildingScript.GraveyardHeroes.Count >= RecruitmentBuildingScript.MaxBeds(3))
				{
					TextScript.ShowTempLabel("You should make sure the Jack O' Lantern has a grave at the cemetery, first!", 2.0f);
					return;
				}
				PrimaryData.seasonalCurrency.SubtractNumber(10000);
				HeroData newHero = new HeroData();
				newHero.SetClass(2000);	// Jack O' Lantern
				newHero.CalculateStats();
				// The class ID and a starting level of 1 are appended in the same step, so both
				// lists grow together.
				PrimaryData.unlockedHeroClasses.Add(2000);
				PrimaryData.unlockedHeroLevels.Add(1);
				// Achievements are checked only after the unlock is recorded, so the checks can
				// see the new class.
				AccoladesScript.AchievementCheck(10);
				AccoladesScript.AchievementCheck(40);
				RecruitmentBuildingScript.GraveyardHeroes.Add(newHero);
				TextScript.ShowTempLabel("Jack O' Lantern Unlocked!", 5.0f);
			}
			else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
			{
				if(PrimaryData.unlockedHeroClasses.Contains(2002))
					return;
				if(PrimaryData.seasonalCurrency.toDouble() < 10000)
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
					return;
				}
				// The forest must be unlocked as well as have spare room before the hero is added
				// to ForestHeroes.
				if(RecruitmentBuildingScript.ForestHeroes.Count >= RecruitmentBuildingScript.MaxBeds(2) || !RecruitmentBuildingScript.ForestUnlocked)
				{
					TextScript.ShowTempLabel("You should make sure the Holiday Teddy has a place at the Forest, first!", 2.0f);
					return;
				}
				PrimaryData.seasonalCurrency.SubtractNumber(10000);
				HeroData newHero = new HeroData();
				newHero.SetClass(2002);	// Holiday Teddy
				newHero.CalculateStats();
				PrimaryData.unlockedHeroClasses.Add(2002);
				PrimaryData.unlockedHeroLevels.Add(1);
				AccoladesScript.AchievementCheck(10);
				AccoladesScript.AchievementCheck(40);
				RecruitmentBuildingScript.ForestHeroes.Add(newHero);
				TextScript.ShowTempLabel("Holiday Teddy Unlocked!", 5.0f);
			}

			// A successful hero purchase closes the whole popup, and clearing objectClicked frees
			// the town for the next click. The hidden-button state is rebuilt by Start the next
			// time the shop opens.
			TownScript.SetResourceTextGlobal();
			TownScript.objectClicked = false;
			Destroy(gameObject);
		}
		else if(x == 2)
		{
			if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_HALLOWEEN))
			{
				if(PrimaryData.unlockedHeroClasses.Contains(2001))
					return;
				if(PrimaryData.seasonalCurrency.toDouble() < 50000)
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
					return;
				}
				if(RecruitmentBuildingScript.GraveyardHeroes.Count >= RecruitmentBuildingScript.MaxBeds(3))
				{
					TextScript.ShowTempLabel("You should make sure the Pumpkin-Head has a grave at the cemetery, first!", 2.0f);
					return;
				}
				PrimaryData.seasonalCurrency.SubtractNumber(50000);
				HeroData newHero = new HeroData();
				newHero.SetClass(2001);	// Pumpkin head
				newHero.CalculateStats();
				PrimaryData.unlockedHeroClasses.Add(2001);
				PrimaryData.unlockedHeroLevels.Add(1);
				AccoladesScript.AchievementCheck(10);
				AccoladesScript.AchievementCheck(40);
				RecruitmentBuildingScript.GraveyardHeroes.Add(newHero);
				TextScript.ShowTempLabel("Pumpkin Head Unlocked!", 5.0f);

			}
			else if(AlternateTimeline.HasTimeline(AlternateTimeline.TIMELINE_WINTER))
			{
				if(PrimaryData.unlockedHeroClasses.Contains(2003))
					return;
				if(PrimaryData.seasonalCurrency.toDouble() < 50000)
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
					return;
				}
				// The tavern pairing uses TavernHeroes together with MaxBeds(1), in the same way
				// that the graveyard uses index 3 and the forest index 2.
				if(RecruitmentBuildingScript.TavernHeroes.Count >= RecruitmentBuildingScript.MaxBeds(1))
				{
					TextScript.ShowTempLabel("You should make sure the Sinterklaas has a bed at the tavern, first!", 2.0f);
					return;
				}
				PrimaryData.seasonalCurrency.SubtractNumber(50000);
				HeroData newHero = new HeroData();
				newHero.SetClass(2003);	// Sinterklaas
				newHero.CalculateStats();
				PrimaryData.unlockedHeroClasses.Add(2003);
				PrimaryData.unlockedHeroLevels.Add(1);
				AccoladesScript.AchievementCheck(10);
				AccoladesScript.AchievementCheck(40);
				RecruitmentBuildingScript.TavernHeroes.Add(newHero);
				TextScript.ShowTempLabel("Sinterklaas Unlocked!", 5.0f);
			}
			TownScript.SetResourceTextGlobal();
			TownScript.objectClicked = false;
			Destroy(gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
