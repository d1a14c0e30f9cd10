/*
 * Drives a staged mission whose progress is the shared GameController.Instance.activatedCount. The
 * values 6, 10, 14, 18 and 19 each start a coroutine that reveals one object and, three seconds
 * later, sets another moving with MovingObjectGeneric. All but the last also enable a collider.
 * Reaching 20 completes the mission by moving the stage to 5. Awake and Start rebuild the scene
 * from a saved count, and DisableOnStart keeps hiding objects between thresholds depending on
 * PCController.pcActivated. Every scene object is reached through missionText by fixed index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission004Display : MonoBehaviour
{

    public GameObject[] missionText;

    public bool isMissionFinished;
    public bool missionDone;

    public Animator doorControl;

    /// <summary>
    /// A saved stage 5, or a count of 20 or more, means the mission is over. Its objects are
    /// hidden, the platform at index 24 runs at speed 3, and the object is deactivated, which keeps
    /// Start and Update from running at all.
    /// </summary>
    void Awake()
    {
        if (GameController.missionQtd == 5 || GameController.Instance.activatedCount >= 20)
        {
            missionText[17].SetActive(false);
            missionText[18].SetActive(false);
            missionText[19].SetActive(false);
            missionText[20].SetActive(false);
            missionText[21].SetActive(false);
            missionText[22].SetActive(false);
            missionText[24].GetComponent<MovingPlatform>().speed = 3;
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Forces stage 4 whenever this object starts, so every missionQtd == 4 test below holds. A
        // saved 5 is already handled in Awake, which runs first.
        GameController.missionQtd = 4;

        missionDone = false;
        isMissionFinished = false;

        GetComponent<Collider>().enabled = true;
        if (GameController.Instance.activatedCount > 3)
        {
            missionText[22].SetActive(false);
        }

        // These ranges rebuild progress after a reload. For example, a count of 12 hides 22 (above
        // 3), then 17, 2 and 22 (6 or more), then 18 (10 or more), and stops there because 12 is
        // under 14.
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 6 && GameController.Instance.activatedCount <= 20)
        {
            missionText[17].SetActive(false);
            missionText[2].SetActive(false);
            missionText[22].SetActive(false);
        }

        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 10 && GameController.Instance.activatedCount <= 20)
        {
            missionText[18].SetActive(false);
        }

        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 14 && GameController.Instance.activatedCount <= 20)
        {
            missionText[19].SetActive(false);
        }

        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 18 && GameController.Instance.activatedCount <= 20)
        {
            missionText[20].SetActive(false);
        }

        // This matches what Update does on reaching 20 in play: index 23 is shown and the platform
        // at index 24 is sped up to 3.
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 20)
        {
            missionText[21].SetActive(false);
            missionText[23].SetActive(true);
            missionText[24].GetComponent<MovingPlatform>().speed = 3;
        }
    }
    void Update()
    {
        DisableOnStart();

        // Moving the stage to 5 makes this block fire only once. The activatedCount == 20 check
        // further down still sets isMissionFinished on every frame.
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount >= 20)
        {
            GameController.missionQtd = 5;
            GameController.Instance.missionFinished = true;
            missionText[23].SetActive(true);
            missionText[24].GetComponent<MovingPlatform>().speed = 3;
        }

        // These checks run on every frame, so each mover coroutine is started again on every frame
        // while the count stays at that value.
        if (GameController.Instance.activatedCount == 6)
        {
            StartCoroutine(ActiveMover001());
        }

        if (GameController.Instance.activatedCount == 10)
        {
            StartCoroutine(ActiveMover002());
        }

        if (GameController.Instance.activatedCount == 14)
        {
            StartCoroutine(ActiveMover003());
        }

        if (GameController.Instance.activatedCount == 18)
        {
            StartCoroutine(ActiveMover004());
        }

        // PCController's particle sequence is what raises the count from 18 to 19.
        if (GameController.Instance.activatedCount == 19)
        {
            StartCoroutine(ActiveMover005());
        }

        if (GameController.Instance.activatedCount == 20)
        {
            isMissionFinished = true;
            missionText[1].SetActive(false);
        }

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player") && !isMissionFinished)
        {
            missionText[0].SetActive(true);
        }

        // Entering after the count reaches 20 starts DisableMission, which sets missionFinished
        // after two seconds.
        if (other.CompareTag("Player") && isMissionFinished)
        {
            missionDone = true;
            StartCoroutine(DisableMission());
        }
    }

    public void acceptedMission()
    {
        // objectCount is cleared on acceptance. The collider is turned off, so re-entering does
        // not show the offer again.
        GameController.Instance.objectCount = 0;
        GetComponent<Collider>().enabled = false;
        missionText[0].SetActive(false);
        missionText[1].SetActive(true);

        StartCoroutine(ActivePlatform());

        StartCoroutine(SaveStatus());
    }

    IEnumerator SaveStatus()
    {
        missionText[29].SetActive(true);
        yield return new WaitForSeconds(3);
        GameController.Instance.GetComponent<SaveTheGame>().SaveGame();
        yield return new WaitForSeconds(1);
        missionText[29].SetActive(false);
        Debug.Log("numero de missao : " + GameController.missionQtd);
    }

    IEnumerator DisableMission()
    {
        yield return new WaitForSeconds(2f);
        GameController.Instance.missionFinished = true;
    }

    /// <summary>
    /// Starts the platform at index 2 moving at speed 1.
    /// </summary>
    IEnumerator ActivePlatform()
    {
        missionText[2].GetComponent<MovingPlatform>().speed = 1;
        yield return new WaitForSeconds(10f);
    }


    /// <summary>
    /// After one second this hides 22 and shows 3. Three seconds later it enables the mover on 4
    /// and the collider on 5. Movers 002 to 004 follow the same pattern on the next three indices.
    /// </summary>
    IEnumerator ActiveMover001()
    {
        yield return new WaitForSeconds(1f);
        missionText[22].SetActive(false);
        missionText[3].SetActive(true);
        yield return new WaitForSeconds(3f);
        missionText[4].GetComponent<MovingObjectGeneric>().enabled = true;

        missionText[5].GetComponent<Collider>().enabled = true;
    }

    IEnumerator ActiveMover002()
    {
        yield return new WaitForSeconds(1f);
        missionText[6].SetActive(true);
        yield return new WaitForSeconds(3f);
        missionText[7].GetComponent<MovingObjectGeneric>().enabled = true;

        missionText[8].GetComponent<Collider>().enabled = true;
    }

    IEnumerator ActiveMover003()
    {
        yield return new WaitForSeconds(1f);
        missionText[9].SetActive(true);
        yield return new WaitForSeconds(3f);
        missionText[10].GetComponent<MovingObjectGeneric>().enabled = true;

        missionText[11].GetComponent<Collider>().enabled = true;
    }

    IEnumerator ActiveMover004()
    {
        yield return new WaitForSeconds(1f);
        missionText[12].SetActive(true);
        yield return new WaitForSeconds(3f);
        missionText[13].GetComponent<MovingObjectGeneric>().enabled = true;

        missionText[14].GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// This last mover enables no collider.
    /// </summary>
    IEnumerator ActiveMover005()
    {
        yield return new WaitForSeconds(1f);
        missionText[15].SetActive(true);
        yield return new WaitForSeconds(3f);
        missionText[16].GetComponent<MovingObjectGeneric>().enabled = true;
    }

    /// <summary>
    /// This applies only strictly between thresholds, in the ranges 3–5, 7–9, 11–13 and 15–17, and
    /// only while the PCController checked is still inactive. PCController.Start presets
    /// pcActivated only at 6, 10, 14, 18 and 20 or more. So at a count of 7, index 28 stays hidden
    /// until the player enters that terminal's trigger.
    /// </summary>
    void DisableOnStart()
    {

        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount > 2 && GameController.Instance.activatedCount < 6 && missionText[19].GetComponent<PCController>().pcActivated == false)
        {
            missionText[27].SetActive(false);
            missionText[22].SetActive(false);
        }
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount > 6 && GameController.Instance.activatedCount < 10 && missionText[19].GetComponent<PCController>().pcActivated == false)
        {
            missionText[28].SetActive(false);
        }
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount > 10 && GameController.Instance.activatedCount < 14 && missionText[19].GetComponent<PCController>().pcActivated == false)
        {
            missionText[25].SetActive(false);
        }
        if (GameController.missionQtd == 4 && GameController.Instance.activatedCount > 14 && GameController.Instance.activatedCount < 18 && missionText[18].GetComponent<PCController>().pcActivated == false)
        {
            missionText[26].SetActive(false);
        }
    }

}
