using UnityEngine.UI;

public class HUD : Menu
{
	private TapRegion region;

	public Text roundCounter;
	public Text txtRoundNumber;

	/// <summary>
	/// The subscriptions are made again on every enable and removed on every disable.
	/// </summary>
	private void OnEnable()
	{
		Singleton<InputManager>.Instance.OnTap += Handle_OnTap;
		Singleton<DataManager>.Instance.OnScoreUpdated += Handle_OnScoreUpdated;
		Singleton<SessionManager>.Instance.Delegate_OnRoundBegin += Handle_OnRoundStart;
		Singleton<SessionManager>.Instance.Delegate_OnRoundEnd += Handle_OnRoundEnd;
	}

	public override void Open()
	{
		base.Open();
	}

	public void OnActive_OnGameOver()
	{
		Singleton<GameManager>.Instance.SwitchGameState(StateID.GameOver);
	}

	public void OnActive_Pause()
	{
		// Gameplay is stopped before the pause screen opens.
		Singleton<GameManager>.Instance.StartGameplay(false);
		Singleton<GUIManager>.Instance.OnActive_Button();
		Singleton<GUIManager>.Instance.OpenMenu(MenuID.GamePauseMenu);
	}

	public void OnActive_TapRegion(int _tapRegion)
	{
		// The int must match the TapRegion enum order.
		Singleton<InputManager>.Instance.BroadCastEvent((TapRegion)_tapRegion);
	}

	private void Handle_OnTap(TapRegion tapRegion)
	{
		
	}

	private void Handle_OnScoreUpdated(int score)
	{
	}

	void Handle_OnRoundStart()
	{
		roundCounter.text = "" + DataManager.roundNumber;
	}

	void Handle_OnRoundEnd()
	{
		// Shows the next round out of 11. For example, roundNumber 3 displays "4/11".
		int number = DataManager.roundNumber + 1;
		txtRoundNumber.text = "" + number + "/11";
	}

	void OnDisable()
	{
		if (Singleton<InputManager>.Instance != null)
		{
			Singleton<InputManager>.Instance.OnTap -= Handle_OnTap;
		}

		if(Singleton<DataManager>.Instance != null) 
		{
			Singleton<DataManager>.Instance.OnScoreUpdated -= Handle_OnScoreUpdated;
		}

		if (Singleton<SessionManager>.Instance != null)
		{
			Singleton<SessionManager>.Instance.Delegate_OnRoundBegin -= Handle_OnRoundStart;
			Singleton<SessionManager>.Instance.Delegate_OnRoundEnd -= Handle_OnRoundEnd;
		}
	}
}
