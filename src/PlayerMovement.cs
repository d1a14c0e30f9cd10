/*
 * Keyboard and axis control for the player in FixedUpdate. The horizontal axis turns the body, the
 * vertical axis moves it along its local z, and Fire3 with forward input runs. Animator bools are
 * set by a chain of independent checks. The idle block goes first and later blocks overwrite its
 * flags for whatever input is active, so the last matching block decides the animation.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
    private Animator playerAnim;
    public Transform player;
    public float speed;

    public Rigidbody rb;
    // Use this for initialization
    void Start () {
		

	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Time.deltaTime read in FixedUpdate returns the fixed step, so the rates below are per
        // second of physics time.
        Movement();
	}
    //Controle do x-axis
    public void Movement()
    {
        // The animator is fetched again on every call.
        playerAnim = player.GetComponent<Animator>();
        // Because of the ORs, this runs whenever either axis is zero or Fire3 is up, which
        // includes plain walking. The blocks below then overwrite the flags for the active input.
        if (Input.GetAxis("Horizontal") == 0 || Input.GetAxis("Vertical") == 0 || (!Input.GetButton("Fire3")))
        {
            playerAnim.SetBool("Idle", true);
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("WalkBackward", false);
            playerAnim.SetBool("TurnRight", false);
            playerAnim.SetBool("TurnLeft", false);
        }
        if (Input.GetAxis("Horizontal") > 0)
        {
            playerAnim.SetBool("Idle", false);
            // 150 degrees per second at full axis. For example, axis 0.5 over a 0.02 s step turns
            // 1.5 degrees.
            float turning = Input.GetAxis("Horizontal") * Time.deltaTime * 150;
            transform.Rotate(0, turning, 0);
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("TurnRight", true);
        }

        if (Input.GetAxis("Horizontal") < 0)
        {
            playerAnim.SetBool("Idle", false);
            float turning = Input.GetAxis("Horizontal") * Time.deltaTime * 150;
            transform.Rotate(0, turning, 0);
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("TurnLeft", true);

        }
        //Controle do z-axis 
        if (Input.GetAxis("Vertical") > 0)
        {
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkBackward", false);
            playerAnim.SetBool("WalkForward", true);
            playerAnim.SetBool("TurnRight", false);
            playerAnim.SetBool("TurnLeft", false);
            playerAnim.SetBool("Idle", false);
            
            float translation = Input.GetAxis("Vertical") * Time.deltaTime * speed;
            transform.Translate(0, 0, translation);


        }
        if (Input.GetAxis("Vertical") < 0)
        {
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("WalkBackward", true);
            playerAnim.SetBool("TurnRight", false);
            playerAnim.SetBool("TurnLeft", false);
            playerAnim.SetBool("Idle", false);

            float translation = Input.GetAxis("Vertical") * Time.deltaTime * speed;
            transform.Translate(0, 0, translation);
        }

        // Runs after the forward block, so holding Fire3 adds a second translation of the same
        // size. Running covers twice the walking distance per step.
        if ((Input.GetAxis("Vertical") > 0) && (Input.GetButton("Fire3")))
        {
            playerAnim.SetBool("Run", true);
            playerAnim.SetBool("WalkBackward", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("TurnRight", false);
            playerAnim.SetBool("TurnLeft", false);
            playerAnim.SetBool("Idle", false);
            float translation = Input.GetAxis("Vertical") * Time.deltaTime * speed;
            transform.Translate(0, 0, translation);
        }

      }
    


}
