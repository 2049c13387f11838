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
