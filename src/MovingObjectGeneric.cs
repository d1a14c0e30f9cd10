/*
 * Eases toward positionToMove, which must be set in the inspector because Start leaves it unset.
 * It deactivates 4.5 seconds after its first Update; Mission004Display enables this component to
 * start the motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingObjectGeneric : MonoBehaviour
{

    public Transform positionToMove;
    public float speed;

    void Start()
    {

    }

    void Update()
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
