/*
 * Shows one cross-promotion image on a RawImage, chosen by whichever of the promo 1, 2, 3 or
 * banner flags is set, using textures cached as statics in YoyoImageCache. When the cache reports
 * finished URL loads, Update swaps in the downloaded texture once and writes it back to the cache
 * so later instances pick it up in Start. OpenURL logs an analytics event and opens a link. It
 * uses the cached campaign and click URL when downloads are present, and built-in campaign tags
 * and store links otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class PromoImageHead : MonoBehaviour {

    public GameObject yoyoObject;
    RawImage yoyoImage;

	public bool isPromo1=false;
	public bool isPromo2=false;
	public bool isPromo3=false;
	public bool isBanner=false;
	/// <summary>
	/// bHasNewTexture latches true once a URL load is seen, and imageChanged makes the swap in
	/// Update happen only once per component.
	/// </summary>
	bool bHasNewTexture, imageChanged;

    public string clickUrl = string.Empty;

	bool externalLinkclicked;

	void Start()
	{
        yoyoImage = this.gameObject.GetComponent<RawImage>();
		// A banner deactivates its grandparent object at start, whether or not a texture exists.
		if (isBanner) 
		{
			transform.parent.parent.gameObject.SetActive(false);
		}
        // Flags are tested in the order promo1, promo2, promo3, banner, and each branch also needs
        // its cached texture. For example, isPromo1 with a null promoTex1 falls through to the
        // later checks.
        if (YoyoImageCache.promoTex1 != null && isPromo1)
        {

			yoyoImage.texture = YoyoImageCache.promoTex1;
        }
		else if(YoyoImageCache.promoTex2 != null && isPromo2)
        {
			yoyoImage.texture = YoyoImageCache.promoTex2;
		}
		else if(YoyoImageCache.promoTex3 != null && isPromo3)
        {
			yoyoImage.texture = YoyoImageCache.promoTex3;
		}
		else if(YoyoImageCache.bannerTex != null && isBanner)
        {
			yoyoImage.texture = YoyoImageCache.bannerTex;

			// Owning the combo purchase hides the banner even when its texture is cached.
			if(GameConstants.ComboPurchased)
			{
				this.gameObject.SetActive(false);
			}
		}

        // If no cached texture was assigned, the whole promo object is hidden.
        if (yoyoImage.texture == null)
        {
            yoyoObject.SetActive(false);
        }
	}

	void Update()
	{
		// The download swap below only runs while no GameManager instance is registered.
		if (GameManager.gameManager != null) 
		{
			return;
		}

		if(YoyoImageCache.bUrlLoad)
		{
			bHasNewTexture=true;
		}

		if (bHasNewTexture && imageChanged == false) 
		{

			if(YoyoImageCache.bUrlLoad && isPromo1)
			{
				yoyoImage.texture = YoyoImageCache.promoURL1.texture;
				// Storing the texture back into the cache lets Start assign it directly the next
				// time this UI is built.
				YoyoImageCache.promoTex1 = yoyoImage.texture;
			}
			else if(YoyoImageCache.bUrlLoad && isPromo2)
			{
				yoyoImage.texture = YoyoImageCache.promoURL2.texture;
				YoyoImageCache.promoTex2 = yoyoImage.texture;
			}
			else if(YoyoImageCache.bUrlLoad && isPromo3)
			{
				yoyoImage.texture = YoyoImageCache.promoURL3.texture;
				YoyoImageCache.promoTex3 = yoyoImage.texture;
			}
			else
			{
				// A banner, or a component with no promo flag, reaches this branch, because no
				// downloaded texture is swapped in for it.
				yoyoObject.gameObject.SetActive(false);
			}

			if (yoyoImage.texture == null)
			{
				yoyoObject.SetActive(false);
			}
			imageChanged = true;
		}
	}
	

	/// <summary>
	/// Assigns promo 1 or 2 from its download, then yields on both downloads in turn.
	/// </summary>
	IEnumerator LoadImages()
    {
		print("here");

		if(YoyoImageCache.bUrlLoad && isPromo1)
		{
			yoyoImage.texture = YoyoImageCache.promoURL1.texture;
		}
		else if(YoyoImageCache.bUrlLoad && isPromo2)
		{
			yoyoImage.texture = YoyoImageCache.promoURL2.texture;
		}

		yield return YoyoImageCache.promoURL1;
		yield return YoyoImageCache.promoURL2;
			print("there");
		
	}

    public void OpenURL()
    {
		print(YoyoImageCache.bUrlLoad);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
			// With downloads present, both the analytics property and the opened link come from
			// the cache.
			if(YoyoImageCache.bUrlLoad)
			{
				Dictionary<string,string> param = new Dictionary<string, string>();
				if(isPromo1)
				{
					param.Add("Properties",YoyoImageCache.promoCampaign1);
					FlurryHelper.LogEvent("Cross promotion - 1",param);
				}
				else if(isPromo2)
				{
					param.Add("Properties",YoyoImageCache.promoCampaign2);
					FlurryHelper.LogEvent("Cross promotion - 2",param);
				}
				else if(isPromo3)
				{
					param.Add("Properties",YoyoImageCache.promoCampaign3);
					FlurryHelper.LogEvent("Cross promotion - 3",param);
				}
				else if(isBanner)
				{
					param.Add("Properties",YoyoImageCache.bannerPromoCampaign);
					FlurryHelper.LogEvent("Cross promotion - 4",param);
				}
				if(isPromo1)
				{
					print(YoyoImageCache.promoURL1);
					Application.OpenURL(YoyoImageCache.clickURL1.ToString());
				}
				else if(isPromo2)
				{
					Application.OpenURL(YoyoImageCache.clickURL2.ToString());
				}
				else if(isPromo3)
				{
					Application.OpenURL(YoyoImageCache.clickURL3.ToString());
				}
				
				else if(isBanner)
				{
					if (Application.internetReachability != NetworkReachability.NotReachable)
					{
					}
				}
			}
			else
			{
				Dictionary<string,string> param = new Dictionary<string, string>();
				if(isPromo1)
				{
					param.Add("Properties","PF");
					FlurryHelper.LogEvent("Cross promotion - 1",param);
				}
				else if(isPromo2)
				{
					param.Add("Properties","HSBP");
					FlurryHelper.LogEvent("Cross promotion - 2",param);
				}
				else if(isPromo3)
				{
					param.Add("Properties","ACP_IOS");
					FlurryHelper.LogEvent("Cross promotion - 3",param);
				}
				// In this fallback, a banner opens its fixed link without logging an event.
				if(isPromo1)
				{
					Application.OpenURL("https://store.example/apps/details?id=com.ralnovan.drivingreckless&referrer=utm_source%3Dalso%26utm_campaign%3Dcar_android_also");
				}
				else if(isPromo2)
				{
					Application.OpenURL("https://store.example/apps/details?id=com.ralnovan.highschooldt&referrer=utm_source%3Dalso%26utm_campaign%3Dhsdt_android_also");
				}
				else if(isPromo3)
				{
					Application.OpenURL("https://store.example/apps/details?id=com.ralnovan.parkingfrenzy&referrer=utm_source%3Dalso%26utm_campaign%3Dpf_android_also");
				}

				else if(isBanner)
				{
					Application.OpenURL("https://store.example/app/YOUR_APP_STORE_ID?ct=pf_also_ios&mt=8");
				}
			}
        }
		else
		{
			EtceteraAndroid.showAlert("No Internet","Please connect to internet and try again later.","OK");
		}
    }

	void OnEnable(){
		externalLinkclicked = false;
	}

	/// <summary>
	/// The flag is set while the application is out of focus. It is cleared when focus returns or
	/// the component is enabled.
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

}
