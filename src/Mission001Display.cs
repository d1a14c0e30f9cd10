/*
 * Runs the fire mission handed in at this object's trigger. The player's entry shows the offer and
 * acceptedMission starts it. Update counts objects toward putting out Fire-tagged objects, and
 * entering again once none remains hands the mission in. Progress lives on GameController: the
 * static missionQtd selects the stage, and the instance fields objectCount, missionFinished,
 * activatedCount and cash are shared with the other mission scripts. Handing in increments
 * missionQtd and sets missionFinished. CutsceneMission001 picks that up at stage 2 to play a
 * meteor cutscene, move to stage 3, save and remove this component. missionText holds scene
 * objects by fixed index, so its inspector order must match the indices used here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Mission001Display : MonoBehaviour {

    public GameObject[] missionText;

    public bool isMissionFinished;
    public bool missionDone;

    void Awake () 
	{
		
	}

	void Start () 
	{
        missionDone = false;
        isMissionFinished = false;

        // At a saved stage 3 the mission is already past. The collider and this component are
        // disabled and the leftover prompts are hidden.
        if(GameController.missionQtd == 3)
        {
            this.GetComponent<Collider>().enabled = false;

            missionText[4].SetActive(false);
            missionText[5].SetActive(false);
            missionText[6].SetActive(false);
            missionText[8].SetActive(false);

            this.enabled = false;
         }


        // Stage 2 does the same with fewer prompts hidden. With the component disabled, Update
        // does not run here, and so CutsceneMission001 is not started.
        if(GameController.missionQtd == 2 )
        {
            this.GetComponent<Collider>().enabled = false;

            missionText[6].SetActive(false);
            missionText[5].SetActive(false);
            missionText[6].SetActive(false);

            this.enabled = false;
        }
	}
	void Update () 
	{
        // This is started on every frame. The coroutine ends at once unless one of its two
        // conditions holds.
        StartCoroutine(CutsceneMission001());

        // Four counted objects while on mission 1 put out one "Fire" object, while one is left, and
        // reset the counter, so each further group of four removes another.
        if (GameController.Instance.objectCount == 4 && GameController.missionQtd == 1)
        {
            if (GameObject.FindGameObjectWithTag("Fire"))
                GameObject.FindGameObjectWithTag("Fire").SetActive(false);
            GameController.Instance.objectCount = 0;
        }

        // While missionDone is unset, this keeps the hand-in prompt (index 2) shown on every frame
        // after the last Fire object is gone.
        if(GameObject.FindGameObjectWithTag("Fire") == null && !missionDone)
        {
            missionText[1].SetActive(false);
            missionText[2].SetActive(true);
            missionText[5].SetActive(false);
            isMissionFinished = true;
        }
    }

    IEnumerator CutsceneMission001()
    {
        // DisableMission sets missionFinished right after incrementing missionQtd. This block
        // therefore runs after a hand-in that leaves the stage at 2.
        if (GameController.Instance.missionFinished == true && GameController.missionQtd == 2)
        {
            GameObject.FindGameObjectWithTag("ObstaclesGroup").GetComponent<Collider>().enabled = true;
            GameObject.FindGameObjectWithTag("MeteorSpawn").transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(5f);
            GameObject.FindGameObjectWithTag("MeteorSpawn").transform.GetChild(0).gameObject.SetActive(false);

            GameController.Instance.missionFinished = false;

            GameController.Instance.activatedCount = 0;
            GameController.missionQtd = 3;

            // The save runs on the GameController, which outlives this component destroyed below.
            GameController.Instance.StartCoroutine(SaveStatus());

            Destroy(this);
        }

        // This is reached in the same step right after Destroy(this), which takes effect only at
        // the end of the frame. The group's first child is therefore hidden as the cutscene ends.
        if (GameObject.FindGameObjectWithTag("ObstaclesGroup") && GameController.missionQtd == 3)
        {
            GameObject.FindGameObjectWithTag("ObstaclesGroup").transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player") && !isMissionFinished)
        {
            missionText[0].SetActive(true);
        }

        // Entering while finished hands the mission in, once; isMissionFinished is set in Update
        // once the fires are gone.
        if (other.CompareTag("Player") && isMissionFinished && !missionDone)
        {
            missionDone = true;
            StartCoroutine(DisableMission());
        }
    }

    /// <summary>
    /// Shows the active-mission objects at indices 1 and 6. It also hides index 5 for ten seconds
    /// through DisableBlock.
    /// </summary>
    public void acceptedMission()
    {
        missionText[0].SetActive(false);
        missionText[1].SetActive(true);
        StartCoroutine(DisableBlock());
        missionText[6].SetActive(true);
    }

    /// <summary>
    /// Shows the saving notice (index 7) for one second on either side of SaveGame on the
    /// GameController's SaveTheGame component.
    /// </summary>
    IEnumerator SaveStatus()
    {
        missionText[7].SetActive(true);
        yield return new WaitForSeconds(1);
        GameController.Instance.GetComponent<SaveTheGame>().SaveGame();
        yield return new WaitForSeconds(1);
        missionText[7].SetActive(false);
    }

    /// <summary>
    /// After two seconds this increments missionQtd, sets missionFinished for CutsceneMission001
    /// and adds 10 cash. missionDone is set by the trigger before this starts.
    /// </summary>
    IEnumerator DisableMission()
    {

        missionText[5].SetActive(true);
        missionText[2].SetActive(false);
        missionText[3].SetActive(true);

        yield return new WaitForSeconds(2f);

        missionText[3].SetActive(false);

        GameController.missionQtd++;
        GameController.Instance.missionFinished = true;

        missionText[4].SetActive(false);
        missionText[5].SetActive(false);

        GameController.Instance.cash += 10;

    }

    /// <summary>
    /// Hides index 5 for ten seconds, then shows it again.
    /// </summary>
    IEnumerator DisableBlock()
    {
        missionText[5].SetActive(false);
        yield return new WaitForSeconds(10);

        missionText[5].SetActive(true);

    }

}
