/*
 * Pausing means showing this object: OnEnable stops time, and Resume hides it and restores scale
 * 1.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public static Pause pause;
	public static bool inPause;

	void Awake ()
	{
		pause = this;
	}

	void OnEnable ()
	{
		Time.timeScale = 0;
		inPause = true;
	}

	public void Resume ()
	{
		gameObject.SetActive (false);
		Time.timeScale = 1;
		inPause = false;
	}
}
