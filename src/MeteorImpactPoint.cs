using UnityEngine;

/// <summary>
/// Moves in a straight line at speed units per second toward the first object tagged wpTag, and
/// stops on reaching it.
/// </summary>
public class MeteorImpactPoint : MonoBehaviour
{
    public GameObject impactPoint;   
    public float speed;
    public string wpTag;
   

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once, so the target must exist when this object starts.
        impactPoint = GameObject.FindGameObjectWithTag(wpTag);
    }

    // Update is called once per frame
    void Update()
    { 
        transform.position = Vector3.MoveTowards(transform.position, impactPoint.transform.position, Time.deltaTime * speed);     
    }
}
