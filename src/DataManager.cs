/*
 * Holds the score, high score and round number in static fields, and persists the high score and
 * audio levels through PlayerPrefs. OnEnable writes default volume keys once, guarded by an
 * isDefault flag, and then pushes the saved levels into SoundManager. AddScore raises the high
 * score when it is beaten and notifies OnScoreUpdated. UpdateSessionData advances the round
 * counter, and ResetSessionData clears it together with the score.
 */
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// These fields are static, so other classes read them directly as DataManager.roundNumber and
    /// so on, without an instance.
    /// </summary>
    public static int roundNumber = 1;
    public static int currentScore;
    public static int highScore;

    public System.Action<int> OnScoreUpdated;

    public string[] strBidenComments;
    public string[] strTrumpComment;

    void OnEnable()
    {
        DefaultSettings();
        LoadAudioSettings();
    }

    public override void Awake()
    {
        base.Awake();

        // PlayerPrefs.GetInt returns 0 for a missing key, so the high score starts at 0 on a first
        // run.
        highScore = PlayerPrefs.GetInt(DataItemID.HighScore.ToString());
    }



    public void DefaultSettings()
    {
        Debug.Log("DEFALUT SET: " + PlayerPrefs.GetInt("isDefault"));
        // Once isDefault is 1 it stays 1, so defaults are written only on the first run and saved
        // levels are never overwritten here afterwards.
        if (PlayerPrefs.GetInt("isDefault") == 1)
        {
            Debug.Log("DEFALUT SET NULL: " + PlayerPrefs.GetInt("isDefault"));
            return;
        }
        Debug.Log("DEFALUT SET TRUE: " + PlayerPrefs.GetInt("isDefault"));

        PlayerPrefs.SetFloat("GlobalLevel", 1);
        PlayerPrefs.SetFloat("BGM", 1);
        PlayerPrefs.SetFloat("SFX", 1);

        PlayerPrefs.SetInt("isDefault", 1);

    }

    public void AddScore(int score)
    {
        currentScore += score;
        // The comparison is strict, so equalling the high score saves nothing. For example, a high
        // score of 50 and a current score of 40 plus 15 gives 55, which is stored.
        if (currentScore > highScore)
        {
            highScore = currentScore;
            PlayerPrefs.SetInt(DataItemID.HighScore.ToString(), highScore);
        }

        if (OnScoreUpdated != null)
        {
            OnScoreUpdated(currentScore);
        }
    }

    #region AudioSettings
    public void SaveAudioSettings()
    {
        // Both GlobalLevel and BGM are written from the BGM volume. LoadAudioSettings then reads
        // the BGM level back from GlobalLevel, and never reads the BGM key.
        PlayerPrefs.SetFloat("GlobalLevel", SoundManager.GetBGMVolume());
        PlayerPrefs.SetFloat("BGM", SoundManager.GetBGMVolume());
        PlayerPrefs.SetFloat("SFX", SoundManager.GetSFXVolume()); 
    }

    public void LoadAudioSettings()
    {
        SoundManager.SetBGMVolume( PlayerPrefs.GetFloat("GlobalLevel"));
        SoundManager.SetSFXVolume(PlayerPrefs.GetFloat("SFX"));
    }
    #endregion


    public void UpdateSessionData()
    {
        // GameManager calls this on entering GameOver, and SessionManager compares the result with
        // maxRounds.
        roundNumber += 1;
    }
    public void ResetSessionData()
    {
        currentScore = 0;
        roundNumber = 1;
    }
}
