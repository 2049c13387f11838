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
		GameManager.Instance.SwitchGameState(StateID.GameplayInit);
	}

	public void OnActive_CloseSettingsMenu()
	{
		// The current menu is closed before settings opens.
		GUIManager.Instance.CloseMenu();
		GUIManager.Instance.OpenMenu(MenuID.SettingsMenu);
	}

	public void OnActive_SettingsMenu()
	{
		GUIManager.Instance.OpenMenu(MenuID.SettingsMenu);
	}

	public void OnActive_SFX()
	{
		// Switches effects between on (1) and off (0), as the settings toggle does.
		SoundManager.SetSFXVolume(SoundManager.GetSFXVolume() > 0 ? 0f : 1f);
	}

	public void OnActive_BGM()
	{
		// Switches music between on (1) and off (0), as the settings music toggle does.
		if (SoundManager.GetBGMVolume() > 0)
		{
			SoundManager.DisableSoundImmediate();
			SoundManager.SetBGMVolume(0f);
		}
		else
		{
			SoundManager.SetBGMVolume(1f);
			SoundManager.EnableSoundImmediate();
		}
	}

	public void OnActive_Back()
	{
		GUIManager.Instance.CloseMenu();
	}

	void HandleOn_SomeInputs(TapRegion region)
	{
		Debug.Log("Tapped");
	}

	private void OnDisable()
	{
	}
}
