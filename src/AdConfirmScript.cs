/*
 * Builds a confirmation popup under a target transform. ClickYes asks the AdScript on the "Canvas"
 * object to show the "DWGems" ad for that target and then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdConfirmScript : MonoBehaviour
{
    private Transform targetTransform;
    private string type;
    private float secondsActive;

    public static void AddPrefab(string type, Transform transform)
    {
        var prefab = (GameObject) Instantiate(Resources.Load("AdConfirmPrefab"));
        // The target is stored before the popup is parented, so ClickYes can pass it on.
        prefab.transform.GetComponent<AdConfirmScript>().targetTransform = transform;
        prefab.transform.GetComponent<AdConfirmScript>().setData(type);
        prefab.transform.SetParent(transform, false);
    }

    public void setData(string type)
    {
        this.type = type;

        if (type == "DWGems")
            transform.Find("Frame").transform.Find("TextBody").transform.GetComponent<Text>().text =
                "View an add to receive 5 Free Gems?";
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Frame time adds up, and after ten seconds the popup removes itself whether or not the
        // user has answered.
        secondsActive += Time.deltaTime;
        if (secondsActive > 10) Destroy(gameObject);
    }

    public void ClickYes()
    {
        GameObject.Find("Canvas").transform.GetComponent<AdScript>().ShowAd("DWGems", targetTransform.gameObject);
        Close();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
