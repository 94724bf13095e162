/*
 * Holds the level's UI panels; Awake publishes the instance as ui, which GameManager.Start then
 * uses to call UpdateDrive.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public static UIManager ui;
	public GameObject onScreenUIPanel;
	public GameObject revivePanel;
	public GameObject levelEndPanel;
	// The on-screen controls of each drive, in the order of GameManager.allDrives
	public GameObject[] driveControls;
	public Text damageText;
	public bool bGameWon;

	void Awake ()
	{
		ui = this;
	}

	public void UpdateDamage ()
	{
		damageText.text = GameManager.gameManager.currentDamage + "";
	}

	public void UpdateDrive ()
	{
		// Activates only the control whose index is the drive's enum value, e.g. RIGHT_HAND (1)
		// shows driveControls[1] and hides the rest.
		for (int i = 0; i < driveControls.Length; i++)
			driveControls[i].SetActive (i == (int)GameManager.gameManager.currentDrive);
	}

	public void HideOnScreenUI ()
	{
		onScreenUIPanel.SetActive (false);
	}
}
