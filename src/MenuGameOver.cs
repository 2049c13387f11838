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
		// A tie in health shows the first sprite, the same as the player having more health.
		if (Singleton<PlayerNeo>.Instance.health >= Singleton<EnemyNeo>.Instance.health)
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
		Singleton<GUIManager>.Instance.OnActive_Button();
		Singleton<GameManager>.Instance.SwitchGameState(StateID.LoadUp);
	}
}
