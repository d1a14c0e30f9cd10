/*
 * On start, saves cash and position if GameController reports the player grounded. After three
 * seconds it resets the mission count and loads the scene at build index 5.
 */
using UnityEngine;
using System.Collections;

public class RagdollGO : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
       StartCoroutine(LoadSceneGO());
    }

    IEnumerator LoadSceneGO()
    {
        if (GameController.Instance.isGround)
        {
            GameController.Instance.GetComponent<SaveTheGame>().SaveGameCashPos();
        }
        yield return new WaitForSeconds(3f);
        GameController.missionQtd = 0;

        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
    }
}
