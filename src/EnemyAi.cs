/*
 * An enemy that always moves forward and steers toward a target object unless it is avoiding an
 * obstacle. Two forward rays, offset 7 units to each side, look ahead up to range. An "Obstacles"
 * hit sets the avoiding flag and yaws the enemy right. Two sideways rays cast from 4 units behind
 * clear the flag when they touch an obstacle, so steering toward the target resumes.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour {

    public int range;
    public float speed;

    /// <summary>
    /// Set while an obstacle is ahead. While it is set, the turn toward the target is skipped.
    /// </summary>
    bool isThereAnyThing;

    public GameObject target;

    float rotationSpeed;

    RaycastHit hit;

	// Use this for initialization
	void Start () {
        // Yaw rate in degrees per second used while avoiding.
        rotationSpeed = 15;
		
	}
	
	// Update is called once per frame
	void Update () {

        if (!isThereAnyThing)
        {
            Vector3 targetDirection = target.transform.position - transform.position;
            Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
            // Turns a deltaTime fraction of the remaining angle each frame, about 1.7% at 60 fps.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime);
        }
        // Forward motion never stops; only the heading changes.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);


        // The second ray is cast only when the first misses, so hit holds the result of whichever
        // ray found something first.
        if (Physics.Raycast(transform.position +transform.right * 7, transform.forward, out hit, range) || Physics.Raycast(transform.position - transform.right * 7, transform.forward, out hit, range))
        {
            if (hit.collider.gameObject.CompareTag("Obstacles"))
            {
                isThereAnyThing = true;
                transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
            }
        }

        // Side rays start 4 units behind the centre and reach 10 units. An obstacle alongside
        // clears the flag.
        if (Physics.Raycast(transform.position - transform.forward * 4, transform.right, out hit, 10) || Physics.Raycast(transform.position - transform.forward * 4, -transform.right, out hit, 10))
        {
            if (hit.collider.gameObject.CompareTag("Obstacles"))
            {
                isThereAnyThing = false;

            }
        }

        Debug.DrawRay(transform.position + transform.right * 7, transform.forward * 20, Color.red);
        Debug.DrawRay(transform.position - transform.right * 7, transform.forward * 20, Color.red);
        Debug.DrawRay(transform.position - transform.forward * 4, -transform.right * 20, Color.yellow);
        Debug.DrawRay(transform.position - transform.forward * 4, transform.right * 20, Color.yellow);
    }
}
