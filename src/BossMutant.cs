/*
 * A boss enemy that patrols, attacks the player, and then runs a scripted exit. Each LateUpdate,
 * BossAction measures the distance to the player and chooses a state. Beyond minDistance the boss
 * walks its waypoint loop. Within minDistance it enables the blockers and walks straight at the
 * player. When its trigger touches the player it lowers the player's health in PlayerHealth and
 * redraws the health bar. Once that health is 30 or less, it deactivates the DoorBlock object and
 * sets IsSceneFinish. From then on the SceneFinish sequence moves the boss to the exit points,
 * opens and closes the door animator, enables the shadow's collider and deactivates the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossMutant : MonoBehaviour
{

    /// <summary>
    /// Patrol waypoints visited in order. current indexes this array and wraps to 0 after the last
    /// one.
    /// </summary>
    public Transform[] target;
    /// <summary>
    /// Exit points for the finish sequence, indexed by currentE. Element 0 is used first. Element 1
    /// is used once the first finish coroutine has waited 3 seconds, so the array needs at least
    /// two entries.
    /// </summary>
    public Transform[] scenePositions;
    public Transform player;
    public GameObject blockers;
    public GameObject shadow;
    public float speed;

    private float range;
    public float minDistance;
    /// <summary>
    /// Patrol arrival radius. A waypoint counts as reached once the boss is closer than this, and
    /// the next one becomes the goal.
    /// </summary>
    public float wPradius = 1;

    Animator anim;
    public Animator doorControl;

    public bool IsSceneFinish = false;

    int current;
    int currentE;


    void Start()
    {
        
        if (target == null)
        {
            return;
        }
        anim = GetComponent<Animator>();

        // The player is looked up by tag here, replacing any inspector value.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        IsSceneFinish = false;

        // Sets speed to 3 whatever the inspector holds.
        speed = 3f;
    }
    void LateUpdate()
    {
        
        

            // Runs in LateUpdate, after every Update of the frame, so the distance test sees
            // positions already moved this frame.
            BossAction();
        
    }

    /// <summary>
    /// Makes one step toward the current waypoint as soon as it is started, then waits 3 seconds
    /// and ends without doing anything more. Patrol motion comes from BossAction starting a fresh
    /// one every frame.
    /// </summary>
    IEnumerator BossAI()
    {
        transform.position = Vector3.MoveTowards(transform.position, target[current].transform.position, Time.deltaTime * speed);

        // Slerp by speed * deltaTime turns a fraction of the remaining angle each frame. At speed
        // 3 and 60 fps that is about 5%.
        Quaternion targetRotationEn = Quaternion.LookRotation(target[current].transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotationEn, speed * Time.deltaTime);

        if (Vector3.Distance(target[current].transform.position, transform.position) < wPradius)
        {
            // With three waypoints the index runs 0, 1, 2, 0, and so on.
            current++;
            if (current >= target.Length)
            {
                current = 0;
            }

        }
        yield return new WaitForSeconds(3);
    }

    
     void BossAction()
    {
        //STATE - DISTANCIA
        range = Vector3.Distance(transform.position, player.position);
        // While the scene is finished, a new SceneFinish coroutine starts every frame. Each one
        // makes a single step toward the current exit point before its first wait, and those steps
        // are what move the boss there frame by frame.
        if(IsSceneFinish == true)
        {
            StartCoroutine(SceneFinish());
            
        }
        //STATE - PATROL
        if (range > minDistance && IsSceneFinish == false)
        {
            {
                anim.SetBool("Idle", false);
                anim.SetBool("Attack", false);
                anim.SetBool("Walk", true);
                anim.SetBool("Run", false);
                StartCoroutine(BossAI());

            }
        }
        // Attack state: the boss faces the player and walks at it at speed 1.5. That speed is kept
        // after the player leaves range, so later patrol also runs at 1.5 until SceneFinish sets 3
        // again.
        if (range <= minDistance && IsSceneFinish == false)
        {
            ///STATE - ATACK
            blockers.SetActive(true);
            
            StopCoroutine(BossAI());
            

            transform.LookAt(player);

            //SPEED
            speed = 1.5f;
            

            anim.SetBool("Idle", false);
            anim.SetBool("Walk", false);
            anim.SetBool("Run", false);
            
            anim.SetBool("Attack", true);

            //ENEMY ROTATE
            Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
            //Move towards the target
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);

            //Rotate towards the target
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);


        }

    }
    void OnTriggerEnter(Collider other)
    {
        // Each contact takes 25 health. From 100 the hits leave 75, then 50, then 25, and the
        // third hit crosses the 30 threshold that ends the fight.
        if (other.CompareTag("Player") && IsSceneFinish== false)
        {
            player.GetComponent<PlayerHealth>().cur_Health -= 25;
            // Fraction for the bar, for example 75 / 100 = 0.75.
            float calc_Health = player.GetComponent<PlayerHealth>().cur_Health / player.GetComponent<PlayerHealth>().max_Health;
            player.GetComponent<PlayerHealth>().SetHealthBar(calc_Health);
            if (player.GetComponent<PlayerHealth>().cur_Health <= 30)
            {
                // FindGameObjectWithTag only returns active objects, so the door block must still
                // be active when this runs.
                GameObject.FindGameObjectWithTag("DoorBlock").SetActive(false);
                IsSceneFinish = true;
            }
        }
    }


    /// <summary>
    /// Each instance makes a walk step, waits 3 seconds and switches to the second exit point. It
    /// then opens the door for 4 seconds and closes it, enables the shadow's collider and
    /// deactivates the boss, which stops all of the boss's coroutines.
    /// </summary>
    IEnumerator SceneFinish()
    {
        speed = 3f;
        

        anim.SetBool("Idle", false);
        anim.SetBool("Walk", true);
        anim.SetBool("Attack", false);

        transform.position = Vector3.MoveTowards(transform.position, scenePositions[currentE].transform.position, Time.deltaTime * speed);

        Quaternion targetRotationSn = Quaternion.LookRotation(scenePositions[currentE].transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotationSn, speed * Time.deltaTime);

        yield return new WaitForSeconds(3);
        currentE = 1;
        float range2 = Vector3.Distance(transform.position, scenePositions[currentE].transform.position);

        doorControl.SetBool("Idle", false);
        doorControl.SetBool("Close001", false);
        doorControl.SetBool("Open001", true);
        yield return new WaitForSeconds(4);
        doorControl.SetBool("Idle", false);
        doorControl.SetBool("Open001", false);
        doorControl.SetBool("Close001", true);
        shadow.GetComponent<Collider>().enabled = true;
        gameObject.SetActive(false);



    }
}
