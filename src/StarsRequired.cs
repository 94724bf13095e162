/*
 * Shows how many stars unlock a car and unlocks it once the player's total reaches that count. The
 * Lambo badge hides itself if that car is already owned by preference, unlock slot or the pink
 * purchase. The flag fields choose which CarSelect slot a badge unlocks. LogMyFlurry logs a
 * locked-car selection event per car number.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsRequired : MonoBehaviour {

	public int myCarNumber;
	private int starsRequiredForThisCar;

	/// <summary>
	/// Each flag ties the badge to one CarSelect.isCarUnlocked slot: isPorscheStars 6,
	/// isMiniTruckStars 8, isMercStars 10, isCadillacStars 9 and isLamboStars 4.
	/// </summary>
	public bool isPorscheStars;
	public bool isMiniTruckStars;

	public bool isMercStars;
	public bool isCadillacStars;
	public bool isLamboStars;


	public StarsRequired() {
	}

	public void OnEnable() {
		// Runs on every activation, before Start on the first one; it hides the badge when car 4
		// is marked owned in PlayerPrefs, unlocked in CarSelect, or bought as the pink variant.
		if (isLamboStars) { 

			if (PlayerPrefs.GetInt ("car4") == 1) {
				gameObject.SetActive (false);
			}

			if(CarSelect.carSelect.isCarUnlocked[4])
			{
				gameObject.SetActive(false);
			}
			
			if(GameConstants.isPinkLamborghiniPurchased)
			{
				gameObject.SetActive(false);
			}

		}
	}

	public void Start () 
	{

		// Car n reads GameConstants.unlock_car_(n+1); any number outside 1–10 leaves the
		// requirement at 0, so the total check below passes whenever the total is not negative.
		switch(myCarNumber)
		{
		case 1:
			starsRequiredForThisCar = GameConstants.unlock_car_2;
			break;
		case 2:
			starsRequiredForThisCar = GameConstants.unlock_car_3;
			break;
		case 3:
			starsRequiredForThisCar = GameConstants.unlock_car_4;
			break;
		case 4:
			starsRequiredForThisCar = GameConstants.unlock_car_5;
			break;
		case 5:
			starsRequiredForThisCar = GameConstants.unlock_car_6;
			break;
		case 6:
			starsRequiredForThisCar = GameConstants.unlock_car_7;
			break;
		case 7:
			starsRequiredForThisCar = GameConstants.unlock_car_8;
			break;
		case 8:
			starsRequiredForThisCar = GameConstants.unlock_car_9;
			break;
		case 9:
			starsRequiredForThisCar = GameConstants.unlock_car_10;
			break;
		case 10:
			starsRequiredForThisCar = GameConstants.unlock_car_11;
			break;
		}

		// The first child's Text shows the required count, so the badge needs a Text on child 0.
		transform.GetChild(0).GetComponent<Text>().text = starsRequiredForThisCar.ToString();
		// SetActive(false) does not end Start, so the text update and the unlock check below still
		// run after the badge hides.
		if(isLamboStars)
		{
			if (PlayerPrefs.GetInt ("car4") == 1) {
				gameObject.SetActive (false);
			}
			if(CarSelect.carSelect.isCarUnlocked[4])
			{
				gameObject.SetActive(false);
			}

			if(GameConstants.isPinkLamborghiniPurchased)
			{
				gameObject.SetActive(false);
			}
		}
		// Example: with 45 stars and a requirement of 40, the flagged slot is unlocked,
		// PurchaseButtons is refreshed if present, CarSelect.purchase runs, stats are updated and
		// the badge is hidden.
		if(GameConstants.allStarsInTotal() >= starsRequiredForThisCar)
		{
			print("all stars in total "+GameConstants.allStarsInTotal());
			print("stars required "+ starsRequiredForThisCar);

			if(isPorscheStars)
			{
				CarSelect.carSelect.isCarUnlocked[6] = true;
				PlayerPrefs.GetInt("car6",1);
				PlayerPrefs.Save();

				if(FindObjectOfType<PurchaseButtons>()!=null)
					FindObjectOfType<PurchaseButtons>().UpdateThisButton();

				if(CarSelect.carSelect.isCarUnlocked[6])
				{
					gameObject.SetActive(false);
				}

				CarSelect.carSelect.purchase();
			}
			if(isMiniTruckStars)
			{
				PlayerPrefs.GetInt("car8", 1);
				CarSelect.carSelect.isCarUnlocked[8] = true;

				if(FindObjectOfType<PurchaseButtons>()!=null)
					FindObjectOfType<PurchaseButtons>().UpdateThisButton();

				if(CarSelect.carSelect.isCarUnlocked[8])
				{
					gameObject.SetActive(false);
				}

				CarSelect.carSelect.purchase();		
			}	
			if(isMercStars)
			{
				PlayerPrefs.GetInt("car10", 1);
				CarSelect.carSelect.isCarUnlocked[10] = true;

				if(FindObjectOfType<PurchaseButtons>()!=null)
					FindObjectOfType<PurchaseButtons>().UpdateThisButton();

				if(CarSelect.carSelect.isCarUnlocked[10])
				{
					gameObject.SetActive(false);
				}

				CarSelect.carSelect.purchase();
			}
			if(isCadillacStars)
			{
				PlayerPrefs.GetInt("car9", 1);
				CarSelect.carSelect.isCarUnlocked[9] = true;

				if(FindObjectOfType<PurchaseButtons>()!=null)
					FindObjectOfType<PurchaseButtons>().UpdateThisButton();

				if(CarSelect.carSelect.isCarUnlocked[9])
				{
					gameObject.SetActive(false);
				}

				CarSelect.carSelect.purchase();
			}
			if(isLamboStars)
			{
				PlayerPrefs.GetInt("car4", 1);
				CarSelect.carSelect.isCarUnlocked[4] = true;

				if(FindObjectOfType<PurchaseButtons>()!=null)
					FindObjectOfType<PurchaseButtons>().UpdateThisButton();

				if(CarSelect.carSelect.isCarUnlocked[4])
				{
					gameObject.SetActive(false);
				}

				if(GameConstants.isPinkLamborghiniPurchased)
				{
					gameObject.SetActive(false);
				}

				CarSelect.carSelect.purchase();
			}
			// After all flag branches, stats are refreshed and the badge is hidden whichever flags
			// were set.
			CarSelect.carSelect.UpdateAllStats();
			gameObject.SetActive(false);
		}
	}

	void Update ()
	{
	
	}

	public void LogMyFlurry() {

				// Each car number 1–10 logs its own locked-selection event; other numbers log
				// nothing.
				if(myCarNumber == 1)
				{
												FlurryHelper.LogEvent("Select Police car - Locked");
												print ("Select Blue Sedan - Locked");
				}
				else if(myCarNumber == 2)
				{
												FlurryHelper.LogEvent("Select SUV - Locked");
					print ("Select Suv Sedan - Locked");
				}
				else if(myCarNumber == 3)
				{
												FlurryHelper.LogEvent("Select Red Sedan - Locked");
					print ("Select Red Sedan - Locked");
				}
				else if(myCarNumber == 4)
				{
												FlurryHelper.LogEvent("Select Lambhorgini - Locked");
				}
				else if(myCarNumber == 5)
				{
												FlurryHelper.LogEvent("Select Beetle - Locked");
				}
				else if(myCarNumber == 6)
				{
												FlurryHelper.LogEvent("Select Porche - Locked");
				}	
				else if(myCarNumber == 7)
				{
												FlurryHelper.LogEvent("Select Mustang - Locked");
				}
				else if(myCarNumber == 8)
				{
												FlurryHelper.LogEvent("Select Pickup Truck - Locked");
				}
				else if(myCarNumber == 9)
				{
					FlurryHelper.LogEvent("Select Cadillac - Locked");
				}
				else if(myCarNumber == 10)
				{
					FlurryHelper.LogEvent("Select Mercedes - Locked");
				}
		}
}
