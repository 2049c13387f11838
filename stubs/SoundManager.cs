// Stand-in for the third-party SoundManager script that the game calls (outside code, not part of
// Unity), written from its callers: one hidden object with a music and an effects AudioSource, made on
// first use and kept across scenes. What is heard goes to the log through the AudioSource stand-in.
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager instance;
    AudioSource music;
    AudioSource effects;
    float bgmVolume = 1;
    float sfxVolume = 1;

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

    /// <summary>The settings slider's level: sets the music volume and ends a mute.</summary>
    public static void SetGlobalVolume(float volume)
    {
        SetBGMVolume(volume);
        EnableSoundImmediate();
    }

    public static void DisableSoundImmediate()
    {
        SoundManager m = Get();
        m.music.mute = true;
        m.effects.mute = true;
    }

    public static void EnableSoundImmediate()
    {
        SoundManager m = Get();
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
