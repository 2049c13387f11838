/*
 * In-game overlay that forwards tap-region button presses to the input manager and sends pause and
 * game-over requests. It shows round numbers when the session's round events fire. It subscribes
 * to input, score and round events while enabled, and its tap and score handlers do nothing.
 */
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
		InputManager.Instance.OnTap += Handle_OnTap;
		DataManager.Instance.OnScoreUpdated += Handle_OnScoreUpdated;
		SessionManager.Instance.Delegate_OnRoundBegin += Handle_OnRoundStart;
		SessionManager.Instance.Delegate_OnRoundEnd += Handle_OnRoundEnd;
	}

	public override void Open()
	{
		base.Open();
	}

	public void OnActive_OnGameOver()
	{
		GameManager.Instance.SwitchGameState(StateID.GameOver);
	}

	public void OnActive_Pause()
	{
		// Gameplay is stopped before the pause menu opens over it.
		GameManager.Instance.StartGameplay(false);
		GUIManager.Instance.OnActive_Button();
		GUIManager.Instance.OpenMenu(MenuID.GamePauseMenu);
	}

	public void OnActive_TapRegion(int _tapRegion)
	{
		// The int comes from a UI button and is cast straight to TapRegion, so it must match one
		// of that enum's values.
		InputManager.Instance.BroadCastEvent((TapRegion)_tapRegion);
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
		// Shows the next round out of 11; for example, when round 3 ends the text reads 4/11.
		int number = DataManager.roundNumber + 1;
		txtRoundNumber.text = "" + number + "/11";
	}

	void OnDisable()
	{
		// A manager's Instance returns null once that singleton is disabled, so each
		// unsubscription is guarded.
		if (InputManager.Instance != null)
		{
			InputManager.Instance.OnTap -= Handle_OnTap;
		}

		if(DataManager.Instance != null) 
		{
			DataManager.Instance.OnScoreUpdated -= Handle_OnScoreUpdated;
		}

		if (SessionManager.Instance != null)
		{
			SessionManager.Instance.Delegate_OnRoundBegin -= Handle_OnRoundStart;
			SessionManager.Instance.Delegate_OnRoundEnd -= Handle_OnRoundEnd;
		}
	}
}
