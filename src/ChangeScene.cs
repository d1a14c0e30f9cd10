/*
 * When an object tagged Player enters this trigger, asks the LevelLoader on levelLoader to load
 * level levelToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

    public GameObject levelLoader;
    public int levelToLoad;


    

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            levelLoader.GetComponent<LevelLoader>().LoadLevel(levelToLoad);
        }
    }
}
