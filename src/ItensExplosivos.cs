/*
 * A destructible item that keeps a damage value and reacts to triggers. A "Platform" contact takes
 * 100 from that value. A "Bullet" takes 10, and when the value lands exactly on 80 it enables a
 * fire object and spawns PTM. At 0 or below, either path spawns the effect and objInst at
 * dropPoint, then deactivates the item.
 */
using UnityEngine;

public class ItensExplosivos : MonoBehaviour {
    public int objectDamage;
    public Transform spawnPoint;
    public Transform dropPoint;
    public GameObject effect;
    public GameObject dmgFire;
    public GameObject objInst;
    public GameObject PTM;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Platform"))
        {
            // A Platform contact destroys an item whose value is 100 or less in one hit. Only this
            // path increments the controller's objectCount.
            objectDamage -= 100;
            if(objectDamage <= 0)
            {
                GameController.Instance.objectCount++;
                Instantiate(effect, transform.position, transform.rotation);
                Instantiate(objInst, dropPoint.transform.position, dropPoint.transform.rotation);
                this.gameObject.SetActive(false);
            }
        }
        if (other.CompareTag("Bullet"))
        {
            objectDamage -= 10;
            // This is an equality test, so the fire starts only when the value lands exactly on
            // 80, for example 100, then 90, then 80 after two bullets. A start value that skips 80
            // never triggers it.
            if(objectDamage == 80)
            {
                dmgFire.SetActive(true);
                Instantiate(PTM, spawnPoint.position, spawnPoint.rotation);
            }
            if (objectDamage <= 0)
            {
                Instantiate(effect, transform.position, transform.rotation);
                Instantiate(objInst, dropPoint.transform.position, dropPoint.transform.rotation);
                this.gameObject.SetActive(false);
            }
        }
    }

}
