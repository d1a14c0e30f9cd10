/*
 * Touch-pad control for the player on foot. Awake syncs the controller's health pack flag. Start
 * restores a loaded position, finds the pad and run button, and sets the turn rate. Each physics
 * step, AndroidMovement copies the position into GameController, then reads the pad direction: x
 * turns the body, y moves it along local z, and y with the run button moves it again. Animator
 * flags follow the same overwrite order as the keyboard controller. Touching a trigger sets the
 * controller's ground flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovementAndroid : MonoBehaviour {

    private Animator playerAnim;
    public Transform player;
    public int sceneToSave;
    public int sceneToLoad;

    public float speed;
    public float turning;

    public Rigidbody rb;
   
    Quaternion calibrationQuaternion;
    public static PlayerMovementAndroid Instance;
    public SimpleTouchPad touchPad;
    public CanRunScript runButton;


    /// <summary>
    /// Same health pack flag sync as PlayerHealth.Start.
    /// </summary>
    private void Awake()
    {
        if (GameController.Instance.healthPack > 0)
        {
            GameController.Instance.isHealtPack = true;
        }
        if (GameController.Instance.healthPack <= 0)
        {
            GameController.Instance.healthPack = 0;
            GameController.Instance.isHealtPack = false;
        }
    }


    // Use this for initialization
    void Start () {
        // Restores the position stored in GameController and clears the flag, so the restore
        // happens only once.
        if (GameController.Instance.gameLoad == true)
        {
            transform.position = new Vector3(GameController.Instance.gcPositionX, GameController.Instance.gcPositionY, GameController.Instance.gcPositionZ);
            GameController.Instance.gameLoad = false;
            
        }
        if(GameController.Instance.gameLoad == false)
        {
            GameController.Instance.gameLoad = false;
        }
        // The touch pad and the run button are looked up unless set in the inspector.
        if (touchPad == null)
        {
            touchPad = GameObject.FindGameObjectWithTag("touchPad").GetComponent<SimpleTouchPad>();
        }

        if(runButton == null)
        {
            runButton = GameObject.FindGameObjectWithTag("runButton").GetComponent<CanRunScript>();
        }

        // Turn rate in degrees per second at full pad deflection, overriding the inspector.
        turning = 80f;

    }
	// Update is called once per frame
	void FixedUpdate () {
        AndroidMovement();
        
        if (GameController.Instance.gameSalvo == true)
        {
        }

        if (GameController.Instance.gameLoad == true)
        {
        }
        
    }

    IEnumerator LoadPlayerPosition()
    {
        yield return new WaitForSeconds(3f);
        GameController.Instance.gameSalvo = false;
        GameController.Instance.gameLoad = false;
    }

    public void AndroidMovement()
    {
        playerAnim = player.GetComponent<Animator>();

        // Copied every physics step, so the controller always holds the latest position. These are
        // the values Start reads back when gameLoad is set.
        GameController.Instance.gcPositionX = transform.position.x;
        GameController.Instance.gcPositionY = transform.position.y;
        GameController.Instance.gcPositionZ = transform.position.z;

        Vector2 direction = touchPad.GetDirection();
   
// Idle is set only when the pad is centred and Fire3 is up; this check uses AND, unlike the
// keyboard version.
if ((direction.x == 0 && direction.y == 0) && (!Input.GetButton("Fire3")))
        {
            playerAnim.SetBool("Idle", true);
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("WalkBackward", false);
        }

        // Both branches rotate by direction.x, so left and right differ only in sign. For example,
        // x = -0.5 over a 0.02 s step turns -0.8 degrees.
        if (direction.x > 0)
        {
            
            float turningX = direction.x * Time.deltaTime * turning;
            transform.Rotate(0, turningX, 0);
            
        }

        if (direction.x < 0)
        {

            float turningX = direction.x * Time.deltaTime * turning;
            transform.Rotate(0, turningX, 0);

        }
    
       
//Androi Touch Movement for X and Y axis
        if (direction.y > 0) 
        {
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkBackward", false);
            playerAnim.SetBool("WalkForward", true);
            playerAnim.SetBool("Idle", false);
            
            float translation = direction.y * Time.deltaTime * speed;

            transform.Translate(0, 0, translation);
            
        }
        if (direction.y < 0)
        {
            playerAnim.SetBool("Run", false);
            playerAnim.SetBool("WalkForward", false);
            playerAnim.SetBool("WalkBackward", true);
            playerAnim.SetBool("Idle", false);
           
            
            float translation = direction.y * Time.deltaTime * speed;

            transform.Translate(0, 0, translation);
        }

        //Android Run
        if (direction.y > 0 && runButton.CanRun())
        {
            // Forward input with running allowed adds a second translation after the walk one,
            // doubling the distance per step.
            playerAnim.SetBool("Run", true);
            playerAnim.SetBool("WalkBackward", false);
            playerAnim.SetBool("WalkForward", false);
           
            playerAnim.SetBool("Idle", false);
            
            float translation = direction.y * Time.deltaTime * speed;

            transform.Translate(0, 0, translation);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Any trigger without the Terrain tag clears isGround, whatever it is.
        if (other.CompareTag("Terrain"))
        {
            GameController.Instance.isGround = true;
        }
        else
        {
            GameController.Instance.isGround = false;
        }
    }
 
}
