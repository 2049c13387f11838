/*
 * Splash menu. Opening it starts two independent coroutines: one hides the intro assets and
 * reveals the continue button after introDelay, and the other plays three timed sounds. Tapping
 * continue triggers the GUI button feedback and switches the game to the LoadUp state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : Menu
{
    public float introDelay;
    public GameObject continueButton;
    public GameObject[] introAssets;
    public AudioClip sfxTitle;
    public AudioClip sfxEagle;
    public AudioClip sfxPunch;
    private WaitForSeconds startDelay;

    void Awake()
    {
        // The wait is built once from introDelay. Changing introDelay after Awake has no effect on
        // it.
        startDelay = new WaitForSeconds(introDelay);
        continueButton.SetActive(false);
    }

    public override void Open()
    {
        base.Open();
        StartCoroutine(Coroutine_DeactivateAssets());
        // The sounds fall at about 1.01 s (title), 1.11 s (eagle) and 2.11 s (punch) after Open.
        StartCoroutine(Coroutine_TitleSFX(1f+0.01f));
    }

    public void OnActive_TapToContinue()
    {
        GUIManager.Instance.OnActive_Button();
        GameManager.Instance.SwitchGameState(StateID.LoadUp);
    }



    #region Coroutines

    IEnumerator Coroutine_DeactivateAssets()
    {
        // The continue button appears only after this delay, so the player cannot skip the intro
        // assets.
        yield return startDelay;

        foreach (var item in introAssets)
        {
            item.SetActive(false);
        }

        continueButton.SetActive(true);
    }

    IEnumerator Coroutine_TitleSFX(float delay)
    {
        yield return new WaitForSeconds(delay);

        SoundManager.PlaySFX(sfxTitle);

        yield return new WaitForSeconds(0.1f);

        SoundManager.PlaySFX(sfxEagle);

        yield return new WaitForSeconds(1f);

        SoundManager.PlaySFX(sfxPunch);
    }

    IEnumerator Coroutine_EagleSFX(float delay)
    {

        yield return delay;
    }


    #endregion
}
