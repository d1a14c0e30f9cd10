// The start: plays the engine's part on the stand-in. It builds a scene of the game's own scripts,
// runs frames, presses what a player would press, sends the contacts the physics would, and prints
// what happens (the scripts' own Debug.Log lines and the state after each step).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// With active false the object is switched off only after its tag and position are set, so a
// script added to it later stays asleep until the object is shown.
static GameObject Make(string name, string tag = "Untagged", bool active = true, Vector3 position = default)
{
    var go = new GameObject(name) { tag = tag };
    go.transform.position = position;
    go.SetActive(active);
    return go;
}

// Makes count hidden objects named after the owner and an index: Texts("Giver", 9) gives "Giver
// text 0" to "Giver text 8", all inactive, to serve as a script's missionText array.
static GameObject[] Texts(string owner, int count) => Enumerable.Range(0, count).Select(i => Make(owner + " text " + i, active: false)).ToArray();

// Lists the index words of the active texts: if only "Giver text 0" and "Giver text 3" are shown,
// this gives "0,3", and with none shown nothing follows the label.
static string Shown(GameObject[] texts) => string.Join(",", texts.Where(t => t.activeSelf).Select(t => t.name.Split(' ').Last()));

// Scene 0: the game's state, kept across loads, and the loading screen.
var game = Make("GameController");
var gc = game.AddComponent<GameController>();
game.AddComponent<SaveTheGame>();
var loader = Make("LevelLoader").AddComponent<LevelLoader>();
loader.loadingScreen = Make("LoadingScreen", active: false);
loader.slider = Make("Slider").AddComponent<Slider>();
loader.progressText = Make("ProgressText").AddComponent<Text>();
var start = Make("StartLoading").AddComponent<StartLoading>();
start.levelLoader = loader.gameObject;
// Build index 1 is the scene that the loading loop below waits for and that the sceneLoaded
// handler builds.
start.levelToLoader = 1;

// Scene 1, built when the engine loads it: the player, the touch pad, the mission giver and an enemy.
GameObject player = null, giver = null, enemy = null;
SimpleTouchPad pad = null;
MissionDisplay mission = null;
// Until this handler runs for build index 1, player, giver, enemy, pad and mission stay null, so
// every step that uses them comes after the loading loop.
SceneManager.sceneLoaded += (scene, mode) =>
{
    if (scene.buildIndex != 1) return;
    pad = Make("TouchPad", "touchPad").AddComponent<SimpleTouchPad>();
    Make("RunButton", "runButton").AddComponent<CanRunScript>();
    Make("HealthBar", "HB");
    // One ragdoll object is shared: both the player's health and the enemy get it as ragDoll.
    var ragdoll = Engine.Prefab("Ragdoll");
    player = Make("Player", "Player");
    player.AddComponent<Collider>();
    player.AddComponent<Animator>();
    var move = player.AddComponent<PlayerMovementAndroid>();
    move.player = player.transform;
    move.speed = 2;
    player.AddComponent<PlayerHealth>().ragDoll = ragdoll;
    var console = Make("Console", "console");
    console.AddComponent<Collider>();
    var next = console.AddComponent<Mission001Display>();
    next.missionText = Texts("Console", 9);
    // Disabled from the start; the last line reads enabled again to show whether handing in the
    // first mission switched it on.
    next.enabled = false;
    foreach (var tag in new[] { "CutSceneCamera", "MeteorSpawn", "CityFireSubGrupo" })
        Make(tag + " child", active: false).transform.parent = Make(tag, tag).transform;
    Make("Fire", "Fire");
    // The player starts at the origin, so the giver is 5 units ahead along z.
    giver = Make("MissionGiver", position: new Vector3(0, 0, 5));
    giver.AddComponent<Collider>();
    mission = giver.AddComponent<MissionDisplay>();
    mission.missionText = Texts("Giver", 9);
    enemy = Make("Enemy", "Enemy", position: new Vector3(10, 0, 10));
    enemy.AddComponent<Collider>();
    enemy.AddComponent<AudioSource>();
    var patrol = enemy.AddComponent<MovingByWaypoints>();
    // Waypoint A sits at the enemy's own position, and B is 4 units along x from it.
    patrol.wayPoints = new[] { Make("Waypoint A", position: new Vector3(10, 0, 10)), Make("Waypoint B", position: new Vector3(14, 0, 10)) };
    patrol.speed = 1;
    var follow = enemy.AddComponent<EnemyFollow>();
    follow.anim = enemy.AddComponent<Animator>();
    follow.healthBar = Make("Enemy health bar");
    follow.ragDoll = ragdoll;
    follow.minDistance = 3;
    follow.attackDist = 1;
};

Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
// Removes a save left by an earlier run, so the check at the end reports this run's file; a
// missing file is not an error here.
File.Delete(Path.Combine(Application.persistentDataPath, "savedGame.save"));
Console.WriteLine("== Loading screen");
// Runs 0.25 s frames until build index 1 is active, printing the loading screen, slider and text
// after each one.
while (SceneManager.GetActiveScene().buildIndex != 1)
{
    Engine.Frame(0.25f);
    Console.WriteLine($"t={Time.time:F2}s loading screen {(loader.loadingScreen.activeSelf ? "shown" : "hidden")}, slider {loader.slider.value:F2}, text \"{loader.progressText.text}\"");
}
// True when the scene-0 controller is still the shared instance after the load.
Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex} active; GameController kept: {GameController.Instance == gc}");
Engine.Frame(0.1f);

