/*
 * Register maps scene keys to builder methods, which Application runs on a load. Each builder adds
 * components through New, so Awake runs, and OnEnable runs if the object is active, before the
 * fields below are wired, as the editor's deserialised fields would be. Level 0 builds the menu,
 * "Settings" and "Pause" are overlays, and indices 1 to 60 all run the same Level builder.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built in code as the Unity editor would hold them: the objects, their scripts and the fields
// that the editor wires. Scene files are engine files and are not written.
public static class Scenes
{
	public static void Register ()
	{
		// Keys are objects: ints serve LoadLevel and strings serve LoadLevelAdditive, so 0 and "0"
		// are different scenes.
		Application.scenes[0] = Menu;
		Application.scenes["Settings"] = SettingsScreen;
		Application.scenes["Pause"] = PauseScreen;
		// one game level stands for each of the levels
		for (int level = 1; level <= GameConstants.TOTAL_LEVELS; level++)
			Application.scenes[level] = Level;
	}

	static GameObject New (string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		// Hiding comes after parenting, and components are added only afterwards. An object built
		// hidden therefore gets Awake but no OnEnable until it is shown.
		if (!active)
			g.SetActive (false);
		return g;
	}

	static T New<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return New (name, parent, active).AddComponent<T> ();
	}

	static T WithImage<TImage, T> (string name, GameObject parent) where TImage : Component, new() where T : Component, new()
	{
		// The image component comes first, so a Button's image property finds it on the same
		// object.
		return New<TImage> (name, parent).gameObject.AddComponent<T> ();
	}

	static void Menu ()
	{
		New<GameConstants> ("GameConstants");
		New<AdsCustom> ("Ads");
		New<YoyoImageCache> ("PromoLoader");
		New<MainMenu> ("MainMenu");
		New<ModeselectionScript> ("ModeSelect");
		LevelSelection levels = New<LevelSelection> ("LevelSelect");
		Snap snap = New<Snap> ("LevelScroller", levels.gameObject);
		snap.scroller = New<RectTransform> ("LevelPages", snap.gameObject);
		// These are three pages at 1200 units apart, the x values that a drag can be compared
		// with.
		snap.snapPoints = new float[] { 0, -1200, -2400 };

		// each promo image stands beside its tile, which is hidden when there is no image
		GameObject promos = New ("Promos");
		for (int i = 1; i <= 3; i++) {
			PromoImageHead promo = WithImage<RawImage, PromoImageHead> ("Promo" + i, promos);
			promo.yoyoObject = New ("Promo" + i + "Tile", promos);
			// Exactly one of the three flags is true for each promo.
			promo.isPromo1 = i == 1;
			promo.isPromo2 = i == 2;
			promo.isPromo3 = i == 3;
		}
		GameObject bannerTile = New ("BannerTile", New ("BannerAd"));
		PromoImageHead banner = WithImage<RawImage, PromoImageHead> ("Banner", bannerTile);
		banner.isBanner = true;
		// The banner's tile is its parent, so hiding the tile also hides the banner.
		banner.yoyoObject = bannerTile;
		YoyoHeadImage head = WithImage<RawImage, YoyoHeadImage> ("HeadPromo", null);
		head.yoyoObject = head.gameObject;

		CarSelect cars = New<CarSelect> ("CarSelect");
		// There is one locked display per car, 11 in all, indexed like CarSelect.isCarUnlocked.
		// UpdateAllStats walks all 11.
		cars.lockedImages = Enumerable.Range (0, CarSelect.TOTAL_CARS).Select (i => New ("Car" + i + "Locked", cars.gameObject)).ToArray ();
		foreach (int car in new[] { 4, 6, 8, 9, 10 }) {
			// built hidden, so that its fields are set before OnEnable, as the editor's are
			StarsRequired badge = New<StarsRequired> ("Car" + car + "Stars", cars.gameObject, false);
			// The text child is made while the badge is hidden, so it is inactive in the hierarchy
			// too.
			New<Text> ("StarsNeeded", badge.gameObject);
			badge.myCarNumber = car;
			badge.isLamboStars = car == 4;
			badge.isPorscheStars = car == 6;
			badge.isMiniTruckStars = car == 8;
			badge.isCadillacStars = car == 9;
			badge.isMercStars = car == 10;
			// Showing the badge broadcasts OnEnable to it and to its active children, now that
			// myCarNumber and the flags are set.
			badge.gameObject.SetActive (true);
			New<PurchaseButtons> ("Car" + car + "Buy", cars.gameObject).carNumber = car;
		}
	}

	static void SettingsScreen ()
	{
		Settings settings = New<Settings> ("Settings");
		GameObject screen = settings.gameObject;
		settings.controlsPanel = New ("ControlsPanel", screen);
		settings.tutorialsPanel = New ("TutorialsPanel", screen);
		settings.audioPanel = New ("AudioPanel", screen);
		settings.sharePanel = New ("SharePanel", screen);
		// Both share slider panels start hidden.
		settings.sharePanelnew = New ("ShareSlider", screen, false);
		settings.reverseSharePanelnew = New ("ShareSliderClosing", screen, false);
		settings.shareButton = New ("ShareButton", screen);
		// each slider is named after the method that it calls
		settings.volumeController = New<Slider> ("ChangeAudioVolume", screen);
		settings.tiltSensitivitySlider = New<Slider> ("ChangeSensitivity", screen);
		settings.LHC = WithImage<Image, Button> ("LHD", screen);
		settings.RHC = WithImage<Image, Button> ("RHD", screen);
		settings.audioButton = WithImage<Image, Button> ("Sound", screen);
		settings.switchButton = WithImage<Image, Button> ("ReviveSwitch", screen);
		// Only the sprite names tell the two sound states apart.
		settings.audioMuteButton = new Sprite { name = "sound_off" };
		settings.audioOnButton = new Sprite { name = "sound_on" };
		settings.reviveCountText = New<Text> ("Revives", screen);
	}

	static void PauseScreen ()
	{
		New<Pause> ("PauseScreen");
	}

	static void Level ()
	{
		// The AudioSource sits on the GameManager's own object.
		New<GameManager> ("GameManager").gameObject.AddComponent<AudioSource> ();
		UIManager ui = New<UIManager> ("UI");
		ui.onScreenUIPanel = New ("OnScreenUI", ui.gameObject);
		// The controls are built in the order of GameManager.allDrives, so each drive mode has the
		// same index here.
		ui.driveControls = new[] { "LHDControls", "RHDControls", "TiltControls", "ButtonControls" }.Select (n => New (n, ui.onScreenUIPanel)).ToArray ();
		ui.damageText = New<Text> ("Damage", ui.onScreenUIPanel);
		// The revive and level-end panels start hidden until the game shows them.
		ui.revivePanel = New ("RevivePanel", ui.gameObject, false);
		ui.levelEndPanel = New ("LevelEndPanel", ui.gameObject, false);
		// Pause is built hidden, so its Awake still sets Pause.pause, but OnEnable, which stops
		// time, waits until it is shown.
		New<Pause> ("PauseScreen", null, false);
		New<VehicleControl> ("Bus").transform.position = new Vector3 (0, 0.5f, 0);
		WeatherParticles rain = New<WeatherParticles> ("Rain");
		rain.transform.position = new Vector3 (0, 3, 0);
		rain.gameObject.AddComponent<Collider> ();
		// The rain object's collider and its two emitters belong to the same object.
		rain.myParticles = new[] { New<ParticleEmitter> ("RainDrops", rain.gameObject), New<ParticleEmitter> ("RainSplashes", rain.gameObject) };
	}
}
