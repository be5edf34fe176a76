/*
 * Freezes play while the pause popup exists. It offers resume, which undoes the freeze and closes
 * the popup, or a return to the main menu, which Escape also triggers.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour
{
	
	[SerializeField]
	private tk2dButton				mainButton;
	[SerializeField]
	private tk2dButton				resumeButton;
	
	
	void Start()
	{
		Player.gameInPause = true;
		Time.timeScale = 0;
		
		mainButton.ButtonPressedEvent += HandleMainButtonButtonPressedEvent;
		resumeButton.ButtonPressedEvent += HandleResumeButtonButtonPressedEvent;
			
		// With ads on, the regular banner is swapped for the smart banner while paused, and resume
		// swaps them back.
		if(PluginManager.Instance.isADS)
		{
			PluginManager.bannerView.Hide();
			PluginManager.bannerViewSmart.Show();
		}
	}

	
	private void HandleResumeButtonButtonPressedEvent(tk2dButton source)
	{
		Utils.reclameNow = false;
		Utils.popupController.currentPopupStatus = false;
		Player.gameInPause = false;
		Time.timeScale = 1;
		Utils.popupController.closePopup();
		if(PluginManager.Instance.isADS)
		{
			PluginManager.bannerViewSmart.Hide();
			PluginManager.bannerView.Show();
		}
	}

	private void HandleMainButtonButtonPressedEvent(tk2dButton source)
	{
		Utils.reclameNow = false;
		Player.gameInPause = false;
		Time.timeScale = 1;
		Application.LoadLevel("Main Menu");
		PluginManager.bannerViewSmart.Hide();
	}
	
	private void Update()
	{
		// Update still runs at timeScale 0, so Escape works while paused. It is ignored while
		// Utils.reclameNow is set.
		if(Input.GetKeyDown(KeyCode.Escape) && !Utils.reclameNow)
		{
			Player.gameInPause = false;
			Time.timeScale = 1;
			Application.LoadLevel("Main Menu");
			if(PluginManager.Instance.isADS)
			{
				PluginManager.bannerViewSmart.Hide();
			}
		}
	}
}
