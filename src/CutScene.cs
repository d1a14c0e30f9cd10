/*
 * When an object tagged Meteor enters this trigger, turns on the cut-scene camera, disables the
 * first object tagged Obstacles two seconds later, and destroys this object four seconds after
 * that.
 */
using UnityEngine;

public class CutScene : MonoBehaviour
{

    public GameObject cutSceneCamera;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Meteor"))
        {
            StartCoroutine(ActiveLevel());
        }
    }

    System.Collections.IEnumerator ActiveLevel()
    {
        cutSceneCamera.SetActive(true);
        yield return new WaitForSeconds(2f);
        GameObject.FindGameObjectWithTag("Obstacles").SetActive(false);        

        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(2f);

        Destroy(this.gameObject);
    }

}
