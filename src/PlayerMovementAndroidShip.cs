/*
 * Touch-pad control for a ship moving on the x-z plane through its Rigidbody. Start restores a
 * loaded position and finds the pad by tag. Each physics step, AndroidMovement stores the position
 * in GameController, sets the velocity from the pad direction times speed, and puts the body back
 * inside the Boundary rectangle at height 0. It then rolls the ship about z against its sideways
 * velocity.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable, so the rectangle can be edited in the inspector on the ship component.
/// </summary>
[Serializable]
public class Boundary
{
    public float xMin, xMax, zMin, zMax;
}


public class PlayerMovementAndroidShip : MonoBehaviour {

    
    public Transform player;
    public GameObject Player;

    public float speed;
    public float tilt;
    public Boundary boundary;

    public Rigidbody rb;

    Quaternion calibrationQuaternion;
    public static PlayerMovementAndroid Instance;
    public SimpleTouchPad touchPad;

    void Start()
    {
        if (GameController.Instance.gameLoad == true)
        {
            transform.position = new Vector3(GameController.Instance.gcPositionX, GameController.Instance.gcPositionY, GameController.Instance.gcPositionZ);
            GameController.Instance.gameLoad = false;
        }

            // When touchPad is already assigned, Start returns here and Player is not looked up.
            if (touchPad == null)
        {
            touchPad = GameObject.FindGameObjectWithTag("touchPad").GetComponent<SimpleTouchPad>();
            
        }
        else return;

        Player = GameObject.FindGameObjectWithTag("Player");
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        AndroidMovement();
    }

   public void AndroidMovement()
    {
        // Like the on-foot controller, writes the position into GameController each step for Start
        // to restore.
        GameController.Instance.gcPositionX = transform.position.x;
        GameController.Instance.gcPositionY = transform.position.y;
        GameController.Instance.gcPositionZ = transform.position.z;

        Vector2 direction = touchPad.GetDirection();

        // movement vector3 set
        Vector3 movement = new Vector3(direction.x, 0.0f, direction.y);

        // velocity saved to rigidbody
        rb.velocity = movement * speed;

        // player stop after boundary limit reached
        rb.position = new Vector3
        (
            Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax),
            0.0f,
            Mathf.Clamp(rb.position.z, boundary.zMin, boundary.zMax)
        );

        // player tilt based on x-axis and tilt vector
        rb.rotation = Quaternion.Euler(0.0f, 0.0f, rb.velocity.x * -tilt);
    }

    /// <summary>
    /// Same ground flag rule as PlayerMovementAndroid.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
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
