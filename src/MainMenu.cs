using UnityEngine;
using UnityEngine.UI;

public class MainMenu : Menu
{
	public Image sfxTex;

	public override void Initialize()
	{
		base.Initialize();
	}

	public void OnActive_Play()
	{
		// Play enters GameplayInit rather than Gameplay directly.
		Singleton<GameManager>.Instance.SwitchGameState(StateID.GameplayInit);
	}

	public void OnActive_CloseSettingsMenu()
	{
		// The current menu is closed before settings opens.
		Singleton<GUIManager>.Instance.CloseMenu();
		Singleton<GUIManager>.Instance.OpenMenu(MenuID.SettingsMenu);
	}

	public void OnActive_SettingsMenu()
	{
		Singleton<GUIManager>.Instance.OpenMenu(MenuID.SettingsMenu);
	}

	public void OnActive_SFX()
	{
		
	}

	public void OnActive_BGM()
	{
		
	}

	public void OnActive_Back()
	{
		Singleton<GUIManager>.Instance.CloseMenu();
	}

	void HandleOn_SomeInputs(TapRegion region)
	{
		Debug.Log("Tapped");
	}

	private void OnDisable()
	{
	}
}
