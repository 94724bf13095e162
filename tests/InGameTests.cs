/*
 * Runs a level through typed lines and checks the ads, revive and weather by the printed output
 * and the statics left behind; a Reset in mid-test restores the statics again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class InGameTests : Game
{
	[Fact]
	public void BannerIsCreatedHiddenOnTheMenuShownInALevelAndHiddenBackOnTheMenu ()
	{
		string start = Launch ();
		Assert.Contains ("createBanner(YOUR_PHONE_BANNER_AD_UNIT_ID, BOTTOM)", start);
		// The launch output ends with the banner hidden, since the menu shows first.
		Assert.EndsWith ("[MoPub] showBanner(False)", start.TrimEnd ());
		Assert.Contains ("showBanner(True)", Act ("load 1", "tap AdsCustom.ShowBanner2"));
		Assert.Contains ("hide big banner", Act ("load 0"));
		// Going to a level and back leaves exactly one AdsCustom object rather than adding
		// another.
		Assert.Single (Object.all, g => g.GetComponent<AdsCustom> () != null);
	}

	[Fact]
	public void NoBannerOfflineOrWithTheComboAndTheTabletUnitOnTablets ()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.DoesNotContain ("[MoPub]", Launch ("load 1", "tap AdsCustom.ShowBanner2"));
		// Reset restores every static, so each case changes just one condition from the defaults;
		// a non-phone uses the tablet unit.
		Reset ();
		GameConstants.ComboPurchased = true;
		Assert.DoesNotContain ("[MoPub]", Launch ("load 1", "tap AdsCustom.ShowBanner2"));
		Reset ();
		GameConstants.isAndroidPhone = false;
		Assert.Contains ("createBanner(YOUR_TABLET_BANNER_AD_UNIT_ID", Launch ());
	}

	[Fact]
	public void InterstitialIsRequestedAgainOnceAfterOneWasShownOrFailed ()
	{
		Assert.Contains ("requestInterstitialAd(YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID)", Launch ());
		string shown = Act ("load 1", "tap AdsCustom.ShowInterstitialAD", "tap AdsCustom.ShowInterstitialAD");
		// Both shows succeed with a single request between them, so after the second no new
		// request is made yet.
		Assert.Equal (2, Count (shown, "): shown"));
		Assert.Equal (1, Count (shown, "requestInterstitialAd"));
		// the revive lets one more be requested; none is loaded, so this one fails and another is requested
		string failed = Act ("tap AdsCustom.Video_Revive", "tap AdsCustom.ShowInterstitialAD");
		Assert.Contains ("none loaded", failed);
		Assert.Contains ("requestInterstitialAd", failed);
	}

	[Fact]
	public void FinishedVideoRevivesAndUnlocksTheAchievementOnce ()
	{
		// The revive is tapped twice, yet the achievement is unlocked once; a finished video, the
		// default answer, hides the panel, sets damage to 1 and turns the audio back on.
		string revived = Launch ("load 1", "tap AdsCustom.Video_Revive", "tap AdsCustom.Video_Revive");
		Assert.Contains ("[Unity] RevivePanel hidden", revived);
		Assert.Contains ("[Text] Damage = 1", revived);
		Assert.Contains ("[AudioSource] GameManager enabled = True", revived);
		Assert.Equal (1, Count (revived, "unlockAchievement(" + GameConstants.BUS_LIFELINE + ")"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (GameManager.gameManager.isReviveOn);
		Assert.Equal (GameManager.AllGameStates.INGAME, GameManager.gameManager.currentGameState);
	}

	[Fact]
	public void SkippedFailedOrOfflineVideoGivesNoRevive ()
	{
		Launch ("load 1");
		string skipped = Act ("skip", "tap AdsCustom.Video_Revive");
		// Show uses nextResult once and clears it, so only this tap fails.
		Advertisement.nextResult = ShowResult.Failed;
		string failed = Act ("tap AdsCustom.Video_Revive");
		// Offline, the tap alerts instead of asking for a video.
		string offline = Act ("offline", "tap AdsCustom.Video_Revive");
		Assert.Contains ("[Warning] Video was skipped.", skipped);
		Assert.Contains ("[Error] Video failed to show.", failed);
		Assert.Contains ("showAlert(NO INTERNET CONNECTION.", offline);
		Assert.DoesNotContain ("[UnityAds]", offline);
		Assert.DoesNotContain ("revive", skipped + failed + offline);
	}

	[Fact]
	public void NoThanksLosesTheGame ()
	{
		Assert.Contains ("[Unity] RevivePanel hidden", Launch ("load 1", "tap AdsCustom.NoThanksOnRevive"));
		Assert.Equal (GameManager.AllGameStates.GAMELOSE, GameManager.gameManager.currentGameState);
	}

	[Fact]
	public void WeatherFollowsTheVehicleAndStopsInAStopZone ()
	{
		string entered = Launch ("load 1", "enter Stop");
		// Positions print in single precision, so 0.1 shows as 0.099999994.
		Assert.Contains ("[Host] Bus at (0, 0.5, 10), Rain at (0, 0.099999994, 10)", entered);
		// Two emitters stop in a Stop zone and both start again on exit; a Tunnel zone changes
		// neither.
		Assert.Equal (2, Count (entered, "emit = False"));
		Assert.Equal (2, Count (Act ("exit"), "emit = True"));
		Assert.DoesNotContain ("emit", Act ("enter Tunnel"));
		Object.FindObjectOfType<WeatherParticles> ().myParticleType = WeatherParticles.particlesTypes.snow;
		Assert.Contains ("Rain at (0, 5.5, 20)", Act ("frames 1"));
	}
}
