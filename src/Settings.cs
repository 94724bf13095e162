/*
 * Runs the settings overlay that opens over either the running game or a menu screen. Awake
 * publishes the instance, and Start hides the screen underneath. Start also restores the control,
 * audio, tilt and revive widgets from PlayerPrefs and GameConstants, then schedules
 * ShowControlsPanel 0.7 s later. The button handlers save each choice to PlayerPrefs and, when a
 * GameManager exists, push it into the live game through UIManager. GoBack undoes Start's hiding
 * and destroys the overlay. The currentPanel and externalLinkclicked fields gate FlurryHelper
 * events, so repeated taps do not log the same event repeatedly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Settings : MonoBehaviour 
{
	/// <summary>
	/// Static handle to the open settings overlay, assigned in Awake; a newer instance overwrites
	/// it.
	/// </summary>
	public static Settings settings;
	public GameObject controlsPanel;
	public GameObject tutorialsPanel;
	public GameObject audioPanel;
	public GameObject sharePanel;
	public Slider volumeController;
	public Button LHC;
	public Button RHC;
	/// <summary>
	/// tempLevels and tempmode are found in Start only for the matching GameConstants.fromScreen
	/// case. GoBack reactivates them with the same switch, so it relies on Start having filled the
	/// one it uses.
	/// </summary>
	LevelSelection tempLevels;
	ModeselectionScript tempmode;
	public Button audioButton;
	public Sprite audioMuteButton;
	public Sprite audioOnButton;
	public Slider tiltSensitivitySlider;
	public Button switchButton;
	public Text reviveCountText;
	
	/// <summary>
	/// Flips between "control" and "help" so that opening controls and opening tutorials each log
	/// their event only when the other tab was opened last.
	/// </summary>
	string currentPanel = string.Empty;
	/// <summary>
	/// Set when an external share or link event is logged; cleared on OnEnable and when the app
	/// regains focus.
	/// </summary>
	bool externalLinkclicked = false;

	#region Update New Options
	public GameObject sharePanelnew, reverseSharePanelnew, shareButton;
	/// <summary>
	/// Records which of the two share slider panels OpenShareSlider shows next; false means the
	/// forward panel comes next.
	/// </summary>
	bool isShowingSharePanel;

	#endregion

	void Awake()
	{
		// Assigned in Awake so other scripts' Start methods already see this instance.
		settings = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Starting at "control" makes the first ShowControlsPanel log "Open Contorls" and move the
		// state to "help".
		currentPanel = "control";
		if(GameConstants.isReviveOn)
			switchButton.image.color = Color.green;
		else
			switchButton.image.color = Color.red;
		
		reviveCountText.text = GameConstants.Revives + "";
		
		// Opened from the game: Resume is called and the game's AudioSource is muted, then inPause
		// is set true. ShowControlsPanel and showads read inPause to treat this as the
		// pause-screen context.
		if(Pause.pause != null)
		{
			Pause.pause.Resume();
			GameManager.gameManager.GetComponent<AudioSource>().enabled = false;
			Pause.inPause = true;
		}

		// Invoke counts scaled time, so the delay passes only while Time.timeScale is above zero;
		// in pause context ShowControlsPanel then sets it to 0.
		Invoke("ShowControlsPanel", 0.7f);
		
		// Inside the game, the level-end panel is hidden only in the OTHER state, and the
		// on-screen HUD is always hidden; GoBack restores the panel.
		if(GameManager.gameManager != null)
		{
			if(GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
			{
				UIManager.ui.levelEndPanel.SetActive(false);
			}
			UIManager.ui.HideOnScreenUI();
		}
		else
		{
			// From a menu, the calling screen's object is deactivated, not destroyed, so GoBack
			// can reactivate it.
			switch(GameConstants.fromScreen)
			{
				case "levels":
					tempLevels = FindObjectOfType<LevelSelection>();
					tempLevels.gameObject.SetActive(false);
					break;
				case "modes":
					tempmode = FindObjectOfType<ModeselectionScript>();
					tempmode.gameObject.SetActive(false);
					break;
			}
		}		
		
		// The "drive" key defaults to 1. The current touch side's button is disabled to mark it
		// selected: 1 disables LHC, and 2 disables RHC. Values 3 (tilt) and 4 (buttons) enable
		// both, and any other value leaves the buttons as they are.
		if(PlayerPrefs.GetInt("drive",1) == 1)
		{			
			LHC.interactable = false;
			RHC.interactable = true;
		}
		else if(PlayerPrefs.GetInt("drive",1) ==2)
		{
			RHC.interactable = false;
			LHC.interactable = true;
		}					
		else if(PlayerPrefs.GetInt("drive", 1) == 3)
		{
			RHC.interactable = true;
			LHC.interactable = true;
		}
		else if (PlayerPrefs.GetInt ("drive", 1) == 4)
		{
			RHC.interactable = true;
			LHC.interactable = true;
		}
		
		// Only an exact volume of 0 counts as muted, matching the toggle in ShowAudioPanel.
		if(AudioListener.volume == 0.0f)
		{
			audioButton.image.sprite = audioMuteButton;
		}
		else
		{
			audioButton.image.sprite = audioOnButton;
		}		
		
		tiltSensitivitySlider.value = GameConstants.tiltSensitivity;

		#region Update New Options
		isShowingSharePanel = false;

		#endregion

		// The banner is hidden while the overlay starts; ShowControlsPanel calls showads once the
		// controls tab appears.
		AdsCustom.ads.hideIadBanner ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GoBack();
		}
	}
	
	public void GoBack()
	{
		// Ads are shown for the current context before the overlay is torn down.
		showads();
		if(GameManager.gameManager != null)
		{
			if(GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
			{
				UIManager.ui.levelEndPanel.SetActive(true);
			}
		}
		else
		{
			switch(GameConstants.fromScreen)
			{
				case "levels":
					tempLevels.gameObject.SetActive(true);
					break;
				case "modes":
					tempmode.gameObject.SetActive(true);
					break;
			}
		}
		// Outside scene 0 and outside the OTHER state, the Pause scene is loaded additively so the
		// player returns to the pause menu rather than straight into play.
		if(Application.loadedLevel != 0 && GameManager.gameManager.currentGameState != GameManager.AllGameStates.OTHER)
			Application.LoadLevelAdditive("Pause");
		// Destroying the whole overlay ends its Update loop, so Escape stops calling GoBack.
		Destroy(gameObject);
	}

	public void ShowControlsPanel()
	{
		shareButton.SetActive(true);
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		if(GameManager.gameManager != null)
		{
			// The branch order chooses the context: pause first, then a won level, then a lost
			// one. Only the pause case freezes time with Time.timeScale 0.
			if(Pause.inPause)
			{
				articleParams.Add("Property", "pause screen");
				Debug.Log ("pause mein aaya");
				Time.timeScale = 0;
			}

			else if(UIManager.ui.bGameWon)
				articleParams.Add("Property", "level win");
			else
			{
				articleParams.Add("Property", "level Lose");
			}
		}
		else
		{
			articleParams.Add("Property", "level select");
		}
		// Example: after Start it logs and becomes "help"; ShowTutorials then logs and resets it
		// to "control", so a later return to controls logs again.
		if(currentPanel == "control")
		{
			FlurryHelper.LogEvent("Open Contorls");
			currentPanel = "help";
			Debug.Log("open control");
		}
		controlsPanel.SetActive(true);
		tutorialsPanel.SetActive(false);
		audioPanel.SetActive(false);
		sharePanel.SetActive(false);

		showads();
		// Cancels the pending call from Start, so a tap on this tab within the 0.7 s does not run
		// it a second time.
		CancelInvoke("ShowControlsPanel");
	}

	/// <summary>
	/// In pause context a different banner is shown, and only when the ads object exists; outside
	/// pause a banner appears only inside the game, so menus get none.
	/// </summary>
	void showads() {
		if(Pause.inPause) {
			if(AdsCustom.ads != null)
			{
				AdsCustom.ads.showIadbanner();
			}
		} else {
			if(GameManager.gameManager!=null)
				AdsCustom.ads.ShowBanner2();
		}
	}

	/// <summary>
	/// Counterpart of showads, choosing which banners to hide by the same inPause test.
	/// </summary>
	void Hideads() {
		if(Pause.inPause) {
			AdsCustom.ads.hideIadBanner();
		} else {
			AdsCustom.ads.HideAllBanners();
		}

	}
	
	
	public void ShowTutorials()
	{
		isShowingSharePanel = false;
		shareButton.SetActive(false);
		sharePanelnew.SetActive (false);
		reverseSharePanelnew.SetActive (false);
		if (GameManager.gameManager != null) {
			// A time scale of 0.1 or below is taken as the pause screen; above that, UIManager's
			// bGameWon separates the win and lose screens.
			if (Time.timeScale <= 0.1f) {
				Dictionary<string, string> articleParams = new Dictionary<string, string> ();
				articleParams.Add ("Property", "Pause screen");
				if (currentPanel == "help") {
					FlurryHelper.LogEvent ("Static Tutorial 1");
					currentPanel = "control";
					Debug.Log ("static tutorial");
				}
				print ("from pause screen static tutorial");
			} else if (UIManager.ui.bGameWon) {
				Dictionary<string, string> articleParams = new Dictionary<string, string> ();
				articleParams.Add ("Property", "Win Screen");
				if (currentPanel == "help") {
					FlurryHelper.LogEvent ("Static Tutorial 1");
					currentPanel = "control";
					Debug.Log ("static tutorial");
				}
			} else {
				Dictionary<string, string> articleParams = new Dictionary<string, string> ();
				articleParams.Add ("Property", "Lose Screen");
				if (currentPanel == "help") {
					FlurryHelper.LogEvent ("Static Tutorial 1");
					currentPanel = "control";
					Debug.Log ("static tutorial");
				}
			}
		} else {
			Dictionary<string, string> articleParams = new Dictionary<string, string> ();
			articleParams.Add ("Property", "Settings");
			if (currentPanel == "help") {
				FlurryHelper.LogEvent ("Static Tutorial 1");
				currentPanel = "control";
				Debug.Log ("static tutorial");
			}
		}
		// The tutorials tab hides banners instead of showing them.
		Hideads();
		controlsPanel.SetActive(false);
		tutorialsPanel.SetActive(true);
		audioPanel.SetActive(false);
		sharePanel.SetActive(false);
	}
	
	public void ShowAudioPanel()
	{
		// Acts as a mute toggle despite its name: 0 becomes 1 and any other volume becomes 0. The
		// sprite and the "Volume" int are updated to match.
		if(AudioListener.volume == 0.0f)
		{
			AudioListener.volume = 1;
			audioButton.image.sprite = audioOnButton;
			FlurryHelper.LogEvent("Sound ON");
			PlayerPrefs.SetInt("Volume", 1);
			PlayerPrefs.Save();
		}
		else
		{
			AudioListener.volume = 0;
			audioButton.image.sprite = audioMuteButton;
			FlurryHelper.LogEvent("Sound OFF");
			PlayerPrefs.SetInt("Volume",0);
			PlayerPrefs.Save();
		}
	}
	

	
	public void ShowSharePanel()
	{
		controlsPanel.SetActive(false);
		tutorialsPanel.SetActive(false);
		audioPanel.SetActive(false);
		sharePanel.SetActive(true);
	}
	
	public void ChangeAudioVolume()
	{
		// The slider value goes straight to the listener volume and is saved as a float under
		// "Volume".
		AudioListener.volume = volumeController.value;
		PlayerPrefs.SetFloat("Volume", volumeController.value);
		print("volume");
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// LHC is disabled as the marked choice and "drive" becomes 1. Without a GameManager only the
	/// preference changes, and the game reads it later.
	/// </summary>
	public void SelectLHC()
	{
		LHC.interactable = false;
		RHC.interactable = true;
		PlayerPrefs.SetInt("drive",1);
		PlayerPrefs.Save();
		if(GameManager.gameManager!=null)
		{
			GameManager.gameManager.currentDrive = GameManager.allDrives.LEFT_HAND;
			UIManager.ui.UpdateDrive();
		}
		Debug.Log("Drive.........."+PlayerPrefs.GetInt("drive"));	
		FlurryHelper.LogEvent("Controls Selected - Touch - LHD (Settings menu)");
	}
	
	/// <summary>
	/// Tilt is stored as 3 and leaves both touch buttons enabled, as Start also does.
	/// </summary>
	public void SelectAccelerometer()		
	{
		LHC.interactable = true;
		RHC.interactable = true;
		PlayerPrefs.SetInt("drive", 3);
		PlayerPrefs.Save();
		if(GameManager.gameManager!=null)
		{
			GameManager.gameManager.currentDrive = GameManager.allDrives.ACCELEROMETER;
			UIManager.ui.UpdateDrive();
		}
		FlurryHelper.LogEvent("Controls Selected - Tilt (Settings menu)");
	}
	
	public void SelectRHC()
	{
		RHC.interactable = false;
		LHC.interactable = true;
		PlayerPrefs.SetInt("drive",2);		
		PlayerPrefs.Save();
		if(GameManager.gameManager!=null)
		{
			GameManager.gameManager.currentDrive = GameManager.allDrives.RIGHT_HAND;
			UIManager.ui.UpdateDrive();
		}
		Debug.Log("Drive.........."+PlayerPrefs.GetInt("drive"));	
		FlurryHelper.LogEvent("Controls Selected - Touch - RHD (Settings menu)");
	}
	
	public void MoreGames()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
		else
		{
			// Only the first tap since the flag was last cleared logs an event; the URL opens on
			// every tap.
			if(!externalLinkclicked)
			{
				FlurryHelper.LogEvent("MORE GAMES)");
				externalLinkclicked = true;
			}
			Application.OpenURL("http://www.fablehouse.example/?utm_source=game&utm_medium=best_bus_parking_android&utm_campaign=android_more_games");
		}
	}

	public void OnGameCenter()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
			Prime31.PlayGameServices.showAchievements();
		else
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
	}
	
	void OnEnable()
	{
		externalLinkclicked = false;
	}
	
	/// <summary>
	/// Leaving the app sets the flag; returning clears it, so the next share or link tap logs
	/// again.
	/// </summary>
	void OnApplicationFocus(bool focus) 
	{
		if(!focus)
		{
			externalLinkclicked = true;
		}
		else
		{
			externalLinkclicked = false;
		}
	}
	
	public void ChangeSensitivity()
	{
		// Updates the live tilt value and saves it under "sensitivity".
		GameConstants.tiltSensitivity = tiltSensitivitySlider.value;
		PlayerPrefs.SetFloat("sensitivity", GameConstants.tiltSensitivity);
		PlayerPrefs.Save();
	}
	
	public void SelectButtons()
	{
		LHC.interactable = true;
		RHC.interactable = true;
		// Button controls are stored as 4; like tilt, both touch buttons stay enabled.
		PlayerPrefs.SetInt("drive", 4);
		PlayerPrefs.Save();
		if(GameManager.gameManager!=null)
		{
			GameManager.gameManager.currentDrive = GameManager.allDrives.BUTTONS;
			UIManager.ui.UpdateDrive();
		}
		FlurryHelper.LogEvent("Controls Selected - Touch - LHD (Settings menu)");
	}

	public void SwitchRevive()
	{
		// Flips the shared revive flag and recolours the switch: green for on, red for off. This
		// method writes nothing to PlayerPrefs.
		GameConstants.isReviveOn = ! GameConstants.isReviveOn;

		if(GameConstants.isReviveOn)
			switchButton.image.color = Color.green;
		else
			switchButton.image.color = Color.red;

		print(" is revive on "+ GameConstants.isReviveOn);
	}

	public void InAppPurchases()
	{
		GameConstants.constants.RestorePurchases();
	}

	public void OpenShareSlider(bool open) {

		// Each call swaps which of the two share panels is active. ShowTutorials resets the state,
		// so the next call shows sharePanelnew.
		if (!isShowingSharePanel) {
			sharePanelnew.SetActive(true);
			reverseSharePanelnew.SetActive(false);

			isShowingSharePanel = true;
		} else {
			sharePanelnew.SetActive(false);
			reverseSharePanelnew.SetActive(true);
			isShowingSharePanel = false;
		}
	}

	public void OnFacebook()
	{
		
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
		else
		{
			if(!externalLinkclicked)
			{
				FlurryHelper.LogEvent("FB Share");
				externalLinkclicked = true;
			}
			Application.OpenURL("http://s01.sharer.example/appsharer/index.php?appID=com.example.bestbusparking&feed=FB&source=android");
		}
	}
	
	public void OnTwitter()
	{		
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
		else
		{
			if(!externalLinkclicked)
			{
				FlurryHelper.LogEvent("Twitter Share");
				externalLinkclicked = true;
			}
			Application.OpenURL("http://s01.sharer.example/appsharer/index.php?appID=com.example.bestbusparking&feed=Tweet&source=android");
		}
	}
	
	public void ShowEmailComposer ()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
		else
		{
			if(!externalLinkclicked)
			{
				FlurryHelper.LogEvent("Email Share");
				externalLinkclicked = true;
			}
			// The body is built as paragraphs separated by blank lines and passed with an empty
			// recipient to the email composer.
			StringBuilder body = new StringBuilder();
			body.Append("Hey!\n\n");
			body.Append("You are now talking to an official license holder! No, really. I’ve learnt all the techniques and I’m a pro with the city roads.\n\n");
			body.Append("So whether it’s driving around with my BFF or dashing for concerts last minute, I can do it all!\n\n");
			body.Append("I’m so loving this freedom!\n\n");
			body.Append("Why don’t you hit the city roads and experience the fun yourself! Get Car Driving & Parking School @Fablehouse from the play store NOW!\n\n");
			body.Append("http://bit.ly/highsdt_andr\n\n");
			Prime31.EtceteraAndroid.showEmailComposer(string.Empty, "Prove that you’re ready for the road!" , body.ToString(), false);
		}
	}
	
	public void WhatsappShare()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
		else
		{
			if(!externalLinkclicked)
			{
				FlurryHelper.LogEvent("Whatsapp Share");
				externalLinkclicked = true;
			}
			Application.OpenURL("whatsapp://send?text=Hey! Earn your license and prove to your friends that you are ready to take on the city roads. Play Car Driving and Parking School and show off your driving skills. Download for FREE at Fablehouse from Google play store NOW! http://bit.ly/highsdt_andr");
		}
	}
}
