/*
 * Fires pooled bullets from a touch button for the ship, with the same pool and cooldown as the
 * on-foot shooter but no reload pause and no sparkle effect. Start sizes the magazine and the pool
 * from GameController.Instance.BulletPack. FixedUpdate launches the first inactive bullet while
 * the button reports CanFire, the cooldown has passed and rounds remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShootAndroidShip : MonoBehaviour
{
    public GameObject bullet;
    public Transform spawnPoint;
    public Transform target;
    
    public float fireRate;
    public float nextFire;
    public float shootDistance;
    public int bulletLeft;
    public Text bulletDisplay;

    List<GameObject> bullets;
    public TouchPadButton shootButton;

    public SimpleTouchPad touchPad;

    public float range;

    public GameObject sparkles;

    AudioSource bulletsound;

    public Animator playerAnim;
   
    // Start is called before the first frame update
    void Start()
    {
        // bulletDisplay, shootButton and touchPad are looked up unless set in the inspector.
        if (bulletDisplay == null)
        {
            bulletDisplay = GameObject.FindGameObjectWithTag("FireCount").GetComponent<Text>();
        }
        bulletLeft = GameController.Instance.BulletPack;
        bulletDisplay.text = bulletLeft.ToString();


        if (shootButton == null)
        {
            shootButton = GameObject.FindGameObjectWithTag("firePad").GetComponent<TouchPadButton>();
        }

            if (touchPad == null)
                touchPad = GameObject.FindGameObjectWithTag("touchPad").GetComponent<SimpleTouchPad>();

        bullets = new List<GameObject>();
        // Creates one pooled instance per round at Start; bullets return to the pool when Bullet
        // deactivates them.
        for (int i = 0; i < bulletLeft; i++)
        {
            GameObject b = Instantiate(bullet);
            b.SetActive(false);
            bullets.Add(b);
        }
    }

    void Fire()
    {
        for (int i = 0; i < bullets.Count; i++)
        {
            if(!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.position = spawnPoint.transform.position;
                bullets[i].transform.rotation = spawnPoint.transform.rotation;
                bullets[i].SetActive(true);
                // The cooldown starts only when a bullet is actually launched.
                nextFire = Time.time + fireRate;
                bulletsound = GetComponent<AudioSource>();
                bulletsound.Play();
                break;

            }
        }
        
    }

    private void FixedUpdate()
    {
        if (shootButton.CanFire() && Time.time > nextFire && bulletLeft > 0)
        {   
            Fire();
            bulletLeft -= 1;
            bulletDisplay.text = bulletLeft.ToString();
            // The magazine refills in the same step as the last shot: with a BulletPack of 10, the
            // display counts 9 down to 1 and then shows 10, never 0.
            if (bulletLeft <= 0)
            {
                bulletLeft = GameController.Instance.BulletPack;
                bulletDisplay.text = bulletLeft.ToString();
            }
        }
    
    }

    IEnumerator ReloadTime()
    {
        yield return new WaitForSeconds(3f);
    }
}
