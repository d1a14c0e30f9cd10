/*
 * Each time the object is enabled, it starts an endless loop of waves. Each wave spawns
 * hazardCount randomly chosen hazards, spawnWait apart, and then pauses for waveWait.
 */
using UnityEngine;
using System.Collections;

public class MeteorSpawm : MonoBehaviour
{
	public GameObject[] hazards;
	public Vector3 spawnValues;
	public float spawnWait;
	public float startWait;
	public float waveWait;

	public int hazardCount;
	public int timeAppear;

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable()
	{
		StartCoroutine(MeteorWaves());
	}

	public IEnumerator MeteorWaves()
	{
		while (true) 
		{
			for (int i=0; i<hazardCount; i++) 
			{
				GameObject hazard = hazards [Random.Range (0, hazards.Length)];
				// X is picked in the range -spawnValues.x to spawnValues.x while Y and Z stay
				// fixed, so spawnValues.x = 6 gives a strip 12 units wide.
				Vector3 spawnPosition = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
				Quaternion spawnRotation = Quaternion.identity;
				Instantiate (hazard, spawnPosition, spawnRotation);
				yield return new WaitForSeconds (spawnWait);
			}

			yield return new WaitForSeconds (waveWait);
		}

	}

}
