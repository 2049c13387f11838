/*
 * Pre-round screen whose start button is hidden on Initialize and on Close, and appears 1.5
 * seconds after each opening. Pressing play closes every open menu and enters Gameplay.
 */
using System.Collections;
using UnityEngine.UI;

public class PreroundMenu : Menu
{
	public Button btnRoundStart;

	public override void Initialize()
	{
		base.Initialize();
		btnRoundStart.gameObject.SetActive(false);
	}

	public override void Open()
	{
		base.Open();
		// The delay counts scaled time, so with timeScale at 0 the button never appears.
		StartCoroutine(Coroutine_ActivateButton());
	}

	public override void Close()
	{
		base.Close();
		btnRoundStart.gameObject.SetActive(false);
	}

	public void OnActive_BtnPlay()
	{
		GUIManager.Instance.OnActive_Button();
		GUIManager.Instance.CloseAllActiveMenus();
		GameManager.Instance.SwitchGameState(StateID.Gameplay);
	}

	IEnumerator Coroutine_ActivateButton()
	{
        yield return new UnityEngine.WaitForSeconds(1.5f);
        btnRoundStart.gameObject.SetActive(true);
	}
}
