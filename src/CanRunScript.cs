/*
 * Reports whether a UI element is held down: the first press stores its pointer id and sets
 * canRun, and further presses are ignored while touched. Only the release of that same pointer
 * clears both flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CanRunScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    private bool touched;
    private int pointerID;

    private bool canRun;

    void Awake()
    {
        touched = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (!touched)
        {
            touched = true;
            pointerID = data.pointerId;
            canRun = true;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID)
        {
            canRun = false;
            touched = false;
        }
    }

    public bool CanRun()
    {
        return canRun;
    }

}
