/*
 * Keeps which of the 11 cars are unlocked. Awake reads car1 to car10 from PlayerPrefs and always
 * unlocks car 0, purchase writes them back and saves, and UpdateAllStats shows each car's locked
 * display while that car is locked.
 */
using UnityEngine;

public class CarSelect : MonoBehaviour
{
	public static CarSelect carSelect;
	public const int TOTAL_CARS = 11;
	public bool[] isCarUnlocked = new bool[TOTAL_CARS];
	// Each car's locked display, shown while the car is locked
	public GameObject[] lockedImages;

	void Awake ()
	{
		carSelect = this;
		isCarUnlocked[0] = true;
		for (int i = 1; i < TOTAL_CARS; i++)
			isCarUnlocked[i] = PlayerPrefs.GetInt ("car" + i) == 1;
	}

	public void purchase ()
	{
		for (int i = 1; i < TOTAL_CARS; i++)
			PlayerPrefs.SetInt ("car" + i, isCarUnlocked[i] ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public void UpdateAllStats ()
	{
		for (int i = 0; i < TOTAL_CARS; i++)
			lockedImages[i].SetActive (!isCarUnlocked[i]);
	}
}
