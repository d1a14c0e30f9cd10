/*
 * Makes a chase camera that sits behind and above the object tagged playerTarget. A backwards
 * raycast pulls the camera in when something lies between the target and that spot. Each
 * FixedUpdate eases the position, and optionally the rotation, toward the wanted pose. E and R
 * move the camera one unit further away or closer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SimpleCameraController : MonoBehaviour
{

    [SerializeField]
    private Transform target;
    [SerializeField]
    private float distance = 3F;
    [SerializeField]
    private float height = 1F;
    [SerializeField]
    private float damping = 5.0F;
    [SerializeField]
    private bool smoothRotation = true;
    [SerializeField]
    private float rotationDamping = 10.0F;
    [SerializeField]
    private float bumperDistanceCheck = 2.5f;
    [SerializeField]
    private Vector3 bumperRayOffset;
    [SerializeField]
    private float bumperCameraHeight = 1F;
    [SerializeField]
    private Vector3 targetLookAtOffset;
    public float checkSceneIndex;

    private static SimpleCameraController Instance;

    private void Awake()
    {
        // Sets normal game speed whenever this object awakes.
        Time.timeScale = 1f;
        checkSceneIndex = SceneManager.GetActiveScene().buildIndex;
        //Singleton: if reference is null, add a this reference to Instance,
        //otherwise destroy it, since we want to have just one instance (singleton)
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("playerTarget").transform;
        // The camera becomes a child of the target, so it also carries the target's motion before
        // the smoothing below is applied.
        GetComponent<Camera>().transform.parent = target;

    }


    private void FixedUpdate()
    {
        // Spot behind the target in its local space; height 1 and distance 3 give one unit up and
        // three back.
        Vector3 wantedPosition = target.TransformPoint(0, height, -distance);

        RaycastHit objectHit;


        Vector3 cameraDirection = target.transform.TransformDirection(-1 * Vector3.forward);

        // Casts backwards from bumperRayOffset for up to bumperDistanceCheck, and a hit on
        // anything but the target moves the spot to the hit point.
        if (Physics.Raycast(target.TransformPoint(bumperRayOffset), cameraDirection, out objectHit, bumperDistanceCheck) && objectHit.transform != target)
        {
            //sets the height to the raycast impact height
            wantedPosition.x = objectHit.point.x;
            wantedPosition.z = objectHit.point.z;


            // Height eases from bumperCameraHeight above the hit toward the normal height by
            // damping * deltaTime, for example 5 * 0.02 = 10% per step.
            wantedPosition.y = Mathf.Lerp(objectHit.point.y + bumperCameraHeight, wantedPosition.y, Time.deltaTime * damping);
        }

        // Smoothly follow the target
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

        // Compute rotation and results the transform rotation
        Vector3 lookPosition = target.TransformPoint(targetLookAtOffset);

        if (smoothRotation)
        {
            Quaternion wantedRotation = Quaternion.LookRotation(lookPosition - transform.position, target.up);

            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.rotation = Quaternion.LookRotation(lookPosition - transform.position, target.up);
        }

        // No limit is applied to distance, so repeated R presses can make it zero or negative and
        // place the spot ahead of the target.
        if (Input.GetKeyDown("e"))
        {
            distance += 1;
        }
        else if (Input.GetKeyDown("r"))
        {
            distance -= 1;
        }

    }

}
