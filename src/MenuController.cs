/*
 * Handles the pause menu. Cancel or Escape opens it and sets timeScale to 0, and enables the save
 * button only when GameController reports the player grounded. CloseMenu restores time and hides
 * the menu. SaveGameImage shows the saving indicator for one second, hides it, waits half a second
 * and then closes the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuController : MonoBehaviour 
{
	public GameObject menu;
    public Button bSave;
    public GameObject saving;

	void Start()
	{
		if(bSave == null)
        {
            return;
        }
        bSave.interactable = false;
        // The Saving object is looked up by tag while it is still active and is hidden afterwards,
        // because FindWithTag does not return inactive objects.
        saving = GameObject.FindWithTag("Saving");
        saving.SetActive(false); //desassociar

	}
	void Update () 
	{
		if(menu == null)
		{
			return;
		}
		
		if(Input.GetButton("Cancel") || Input.GetKeyDown(KeyCode.Escape))
		{
			// Opening the menu does nothing about bSave when the player is not grounded, so the
			// button keeps whatever state it had.
			menu.SetActive(true);
            if (GameController.Instance.isGround)
            {
                bSave.interactable = true;
            }
			Time.timeScale = 0;
		}
	}
	
	public void StartGame()
	{
	}
	public void QuitGame()
	{
		Application.Quit();
        Application.OpenURL("https://www.facebook.com/example-game-studio/");
    }

	public void CloseMenu()
	{
		Time.timeScale = 1f;
		menu.SetActive(false);

    }

	// Coroutina aqui
	public void SaveGameImage() 
    {
        StartCoroutine(Saving());
    }
	
	IEnumerator Saving()
	{
		// ativar imagem de saving
		saving.SetActive(true);
		
		// Real time, as the open menu has paused the game
		yield return new WaitForSecondsRealtime(1.0f);
		
		saving.SetActive (false);
		
		yield return new WaitForSecondsRealtime(0.5f);
		
		// desativa menu
		CloseMenu();
		
		Debug.Log("ativou imagem");
	}
}
