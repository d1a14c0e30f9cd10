/*
 * Runs the opening mission. Entering this object's trigger shows the offer, acceptedMission starts
 * it, and Update marks it finished once no Enemy-tagged object remains. Entering again hands it
 * in: the static GameController.missionQtd goes from 0 to 1 after Start's reset, missionFinished
 * is set, 10 cash is paid, the game is saved, and Mission001Display on the console-tagged object
 * is enabled. CutsceneMission000 then plays the meteor cutscene and removes this component. On
 * load, Awake skips straight to the post-mission state for stage 1 or switches off for stage 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionDisplay : MonoBehaviour {

	public GameObject[] missionText;

	public bool isMissionFinished;
	public bool missionDone;

	/// <summary>
	/// Awake runs before Start. Disabling the component here also keeps Start from running, so a
	/// saved stage 1 or 3 is not reset to 0.
	/// </summary>
	void Awake() 
	{
        if(GameController.missionQtd == 3)
        {
            this.GetComponent<Collider>().enabled = false;

            missionText[6].SetActive(false);
            missionText[5].SetActive(false);
            missionText[7].SetActive(false);

            this.enabled = false;
        }

        // Stage 1 restores the post-mission state: the city fire child is shown, the console
        // collider becomes a trigger, and this object's collider and component are turned off.
        if (GameController.missionQtd == 1)
        {
            GameObject.FindGameObjectWithTag("CityFireSubGrupo").transform.GetChild(0).gameObject.SetActive(true);

            this.GetComponent<Collider>().enabled = false;

            missionText[4].SetActive(true);
            missionText[5].SetActive(true);
            missionText[6].SetActive(false);
            missionText[7].SetActive(false);

            GameObject.FindGameObjectWithTag("console").GetComponent<Collider>().isTrigger = true;
            this.enabled = false;
        }
    }

	void Start() 
	{
        // Resets the shared progress so the mission begins from stage 0 with empty counters.
        GameController.Instance.score = 0;
        GameController.missionQtd = 0;
        GameController.Instance.objectCount = 0;
        GameController.Instance.activatedCount = 0;
        missionDone = false;
		isMissionFinished = false;
	}

	void Update () 
	{
        StartCoroutine(CutsceneMission000());
        
        // With no Enemy-tagged object present, the mission counts as finished. The hand-in prompt
        // is forced on every frame until the hand-in sets missionDone.
        if(GameObject.FindGameObjectWithTag("Enemy") == null && !missionDone)
        {
            missionText[1].SetActive(false);
            missionText[2].SetActive(true);
            missionText[5].SetActive(false);
            isMissionFinished = true;
        }
    }
    IEnumerator CutsceneMission000()
    {
        // This is reachable only after DisableMission, which sets missionFinished and raises the
        // stage to 1. The cutscene takes 3 + 2 seconds, then zeroes activatedCount and clears
        // missionFinished.
        if (GameController.Instance.missionFinished == true && GameController.missionQtd == 1)
        {
            GameObject.FindGameObjectWithTag("CutSceneCamera").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("MeteorSpawn").transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(3f);
            GameObject.FindGameObjectWithTag("CityFireSubGrupo").transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
            GameObject.FindGameObjectWithTag("MeteorSpawn").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindGameObjectWithTag("CutSceneCamera").transform.GetChild(0).gameObject.SetActive(false);
            GameController.Instance.activatedCount = 0;
            GameController.Instance.missionFinished = false;
            missionText[7].SetActive(false);

            // Destroy takes effect at the end of the frame. After that, Update and its checks stop
            // running.
            Destroy(this);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player") && !isMissionFinished)
        {
            missionText[0].SetActive(true);
        }

        if (other.CompareTag("Player") && isMissionFinished && !missionDone)
        {
            missionDone = true;
            StartCoroutine(DisableMission());
        }
    }

    public void acceptedMission()
    {

        missionText[0].SetActive(false);
        missionText[1].SetActive(true);
        StartCoroutine(DisableBlock());

    }

    IEnumerator DisableMission()
    {

        missionText[5].SetActive(true);
        missionText[2].SetActive(false);
        missionText[3].SetActive(true);

        yield return new WaitForSeconds(2f);

        missionText[6].SetActive(false);
        missionText[3].SetActive(false);

        GameController.missionQtd++;
        GameController.Instance.missionFinished = true;

        missionText[4].SetActive(true);

        // Making the console collider a trigger and enabling its Mission001Display hands the next
        // mission over to that object.
        GameObject.FindGameObjectWithTag("console").GetComponent<Collider>().isTrigger = true;
        GameObject.FindGameObjectWithTag("console").GetComponent<Mission001Display>().enabled = true;

        GameController.Instance.cash += 10;

        missionText[8].SetActive(true);
        GameController.Instance.GetComponent<SaveTheGame>().SaveGame();
        yield return new WaitForSeconds(1);
        missionText[8].SetActive(false);

    }

    /// <summary>
    /// Hides index 5 for ten seconds after acceptance, then shows it again.
    /// </summary>
    IEnumerator DisableBlock()
    {
        missionText[5].SetActive(false);
        yield return new WaitForSeconds(10);

        missionText[5].SetActive(true);

    }
}
