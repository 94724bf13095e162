/*
 * Opens Settings over the mode screen and records that screen as its origin.
 */
using UnityEngine;

public class ModeselectionScript : MonoBehaviour
{
	public void OpenSettings ()
	{
		GameConstants.fromScreen = "modes";
		Application.LoadLevelAdditive ("Settings");
	}
}
