/*
 * Shows the controller's score, cash and health pack count in three UI Text elements found by tag.
 * Start writes "0" into each text whose counter is 0. Update finds the texts again and writes the
 * current values every frame, with cash prefixed by "$".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreAndCash : MonoBehaviour {
    public Text scoreText;
    public Text cashText;
    public Text healthPack;
    // Use this for initialization
    void Start () {
        scoreText = GameObject.FindWithTag("score").GetComponent<Text>();
        cashText = GameObject.FindWithTag("cash").GetComponent<Text>();
        healthPack = GameObject.FindWithTag("HealthPack").GetComponent<Text>();

        // Only counters that are 0 are written here; the others are filled on the first Update.
        if(GameController.Instance.cash == 0)
        {
            cashText.text = "" + 0;
        }
        if(GameController.Instance.score == 0)
        {
            scoreText.text = "" + 0;
        }
        if (GameController.Instance.healthPack == 0)
        {
            healthPack.text = "" + 0;
        }
    }
	
    
	void Update () {
        
        // Returns only when both texts are null. Unity reports destroyed objects as null in this
        // comparison.
        if (scoreText == null && cashText == null)
        {
            return;
        }
        
        // The texts are found by tag again every frame, so replaced UI objects are picked up.
        scoreText = GameObject.FindWithTag("score").GetComponent<Text>();
        scoreText.text = GameController.Instance.score.ToString();

        cashText = GameObject.FindWithTag("cash").GetComponent<Text>();
        cashText.text = "$" + GameController.Instance.cash.ToString();

        healthPack = GameObject.FindWithTag("HealthPack").GetComponent<Text>();
        healthPack.text = GameController.Instance.healthPack.ToString();
    }
}
