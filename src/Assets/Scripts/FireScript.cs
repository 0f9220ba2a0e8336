/*
 * Confirmation popup for dismissing a recruited hero. SetHero must be called first to supply the
 * hero and the recruitment building object. ClickYes returns all the hero's equipment to the
 * inventory, removes the hero from the first roster list that holds it, redraws that building's
 * beds and saves. The clicked flag makes both buttons act only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireScript : MonoBehaviour {

	bool clicked;
	GameObject tavernObject;
	HeroData hero;

	public void SetHero (HeroData h, GameObject tavern) {
		this.hero = h;
		tavernObject = tavern;
	}

	public void ClickClose () {
		if (!clicked) {
			clicked = true;
			transform.gameObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
			Destroy (transform.gameObject,1f);
		}
	}

	public void ClickYes (){
		if (!clicked) {
			// Equipment goes back to the inventory before the hero is dropped from its roster.
			foreach (Item eq in hero.AllEquipment()) {
				InventoryScript.AddItem (eq, true);
			}
			// Only the first roster list that holds the hero is changed. A hero found in none of
			// them is still closed and saved, but no beds are redrawn.
			if (RecruitmentBuildingScript.TavernHeroes.Contains (hero)) {
				RecruitmentBuildingScript.TavernHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			} else if (RecruitmentBuildingScript.ForestHeroes.Contains (hero)) {
				RecruitmentBuildingScript.ForestHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			} else if (RecruitmentBuildingScript.GraveyardHeroes.Contains (hero)) {
				RecruitmentBuildingScript.GraveyardHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			} else if (RecruitmentBuildingScript.FactoryHeroes.Contains (hero)) {
				RecruitmentBuildingScript.FactoryHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			} else if (RecruitmentBuildingScript.NestHeroes.Contains (hero)) {
				RecruitmentBuildingScript.NestHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			} else if (RecruitmentBuildingScript.MagicHeroes.Contains (hero)) {
				RecruitmentBuildingScript.MagicHeroes.Remove (hero);
				tavernObject.transform.GetComponent<RecruitmentBuildingScript> ().SetBeds ();
			}
			new SaveData ().Save ();
			ClickClose ();
			clicked = true;
		}
	}
		
	void Start () {}
	void Update () {}
}
