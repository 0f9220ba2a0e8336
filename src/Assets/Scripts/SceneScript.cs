using UnityEngine;
using UnityEngine.SceneManagement;    // to reload scene on clicking button
using UnityEngine.UI;


public class SceneScript : MonoBehaviour
{

	public void ClickPlay()
	{
		// Loads by build index, so the Build Settings scene order decides what opens.
		SceneManager.LoadScene(1);
	}

	// Use this for initialization
	void Start ()
	{
		// Throws if no direct child has this name.
		transform.Find("VersionText").transform.GetComponent<Text>().text = "Game v" + Application.version;
		transform.Find("BalanceVersionText").transform.GetComponent<Text>().text = "Balance " + PrimaryData.BalanceVersion;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
