/*
 * Drives a platform around its waypoints in LateUpdate and reacts to trigger contacts. A Player
 * contact starts it at speed 4 with the exhaust and rising animations. An Obstacles contact stops
 * it, and when activatedCount is 21 or more it also plays the landing animations. A Container
 * contact shows the explosion and destroys the platform two seconds later. The activatedCount
 * value lives in GameController and is advanced here.
 */
using UnityEngine;
using System.Collections;

public class MovingPlatform : MonoBehaviour 
{
    public Transform target;
    public GameObject[] wayPoints;
    public GameObject Exhaust;
    public GameObject explosion;
    public Animator animSB;
    public Animator animSBF;
    int current = 0;
    public float speed;
    public float wPradius = 1;

    void Start()
    {
        // Only the first animator gets an idle state at Start.
        animSB.SetBool("SBIdle", true);
    }

    void LateUpdate()
    {
        // Advancing happens before the move, so the platform heads for the next point in the same
        // frame it arrives.
        if (Vector3.Distance(wayPoints[current].transform.position, transform.position) < wPradius)
        {
            current++;

            if (current >= wayPoints.Length)
            {
                current = 0;
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, wayPoints[current].transform.position, Time.deltaTime * speed);

    }
    void OnTriggerEnter(Collider other)
    {
		
        if (other.CompareTag("Player"))
        {
            Exhaust.SetActive(true);

            animSB.SetBool("SBUP", true);
            animSB.SetBool("SBIdle", false);
            animSB.SetBool("SBDown", false);

            animSBF.SetBool("SBFUP", true);
            animSBF.SetBool("SBFIdle", false);
            animSBF.SetBool("SBFDown", false);

            speed = 4;

            // From 20 onward, each Player contact hides wayPoints[5] and increments
            // activatedCount. A first contact at 20 makes it 21, which enables the landing branch
            // below.
            if (GameController.Instance.activatedCount >= 20)
			{
				wayPoints[5].SetActive(false);
				GameController.Instance.activatedCount += 1;
			}
        }
		if(other.CompareTag("Obstacles"))
        {
            // Any Obstacles contact stops movement, whatever the count.
            speed = 0;
         }
		if(other.CompareTag("Obstacles") && GameController.Instance.activatedCount >= 21)
        {
            Exhaust.SetActive(false);

            animSB.SetBool("SBDown", true);
            animSBF.SetBool("SBFDown", true);

            animSB.SetBool("SBUP", false);
            animSB.SetBool("SBIdle", false);

            animSBF.SetBool("SBFUP", false);
            animSBF.SetBool("SBFIdle", false);

        }
		
        if (other.CompareTag("Container"))
        {
            explosion.SetActive(true);
            StartCoroutine(destroyObejct());
        }
    }
    /// <summary>
    /// The two-second delay lets the explosion show before the platform is removed.
    /// </summary>
    IEnumerator destroyObejct()
    {
        yield return new WaitForSeconds(2f);

        Destroy(this.gameObject);
    }
}
