using UnityEngine;

public class Turret_AI : MonoBehaviour
{

    /*-----------------------VARIÁVEIS-------------------------*/

    public Transform target;

    /*-----------------------FUNÇÕES-------------------------*/

    // Start is called before the first frame update

    /*------------------FUNÇÃO START-----------------------*/
    private void Start()
    {
        // Only the first Enemy found at start is used; if none exists, .transform throws.
        target = GameObject.FindGameObjectWithTag("Enemy").transform;
    }

    /*------------------FUNÇÃO UPDATE-----------------------*/
    // Update is called once per frame
    private void Update()
    {
        // Unity's null check is also true once the target object is destroyed.
        if (target == null)
        {
            return;
        }
        if (target != null)
        {
            transform.LookAt(target);
        }
    }
}
