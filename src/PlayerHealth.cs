/*
 * Player health: it applies damage from tagged triggers, hard impacts and poison, and keeps a
 * bar's width equal to the health fraction. Start sets health to max, syncs the controller's
 * health pack flag and, on scene index 4, starts poison while 1 to 3 items are activated. Every
 * damage path lowers cur_Health and redraws the bar. Paths that reach 0 spawn the ragdoll, destroy
 * the player and disable this script. LateUpdate covers health lowered from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
    public float cur_Health;
    public float max_Health = 100f;
    public GameObject healthBar;
    public GameObject ragDoll;
	
	void Start () {
        // The bar is looked up by tag, replacing any inspector value.
        healthBar = GameObject.FindGameObjectWithTag("HB");
        
        cur_Health = max_Health;
        // Keeps isHealtPack matching the pack count, and clamps a negative count to 0.
        if (GameController.Instance.healthPack > 0)
        {
            GameController.Instance.isHealtPack = true;
        }
        if (GameController.Instance.healthPack <= 0)
        {
            GameController.Instance.healthPack = 0;
            GameController.Instance.isHealtPack = false;
        }
        // Poison starts at spawn only on scene index 4 and only while activatedCount is from 1 to
        // 3.
        if (GameController.Instance.activatedCount < 4 && GameController.Instance.activatedCount >=1 && GameController.Instance.checkSceneIndex == 4)
        {
            StartCoroutine(PoisonDamage());
        }
        if(GameController.Instance.activatedCount == 4 && GameController.Instance.checkSceneIndex == 4)
        {
            StopCoroutine(PoisonDamage());          
        }
    }
	
	
	void LateUpdate () {
        
        // Catches health that reached 0 from outside this class, such as the boss trigger, which
        // only lowers the value. The paths below that spawn the ragdoll switch this script off, so
        // it does not spawn a second one before the object is gone at the end of the frame.
        if(cur_Health <= 0)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            PlayerDamage();
        }
        if (other.CompareTag("ESBullet"))
        {
            PlayerDamageByShip();
        }
        if (other.CompareTag("PoisonGround"))
        {
            // Each entry starts another coroutine, so repeated entries stack. Two running at once
            // take 4 health every 2 seconds.
            StartCoroutine(PoisonDamage());
        }
        if (other.CompareTag("DeathCollider"))
        {
            // Subtracting the value from itself leaves exactly 0, whatever health was.
            cur_Health -= cur_Health;
            float calc_Health = cur_Health / max_Health;
            SetHealthBar(calc_Health);
            if (cur_Health <= 0)
            {
                Instantiate(ragDoll, transform.position, transform.rotation);
                Destroy(gameObject);
                enabled = false;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Any impact with a relative speed above 20 kills outright.
        if(collision.relativeVelocity.magnitude > 20)
        {
            cur_Health -= cur_Health;
            float calc_Health = cur_Health / max_Health;
            SetHealthBar(calc_Health);
            if (cur_Health <= 0)
            {
                Instantiate(ragDoll, transform.position, transform.rotation);
                Destroy(gameObject);
                enabled = false;
            }
        }

    }
        /// <summary>
        /// Takes 2 health at once, then 2 more every 2 seconds while health is at least 0. From 100
        /// that reaches 0 about 98 seconds in, where LateUpdate takes over. After each wait, the
        /// loop also ends once activatedCount is 4.
        /// </summary>
        IEnumerator PoisonDamage()
    {
        float poison = 0;
        while(poison <= cur_Health)
        {
            cur_Health -= 2f;
            float calc_Health = cur_Health / max_Health;
            SetHealthBar(calc_Health);
            yield return new WaitForSeconds(2);
            if (GameController.Instance.activatedCount == 4)
            {
                Debug.Log("Infection finished!!");
                break;
            }

        }
        if (cur_Health <= 0)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
            enabled = false;
        }
    }

    void PlayerDamage()
    {
        // 5 per enemy touch, so 20 touches from full health.
        cur_Health -= 5f;
        float calc_Health = cur_Health / max_Health;
        SetHealthBar(calc_Health);
        if (cur_Health <= 0)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
            enabled = false;
        }
    }

    void PlayerDamageByShip()
    {
        // 15 per ship bullet: from 100, six hits leave 10 and the seventh leaves -5.
        cur_Health -= 15f;
        float calc_Health = cur_Health / max_Health;
        SetHealthBar(calc_Health);
        if (cur_Health <= 0)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
            enabled = false;
        }
    }

    //Vida do player
    public void SetHealthBar(float myHealth)
    {
        // Only the x scale changes, so 0.75 shows three quarters of the bar's width; y and z keep
        // their current scale.
        healthBar.transform.localScale = new Vector3(myHealth, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
    }

    
}
