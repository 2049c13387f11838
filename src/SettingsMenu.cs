/*
 * Audio settings screen. On opening it sets the slider to the music volume and turns each toggle
 * on only when its volume is above zero. The slider sets the global volume and turns the music
 * toggle on when above zero. The music toggle restarts the lobby track or mutes music, and the
 * effects toggle sets volume to 1 or 0. Back returns to the main menu and saves the audio
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : Menu
{
	public AudioClip bgmLobby;
	public Toggle MusicToggle;
	public Toggle SFXToggle;
	public Slider AudioSlider;

	public override void Open()
	{
		base.Open();

		// Setting a slider value or toggle state in code fires its change event, so opening can
		// run whatever handlers are wired to these controls.
		AudioSlider.value = SoundManager.GetBGMVolume();

		if(SoundManager.GetBGMVolume() > 0)
		{
			MusicToggle.isOn = true;
		}
		else
		{
			MusicToggle.isOn = false;
		}

		if(SoundManager.GetSFXVolume() > 0)
		{
			SFXToggle.isOn = true;
		}
		else
		{
			SFXToggle.isOn = false;
		}
	}

	public void OnActive_Back()
	{
		GUIManager.Instance.CloseMenu();
		GUIManager.Instance.OpenMenu(MenuID.MainMenu);
		DataManager.Instance.SaveAudioSettings();
	}

	public void OnAudioSlider()
	{
		Debug.Log("Audio slider Value: " + AudioSlider.value);

		SoundManager.DisableSoundImmediate();
		SoundManager.SetGlobalVolume(AudioSlider.value);
		if(AudioSlider.value > 0)
		{
			MusicToggle.isOn = true;
		}
	}

	public void OnActive_MusicToggle()
	{
		Debug.Log("Music Toggle clicked");
		Debug.Log("Music: " + MusicToggle.isOn);

		if (MusicToggle.isOn)
		{
			SoundManager.EnableSoundImmediate();
			SoundManager.PlayBGM(bgmLobby, false, 0f);
			// The slider takes its value from the music volume, which picks up any volume PlayBGM
			// restores.
			AudioSlider.value = SoundManager.GetBGMVolume();
		}
		else
		{
			SoundManager.DisableSoundImmediate();
			SoundManager.SetBGMVolume(0f);
		}
	}

	public void OnToggle_SFX()
	{
		Debug.Log("SFX: " + SFXToggle.isOn);
		if (SFXToggle.isOn)
		{
			SoundManager.SetSFXVolume(1f);
		}
		else
		{
			SoundManager.SetSFXVolume(0f);
		}
	}
}
