/*
 * Small actions for UI buttons, plus a static helper that loads a prefab from Resources by name
 * and parents it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BasicFunctions : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowLink(string url) {
		Application.OpenURL (url);
	}

	public void CloseApplication() {
		Application.Quit ();
	}
		

	public void CloseMe() {
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Agreement is recorded only while the child Toggle is on; after that the panel destroys
	/// itself.
	/// </summary>
	public void AgreeToTerms () {

		if (!transform.Find ("Toggle").GetComponent<Toggle> ().isOn) {
			TextScript.ShowTempLabel ("Please check 'I Agree!' before playing!", 3);
			return;
		}

		PrimaryData.TermsAgreed = true;

		CloseMe ();

	}

	/// <summary>
	/// Passing false to SetParent keeps the prefab's local layout rather than its world position.
	/// </summary>
	public static GameObject MakePrefab(string prefabName, Transform parentT) {
		GameObject p = Instantiate (Resources.Load (prefabName)) as GameObject;
		p.transform.SetParent (parentT, false);

		return p;
	}

}
