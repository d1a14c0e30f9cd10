/*
 * Drives an enemy that patrols with MovingByWaypoints until the player is close or it has been
 * hurt, then walks straight at the player. Each frame, the distance to the player picks the
 * JumpAttack and TouchPlayer animator flags. Bullet triggers take health and shrink the health
 * bar, and reaching zero health swaps the enemy for a ragdoll. Once the player object is gone, it
 * plays Victory and leaves the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyFollow : MonoBehaviour
{
    public Transform Player;
    public float speed = 2f;
    public float minDistance = 0.2f;
    public float attackDist;
    float range;
    public Animator anim;

    public float cur_Health, max_Health = 100f;
    public GameObject healthBar;
    public GameObject ragDoll;
    AudioSource eSound;
    public int count;


    void Start()
    {
        cur_Health = max_Health;
        if (Player == null && GameObject.FindWithTag("Player"))
            Player = GameObject.FindWithTag("Player").transform;
        else
            return;
    }


    void Update()
    {
        if (Player != null)
        {
            range = Vector3.Distance(transform.position, Player.position);
            // Nothing in this class raises cur_Health, so after the first hit the enemy chases the
            // player at any distance for the rest of its life.
            if (range < minDistance || cur_Health < max_Health)
            {
                GetComponent<MovingByWaypoints>().enabled = false;
                transform.position = Vector3.MoveTowards(transform.position, Player.position, speed * Time.deltaTime);
                transform.LookAt(Player);
            }
            else
            {
                GetComponent<MovingByWaypoints>().enabled = true;
                anim.SetBool("JumpAttack", false);
            }
        }

        if (range <= minDistance)
        {
            anim.SetBool("JumpAttack", true);
        }
        else
        {
            anim.SetBool("JumpAttack", false);
        }


        // This check runs after the minDistance one, so when range is inside attackDist it forces
        // JumpAttack back to false and sets TouchPlayer.
        if (range <= attackDist)
        {
            anim.SetBool("JumpAttack", false);
            anim.SetBool("TouchPlayer",true);
        }
        else
        {
            anim.SetBool("TouchPlayer",false);
        }

        // With the player gone, the enemy plays Victory and LoadSceneGO loads scene index 5 after
        // 5 seconds. It is started once: the script then stops updating, and the coroutine goes on.
        if (Player == null)
        {
            anim.SetBool("JumpAttack", false);
            anim.SetBool("TouchPlayer", false);
            anim.SetBool("Victory", true);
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

        if(other.CompareTag("Player"))
        {
            count++;
            
            // The sound plays on every fifth entry by the player: entries one to four only count,
            // and the fifth plays it and resets count to 0.
            if(count >= 5)
            {
                eSound = GetComponent<AudioSource>();
                eSound.Play();
                count = 0;
            }
            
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
        // With the default max_Health of 100, each hit lowers the bar's x scale by 0.2 (0.8, 0.6,
        // and so on), and the fifth hit reaches 0 and spawns the ragdoll.
        cur_Health -= 20f;
        float calc_Health = cur_Health / max_Health;
        SetHealthBar(calc_Health);
        if (cur_Health <= 0f)
        {
            Instantiate(ragDoll, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    IEnumerator LoadSceneGO()
    {
        GetComponent<MovingByWaypoints>().enabled = false;
        yield return new WaitForSeconds(5f);
        GameController.missionQtd = 0;       
        SceneManager.LoadScene(5);

    }

    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(3f);
        eSound = GetComponent<AudioSource>();
        eSound.Play();
    }

    public void SetHealthBar(float myHealth)
    {
        healthBar.transform.localScale = new Vector3(myHealth, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
    }



}
