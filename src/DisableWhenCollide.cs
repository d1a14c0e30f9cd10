/*
 * Deactivates its own object on entering a trigger tagged Container or DeathCollider.
 */
using UnityEngine;

public class DisableWhenCollide : MonoBehaviour {


	void Start () 
	{
		
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Container") || other.CompareTag("DeathCollider"))
		{
			gameObject.SetActive (false);
		}
	}
}
