/*
 * Opens Settings on top of the level list, or replaces the menu with the chosen level.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	public void OpenSettings ()
	{
		GameConstants.fromScreen = "levels";
		Application.LoadLevelAdditive ("Settings");
	}

	public void PlayLevel (int level)
	{
		GameConstants.lastPlayedLevel = level;
		Application.LoadLevel (level);
	}
}
