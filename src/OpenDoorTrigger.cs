/*
 * Plays a door's open and close animations as the Player-tagged object enters and leaves this
 * trigger, setting one animator flag and clearing the other two each time.
 */
using UnityEngine;

public class OpenDoorTrigger : MonoBehaviour
{
    public Animator animDoor;
    public bool doorOpen;
  
    // Start is called before the first frame update
    void Start()
    {
        doorOpen = false;
        // Replaces any Animator assigned in the inspector with the one on this object.
        animDoor = GetComponent<Animator>();
        
    }

    public void OnTriggerEnter(Collider other)
    {  
        if(other.gameObject.tag == "Player")
        {
            animDoor.SetBool("Open001", true);
            animDoor.SetBool("Close001", false);
            animDoor.SetBool("Idle", false);
        }

    }

    public void OnTriggerExit(Collider other)
    {       
        if (other.gameObject.tag == "Player")
        {
            animDoor.SetBool("Close001", true);
            animDoor.SetBool("Open001", false);
            animDoor.SetBool("Idle", false);
        }
    }

    void Doors(string direction)
    {
        animDoor.SetTrigger(direction);
       
    }
}
