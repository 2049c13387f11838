/*
 * Game-over screen. On opening it shows the first win sprite when the player's health is at least
 * the enemy's and the second otherwise. Its button returns to the LoadUp state.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuGameOver : Menu
{
	public Text winStatus;
	public Image imgWinStatus;
	public Sprite[] imgWinStatuses;


	public override void Open()
	{
		base.Open();
		if (PlayerNeo.Instance.health >= EnemyNeo.Instance.health)
		{
			imgWinStatus.sprite = imgWinStatuses[0];
		}
		else
		{
			imgWinStatus.sprite = imgWinStatuses[1];
		}
	}

	public void OnActive_MainMenu()
	{
		GUIManager.Instance.OnActive_Button();
		GameManager.Instance.SwitchGameState(StateID.LoadUp);
	}
}
