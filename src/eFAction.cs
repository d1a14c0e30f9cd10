/*
 * A ground enemy that chases and attacks the player and declares victory once the player is gone.
 * Update moves toward the player when within minDistance or once damaged. It then sets JumpAttack
 * inside minDistance, with TouchPlayer overriding it inside attackDist. Bullets take 20 health and
 * a death collider takes 1000, each redrawing the bar and replacing the enemy with a ragdoll at 0.
 * When the player reference turns null, it plays Victory, starts a delayed load of scene 5 and
 * disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EFAction : MonoBehaviour{
    public Transform Player;
    public Transform target;
    public float speed = 2f;

    /// <summary>
    /// Chase radius: inside it, or after any damage, the enemy moves toward the player.
    /// </summary>
    public float minDistance = 0.2f;
    /// <summary>
    /// Contact radius for TouchPlayer. It is checked after the JumpAttack test and overrides it.
    /// </summary>
    public float attackDist;
    private float range;
    public Animator anim;
   

    public float cur_Health;
    public float max_Health = 100f;

    public GameObject healthBar;

    public GameObject ragDoll;

    //cria variavel para audio source
    AudioSource eSound;
    public int count;

    // Use this for initialization

    void Start () {
        //Lifebar
        cur_Health = max_Health;
        // Health is already full before this check. With no player, the reference stays null and
        // the first Update goes straight to the victory branch.
        if(GameObject.FindWithTag("Player") == null)
        {
            return;
        }
        Player = GameObject.FindWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {

        if (Player != null)
        {
            range = Vector3.Distance(transform.position, Player.position);
            // Once hit, health stays below max, so the chase continues at any range; one bullet
            // leaves 80 of 100.
            if (range < minDistance || cur_Health < max_Health)
            {
                transform.position = Vector3.MoveTowards(transform.position, Player.position, speed * Time.deltaTime);
                transform.LookAt(Player);

            }
            else
            {
                anim.SetBool("JumpAttack", false);
            }


            
        }
        // If Player is null, range keeps the last measured value, or 0 if it was never measured.
        if (range <= minDistance)
        {
            anim.SetBool("JumpAttack", true);
        }
        else
        {
            anim.SetBool("JumpAttack", false);
        }
        if (range <= attackDist)
        {
            anim.SetBool("JumpAttack", false);
            anim.SetBool("TouchPlayer", true);
        }
        else
        {
            anim.SetBool("TouchPlayer", false);
        }

        if (Player == null)
        {
            anim.SetBool("JumpAttack", false);
            anim.SetBool("TouchPlayer", false);
            anim.SetBool("Victory", true);
            // Started once: the script then stops updating, and the coroutine loads scene 5 after 5
            // seconds.
            StartCoroutine(LoadSceneGO());
            this.enabled = false;
        }


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            EnemyDamage();          
        }
        if (other.CompareTag("Platform"))
        {
            // Stops the platform held in target by setting its speed to 0.
            target.GetComponent<MovingPlatform>().speed = 0;
        }
        if (other.CompareTag("DeathCollider"))
        {
            // Kills any enemy with 1000 health or less in one contact.
            cur_Health -= 1000;
            float calc_Health = cur_Health / max_Health;
            SetHealthBar(calc_Health);

            if (cur_Health <= 0)
            {
                Instantiate(ragDoll, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        if (other.CompareTag("Player"))
        {
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            anim.SetBool("TouchPlayer", false);
        }
    }

    void EnemyDamage()
    {
        // 20 per bullet, so five hits from 100: 80, 60, 40, 20, 0.
        cur_Health -= 20f;
        float calc_Health = cur_Health / max_Health;
        SetHealthBar(calc_Health);

        if (cur_Health <= 0)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    IEnumerator LoadSceneGO()
    {
        yield return new WaitForSeconds(5);
        // Clears the controller's static mission count before loading build index 5.
        GameController.missionQtd = 0;
        SceneManager.LoadScene(5); 
    }
    
    IEnumerator PlaySound()
    {
       
        yield return new WaitForSeconds(3);
        eSound = GetComponent<AudioSource>();
        eSound.Play();
    }
    /// <summary>
    /// Same width scaling as PlayerHealth.SetHealthBar, applied to this enemy's bar.
    /// </summary>
    public void SetHealthBar(float myHealth)
    {
        healthBar.transform.localScale = new Vector3(myHealth, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
    }

}
