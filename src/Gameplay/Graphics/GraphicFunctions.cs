/*
 * Spawns short-lived UI effects from prefabs loaded by name from Resources. These are tinted,
 * sized damage animations placed under a given parent, and full-screen fades placed under the
 * scene object named Canvas. Each effect is created, set up, parented and then scheduled for
 * destruction, so callers never remove it themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicFunctions : MonoBehaviour {
	public static void ShowDamageAnimation(Transform parent, Color color, int attackAnimationType, Vector2 scale)
	{
		// Maps the type code to a prefab variant, but codes and prefab numbers do not line up: 0
		// uses DamagePrefab2 and 1 uses DamagePrefab1. Any value outside 0 to 3 shows nothing.
		switch (attackAnimationType) {
		case 0:
			ShowDamageAnimation2 (parent, color, scale);
			return;
		case 1:
			ShowDamageAnimation (parent, color, scale);
			return;
		case 2:
			ShowDamageAnimation3 (parent, color, scale);
			return;
		case 3:
			ShowDamageAnimation4 (parent, color, scale);
			return;
		}
	}
	public static void ShowDamageAnimation(Transform parent, Color color, Vector2 scale)
	{
		GameObject go = Instantiate (Resources.Load ("DamagePrefab1")) as GameObject;
		go.transform.GetComponent<Image> ().color = color;
		go.transform.GetComponent<RectTransform> ().sizeDelta = scale;

		// Passing false keeps the prefab's local layout relative to the new parent instead of
		// preserving its world position.
		go.transform.SetParent (parent, false);
		go.transform.GetComponent<Animator> ().speed = PrimaryData.SpeedMultiplier * 1.15f;
		// Lifetime shrinks as playback speeds up: at a multiplier of 2 the animator runs at 2.3
		// and the object is removed after 0.6 seconds.
		Destroy (go, (1.20f/PrimaryData.SpeedMultiplier));
	}
	public static void ShowDamageAnimation2(Transform parent, Color color, Vector2 scale)
	{
		GameObject go = Instantiate (Resources.Load ("DamagePrefab2")) as GameObject;
		go.transform.GetComponent<Image> ().color = color;
		go.transform.GetComponent<RectTransform> ().sizeDelta = scale;

		go.transform.SetParent (parent, false);
		go.transform.GetComponent<Animator> ().speed = PrimaryData.SpeedMultiplier * 0.85f;
		Destroy (go, (0.85f/PrimaryData.SpeedMultiplier));
	}
	public static void ShowDamageAnimation3(Transform parent, Color color, Vector2 scale)
	{
		GameObject go = Instantiate (Resources.Load ("DamagePrefab3")) as GameObject;
		go.transform.GetComponent<Image> ().color = color;
		go.transform.GetComponent<RectTransform> ().sizeDelta = scale;

		go.transform.SetParent (parent, false);
		go.transform.GetComponent<Animator> ().speed = PrimaryData.SpeedMultiplier * 0.85f;
		Destroy (go, (0.85f/PrimaryData.SpeedMultiplier));
	}
	public static void ShowDamageAnimation4(Transform parent, Color color, Vector2 scale)
	{
		GameObject go = Instantiate (Resources.Load ("DamagePrefab4")) as GameObject;
		go.transform.GetComponent<Image> ().color = color;
		go.transform.GetComponent<RectTransform> ().sizeDelta = scale;

		go.transform.SetParent (parent, false);
		go.transform.GetComponent<Animator> ().speed = PrimaryData.SpeedMultiplier * 0.85f;
		// Uses the same speed factor as variants 2 and 3 but a longer lifetime, 1.90 seconds at a
		// multiplier of 1.
		Destroy (go, (1.90f/PrimaryData.SpeedMultiplier));
	}
	//partial battleend animation
	public static void FadeIn()
	{
		GameObject go = Instantiate (Resources.Load ("FadeInPrefab")) as GameObject;
		// The canvas is looked up by name on every call, and the fade lifetimes are fixed rather
		// than scaled by the speed multiplier.
		go.transform.SetParent (GameObject.Find("Canvas").transform, false);
		Destroy (go, 0.92f);
	}

	public static void FadeOutIn()
	{
		GameObject go = Instantiate (Resources.Load ("FadeOutInPrefab")) as GameObject;
		go.transform.SetParent (GameObject.Find("Canvas").transform, false);
		Destroy (go, 3f);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
