using UnityEngine;
using UnityEngine.UI;

public class TrainingScript : MonoBehaviour {
	public static HeroData hero1;
	public static HeroData hero2;

	// a Training Point takes an hour per Training Grounds level, for each of the two heroes sparring
	const float SECONDS_PER_TP = 3600f;
	static float percentPerSecond;

	/// <summary>
	/// Throws on a null hero, since it sets h.training; empty a slot with RemoveHero instead.
	/// Whoever held the slot loses its training flag before the new hero takes its place.
	/// </summary>
	public static void SetHero(HeroData h, int slot) {
		HeroData old = slot == 1 ? hero1 : hero2;
		if (old != null)
			old.training = false;
		if (slot == 1)
			hero1 = h;
		else
			hero2 = h;
		h.training = true;
		Init();
	}

	/// <summary>
	/// The hero is checked against both slots, so it is cleared from whichever slot holds it.
	/// </summary>
	public static void RemoveHero(HeroData h) {
		if (hero1 == h)
			hero1 = null;
		if (hero2 == h)
			hero2 = null;
		h.training = false;
		Init();
	}

	// training runs only while both slots are filled
	public static void Init() {
		// The rate is reset first so that a single hero left in one slot earns nothing. For
		// example, level 2 gives 100 × 2 / 3600 ≈ 0.056% per second, which is one TP every 1800 s.
		percentPerSecond = 0;
		if (hero1 != null && hero2 != null)
			percentPerSecond = 100f * BuilderScript.TrainingLevel / SECONDS_PER_TP;
	}

	public static void UpdateTime(float seconds) {
		if (hero1 == null || hero2 == null)
			return;
		// If TrainingLevel was 0 at the last Init, the rate is worked out again here.
		if (percentPerSecond <= 0)
			Init();
		Train(hero1, seconds);
		Train(hero2, seconds);
	}

	static void Train(HeroData h, float seconds) {
		h.percentToTP += seconds * percentPerSecond;
		if (h.percentToTP >= 100f) {
			// A long step can carry several TP at once. For example, 250% gives +2 TP and leaves
			// 50%.
			h.TP += (int)(h.percentToTP / 100f);
			h.percentToTP %= 100f;
			h.CalculateStats();
		}
	}

	void Start() {
		SetText();
	}

	void Update() {
		SetText();
	}

	void SetText() {
		SetSlot("Frame/Hero1", hero1);
		SetSlot("Frame/Hero2", hero2);
	}

	void SetSlot(string path, HeroData h) {
		if (h == null) {
			transform.Find(path + "/Image").gameObject.SetActive(false);
			transform.Find(path + "/TextName").GetComponent<Text>().text = "Empty";
			transform.Find(path + "/TextTP").GetComponent<Text>().text = string.Empty;
			return;
		}
		transform.Find(path + "/Image").gameObject.SetActive(true);
		transform.Find(path + "/Image").GetComponent<Image>().sprite = h.sprites[1];
		transform.Find(path + "/TextName").GetComponent<Text>().text = h.characterName;
		transform.Find(path + "/TextTP").GetComponent<Text>().text = "TP: " + new IdleNumber(h.TP).StringVersionC() + " (" + (int)h.percentToTP + "%)";
	}
}
