/*
 * Times each round. BeginRound starts a countdown of roundTime seconds and fires the round-begin
 * callback. Update counts it down, shows whole seconds on the HUD and calls EndRound at zero.
 * EndRound stops the timer, fires the round-end callback, switches the game to GameOver and then
 * opens either the game-over menu or the post-round menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class SessionManager : Singleton<SessionManager>
{
    public delegate void OnRoundBegin();
    public OnRoundBegin Delegate_OnRoundBegin;

    public delegate void OnRoundEnd();
    public OnRoundEnd Delegate_OnRoundEnd;

    public Text hudTimer;

    public float roundTime = 30;
    public int maxRounds;
    float runningCounter;
    bool isRound;
    public override void Awake()
    {
        base.Awake();
    }
    
    private void Update()
    {
        if (isRound)
        {
            runningCounter -= Time.deltaTime;
            // The cast truncates, so 29.7 seconds shows as 29, and the last second before the end
            // shows as 0.
            hudTimer.text = ((int)runningCounter).ToString();
            // EndRound clears isRound, so this fires once per round.
            if (runningCounter <= 0)
            {
                EndRound();
            }
        }
    }


    #region RoundManagement
    public void BeginRound()
    {
        isRound = true;
        runningCounter = roundTime;
        // The time scale is set back to 1 so that the deltaTime-driven countdown runs at normal
        // speed.
        Time.timeScale = 1;
        if(Delegate_OnRoundBegin!= null)
        {
            Delegate_OnRoundBegin();
        }
    }

    public void UpdateRound()
    {
      
    }

    public void EndRound()
    {

        // The timer is stopped before the listeners run, so Update no longer counts down or calls
        // EndRound again.
        Reset();

        if (Delegate_OnRoundEnd != null)
        {
            Delegate_OnRoundEnd();
        }

        // GameManager's GameOver enter handler is what advances DataManager.roundNumber, which the
        // check below compares against maxRounds.
        GameManager.Instance.SwitchGameState(StateID.GameOver);

        // With maxRounds 3, the match ends after the third round, or earlier when either
        // fighter's health hits 0.
        if(DataManager.roundNumber > maxRounds || PlayerNeo.Instance.health <= 0 || EnemyNeo.Instance.health <= 0)
        {
            GUIManager.Instance.OpenMenu(MenuID.GameOverMenu);
        }
        else
        {
            GUIManager.Instance.OpenMenu(MenuID.Postround);
        }
    }

    public void ResumeSession(float delay)
    {

    }

    /// <summary>
    /// Reset only stops the timer; it fires no round-end callback.
    /// </summary>
    public void Reset()
    {
        isRound = false;
        runningCounter = 0;
    }
    #endregion
}
