/*
 * Bridges GameController state and the save file. SaveGame copies score, cash, packs, flags,
 * mission progress and the stored player position into a fresh DataToSave.currentData and passes
 * it to SaveAndLoadGame.Save. SaveGameCashPos does the same but leaves score, mission count and
 * activated count at their defaults. LoadGame reads the file and restores only the scene index,
 * the saved flag and the mission count from the newest record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveTheGame : MonoBehaviour
{

    public Transform currentPlayer;

    public int sceneToSave;
    public string nameScene;
    public GameObject saving;
    public GameObject loading;

    public static SaveTheGame Instance;



    private void OnEnable()
    {
    }

    private void Start()
    {
        // Records the active scene's build index and name at start, and the save methods read the
        // index again so it matches the scene active at save time.
        sceneToSave = SceneManager.GetActiveScene().buildIndex;
        nameScene = SceneManager.GetActiveScene().name;
    }

    public void SaveGame()
    {
        sceneToSave = SceneManager.GetActiveScene().buildIndex;

        // Each save builds a new record, so records already in saveGames are left unchanged.
        DataToSave.currentData = new DataToSave();
        DataToSave.currentData.sceneID = sceneToSave;

        DataToSave.currentData.gcScore = GameController.Instance.score;
        DataToSave.currentData.gcCash = GameController.Instance.cash;
        DataToSave.currentData.gcHealthPack = GameController.Instance.healthPack;
        DataToSave.currentData.gcBulletPack = GameController.Instance.BulletPack;
        DataToSave.currentData.gcRadarAtivado = GameController.Instance.radarAtivado;
        DataToSave.currentData.gcAdvertiseOFF = GameController.Instance.advertiseOFF;
        DataToSave.currentData.gcMissionQtd = GameController.missionQtd;
        DataToSave.currentData.gcActivatedCount = GameController.Instance.activatedCount;
        DataToSave.currentData.gcGameSalvo = true;


        DataToSave.currentData.PositionX = GameController.Instance.gcPositionX;
        DataToSave.currentData.PositionY = GameController.Instance.gcPositionY;
        DataToSave.currentData.PositionZ = GameController.Instance.gcPositionZ;

        SaveAndLoadGame.Save();
        Debug.Log("Game Salvo Numero da missao: " + GameController.missionQtd);

    }
    public void SaveGameCashPos()
    {
        sceneToSave = SceneManager.GetActiveScene().buildIndex;

        // Score, mission count and activated count are not copied, so this record stores 0 for all
        // three.
        DataToSave.currentData = new DataToSave();
        DataToSave.currentData.sceneID = sceneToSave;

        DataToSave.currentData.gcCash = GameController.Instance.cash;
        DataToSave.currentData.gcHealthPack = GameController.Instance.healthPack;
        DataToSave.currentData.gcBulletPack = GameController.Instance.BulletPack;
        DataToSave.currentData.gcRadarAtivado = GameController.Instance.radarAtivado;
        DataToSave.currentData.gcAdvertiseOFF = GameController.Instance.advertiseOFF;
        DataToSave.currentData.gcGameSalvo = true;

        DataToSave.currentData.PositionX = GameController.Instance.gcPositionX;
        DataToSave.currentData.PositionY = GameController.Instance.gcPositionY;
        DataToSave.currentData.PositionZ = GameController.Instance.gcPositionZ;

        SaveAndLoadGame.Save();
        Debug.Log("Game Salvo");

    }

    public void LoadGame()
    {
        SaveAndLoadGame.Load();
        // Uses the most recent record; with none, nothing is loaded.
        if (SaveAndLoadGame.saveGames.Count == 0)
        {
            Debug.Log("Não tem nada salvo");
            return;
        }
        // saveGames is appended in order, so the last entry is the newest save; with three
        // records, index 2 is used.
        DataToSave games = SaveAndLoadGame.saveGames[SaveAndLoadGame.saveGames.Count - 1];

        sceneToSave = games.sceneID;
        GameController.Instance.gameSalvo = games.gcGameSalvo;
        // Position, cash and the other saved fields are not applied here.
        GameController.missionQtd = games.gcMissionQtd;

        Debug.Log(transform.position);
        Debug.Log("Game Loaded");

    }

    /// <summary>
    /// Shows the saving object, waits half a second, saves whatever currentData holds, then hides
    /// the object half a second later.
    /// </summary>
    System.Collections.IEnumerator Saving()
    {
        saving.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        SaveAndLoadGame.Save();
        yield return new WaitForSeconds(0.5f);
        
        saving.SetActive(false);
        Debug.Log("Game Salvo");

    }


    /// <summary>
    /// Finds the object tagged Saving, waits briefly, then hides it.
    /// </summary>
    System.Collections.IEnumerator Activate()
    {
        saving = GameObject.FindGameObjectWithTag("Saving");
        yield return new WaitForSeconds(0.01f);
        saving.SetActive(false);
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "GameOver" || scene.name == "StartGame")
        {
            return;
        }

    }

}