Console.WriteLine("== The player walks to the mission giver on the touch pad");
// The finger goes down at (100, 100) and is dragged to (100, 180), so the pad's direction is (0,
// 80) normalized, which is (0, 1), and it holds until release.
pad.OnPointerDown(new PointerEventData { pointerId = 1, position = new Vector2(100, 100) });
pad.OnDrag(new PointerEventData { pointerId = 1, position = new Vector2(100, 180) });
while (Vector3.Distance(player.transform.position, giver.transform.position) > 1) Engine.Frame(0.1f);
// Same pointer id 1 as the press, so the pad goes back to a zero direction.
pad.OnPointerUp(new PointerEventData { pointerId = 1 });
Console.WriteLine($"Player at {player.transform.position}, saved position ({gc.gcPositionX:F2}, {gc.gcPositionY:F2}, {gc.gcPositionZ:F2})");
// Stands in for the physics contact: calls OnTriggerEnter on each of the giver's scripts with the
// player's collider.
giver.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
Console.WriteLine("Giver texts shown: " + Shown(mission.missionText));
mission.acceptedMission();
Console.WriteLine("Mission accepted; giver texts shown: " + Shown(mission.missionText));

Console.WriteLine("== The enemy takes bullet hits");
var bullet = Make("Bullet", "Bullet");
bullet.AddComponent<Collider>();
var enemyFollow = enemy.GetComponent<EnemyFollow>();
// A destroyed enemy converts to false, which ends the loop; each pass is one bullet contact and
// one 0.1 s frame.
while (enemy)
{
    enemy.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
    Engine.Frame(0.1f);
    Console.WriteLine(enemy ? $"Enemy health {enemyFollow.cur_Health}, chasing: {!enemy.GetComponent<MovingByWaypoints>().enabled}" : "Enemy destroyed; its ragdoll is left");
}
Engine.Frame(0.1f);
Console.WriteLine($"Mission finished: {mission.isMissionFinished}; giver texts shown: {Shown(mission.missionText)}");

Console.WriteLine("== The mission is handed in");
giver.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
Engine.Run(2.5f, 0.1f);
// missionQtd is static, so it is read on the class rather than on gc.
Console.WriteLine($"missionQtd {GameController.missionQtd}, cash {gc.cash}, next giver enabled: {GameObject.FindGameObjectWithTag("console").GetComponent<Mission001Display>().enabled}");
var save = Path.Combine(Application.persistentDataPath, "savedGame.save");
Console.WriteLine($"Save file {save}: {(File.Exists(save) ? "written, " + new FileInfo(save).Length + " bytes" : "missing")}");
