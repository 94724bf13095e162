/*
 * Shows the single downloaded promo texture from YoyoImageCache when the load flag is set, and
 * otherwise hides the promo object. OpenURL always opens the cached click URL but logs "Promo
 * Clicked" only once per enable or focus period.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YoyoHeadImage : MonoBehaviour {

    public GameObject yoyoObject;
    RawImage yoyoImage;

	public static YoyoHeadImage _instance;
	bool externalLinkclicked;

	void Start()
	{
        yoyoImage = this.gameObject.GetComponent<RawImage>();
		if(YoyoImageCache.bUrlLoad)
		{
	        if(YoyoImageCache.bUrlLoad) {
	            yoyoImage.texture = YoyoImageCache.wwwUrl.texture;
	        }
	        else
	        {
	            yoyoObject.gameObject.SetActive(false);
	        }

	        if (yoyoImage.texture == null)
	        {
	            yoyoObject.SetActive(false);
	        }
		}
		else
		{
			// GetComponentInChildren checks the object itself first, so this deactivates
			// yoyoObject.
			yoyoObject.transform.GetComponentInChildren<Transform>().gameObject.SetActive(false);
		}
	}

    public void OpenURL()
    {
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("Properties",YoyoImageCache.campaign);

		// Losing application focus also sets the flag, so no event is logged until focus returns.
		if(!externalLinkclicked)
		{
			FlurryHelper.LogEvent("Promo Clicked",param);
			externalLinkclicked= true;
		}
			Application.OpenURL(YoyoImageCache.clickURL.ToString());
    }
	
	void OnEnable(){
		externalLinkclicked = false;
	}
	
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
