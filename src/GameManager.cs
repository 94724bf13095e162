using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager gameManager;

	public enum AllGameStates { INGAME, GAMELOSE, OTHER }
	public enum allDrives { LEFT_HAND, RIGHT_HAND, ACCELEROMETER, BUTTONS }

	public AllGameStates currentGameState = AllGameStates.INGAME;
	public allDrives currentDrive;
	public bool isReviveOn;
	public int currentDamage;

	void Awake ()
	{
		gameManager = this;
		// "drive" is saved by Settings as 1 to 4, in the order of allDrives
		currentDrive = (allDrives)(PlayerPrefs.GetInt ("drive", 1) - 1);
		isReviveOn = GameConstants.isReviveOn;
	}

	void Start ()
	{
		UIManager.ui.UpdateDrive ();
	}
}
