using UnityEngine;
using UnityEngine.UI;

public class CloseButtonScript : MonoBehaviour {
	private bool closeClicked = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ClickClose() {
		SoundEffectScript.PlayClose();
		// Repeat clicks still play the sound but don't retrigger the animation or destroy.
		if(closeClicked){
			return;
		}
		closeClicked = true;
		gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
		Destroy(gameObject, 1);
		TownScript.objectClicked = false;
	}
}
