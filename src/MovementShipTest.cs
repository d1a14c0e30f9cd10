/*
 * Moves the ship from touch-pad input and applies state kept in GameController.Instance. Awake
 * keeps the health-pack flag in step with the count, Start restores a saved position once if
 * gameLoad is set, and FixedUpdate turns and moves the transform directly from the pad's
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovementShipTest : MonoBehaviour
{
  
    public Transform player;

    public int sceneToSave, sceneToLoad;
    public float speed;  
    public float turning;

    public Rigidbody rb;

    public static PlayerMovementAndroid Instance;

    public SimpleTouchPad touchPad;
    Quaternion calibrationQuaternion;

  
    void Awake()
    {
       if (GameController.Instance.healthPack > 0)
        {
            GameController.Instance.isHealtPack = true;
        }

        // A count at or below zero is clamped: for example, -2 becomes 0 with isHealtPack false.
        if (GameController.Instance.healthPack <= 0)
        {
            GameController.Instance.healthPack = 0;
            GameController.Instance.isHealtPack = false;
        }
    }

    void Start()
    {
        if (GameController.Instance.gameLoad == true)
        {
            transform.position = new Vector3(GameController.Instance.gcPositionX, GameController.Instance.gcPositionY, GameController.Instance.gcPositionZ);
            // Clearing the flag makes the saved position a one-time restore.
            GameController.Instance.gameLoad = false;
        }

        if (GameController.Instance.gameLoad == false)
        {
            GameController.Instance.gameLoad = false;
        }
      
        // When touchPad is set in the inspector, Start returns here and turning keeps its
        // inspector value; only a looked-up pad forces turning to 80.
        if (touchPad == null)
            touchPad = GameObject.FindGameObjectWithTag("touchPad").GetComponent<SimpleTouchPad>();
        else
            return;

        turning = 80f;
    }

     void FixedUpdate()
    {     
        AndroidMovement();
    }

    IEnumerator LoadPlayerPosition()
    {
        yield return new WaitForSeconds(3f);
        GameController.Instance.gameSalvo = false;
        GameController.Instance.gameLoad = false;
    }


    public void AndroidMovement()
    {
        Vector2 direction = touchPad.GetDirection();

        // The sign of each axis carries the direction, so both branches per axis compute the same
        // kind of step; for x 0.5, turning 80 and a 0.02 step, the ship yaws 0.8 degrees.
        if (direction.x > 0)
        {
            float turningStep = direction.x * Time.deltaTime * turning;
            transform.Rotate(0, turningStep, 0);
        }

        if (direction.x < 0)
        {
            float turningStep = direction.x * Time.deltaTime * turning;
            transform.Rotate(0, turningStep, 0);
        }

        if (direction.y > 0)
        {
            float paceStep = direction.y * Time.deltaTime * speed;
            transform.Translate(0, 0, paceStep);

        }

        if (direction.y < 0)
        {
            float paceStep = direction.y * Time.deltaTime * speed;
            transform.Translate(0, 0, paceStep);

        }
    }
}
