/*
 * Pause screen that freezes time by setting timeScale to 0 while it is open. Home and Resume both
 * set it back to 1, and Resume restarts gameplay and closes the menu only if the game is not
 * running.
 */
using UnityEngine;

public class PauseMenu : Menu
{
	public override void Open()
	{
		base.Open();
		Time.timeScale = 0;
	}

	public void OnActive_Home()
	{
		GUIManager.Instance.OnActive_Button();
		GameManager.Instance.SwitchGameState(StateID.LoadUp);
		Time.timeScale = 1;
	}

	public void OnActive_Resume()
	{
		GUIManager.Instance.OnActive_Button();
		Time.timeScale = 1;
		if (GameManager.Instance.IsGameRunning == false)
		{
			GameManager.Instance.StartGameplay(true);
			GUIManager.Instance.CloseMenu();
		}
	}
}
