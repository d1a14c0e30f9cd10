/*
 * Holds canFire true while the button is pressed; each press stores its pointer id, so only the
 * release of the latest pointer clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPadButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int pointerID;

   public bool canFire;

    void Awake()
    {

    }

    public void OnPointerDown(PointerEventData data)
    {
        canFire = true;
        pointerID = data.pointerId;
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID)
        {
            canFire = false;
        }
    }

    public bool CanFire()
    {
        return canFire;
    }

}
