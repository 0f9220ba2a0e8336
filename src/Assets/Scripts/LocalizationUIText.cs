/*
 * On Start, sets the attached Text to the shared manager's translation of key, once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizationUIText : MonoBehaviour {
	public string key;

    void Start()
    {
		GetComponent<Text>().text = LocalizationManager.instance.GetText(key);
    }
}
