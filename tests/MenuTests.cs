/*
 * Drives the menu and Settings through typed lines and checks what they print, save in PlayerPrefs
 * and set in statics; Reset keeps the saved prefs, so a second Launch plays a later start of the
 * app.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void SettingsOpensOverEachScreenAndShowsTheSavedState ()
	{
		// Drive is saved 1-based, so 2 means RIGHT_HAND and its RHD button shows as not
		// interactable.
		PlayerPrefs.SetInt ("drive", 2);
		string levels = Launch ("tap LevelSelection.OpenSettings");
		Assert.Contains ("[Unity] LevelSelect hidden", levels);
		Assert.Contains ("[Button] RHD interactable = False", levels);
		Assert.Contains ("[Image] ReviveSwitch color = RGBA(0, 1, 0, 1)", levels);
		Assert.Contains ("[Unity] ModeSelect hidden", Act ("key Escape", "tap ModeselectionScript.OpenSettings"));
		// In a level Settings is reached through Pause, and opening it hides the pause screen and
		// the on-screen UI and disables the GameManager's audio.
		string paused = Act ("key Escape", "load 1", "load Pause", "load Settings");
		Assert.Contains ("[Unity] PauseScreen hidden", paused);
		Assert.Contains ("[AudioSource] GameManager enabled = False", paused);
		Assert.Contains ("[Unity] OnScreenUI hidden", paused);
		// Fifteen frames later timeScale reads 0, so play stays halted while Settings is open.
		Assert.Contains ("[Time] timeScale = 0", Act ("frames 15"));
	}

	[Fact]
	public void SettingsBackReturnsToTheScreenItCameFrom ()
	{
		Assert.Contains ("[Unity] LevelSelect shown", Launch ("tap LevelSelection.OpenSettings", "key Escape"));
		Assert.Contains ("[Unity] ModeSelect shown", Act ("tap ModeselectionScript.OpenSettings", "tap Settings.GoBack"));
		// Going back destroys the Settings object; from a level, Escape loads Pause instead of
		// showing a menu screen.
		Assert.Null (Object.FindObjectOfType<Settings> ());
		Assert.Contains ("loading scene Pause", Act ("load 1", "load Settings", "key Escape"));
		Assert.Null (Object.FindObjectOfType<Settings> ());
	}

	[Fact]
	public void SettingsTabsShowTheirPanel ()
	{
		// The controls tab opens first and logs its event under the name as the code spells it.
		string controls = Launch ("tap LevelSelection.OpenSettings", "frames 15");
		Assert.Contains ("[Flurry] Open Contorls", controls);
		Assert.Contains ("[Unity] ControlsPanel shown", controls);
		string tutorials = Act ("tap Settings.ShowTutorials");
		Assert.Contains ("[Unity] TutorialsPanel shown", tutorials);
		Assert.Contains ("[Flurry] Static Tutorial 1", tutorials);
		Assert.Contains ("[Unity] SharePanel shown", Act ("tap Settings.ShowSharePanel"));
	}

	[Fact]
	public void SoundAndVolumeAreSavedAndReadBackAtTheNextLaunch ()
	{
		// The first visit to the audio panel shows sound off and saves Volume as 0.
		string off = Launch ("tap LevelSelection.OpenSettings", "tap Settings.ShowAudioPanel");
		Assert.Contains ("[Image] Sound sprite = sound_off", off);
		Assert.Equal (0, PlayerPrefs.GetInt ("Volume", 1));
		Reset ();
		Assert.Contains ("[AudioListener] volume = 0", Launch ("tap LevelSelection.OpenSettings", "tap Settings.ShowAudioPanel", "tap Settings.ChangeAudioVolume 0.3"));
		Reset ();
		// The 0.3 chosen before Reset is read back as the listener volume at this launch.
		Launch ();
		Assert.Equal (0.3f, AudioListener.volume);
	}

	[Fact]
	public void ControlModeIsSavedAndAppliedInALevel ()
	{
		// The choice made on the menu is applied once level 1 loads.
		Launch ("tap LevelSelection.OpenSettings", "tap Settings.SelectRHC", "key Escape", "load 1");
		Assert.Equal (GameManager.allDrives.RIGHT_HAND, GameManager.gameManager.currentDrive);
		Assert.Contains ("[Unity] TiltControls shown", Act ("load Settings", "tap Settings.SelectAccelerometer"));
		Assert.Contains ("[Unity] ButtonControls shown", Act ("tap Settings.SelectButtons"));
		// SelectButtons saves 4, the 1-based place of BUTTONS.
		Assert.Equal (4, PlayerPrefs.GetInt ("drive"));
		Act ("tap Settings.SelectLHC", "load 2");
		Assert.Equal (GameManager.allDrives.LEFT_HAND, GameManager.gameManager.currentDrive);
	}

	[Fact]
	public void TiltSensitivityIsSavedAndShownAtTheNextLaunch ()
	{
		Launch ("tap LevelSelection.OpenSettings", "tap Settings.ChangeSensitivity 0.8");
		Reset ();
		// Sensitivity set before Reset comes back from prefs, both on the slider and in
		// GameConstants.
		Assert.Contains ("[Slider] ChangeSensitivity value = 0.8", Launch ("tap LevelSelection.OpenSettings"));
		Assert.Equal (0.8f, GameConstants.tiltSensitivity);
	}

	[Fact]
	public void ReviveSwitchTurnsReviveOffAndOn ()
	{
		// Each tap flips isReviveOn, shown red when off and green when on.
		Assert.Contains ("color = RGBA(1, 0, 0, 1)", Launch ("tap LevelSelection.OpenSettings", "tap Settings.SwitchRevive"));
		Assert.False (GameConstants.isReviveOn);
		Assert.Contains ("color = RGBA(0, 1, 0, 1)", Act ("tap Settings.SwitchRevive"));
	}

	[Fact]
	public void RestorePurchasesTakesWhatTheStoreSays ()
	{
		// Restore overwrites the flags with the store's answer, so a combo flag set beforehand is
		// cleared when the store owns nothing.
		GameConstants.ComboPurchased = true;
		Assert.Contains ("owns nothing", Launch ("tap LevelSelection.OpenSettings", "tap Settings.InAppPurchases"));
		Assert.False (GameConstants.ComboPurchased);
		// Owning the pink car sets only its own flag; the combo stays false.
		GoogleIAB.boughtInTest.Add (GameConstants.PINK_LAMBORGHINI_SKU);
		Act ("tap Settings.InAppPurchases");
		Assert.True (GameConstants.isPinkLamborghiniPurchased);
		Assert.False (GameConstants.ComboPurchased);
	}

	[Fact]
	public void ShareOpensEachAddressLoggingOnceAndAlertsOffline ()
	{
		string[] taps = { "tap Settings.OnFacebook", "tap Settings.OnTwitter", "tap Settings.WhatsappShare", "tap Settings.MoreGames", "tap Settings.ShowEmailComposer", "tap Settings.OnGameCenter" };
		string online = Launch (new[] { "tap LevelSelection.OpenSettings", "tap Settings.OpenShareSlider True" }.Concat (taps).ToArray ());
		Assert.Contains ("[Unity] ShareSlider shown", online);
		// Four taps open an address, one the e-mail composer and one the achievements, and only
		// one of the six logs an event.
		Assert.Equal (4, Count (online, "OpenURL"));
		Assert.Contains ("showEmailComposer", online);
		Assert.Contains ("showAchievements", online);
		Assert.Equal (1, Count (online, "[Flurry]"));
		Assert.Equal (6, Count (Act (new[] { "offline" }.Concat (taps).ToArray ()), "showAlert(NO INTERNET CONNECTION."));
		// Opening the slider again while it is shown gives the closing slider.
		Assert.Contains ("[Unity] ShareSliderClosing shown", Act ("tap Settings.OpenShareSlider True"));
	}

	[Fact]
	public void LevelScrollerStartsOnTheLastPlayedPageAndSnapsToTheNearest ()
	{
		// Playing level 45 saves it as the last played, and 30 frames after returning the pages
		// sit at x = -2400.
		Assert.Contains ("[Host] level pages at x = -2400", Launch ("tap LevelSelection.PlayLevel 45", "load 0", "frames 30"));
		Assert.Equal (45, GameConstants.lastPlayedLevel);
		string dragged = Act ("drag -1000");
		Assert.Contains ("[Host] level pages at x = -1100", dragged);
		// After a drag leaves them at -1100, 30 frames snap them to -1200.
		Assert.Contains ("[Host] level pages at x = -1200", Act ("frames 30"));
	}

	[Fact]
	public void CarIsUnlockedAndSavedWhenTheStarsAreEnough ()
	{
		// Three stars on each of levels 1 to 16 total 48, enough to unlock car 4 but not car 6.
		for (int level = 1; level <= 16; level++)
			PlayerPrefs.SetInt ("Level" + level + "Stars", 3);
		string cars = Launch ();
		Assert.Contains ("[Text] StarsNeeded = " + GameConstants.unlock_car_5, cars);
		Assert.Contains ("[Unity] Car4Stars hidden", cars);
		Assert.Contains ("[Unity] Car4Buy hidden", cars);
		Assert.DoesNotContain ("Car6Stars hidden", cars);
		Assert.DoesNotContain ("Car6Buy hidden", cars);
		Reset ();
		Launch ();
		// The unlock was saved, so it holds after Reset from prefs alone.
		Assert.True (CarSelect.carSelect.isCarUnlocked[4]);
		Assert.False (CarSelect.carSelect.isCarUnlocked[6]);
	}

	[Fact]
	public void LamborghiniBadgeIsHiddenWhenThePinkOneIsBought ()
	{
		GameConstants.isPinkLamborghiniPurchased = true;
		Launch ();
		Assert.Null (GameObject.Find ("Car4Stars"));
		Assert.NotNull (GameObject.Find ("Car6Stars"));
	}

	[Fact]
	public void LockedCarTapLogsWhichCar ()
	{
		Assert.Contains ("[Flurry] Select Lambhorgini - Locked", Launch ("tap StarsRequired.LogMyFlurry"));
	}
}
