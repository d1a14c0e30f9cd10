/*
 * Moves the object around wayPoints in a loop, turning toward the current point and advancing to
 * the next one once it is within wPradius, then wrapping from the last point to the first. If the
 * current slot is empty at Start, the first nine slots are filled by looking up the tags in
 * tagName.
 */
using UnityEngine;

// Usado para o sandbox
public class MovingByWaypoints : MonoBehaviour 
{
	public GameObject [] wayPoints;
	public string [] tagName;
	int current=0;
	public float speed;
	public float wPradius = 1;
	
	// Use this for initialization
	void Start () 
	{
        // Enquanto não jogar, verificar o ponto de parada
        // Mudança nos pontos
        if (wayPoints[current]!=null)
		{
			return;
		}

		// This point is reached only when slot 0 is unset, and it requires at least nine entries
		// in both wayPoints and tagName.
		wayPoints[0] = GameObject.FindGameObjectWithTag(tagName[0]);
		wayPoints[1] = GameObject.FindGameObjectWithTag(tagName[1]);
		wayPoints[2] = GameObject.FindGameObjectWithTag(tagName[2]);
		wayPoints[3] = GameObject.FindGameObjectWithTag(tagName[3]);
		wayPoints[4] = GameObject.FindGameObjectWithTag(tagName[4]);
		wayPoints[5] = GameObject.FindGameObjectWithTag(tagName[5]);
		wayPoints[6] = GameObject.FindGameObjectWithTag(tagName[6]);
		wayPoints[7] = GameObject.FindGameObjectWithTag(tagName[7]);
		wayPoints[8] = GameObject.FindGameObjectWithTag(tagName[8]);
    }
	
	// Update is called once per frame
	void Update () 
	{
		// An empty current slot halts all movement and turning for that frame.
		if(wayPoints[current] == null)
		{
			return;
		}
		
		if(Vector3.Distance(wayPoints[current].transform.position, transform.position) < wPradius)
		{
			current++;
			if(current >= wayPoints.Length)
			{
				current = 0;
			}
		}
		// MoveTowards advances at most speed × deltaTime without overshooting the point; for
		// example, speed 5 at 0.02 s moves 0.1 units.
		transform.position =  Vector3.MoveTowards(transform.position, wayPoints[current].transform.position, Time.deltaTime * speed);
		Quaternion newRotation = Quaternion.LookRotation(wayPoints[current].transform.position - transform.position);
		// speed is also used as the Slerp factor, so the turn rate scales with the movement speed.
		transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, speed * Time.deltaTime);
	}
}
