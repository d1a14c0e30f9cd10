/*
 * Defines the serializable save record and a static store that keeps every record in one JSON file
 * under Application.persistentDataPath. Save appends DataToSave.currentData to the in-memory
 * saveGames list and rewrites the whole list to the file. Load replaces that list with the file's
 * contents. Load must run before Save in a session, or the file is overwritten with only the
 * records added since startup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
public class DataToSave
{
    /// <summary>
    /// SaveTheGame fills this before each Save, which adds this reference to the list as it stands.
    /// </summary>
    public static DataToSave currentData;

    public playerPosition playerPos;

    public float PositionX;
    public float PositionY;
    public float PositionZ;

    public int gcScore;
    public int gcCash;
    public int gcMissionQtd;
    public int gcActivatedCount;
    public int gcHealthPack;
    public int gcBulletPack;
    public bool gcGameSalvo;
    public bool gcRadarAtivado;
    public bool gcAdvertiseOFF;


    public int sceneID;
    public string sceneNameID;

 
    [SerializeField]
    public DataToSave()
    {
       
    }

}

[Serializable]
public struct playerPosition
{
    public float x;
    public float y;
    public float z;

    public playerPosition(float posX, float posY, float posZ)
    {
        x = posX;
        y = posY;
        z = posZ;
    }

    public Vector3 posicionamento
    {
        get
        {
            return new Vector3(x, y, z);
        }
        private set
        {
        }
    }
}

[Serializable]
public class SaveGameList
{
    public List<DataToSave> games;

    public SaveGameList(List<DataToSave> games)
    {
        this.games = games;
    }
}

public static class SaveAndLoadGame
{
    public static void Save()
    {
        try
        {
            StreamWriter file = new StreamWriter(File.Create(Application.persistentDataPath + "/savedGame.save"));
            // Each call appends one record, so the file holds every save made, oldest first.
            saveGames.Add(DataToSave.currentData);
            file.Write(JsonUtility.ToJson(new SaveGameList(saveGames)));
            file.Close();
        }
        catch (FileNotFoundException)
        {
        }
    }

    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame.save"))
        {
            StreamReader file = new StreamReader(File.Open(Application.persistentDataPath + "/savedGame.save", FileMode.Open));
            // Replaces the in-memory list rather than merging with it.
            saveGames = JsonUtility.FromJson<SaveGameList>(file.ReadToEnd()).games;
            file.Close();
        }
    }
    /// <summary>
    /// Starts empty, which is what Save writes from if Load has not run.
    /// </summary>
    public static List<DataToSave> saveGames = new List<DataToSave>();
}
