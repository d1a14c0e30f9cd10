/*
 * Fires pooled bullets from a touch button, with a limited magazine and a timed reload. Start
 * sizes the magazine and the pool from GameController.Instance.BulletPack. FixedUpdate fires while
 * the button reports CanFire, the cooldown has passed and rounds remain. The shot that empties the
 * magazine picks a reload animation from the touch pad's vertical input and starts ReloadTime,
 * which refills after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShootAndroid : MonoBehaviour
{
    public GameObject bullet;
    public Transform spawnPoint;
    public Transform target;
    
    public float fireRate;
    public float nextFire;
    public float shootDistance;
    public int bulletLeft;
    public Text bulletDisplay;

    /// <summary>
    /// Pool of inactive bullet instances; Bullet deactivates itself on impact or after two seconds,
    /// which returns it to the pool.
    /// </summary>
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

        sparkles.SetActive(false);
        bullets = new List<GameObject>();
        // The pool holds one bullet per round at Start: for example, a BulletPack of 30 gives 30
        // instances, and a BulletPack of 0 leaves it empty.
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
            // Fire takes the first inactive bullet; when every bullet is still in flight, nothing
            // launches and nextFire is left unchanged.
            if(!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.position = spawnPoint.transform.position;
                bullets[i].transform.rotation = spawnPoint.transform.rotation;
                bullets[i].SetActive(true);
                sparkles.SetActive(true);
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
            // The direction is read before the shot, so the reload animation is chosen from the
            // pad's input on the frame the last round fires.
            Vector2 direction = touchPad.GetDirection();
            
                Fire();
                // Rounds are only counted down inside this firing branch, so the reload checks
                // below run only on the frame that spends the last round.
                bulletLeft -= 1;
                bulletDisplay.text = bulletLeft.ToString();           
                if(bulletLeft > 0)
                {
                shootButton.enabled = true;
                }

            // Standing or turning on the spot with an empty magazine plays Reload, while moving
            // forward or back plays WalkReload. Both start ReloadTime.
            if (bulletLeft == 0 && direction.y == 0)
            {
                playerAnim.SetBool("Reload", true);
                playerAnim.SetBool("Idle", false);
                playerAnim.SetBool("Run",false);
                playerAnim.SetBool("WalkForward", false);
                playerAnim.SetBool("WalkBackward", false);
                playerAnim.SetBool("WalkReload", false);

                StartCoroutine(ReloadTime());
            
            }

            if(bulletLeft <= 0 && direction.y == 0)
            {
                playerAnim.SetBool("Reload", true);
                playerAnim.SetBool("Idle", false);
                playerAnim.SetBool("Run", false);
                playerAnim.SetBool("WalkForward", false);
                playerAnim.SetBool("WalkBackward", false);
                playerAnim.SetBool("WalkReload", false);

                StartCoroutine(ReloadTime());
            }

            if(bulletLeft <= 0 && direction.y < 0 || bulletLeft <= 0 && direction.y > 0)
            {
                playerAnim.SetBool("WalkReload", true);
                playerAnim.SetBool("Idle", false);
                playerAnim.SetBool("Run", false);
                playerAnim.SetBool("WalkForward", false);
                playerAnim.SetBool("WalkBackward", false);
                playerAnim.SetBool("Reload", false);

                StartCoroutine(ReloadTime());
            }

            if(bulletLeft == 0 && direction.y < 0 || bulletLeft <= 0 && direction.y > 0)
            {
                playerAnim.SetBool("WalkReload", true);
                playerAnim.SetBool("Idle", false);
                playerAnim.SetBool("Run", false);
                playerAnim.SetBool("WalkForward", false);
                playerAnim.SetBool("WalkBackward", false);
                playerAnim.SetBool("Reload", false);

                StartCoroutine(ReloadTime());
            }

        }
        else if (!shootButton.canFire)
        {
            // Sparkles stay on between shots while the button is held and go off only once it is
            // released.
            sparkles.SetActive(false);
        }
        
            
    }

    /// <summary>
    /// Hides the sparkles and disables the TouchPadButton for three seconds, which keeps pointer
    /// events from reaching it. It then clears both reload flags and refills bulletLeft from
    /// BulletPack.
    /// </summary>
    IEnumerator ReloadTime()
    {
        sparkles.SetActive(false);
        shootButton.enabled = false;
        yield return new WaitForSeconds(3f);
        playerAnim.SetBool("Reload", false);
        playerAnim.SetBool("WalkReload", false);
        // canFire is cleared because a release during the reload never reached the disabled
        // button; without this, a finger lifted mid-reload would leave it firing.
        shootButton.canFire = false;
        bulletLeft = GameController.Instance.BulletPack;
        shootButton.enabled = true;
        bulletDisplay.text = bulletLeft.ToString();
    }
}
