/*
 * Runs a repeating door-and-spawn cycle: open the door, spawn spawnObject at spawnPoint, then
 * close the door. Each cycle lasts eight seconds in all, and the loop ends once maxObjectSpawn
 * objects have been spawned.
 */
using UnityEngine;
using System.Collections;

public class SimpleInstantiator : MonoBehaviour 
{
	// Script para call objetos ...

	public GameObject spawnObject;
	public Transform spawnPoint;
	int objectCount = 0;
	public int maxObjectSpawn;
    public Animator doorControll;
    
	void Start () 
	{
        // doorControll must already be assigned, because its own Animator is read back from it.
        doorControll = doorControll.GetComponent<Animator>();
        StartCoroutine(SpawnObject());
	}
	
	public IEnumerator SpawnObject() // call controller empy object (enemies)
	{
		while(true)
		{
            yield return new WaitForSeconds(1f); //dar a sincronização

            doorControll.SetBool("DoorIdle", false);
            doorControll.SetBool("CloseDoor", false);
            doorControll.SetBool("OpenDoor", true);

            yield return new WaitForSeconds(1f); //dar a sincronização

            Instantiate(spawnObject, spawnPoint.position, spawnPoint.rotation);
            
            objectCount++;
            
            yield return new WaitForSeconds(1f); //dar a sincronização

            doorControll.SetBool("OpenDoor", false);
            doorControll.SetBool("DoorIdle", false);
            doorControll.SetBool("CloseDoor", true);

            yield return new WaitForSeconds(5f); //dar a sincronização

            // The count is checked only after a spawn, so maxObjectSpawn = 3 gives three cycles,
            // while a value of 0 or less never matches and spawning continues.
            if (objectCount == maxObjectSpawn)
			{
				break;
			}
		}
	}
}
