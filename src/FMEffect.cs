/*
 * When this object's trigger touches a collider tagged Terrain, it spawns the explode prefab at
 * its own pose and then destroys itself.
 */
using UnityEngine;

public class FMEffect : MonoBehaviour {

    public GameObject explode;
    public float speed;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Terrain"))
        {
            Instantiate(explode, transform.position, transform.rotation);

            Destroy(this.gameObject);
          
        }
    }
}
