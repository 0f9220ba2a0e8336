/*
 * Keeps one persistent manager across scene loads and maps text keys to translated strings read
 * from a per-language XML resource. LoadLocalizedText must run before lookups can return
 * translations. Until then, and for any unknown key, a lookup returns the key itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;

public class LocalizationManager : MonoBehaviour
{
	public const int ENGLISH = 0;
	public const int SPANISH = 1;

	public static LocalizationManager instance;

    Dictionary<string, string> localizedText;

	private bool isReady = false;
    private string missingTextString = "Localized text not found";

	public int currentLanguageID = 0;

	/// <summary>
	/// The first instance becomes the shared one, and any later duplicate destroys its own game
	/// object.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

    /// <summary>
    /// Parses Resources/Localization/&lt;language&gt; as XML with a Language root, mapping each
    /// child's key attribute to its text. A repeated key makes Dictionary.Add throw, and each call
    /// replaces the earlier dictionary.
    /// </summary>
    public void LoadLocalizedText(string language) {
        localizedText = new Dictionary<string, string>();

		TextAsset t = (Resources.Load("Localization/" + language)) as TextAsset;


		XDocument xdoc = XDocument.Parse(t.text);
		XElement lang = xdoc.Element("Language");
		IEnumerable<XElement> localTexts = lang.Elements();
		foreach (XElement x in localTexts)
		{
			localizedText.Add(x.Attribute("key").Value, x.Value);
		}
		Debug.Log("Data loaded, " + language + " dictionary contains: " + localizedText.Count + " entries");
        isReady = true;
    }

	public string GetText(string text)
	{
		return GetLocalizedValue(text);
	}

	/// <summary>
	/// Any unknown ID falls back to English.
	/// </summary>
	public static string LanguageName(int language) {
		switch (language) {
			case ENGLISH:
				return "English";
			case SPANISH:
				return "Spanish";
		}
		return "English";
	}

    public string GetLocalizedValue(string key)
    {
        if (localizedText == null) return key;
        string result = key;
		if (localizedText.ContainsKey(key)) {
			result = localizedText[key];
		}
        
		return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }
}
