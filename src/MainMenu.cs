/*
 * Registers itself, then on Start requests the banner, the interstitial and the promo list.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public static MainMenu menu;

	void Awake ()
	{
		menu = this;
	}

	void Start ()
	{
		AdsCustom.ads.createbanner ();
		AdsCustom.ads.RequestInterstitialAD ();
		FindObjectOfType<YoyoImageCache> ().LoadPromoList ();
	}
}
