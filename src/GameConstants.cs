/*
 * Holds the game's shared state as statics, together with one instance that survives level loads.
 * The first Awake keeps its object and loads tilt sensitivity and volume, and any later copy
 * destroys its own object. allStarsInTotal sums the saved stars, and RestorePurchases sets the two
 * purchase flags from the store inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class GameConstants : MonoBehaviour
{
	public static GameConstants constants;

	public static bool ComboPurchased = false;
	public static bool isPinkLamborghiniPurchased = false;
	public static bool isAndroidPhone = true;
	public static string fromScreen = string.Empty;
	public static int themeNumber;
	public static int lastPlayedLevel;
	public static bool isReviveOn = true;
	public static int Revives;
	public static float tiltSensitivity = 0.5f;

	// Stars needed for each car, out of 3 stars in each of the 60 levels
	public static int unlock_car_2 = 10;
	public static int unlock_car_3 = 20;
	public static int unlock_car_4 = 30;
	public static int unlock_car_5 = 45;
	public static int unlock_car_6 = 60;
	public static int unlock_car_7 = 75;
	public static int unlock_car_8 = 90;
	public static int unlock_car_9 = 110;
	public static int unlock_car_10 = 130;
	public static int unlock_car_11 = 150;

	public const int TOTAL_LEVELS = 60;
	public const string BUS_LIFELINE = "CgkIbus_lifeline";
	public const string COMBO_SKU = "com.example.bestbusparking.combo";
	public const string PINK_LAMBORGHINI_SKU = "com.example.bestbusparking.pinklamborghini";

	public bool adCanBeShowed;
	public bool adCanBeRequested = true;
	public float splitTime;

	void Awake ()
	{
		if (constants == null) {
			DontDestroyOnLoad (gameObject);
			constants = this;
			// The current static value, 0.5 at first, is the default when no float is saved.
			tiltSensitivity = PlayerPrefs.GetFloat ("sensitivity", tiltSensitivity);
			// The float "Volume" wins. If only an int was saved, that int is used, and 1 is used
			// when neither exists. For example, an int 0 saved gives volume 0.
			AudioListener.volume = PlayerPrefs.GetFloat ("Volume", PlayerPrefs.GetInt ("Volume", 1));
		} else if (constants != this) {
			Destroy (gameObject);
		}
	}

	public static int allStarsInTotal ()
	{
		int total = 0;
		for (int level = 1; level <= TOTAL_LEVELS; level++)
			total += PlayerPrefs.GetInt ("Level" + level + "Stars");
		return total;
	}

	public void RestorePurchases ()
	{
		// Only these two SKUs are queried, and any SKU missing from the answer resets its flag to
		// false.
		List<string> owned = GoogleIAB.queryInventory (new string[] { COMBO_SKU, PINK_LAMBORGHINI_SKU });
		ComboPurchased = owned.Contains (COMBO_SKU);
		isPinkLamborghiniPurchased = owned.Contains (PINK_LAMBORGHINI_SKU);
	}
}
