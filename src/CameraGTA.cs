/*
 * Eases the camera toward one of several preset points, chosen by index and cycled with the E key,
 * and turns it to face the target each LateUpdate. If the line from the target to that point is
 * blocked, the camera heads for the hit point instead, at twice the speed.
 */
using UnityEngine;

public class CameraGTA : MonoBehaviour
{

    public GameObject target;
    public float camMoveSpeed = 2f;
    public GameObject[] camPositions;
    public int index;

    
    private RaycastHit hit;

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        
        //Make it look at the target
        this.transform.LookAt(target.transform);


        // With a clear line, the camera moves a fraction of the remaining distance each frame, for
        // example 2 * 0.016, about 3%, at 60 fps.
        if (!Physics.Linecast(target.transform.position, camPositions[index].transform.position))
        {
            transform.position = Vector3.Lerp(transform.position, camPositions[index].transform.position, camMoveSpeed * Time.deltaTime);
            Debug.DrawLine(transform.position, camPositions[index].transform.position);

        }
        else if (Physics.Linecast(target.transform.position, camPositions[index].transform.position, out hit))
        {
            transform.position = Vector3.Lerp(transform.position, hit.point, camMoveSpeed * 2 * Time.deltaTime);
            Debug.DrawLine(target.transform.position, hit.point);
        }

    }

    private void Start()
    {

    }

    private void Update()
    {
        // E advances index, wrapping from the last entry back to 0.
        if (Input.GetKeyDown("e") && index < camPositions.Length - 1)
        {
            index++;
        }
        else if (Input.GetKeyDown("e") && index >= camPositions.Length - 1)
        {
            index = 0;
        }
    }
}
