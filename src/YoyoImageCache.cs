using System;
using UnityEngine;

// The cross-promotion cache. The feed has a line each for the head image, promos 1 to 3 and the banner:
// campaign, image address (relative to the feed) and click address, separated by tabs.
public class YoyoImageCache : MonoBehaviour
{
	public static string feedURL = "file://" + Application.streamingAssetsPath + "/promo.txt";

	public static WWW wwwUrl, promoURL1, promoURL2, promoURL3, bannerURL;
	public static string clickURL, clickURL1, clickURL2, clickURL3;
	public static string campaign, promoCampaign1, promoCampaign2, promoCampaign3, bannerPromoCampaign;
	public static Texture promoTex1, promoTex2, promoTex3, bannerTex;
	public static bool bUrlLoad;

	WWW feed;

	public void LoadPromoList ()
	{
		// Once the images are cached, bUrlLoad is static and true, so no later call fetches the
		// feed again.
		if (!bUrlLoad)
			feed = new WWW (feedURL);
	}

	void Update ()
	{
		if (feed != null && feed.isDone) {
			// A failed fetch gives no rows, so it takes the same path as a feed with fewer than
			// five lines.
			string[] rows = feed.error == null ? feed.text.Split ('\n') : new string[0];
			// Cleared first so a finished feed is parsed only once.
			feed = null;
			if (rows.Length < 5) {
				Debug.Log ("Promo list could not be loaded");
				return;
			}
			wwwUrl = LoadImage (rows[0], out campaign, out clickURL);
			promoURL1 = LoadImage (rows[1], out promoCampaign1, out clickURL1);
			promoURL2 = LoadImage (rows[2], out promoCampaign2, out clickURL2);
			promoURL3 = LoadImage (rows[3], out promoCampaign3, out clickURL3);
			string bannerClick;
			bannerURL = LoadImage (rows[4], out bannerPromoCampaign, out bannerClick);
		}
		// All five requests are started in the same frame, so a non-null wwwUrl means the other
		// four need no null check.
		if (!bUrlLoad && wwwUrl != null && wwwUrl.isDone && promoURL1.isDone && promoURL2.isDone && promoURL3.isDone && bannerURL.isDone) {
			// each promo tile stores promoTex1 to 3 as it shows them; nothing else stores the banner's texture
			bannerTex = bannerURL.texture;
			bUrlLoad = true;
		}
	}

	WWW LoadImage (string row, out string rowCampaign, out string rowClick)
	{
		// Each row needs three tab-separated fields; Trim drops the '\r' a CRLF feed leaves before
		// the newline.
		string[] fields = row.Trim ().Split ('\t');
		rowCampaign = fields[0];
		rowClick = fields[2];
		// The image address is resolved against the feed's own address, so "promo1.png" beside
		// ".../StreamingAssets/promo.txt" becomes ".../StreamingAssets/promo1.png".
		return new WWW (new Uri (new Uri (feedURL), fields[1]).AbsoluteUri);
	}
}
