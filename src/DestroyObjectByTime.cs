/*
 * Destroys its game object timeToDestroy seconds after start, through a coroutine launched in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyObjectByTime : MonoBehaviour
{
    public float timeToDestroy = 2f;

    void Start()
    {
        StartCoroutine(TTD());
    }

    IEnumerator TTD()
    {
        yield return new WaitForSeconds(timeToDestroy);

        Destroy(this.gameObject);

    }

}
