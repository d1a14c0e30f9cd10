/*
 * An in-game shop. Start hides the item menu and radar marker, sets the prices, and shows an ad
 * when advertiseOFF is true. Update copies the GameController cash and radar state into the UI
 * each frame. Each Buy method charges cash, grants an item and reports the result on hpText.
 * Closing the menu saves cash and position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Vendor : MonoBehaviour 
{
    public GameObject menuItens;
	public GameObject radarAtivado;
	public Text hpText;
	public Text cashTextSaldo;
    public Button radarButton;
    public Text radarText;
    
    int hpValue;
	int bulletValue;
	int radarValue;
	
	void Start()
	{
		menuItens.SetActive(false);
		// Prices in cash: a health pack costs 10, five bullets cost 100, and the radar costs 100.
		hpValue = 10;
		bulletValue = 100;
		radarValue = 100;
		radarAtivado.SetActive(false);
		
		if(GameController.Instance.advertiseOFF == true)
		{
			Advertisement.Show();
		}
	}
	
	void Update()
	{
		cashTextSaldo.text = "$" + GameController.Instance.cash.ToString();
		
		// Once the radar is owned, its button stays locked and relabelled; the else branch only
		// hides the marker.
		if (GameController.Instance.radarAtivado)
		{
			radarAtivado.SetActive(true);
            radarButton.interactable = false;
            radarText.text = "Purchased!!";
            
        }

        else
        {
            radarAtivado.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{

	}
	
	public void BuyRadarPack()
	{
		// A purchase needs positive cash of at least the price. For example, 150 cash buys the
		// radar and leaves 50, while 99 cash shows the red message.
		if(GameController.Instance.cash > 0 && GameController.Instance.cash >= radarValue)
		{
			GameController.Instance.cash -= radarValue;
			
			GameController.Instance.radarAtivado = true;
			
			hpText.color = Color.green;
			hpText.text = "Radar Pack Acquired!!";
		}
		
		else
		{
			hpText.color = Color.red;
			hpText.text = "No money enough!!"; 
		}
	}
	
	public void BuyBulletPhack()
	{
		if(GameController.Instance.cash > 0 && GameController.Instance.cash >= bulletValue)
		{
			GameController.Instance.cash -= bulletValue;
			
			GameController.Instance.BulletPack += 5;
			
			hpText.color = Color.green;
			hpText.text = "Bullet Pack Acquired!!";
		}

		else
		{
			hpText.color = Color.red;
			hpText.text = "No money enough!!"; 
		}
        
	}
	
	public void BuyHealtPhack()
	{
		if(GameController.Instance.cash > 0 && GameController.Instance.cash >= hpValue)
		{
			GameController.Instance.cash -= hpValue;
			
			GameController.Instance.healthPack += 1;
			
			hpText.color = Color.green;
			hpText.text = "Health Pack Acquired!!";
		}

		else
		{
			hpText.color = Color.red;
			hpText.text = "No money enough!!"; 
		}
	}

	public void OpenMenuItens()
	{
		menuItens.SetActive(true);
	}

	public void CloseMenuItens()
	{
        // Saving on close stores the balance left after shopping.
        GameController.Instance.GetComponent<SaveTheGame>().SaveGameCashPos();

        menuItens.SetActive(false);

		hpText.text = string.Empty;
        
    }


}
