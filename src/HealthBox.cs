/*
 * A pickup that, once touched by a Player-tagged collider, plays a sound, waits half a second,
 * adds one health pack to the GameController count and then removes itself.
 */
using UnityEngine;
using System.Collections;

public class HealthBox : MonoBehaviour
{
	public AudioClip healthSound;
	AudioSource hsound;
	
	void Start () 
	{
		hsound = GetComponent<AudioSource>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			// The collider is disabled first so further trigger contacts during the delay cannot
			// start extra coroutines.
			GetComponent<Collider>().enabled = false;
			StartCoroutine(DestroyGO());
		}
	}
	
	IEnumerator DestroyGO()
	{
		hsound.PlayOneShot(healthSound);
		
		yield return new WaitForSeconds(0.5f);
		
		GameController.Instance.healthPack += 1;
	
		Destroy(gameObject);
	}

}
