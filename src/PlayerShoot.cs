/*
 * Spawns a new bullet from spawnPoint while Fire1 is held and Fire3 is not, at most once per
 * fireRate seconds, with a sparkle effect and a sound.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bullet;
    public Transform spawnPoint;   
    public float fireRate;
    public float nextFire;

    public GameObject sparkles;

    AudioSource bulletsound;
    
    void Start()
    {
        sparkles.SetActive(false);
    }
    
    void Update()
    {
        if (Input.GetButton("Fire1") && Time.time > nextFire && !Input.GetButton("Fire3"))
        {
            // For example, a fireRate of 0.25 allows about four shots per second.
            nextFire = Time.time + fireRate;
            sparkles.SetActive(true);
            Instantiate(bullet, spawnPoint.position, spawnPoint.rotation);
            bulletsound = GetComponent<AudioSource>();
            bulletsound.Play();
        }
        else if (!Input.GetButton("Fire1"))
        {
            sparkles.SetActive(false);
        }


    }

    
}
