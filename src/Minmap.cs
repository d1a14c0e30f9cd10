using UnityEngine;

public class Minmap : MonoBehaviour
{
    public Transform player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (player == null)
            return;

        // Follows the player in x and z but keeps the camera's own height.
        Vector3 newPosition = player.position;
        newPosition.y = transform.position.y;
        transform.position = newPosition;

        // Looks straight down and turns with the player's yaw, so the map rotates with the
        // player's heading.
        transform.rotation = Quaternion.Euler(90f, player.eulerAngles.y, 0f);
    }
}
