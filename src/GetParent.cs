using UnityEngine;

public class GetParent : MonoBehaviour 
{
    public Transform target;
    /// <summary>
    /// Disabling here stops Start and Update from running, so their Platform lookups never run when
    /// no Platform exists.
    /// </summary>
    void Awake()
    {
        // Get Platform GameObject by Tag
		if(!GameObject.FindGameObjectWithTag("Platform"))
        {
            enabled = false;
        }
    }

	void Start () 
	{
		if(target != null)
		{
			return;
		}

		target = GameObject.FindGameObjectWithTag("Platform").transform;
	}
	
	void Update () 
	{
		// Re-reads the tagged Platform every frame while activatedCount equals 18.
		if(GameController.Instance.activatedCount == 18)
		{
			target = GameObject.FindGameObjectWithTag("Platform").transform;
		}
	}

    public void OnTriggerEnter(Collider other)
    {
        // If Player or Capsule Collide with Platform
        // Set Platform as Parent
		if(other.CompareTag("Platform"))
        {
             transform.parent = target;
        }

        // Off the Platform, remove parent
		if(other.CompareTag("Terrain"))
        {
             transform.parent = null;
        }
    }
}
