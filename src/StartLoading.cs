/*
 * Waits two seconds after start and then asks the LevelLoader on levelLoader to load scene
 * levelToLoader.
 */
using UnityEngine;
using System.Collections;

public class StartLoading : MonoBehaviour
{
	public GameObject levelLoader;
	public int levelToLoader;
	
	void Start () 
	{
		StartCoroutine(StartLevel());
	}
	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(2);
		
		levelLoader.GetComponent<LevelLoader>().LoadLevel(levelToLoader);
	}
}
