/*
 * Holds the game's running totals, flags and a saved position on one object that is kept across
 * scene loads. Awake makes the first instance the shared Instance and keeps it; a later one, while
 * the first is alive, destroys its own object. While enabled, it follows sceneLoaded, so
 * checkSceneIndex holds the build index of the latest scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's state, on the object that also carries SaveTheGame. The first one is kept across
/// scene loads; a second one destroys itself.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    /// <summary>
    /// Static, so this count belongs to the class rather than to the kept instance.
    /// </summary>
    public static int missionQtd;

    public int score;
    public int cash;
    public int healthPack;
    public int BulletPack;
    public bool radarAtivado;
    public bool advertiseOFF;
    public int activatedCount;
    public int objectCount;
    public bool missionFinished;
    public bool isGround;
    public bool gameLoad;
    public bool gameSalvo;
    public bool isHealtPack;
    public float gcPositionX;
    public float gcPositionY;
    public float gcPositionZ;
    public int checkSceneIndex;

    void Awake()
    {
        checkSceneIndex = SceneManager.GetActiveScene().buildIndex;
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        checkSceneIndex = scene.buildIndex;
    }
}
