/*
 * Runs an enemy-clearing mission at this object's trigger, with progress kept in
 * GameController.Instance.activatedCount. acceptedMission adds one to it. The mission is finished
 * only when the count is exactly 4 and no Enemy-tagged object remains; bullet kills in
 * ContainerDrops and PoisonGround are what raise it. The button at missionText[12] mirrors the
 * count: locked and red from 1 to 3, usable and white at 4. Handing in increments missionQtd,
 * opens and then closes the door animator, pays 15 cash, zeroes both counters and saves. Once
 * missionQtd is 4, the component switches itself off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission002Display : MonoBehaviour {

	public GameObject[] missionText;

	public bool isMissionFinished;
	public bool missionDone;

    public Animator doorControl;

    void Awake() 
	{
    }

	void Start() 
	{
        missionDone = false;
        isMissionFinished = false;

        GetComponent<Collider>().enabled = true;

        // Loading mid-mission with 1 to 3 counted forces the count back to 1, which keeps only the
        // acceptance. For example, a save taken at 3 resumes at 1.
        if(GameController.Instance.activatedCount >= 1 && GameController.Instance.activatedCount < 4)
        {
            GameController.Instance.activatedCount = 1;

            missionText[1].SetActive(true);
            missionText[4].SetActive(false);
            missionText[8].SetActive(false);
            missionText[12].GetComponent<Button>().enabled = false;
            missionText[12].GetComponent<Image>().color = Color.red;
        }

        if(GameController.Instance.activatedCount == 4)
        {
            missionText[12].GetComponent<Button>().enabled = true;
            missionText[12].GetComponent<Image>().color = Color.white;
        }
    }
	void Update()
    {

        // This is checked on every frame because DisableMission raises the stage. At stage 4 the
        // collider at index 11 is enabled and this component is disabled.
        if (GameController.missionQtd == 4)
        {
            GetComponent<Collider>().enabled = false;

            missionText[4].SetActive(false);
            missionText[6].SetActive(false);
            missionText[8].SetActive(false);
            missionText[9].SetActive(false);
            missionText[10].SetActive(false);

            missionText[11].GetComponent<Collider>().enabled = true;

            GetComponent<Mission002Display>().enabled = false;
        }

        // The button follows the count on every frame: locked and red at 1 to 3, and enabled and
        // white at exactly 4. Any other value leaves it as it was.
        if (GameController.Instance.activatedCount >= 1 && GameController.Instance.activatedCount < 4)
        {
            missionText[12].GetComponent<Button>().enabled = false;
            missionText[12].GetComponent<Image>().color = Color.red;
        }

        if (GameController.Instance.activatedCount == 4)
        {
            missionText[12].GetComponent<Button>().enabled = true;
            missionText[12].GetComponent<Image>().color = Color.white;
        }


        // The collider that acceptedMission turned off is re-enabled here, so the player can enter
        // again to hand in.
        if (GameObject.FindGameObjectWithTag("Enemy") == null && !missionDone && GameController.Instance.activatedCount == 4)
		{
            GetComponent<Collider>().enabled = true;
            missionText[1].SetActive(false);
			missionText[2].SetActive(true);
            missionText[8].SetActive(true);
            isMissionFinished = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.CompareTag ("Player") && !isMissionFinished)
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
        // The collider stays off from acceptance until the mission is finished, so re-entering
        // does not show the offer again meanwhile.
        GameController.Instance.objectCount = 0;
        GetComponent<Collider>().enabled = false;
        missionText[0].SetActive(false);
        missionText[1].SetActive(true);
        missionText[4].SetActive(false);
        missionText[8].SetActive(false);

        GameController.Instance.activatedCount++;
        StartCoroutine(SaveStatus());
    }

    /// <summary>
    /// Shows the saving notice (index 13) for three seconds before SaveGame and one second after,
    /// then logs the stage.
    /// </summary>
    IEnumerator SaveStatus()
    {
        missionText[13].SetActive(true);
        yield return new WaitForSeconds(3);
        GameController.Instance.GetComponent<SaveTheGame>().SaveGame();
        yield return new WaitForSeconds(1);
        missionText[13].SetActive(false);
        Debug.Log("numero de missao : " + GameController.missionQtd);
    }

	/// <summary>
	/// Each animator bool is cleared before its opposite is set, so Open001 and Close001 are never
	/// true together. The door stays open for 3.5 seconds.
	/// </summary>
	IEnumerator DisableMission()
	{

        missionText[2].SetActive(false);
		missionText[3].SetActive(true);

		yield return new WaitForSeconds(2f);

		missionText[3].SetActive(false);

        GameController.missionQtd++;

        missionText[5].SetActive(true);
        missionText[6].SetActive(false);

        doorControl.SetBool("Close001", false);
        doorControl.SetBool("Open001", true);
        missionText[7].SetActive(true);

        yield return new WaitForSeconds(3.5f);

        doorControl.SetBool("Open001", false);
        doorControl.SetBool("Close001", true);
        missionText[5].SetActive(false);
        missionText[6].SetActive(true);
        missionText[8].SetActive(false);

        // Both counters return to 0, so later checks on activatedCount, such as
        // Mission004Display's thresholds, start from zero.
        GameController.Instance.objectCount = 0;
        GameController.Instance.activatedCount = 0;

        GameController.Instance.cash += 15;

        StartCoroutine(SaveStatus());
    }

	IEnumerator DisableBlock()
	{
		missionText[5].SetActive(false);
		yield return new WaitForSeconds(10);

        missionText[5].SetActive(true);

    }

}
