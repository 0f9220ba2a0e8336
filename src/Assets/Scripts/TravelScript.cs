using UnityEngine;
using UnityEngine.EventSystems;

public class TravelScript : MonoBehaviour, IPointerDownHandler
{
    // a tap on the traveling screen hurries the trip
    public static bool clicked;

    void Start()
    {
        clicked = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        clicked = true;
    }
}
