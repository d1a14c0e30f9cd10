using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenSceneSounds : MonoBehaviour
{
    AudioSource opScene;
    public AudioClip[] opSounds;
    public GameObject[] sceneTexts;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        opScene = GetComponent<AudioSource>();

        opScene.PlayOneShot(opSounds[0]); //Som do Clock
        StartCoroutine(SoundSequence());
    }

    /// <summary>
    /// Steps run 2+3+6+5+2+2+2 = 22 seconds before the level loads; needs at least 5 opSounds and 7
    /// sceneTexts.
    /// </summary>
    IEnumerator SoundSequence()
    {
        yield return new WaitForSeconds(2f);
        sceneTexts[0].SetActive(false);         //Desativa o texto da caixa de luz

        opScene.PlayOneShot(opSounds[1], 0.9f);    //Som do Something

        yield return new WaitForSeconds(3f);
        opScene.PlayOneShot(opSounds[2]);       //Som do Droid

        yield return new WaitForSeconds(6f);
        opScene.PlayOneShot(opSounds[3]);       //Som do Sax

        yield return new WaitForSeconds(5f);
        sceneTexts[2].SetActive(false);         //Desativa o texto Something
        sceneTexts[3].SetActive(true);          //Ativa o texto Lost
        // sceneTexts[1] must carry a MovingByWaypoints component, or this throws.
        sceneTexts[1].GetComponent<MovingByWaypoints>().enabled = false; //Fecha os olhos do boss1
        sceneTexts[4].SetActive(true);          //texto centralizado Its

        yield return new WaitForSeconds(2f);
        sceneTexts[4].SetActive(false);         //Desativar o texto Its
        opScene.PlayOneShot(opSounds[4]);       //Som do Boss2
        sceneTexts[6].SetActive(true);          //Reativa texto Something

        yield return new WaitForSeconds(2f);
        // Same object hidden two seconds earlier, shown again.
        sceneTexts[4].SetActive(true);          //Reativar texto centralizado It's

        yield return new WaitForSeconds(2f);
        // sceneTexts[5] must carry a LevelLoader component.
        sceneTexts[5].GetComponent<LevelLoader>().LoadLevel(2);
    }
}
