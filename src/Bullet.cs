/*
 * Flies a bullet forward and switches it off on impact or after two seconds. Enabling it sets the
 * rigidbody's velocity along its forward axis and schedules DestroyBullet. A trigger contact with
 * a tagged collider spawns a matching effect at the bullet's position and rotation, then
 * deactivates it, so the pooled shooters can reactivate the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Bullet : MonoBehaviour
{
    public Rigidbody rb;
    public float speed;

    public GameObject bloodSplit;
    public GameObject terrainSplit;
    public GameObject metalSplit;

   public GameObject explosion;
   
    private void Start()
    {

    }

    private void OnEnable()
    {
        rb.GetComponent<Rigidbody>();
        rb.velocity = transform.forward * speed;
        // CancelInvoke in OnDisable clears this two-second timer, so a bullet switched off early
        // and later reused is not turned off by a stale timer.
        Invoke("DestroyBullet", 2f);

    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Terrain"))
        {          
            Instantiate(terrainSplit, transform.position, transform.rotation);
            DestroyBullet();
        }

        if (other.CompareTag("Organic") || other.CompareTag("Boss"))
        {
            Instantiate(bloodSplit, transform.position, transform.rotation);
            DestroyBullet();
        }

        if (other.CompareTag("NonOrganic") || other.CompareTag("Container"))
        {
            Instantiate(metalSplit, transform.position, transform.rotation);
            DestroyBullet();
        }

        if (other.CompareTag("Enemy"))
        {
            Instantiate(metalSplit, transform.position, transform.rotation);
            DestroyBullet();
        }

        if (other.CompareTag("BossShip"))
        {
            Instantiate(explosion, transform.position, transform.rotation);
            DestroyBullet();
        }
    }

    private void DestroyBullet()
    {
        gameObject.SetActive(false);
    }
}
