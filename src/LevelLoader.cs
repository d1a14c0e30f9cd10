/*
 * Loads scenes asynchronously behind a loading screen with a progress bar. It also restores a
 * saved game by copying the newest saved record into GameController before loading that record's
 * scene. LoadSaveGame reads the file through SaveAndLoadGame and then starts the same coroutine
 * that LoadLevel uses. The static loadGame flag is true only while that restore runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class LevelLoader : MonoBehaviour 
{
    public GameObject loadingScreen;
    public Slider slider;
    public Text progressText;
	public int sceneToLoad;
	public Transform currentPlayer;
	public static bool loadGame;
	
	void Start()
	{

        if (currentPlayer != null)
        {
            return;
        }
    }
	public void LoadLevel(int sceneIndex)
    {
        if (sceneIndex == 3)
        {

        }
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }
    
	public void LoadSaveGame() //Load Game from Main or Exit Menu
	{
		if(File.Exists (Application.persistentDataPath + "/savedGame.save"))
        {
            loadGame = true;
            SaveAndLoadGame.Load();

			// The last entry in saveGames is the record restored, so Load must have filled at
			// least one entry.
			DataToSave datatosave = SaveAndLoadGame.saveGames[SaveAndLoadGame.saveGames.Count - 1];
			
			sceneToLoad = datatosave.sceneID;
			
			GameController.missionQtd = datatosave.gcMissionQtd;
			GameController.Instance.score = datatosave.gcScore;
			GameController.Instance.cash = datatosave.gcCash;
			GameController.Instance.healthPack = datatosave.gcHealthPack;
			GameController.Instance.BulletPack = datatosave.gcBulletPack;
			GameController.Instance.radarAtivado = datatosave.gcRadarAtivado;
			GameController.Instance.advertiseOFF = datatosave.gcAdvertiseOFF;
			GameController.Instance.activatedCount = datatosave.gcActivatedCount;
			
			// StartCoroutine runs the coroutine only up to its first yield. The position fields
			// and gameLoad below are therefore set in this same frame, before the new scene
			// finishes loading.
			StartCoroutine(LoadAsynchronously(sceneToLoad));
			
			Debug.Log(sceneToLoad + " numero da cena carregada!!");
			Debug.Log("numero de missao : " + GameController.missionQtd);
			
			GameController.Instance.gcPositionX = datatosave.PositionX;
			GameController.Instance.gcPositionY = datatosave.PositionY;
			GameController.Instance.gcPositionZ = datatosave.PositionZ;
			
			GameController.Instance.gameLoad = true;
			loadGame = false;
	
			Debug.Log("Game Loaded");
            Debug.Log("tem arquivo salvo");
        }
        else
        {
            Debug.Log("Não tem nada salvo");
        }
	}
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        loadingScreen.SetActive(true); // abrir o loading antes de carregar a cena
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // Unity reports async load progress only up to 0.9 before activation, so dividing by
            // 0.9 rescales it to 0–1. For example, 0.45 becomes 0.5 and is shown as 50%.
            float progress = Mathf.Clamp01(operation.progress /0.9f);
            slider.value = progress;
            progressText.text = progress * 100f + "%";
            yield return null;
        }
	}

}
