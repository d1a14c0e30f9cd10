/*
 * Tracks hit points on a container. Touching a Platform-tagged trigger takes 100 and each bullet
 * takes 10. At zero or below it spawns an effect at itself and objInst at dropPoint, then
 * deactivates. The last hit decides which counter on GameController.Instance goes up: a platform
 * raises objectCount and a bullet raises activatedCount.
 */
using UnityEngine;

public class ContainerDrops : MonoBehaviour {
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
            objectDamage -= 100;

            if (objectDamage <= 0)
            {
                GameController.Instance.objectCount++;

                Instantiate(effect, transform.position, transform.rotation);
                Instantiate(objInst, dropPoint.transform.position, dropPoint.transform.rotation);
                gameObject.SetActive(false);
            }
        }

        if (other.CompareTag("Bullet"))
        {
            objectDamage -= 10;

            // This test uses equality, so it fires only on a hit that lands exactly on 80. For
            // example, starting at 100, the second bullet gives 100 → 90 → 80, which lights
            // dmgFire and spawns PTM.
            if (objectDamage == 80)
            {
                dmgFire.SetActive(true);
                Instantiate(PTM, spawnPoint.position, spawnPoint.rotation);
            }

            if (objectDamage <= 0)
            {
                GameController.Instance.activatedCount++;

                Instantiate(effect, transform.position, transform.rotation);
                Instantiate(objInst, dropPoint.transform.position, dropPoint.transform.rotation);
                gameObject.SetActive(false);
            }
        }
    }
}
