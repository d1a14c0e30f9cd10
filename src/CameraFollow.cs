/*
 * Keeps the camera at the offset from playerTarget that it had at start, easing toward that spot
 * each LateUpdate and then turning to face the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform playerTarget;

    private Vector3 _cameraOffset;

    [Range(0.01f, 1.0f)]
    public float smoothFactor = 0.5f;

    void Start()
    {
        _cameraOffset = transform.position - playerTarget.position;
    }

    private void LateUpdate()
    {
        Vector3 newPos = playerTarget.position + _cameraOffset;

        transform.position = Vector3.Slerp(transform.position, newPos, smoothFactor);

        transform.LookAt(playerTarget);
    }
}
