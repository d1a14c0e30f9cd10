/*
 * Takes 10 off objectDamage per bullet and lights dmgFire once it is 80 or below. At zero or below
 * it raises activatedCount, spawns the effect and deactivates. Unlike ContainerDrops, it drops
 * nothing and ignores platforms.
 */
using UnityEngine;

public class PoisonGround : MonoBehaviour {

    public int objectDamage;
    public Transform spawnPoint;

    public GameObject effect;
    public GameObject dmgFire;
    public GameObject objInst;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            objectDamage -= 10;

            if (objectDamage <= 80)
            {
                dmgFire.SetActive(true);
            }

            if (objectDamage <= 0)
            {
                GameController.Instance.activatedCount++;

                Instantiate(effect, transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
        }
    }
}
