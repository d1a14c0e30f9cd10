/*
 * Each frame moves this object toward the object tagged PTM, which Start looks up. It covers
 * deltaTime·speed of the remaining gap per frame, so it slows near the target. It deactivates 4.5
 * seconds after its first Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingObject : MonoBehaviour {

    public Transform positionToMove;
    public float speed;

    void Start () 
	{
        positionToMove = GameObject.FindGameObjectWithTag("PTM").transform;
	}

	void Update () 
	{
        transform.position = Vector3.Lerp(transform.position, positionToMove.transform.position, Time.deltaTime * speed);
        StartCoroutine(DisableObject());
    }

    IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(4.5f);
        gameObject.SetActive(false);
    }
}
