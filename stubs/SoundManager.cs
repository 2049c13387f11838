// Stand-in for the third-party SoundManager script that the game calls (outside code, not part of
// Unity), written from its callers: one hidden object with a music and an effects AudioSource, made on
// first use and kept across scenes. What is heard goes to the log through the AudioSource stand-in.
// Muting keeps the music volume, and unmuting brings it back (1 when none was kept in this run), so
// the settings' Music toggle can switch the music off and on again at the level it had. A volume of 0
// is not kept: the settings screen opening, or its slider at 0, would make that unmute silent.
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager instance;
    AudioSource music;
    AudioSource effects;
    float bgmVolume = 1;
    float sfxVolume = 1;
    float keptBGMVolume = 1;

    static SoundManager Get()
    {
        if (instance == null)
        {
            GameObject holder = new GameObject("SoundManager");
            DontDestroyOnLoad(holder);
            instance = holder.AddComponent<SoundManager>();
            instance.music = holder.AddComponent<AudioSource>();
            instance.music.loop = true;
            instance.effects = holder.AddComponent<AudioSource>();
        }
        return instance;
    }

    /// <summary>Plays looping music at the music volume; with fade it rises from 0 over fadeDuration.</summary>
    public static void PlayBGM(AudioClip clip, bool fade, float fadeDuration = 0)
    {
        SoundManager m = Get();
        m.StopAllCoroutines();
        m.music.Stop();
        m.music.clip = clip;
        m.music.volume = fade ? 0 : m.bgmVolume;
        m.music.Play();
        if (fade) m.StartCoroutine(m.Fade(m.bgmVolume, fadeDuration, false));
    }

    /// <summary>Stops the music; with fade it falls to 0 over fadeDuration first.</summary>
    public static void StopBGM(bool fade, float fadeDuration = 0)
    {
        SoundManager m = Get();
        m.StopAllCoroutines();
        if (fade) m.StartCoroutine(m.Fade(0, fadeDuration, true));
        else m.music.Stop();
    }

    public static void PlaySFX(AudioClip clip)
    {
        SoundManager m = Get();
        m.effects.volume = m.sfxVolume;
        m.effects.PlayOneShot(clip);
    }

    public static float GetBGMVolume() { return Get().bgmVolume; }

    public static float GetSFXVolume() { return Get().sfxVolume; }

    public static void SetBGMVolume(float volume)
    {
        SoundManager m = Get();
        m.StopAllCoroutines();
        m.bgmVolume = volume;
        m.music.volume = volume;
    }

    public static void SetSFXVolume(float volume) { Get().sfxVolume = volume; }

    /// <summary>The settings slider's level: sets the music volume, kept for an unmute when above
    /// 0, and ends a mute without bringing an earlier kept volume back.</summary>
    public static void SetGlobalVolume(float volume)
    {
        SoundManager m = Get();
        SetBGMVolume(volume);
        if (volume > 0) m.keptBGMVolume = volume;
        m.music.mute = false;
        m.effects.mute = false;
    }

    /// <summary>Keeps the music volume it had when above 0, then mutes every source.</summary>
    public static void DisableSoundImmediate()
    {
        SoundManager m = Get();
        if (m.bgmVolume > 0) m.keptBGMVolume = m.bgmVolume;
        m.music.mute = true;
        m.effects.mute = true;
    }

    /// <summary>Unmutes every source and brings the kept music volume back.</summary>
    public static void EnableSoundImmediate()
    {
        SoundManager m = Get();
        m.bgmVolume = m.keptBGMVolume;
        m.music.volume = m.bgmVolume;
        m.effects.volume = m.sfxVolume;
        m.music.mute = false;
        m.effects.mute = false;
    }

    // Unscaled time, so a paused game does not hold a fade.
    IEnumerator Fade(float target, float duration, bool stop)
    {
        float start = music.volume;
        for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
        {
            music.volume = start + (target - start) * t / duration;
            yield return null;
        }
        music.volume = target;
        if (stop) music.Stop();
    }
}
