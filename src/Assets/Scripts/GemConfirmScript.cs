/*
 * Gem-spending confirmation dialog. ShowConfirm builds it under the Canvas and stores a target key
 * and source object, and the key picks the question text. ClickYes then uses the same key to call
 * the matching method on a component of the source object. ClickClose resets the static gem-click
 * flags and plays the Close animation before destroying the dialog. A key with no matching branch
 * keeps the prefab's default text, and confirming it does nothing except close.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemConfirmScript : MonoBehaviour {

	/// <summary>
	/// Static flag cleared on both Yes and Close, so another gem action can open a new dialog.
	/// </summary>
	public static bool GemClicked = false;

	bool clicked;
	public GameObject sourceObject;
	/// <summary>
	/// Key compared with fixed strings in ShowConfirm and ClickYes; both sides must use the same
	/// spelling.
	/// </summary>
	public string _target = "";


	/// <summary>
	/// source must carry the component the key expects: RecruitmentBuildingScript, ShopScript,
	/// PrimaryData or StoryScript.
	/// </summary>
	public static void ShowConfirm (string target, GameObject source) {
		GameObject box = (GameObject)Instantiate(Resources.Load("GemConfirmPrefab"));
		box.transform.SetParent (GameObject.Find("Canvas").transform, false);
		GemConfirmScript script = box.transform.GetComponent<GemConfirmScript> ();
		script._target = target;
		script.sourceObject = source;

		if (target == "TavernVisitors") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your visitors for 5 Gems?";
		} else if (target == "ForestVisitors") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your beasts for 5 Gems?";
		} else if (target == "GraveyardVisitors") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your undead for 5 Gems?";
		} else if (target == "FactoryVisitors") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your machines for 5 Gems?";
		} else if (target == "NestVisitors") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your dragons for 5 Gems?";
		} else if (target == "TavernHeroes") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Tavern Heroes for 5 Gems?";
		} else if (target == "ForestHeroes") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Forest Beasts for 5 Gems?";
		} else if (target == "GraveyardHeroes") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Graveyard Undead for 5 Gems?";
		} else if (target == "FactoryHeroes") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Factory Machines for 5 Gems?";
		} else if (target == "NestHeroes") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Nest Dragons for 5 Gems?";
		} else if (target == "WeaponShop") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh the shop inventory for 5 Gems?";
		} else if (target == "ArmourShop") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh the shop inventory for 5 Gems?";
		} else if (target == "PotionShop") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh the shop inventory for 5 Gems?";
		} else if (target == "AccessoryShop") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh the shop inventory for 5 Gems?";
		} else if (target == "Timeline") {
			box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Refresh your Alternate Timeline for 5 Gems?";
		} else if (target == "GemBoost") {
			// GemBoost text offers 1 hour when PrimaryData.Over1HourOfGemBoost() is true and 30
			// minutes otherwise.
			if (PrimaryData.Over1HourOfGemBoost ()) {
				box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Activate 1 Hour of Gem Boost for 5 Gems?";
			} else {
				box.transform.Find ("Frame").transform.Find ("TextBody").transform.GetComponent<Text> ().text = "Activate 30 Minutes of Gem Boost for 5 Gems?";
			}
		}
	}
		
	/// <summary>
	/// Also clears StoryScript.gemClicked. Destroy waits one second so the Close animation can
	/// play.
	/// </summary>
	public void ClickClose () {
		if (!clicked) {
			StoryScript.gemClicked = false;
			clicked = true;
			transform.gameObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
			Destroy (transform.gameObject,1f);
			GemClicked = false;
		}
	}

	/// <summary>
	/// GemClicked is reset and the coin sound plays before the clicked guard, so both happen even
	/// on a repeated click.
	/// </summary>
	public void ClickYes () {
		GemClicked = false;
		SoundEffectScript.PlayCoins ();
		if (!clicked) {
			if (_target == "TavernVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "ForestVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "GraveyardVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "FactoryVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "NestVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "MagicVisitors") {
				sourceObject.transform.GetComponent<RecruitmentBuildingScript> ().TryGem ();
			} else if (_target == "WeaponShop") {
				sourceObject.transform.GetComponent<ShopScript> ().TryGem ();
			} else if (_target == "ArmourShop") {
				sourceObject.transform.GetComponent<ShopScript> ().TryGem ();
			} else if (_target == "PotionShop") {
				sourceObject.transform.GetComponent<ShopScript> ().TryGem ();
			} else if (_target == "AccessoryShop") {
				sourceObject.transform.GetComponent<ShopScript> ().TryGem ();
			} else if (_target == "GemBoost") {
				sourceObject.transform.GetComponent<PrimaryData> ().StartGemBoost ();
			} else if (_target == "Timeline") {
				sourceObject.transform.GetComponent<StoryScript> ().TryGem ();
			}
			// Closing after the action lets the flags reset; setting clicked again after
			// ClickClose changes nothing.
			ClickClose ();
			clicked = true;
		}
	}

	void Start () {
	}

	void Update () {
	}
}
