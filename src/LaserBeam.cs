/*
 * Draws a laser from this object along its forward axis and checks it every frame. Start adds a
 * LineRenderer, and LateUpdate reads it back. Each LateUpdate casts a ray up to distanciaDoLaser
 * units long. If the ray hits any collider, the beam stops there, the collision effect shows, and
 * the Player loses danoLaser health. If it misses, the beam runs full length and the effect hides.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour
{

    /*-----------------------VARIÁVEIS-------------------------*/

    public Material mat;
    public int distanciaDoLaser = 50;
    public Color corLaser = Color.green;
    public float larguraInicial = 0.02f;
    public float larguraFinal = 0.01f;
    public GameObject psColisao;
    private Vector3 posParticula;
    public float danoLaser;

    private AudioSource audioSource;

    /*-----------------------FUNÇÕES-------------------------*/

    /*----------------FUNÇÃO START-------------------------*/
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();

        var lr = gameObject.AddComponent<LineRenderer>();
        lr.material = mat;
        lr.startColor = corLaser;
        lr.endColor = corLaser;
        lr.startWidth = larguraInicial;
        lr.endWidth = larguraFinal;
        psColisao.SetActive(false);
        // This offset is subtracted in world space, so a hit at (0,0,10) puts the effect at
        // (0,0,9.5).
        posParticula = new Vector3(0, 0, 0.5f);

        audioSource.Play();
    }

    /*----------------FUNÇÃO LATEUPDATE-------------------------*/
    private void LateUpdate()
    {
        // With no Player-tagged object, the frame is skipped and the beam keeps its last
        // positions.
        if (!GameObject.FindGameObjectWithTag("Player"))
        {
            return;
        }
        Vector3 endPosition = transform.position + (transform.forward * distanciaDoLaser);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, distanciaDoLaser))
        {
            GetComponent<LineRenderer>().SetPosition(0, transform.position);
            GetComponent<LineRenderer>().SetPosition(1, hit.point);
            psColisao.transform.position = hit.point - posParticula;
            psColisao.SetActive(true);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().cur_Health -= danoLaser;
            // The health bar gets a fraction, for example 30 / 100 gives 0.3.
            float calcula_Vida = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().cur_Health / GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().max_Health;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().SetHealthBar(calcula_Vida);
        }
        else
        {
            GetComponent<LineRenderer>().SetPosition(0, transform.position);
            GetComponent<LineRenderer>().SetPosition(1, endPosition);
            psColisao.transform.position = endPosition;
            psColisao.SetActive(false);
        }
    }
}
