/*
 * Switches a set of scene objects on and off according to GameController progress. While
 * ventilator is true and activatedCount is 4, the first object is re-enabled every frame. When the
 * player enters the trigger at that count, ventilator is turned off, the first two objects are
 * hidden and the trigger is disabled. When missionQtd is 4, the player's entry also starts a timed
 * sequence that reveals the objects one by one.
 */
using System.Collections;
using UnityEngine;

public class DisableThings : MonoBehaviour
{
    //objeto que será desligado
    public GameObject[] objectsToDisable;

    public bool ventilator = true;

    void Start()
    {
        
       
        // When checkSceneIndex is 6, ventilator starts off, so Update does not re-enable the first
        // object.
        if(GameController.Instance.checkSceneIndex == 6)
        {
            ventilator = false;
        }
    }

    private void Update()
    {

        if (ventilator && GameController.Instance.activatedCount == 4)
        {
            objectsToDisable[0].SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && GameController.Instance.activatedCount == 4)
        {
            ventilator = false;
            objectsToDisable[0].SetActive(false);
            objectsToDisable[1].SetActive(false);

            GetComponent<Collider>().enabled = false;
        }

        if(other.CompareTag("Player") && (GameController.missionQtd == 4))
        {
            StartCoroutine(objectAI());
        }
        
    }

    /// <summary>
    /// Turns the collider off first so the sequence starts only once; it needs at least three
    /// entries and shows 2, 0, then 1, then hides 0 again.
    /// </summary>
    IEnumerator objectAI()
    {
        GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(1f);

        objectsToDisable[2].SetActive(true);

        yield return new WaitForSeconds(1.0f);

        objectsToDisable[0].SetActive(true);

        yield return new WaitForSeconds(1.0f);

        objectsToDisable[1].SetActive(true);

        yield return new WaitForSeconds(1.5f);

        objectsToDisable[0].SetActive(false);

        enabled = false;
    }
}
