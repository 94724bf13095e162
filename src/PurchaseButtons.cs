/*
 * Hides this car's buy button once CarSelect reports that the car is unlocked.
 */
using UnityEngine;

public class PurchaseButtons : MonoBehaviour
{
	public int carNumber;

	public void UpdateThisButton ()
	{
		if (CarSelect.carSelect.isCarUnlocked[carNumber])
			gameObject.SetActive (false);
	}
}
