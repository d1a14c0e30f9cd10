using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen movement pad. The first finger down holds it; the direction is the unit vector from
/// where that finger went down to where it has been dragged, and zero once it is released.
/// </summary>
public class SimpleTouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private bool touched;
    private int pointerID;
    private Vector2 origin;
    private Vector2 direction;

    void Awake()
    {
        touched = false;
        direction = Vector2.zero;
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (!touched)
        {
            touched = true;
            pointerID = data.pointerId;
            origin = data.position;
        }
    }

    public void OnDrag(PointerEventData data)
    {
        if (touched && data.pointerId == pointerID)
        {
            direction = (data.position - origin).normalized;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID)
        {
            direction = Vector2.zero;
            touched = false;
        }
    }

    public Vector2 GetDirection()
    {
        return direction;
    }
}
