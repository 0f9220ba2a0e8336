/*
 * Triples this object's Animator speed on click and records that in static fields shared by all
 * instances, which Start resets to their defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingSkipScript : MonoBehaviour
{
    public static bool clicked;
    public static float multiplier = 1;

    public void Click()
    {
        // Clicks before any shop has a level above zero change nothing.
        if (BuilderScript.WeaponShopLevel > 0 || BuilderScript.ArmorShopLevel > 0 || BuilderScript.PotionShopLevel > 0)
        {
            clicked = true;
            multiplier = 3;
            transform.GetComponent<Animator>().speed = multiplier;
        }
    }

    // Use this for initialization
    void Start()
    {
        clicked = false;
        multiplier = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
