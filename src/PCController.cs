/*
 * Marks a terminal as used (pcActivated) when the player enters its trigger, and hides its first
 * two items. On load, it presets the flag when the saved activatedCount sits on one of
 * Mission004Display's thresholds (6, 10, 14, 18) or is 20 or more.
 * Mission004Display.DisableOnStart reads this flag. At a count of 18, entering plays a timed
 * particle sequence that ends by raising the count to 19.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PCController : MonoBehaviour {

    public GameObject[] itensTD;
    public bool pcActivated;
	
	void Start () 
	{
        pcActivated = false;

        if (GameController.Instance.activatedCount == 6)
        {
            pcActivated = true;
        }

        if (GameController.Instance.activatedCount == 10)
        {
            pcActivated = true;
        }

        if (GameController.Instance.activatedCount == 14)
        {
            pcActivated = true;
        }

        if (GameController.Instance.activatedCount == 18)
        {
            pcActivated = true;
        }

        if (GameController.Instance.activatedCount >= 20)
        {
            pcActivated = true;
        }
    }
	
	void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            pcActivated = true;

            itensTD[0].SetActive(false);
            itensTD[1].SetActive(false);

            if(GameController.Instance.activatedCount == 18)
            {
                StartCoroutine(activeParticles());
            }

            // At a count of 20 the platform at itensTD[2] speeds up to 3, matching
            // Mission004Display's finish.
            if(GameController.Instance.activatedCount == 20)
            {
                itensTD[2].GetComponent<MovingPlatform>().speed = 3;
            }
        }
    }

    /// <summary>
    /// Shows items 2 and 3 one second apart, hides 4, and two seconds later hides 2. The count is
    /// raised one second after that, about six seconds in all.
    /// </summary>
    IEnumerator activeParticles()
    {
        yield return new WaitForSeconds(1);
        itensTD[2].SetActive(true);
        yield return new WaitForSeconds(1);
        itensTD[3].SetActive(true);
        yield return new WaitForSeconds(1);
        itensTD[4].SetActive(false);
        yield return new WaitForSeconds(2);
        itensTD[2].SetActive(false);
        yield return new WaitForSeconds(1);
        // Raising the count to 19 starts Mission004Display's fifth mover; a sequence started again
        // by entering twice finds it raised already.
        if (GameController.Instance.activatedCount == 18)
            GameController.Instance.activatedCount++;
        
    }

}
