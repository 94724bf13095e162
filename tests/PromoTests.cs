/*
 * Checks the promo tiles and head image against the feed in streaming assets: what they show,
 * hide, log and open, and the fallback when the feed can't be read.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PromoTests : Game
{
	/// <summary>
	/// Copies promo.txt with one text replaced into a new file beside it and returns its file URL,
	/// to serve as feedURL.
	/// </summary>
	static string Feed (string name, string from, string to)
	{
		string path = Path.Combine (Application.streamingAssetsPath, name);
		File.WriteAllText (path, File.ReadAllText (Path.Combine (Application.streamingAssetsPath, "promo.txt")).Replace (from, to));
		return "file://" + path;
	}

	[Fact]
	public void TilesTakeTheLoadedImagesAndShowTheCachedOnesNextVisit ()
	{
		// The first visit hides tiles while images load; the next visit shows the cached textures
		// without hiding any.
		string first = Launch ();
		Assert.Contains ("[Unity] Promo1Tile hidden", first);
		Assert.Contains ("[RawImage] Promo1 texture = promo1.png", first);
		// The tile's RawImage holds the same texture object as promoTex1.
		Assert.Same (YoyoImageCache.promoTex1, Object.FindObjectOfType<PromoImageHead> ().GetComponent<UnityEngine.UI.RawImage> ().texture);
		string next = Act ("load 1", "load 0");
		Assert.Contains ("[RawImage] Promo3 texture = promo3.png", next);
		Assert.DoesNotContain ("Tile hidden", next);
	}

	[Fact]
	public void TileWithoutImageOrBannerWithTheComboIsHidden ()
	{
		YoyoImageCache.feedURL = Feed ("no-promo2.txt", "promo2.png", "missing.png");
		GameConstants.ComboPurchased = true;
		string next = Launch ("load 1", "load 0");
		Assert.Contains ("[Unity] Promo2Tile hidden", next);
		// Only output after the last return to scene 0 is searched, where a tile with its image
		// must stay shown.
		Assert.DoesNotContain ("Promo1Tile hidden", next.Substring (next.LastIndexOf ("loading scene 0")));
		Assert.Contains ("[Unity] Banner hidden", next);
	}

	[Fact]
	public void TileTapLogsItsCampaignAndOpensItsAddress ()
	{
		string tap = Launch ("tap PromoImageHead.OpenURL");
		Assert.Contains ("[Flurry] Cross promotion - 1 Properties=Parking Frenzy", tap);
		Assert.Contains ("OpenURL https://store.example/apps/details?id=com.ralnovan.parkingfrenzy", tap);
	}

	[Fact]
	public void TileTapBeforeTheListHasLoadedOpensTheStoreAndOfflineAlerts ()
	{
		// With no feed, a tap falls back to a built-in campaign and store address.
		YoyoImageCache.feedURL = "file:///nonexistent/promo.txt";
		string tap = Launch ("tap PromoImageHead.OpenURL");
		Assert.Contains ("Promo list could not be loaded", tap);
		Assert.Contains ("[Flurry] Cross promotion - 1 Properties=PF", tap);
		Assert.Contains ("OpenURL https://store.example/apps/details?id=com.ralnovan.drivingreckless", tap);
		Assert.Contains ("showAlert(No Internet", Act ("offline", "tap PromoImageHead.OpenURL"));
	}

	[Fact]
	public void HeadImageShowsTheLoadedImageAndItsTapLogsOnce ()
	{
		Assert.Contains ("[Unity] HeadPromo hidden", Launch ());
		// Two taps open the address twice but log the click once.
		string next = Act ("load 1", "load 0", "tap YoyoHeadImage.OpenURL", "tap YoyoHeadImage.OpenURL");
		Assert.Contains ("[RawImage] HeadPromo texture = head.png", next);
		Assert.Equal (1, Count (next, "[Flurry] Promo Clicked Properties=Best Bus Parking head"));
		Assert.Equal (2, Count (next, "OpenURL https://store.example/apps/details?id=com.ralnovan.busparking2"));
	}
}
