/*
 * Fills a progress bar while the player stands in the trigger and puts out the fire when the bar
 * is full. Entering shows gO and sets barActive, and leaving pauses the fill. myStatus is never
 * reset, so progress carries over between visits.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireExtinguish : MonoBehaviour
{
    public GameObject fireParticle;
    public GameObject statusBar;
    public GameObject gO;

    public bool barActive;
    public float myStatus;

    void Start()
    {
        barActive = false;
    }


    void LateUpdate()
    {


        if (barActive)
        {

            // The bar fills by 0.1 per second, so going from 0 to full takes 10 seconds of
            // contact.
            myStatus += (0.1f * Time.deltaTime);
            statusBar.transform.localScale = new Vector3(myStatus, statusBar.transform.localScale.y, statusBar.transform.localScale.z);

            // When the bar is full, the fire is counted once in objectCount and then the collider
            // and this object are disabled.
            if (myStatus >= 1)
            {
                Debug.Log("Apagado");
                fireParticle.SetActive(false);
                GameController.Instance.objectCount += 1;
                GetComponent<Collider>().enabled = false;
                barActive = false;
                this.gameObject.SetActive(false);

            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            gO.SetActive(true);
            barActive = true;
        }
    }



    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            barActive = false;
        }

    }

    public void SetStatusBar(float myStatus)
    {

    }
}
