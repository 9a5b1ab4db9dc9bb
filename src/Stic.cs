/*
 * Joystick knob that stores the pointer ID of the press on it and resets it on release to -99,
 * which means no touch; Joystic reads touchID every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stic : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public int touchID = -99;

    public void OnPointerDown(PointerEventData eventData)
    {
        touchID = eventData.pointerId;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        touchID = -99;
    }

}
