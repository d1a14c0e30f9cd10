/*
 * Treats one on-screen touch as a hold button. A press stores its pointer ID and sets the flag
 * that CanHealth reports, and only the release of that same pointer clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HealthController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool touched;
    private int pointerID;
    private bool canHealth;

    void Awake()
    {
        touched = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Presses from other fingers are ignored while one is held, so the first pointer keeps
        // control.
        if (!touched)
        {
            touched = true;
            pointerID = data.pointerId;
            canHealth = true;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID)
        {
            canHealth = false;
            touched = false;
        }
    }

    public bool CanHealth()
    {
        return canHealth;
    }
}
