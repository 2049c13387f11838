/*
 * Runs the game flow as a state machine with Splash, LoadUp, GameplayInit, Gameplay and GameOver
 * states, built in Awake and registered by StateID. SwitchGameState changes the machine's state
 * and then broadcasts the new StateID through the static OnGameStateSwitched, which the camera and
 * player controllers listen to. Each state's enter and exit handlers drive menus through
 * GUIManager and music through SoundManager. They also reset session, AI and round data. Pause and
 * play flags are broadcast through their own callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    bool isGamePaused;

    Dictionary<StateID, State> statesDict;
    WaitForSeconds startDelay;

    bool isGamePlaying;

    public bool IsGameRunning
    {
        get { return isGamePlaying; }
    }

    /// <summary>
    /// OnGamePaused is per instance, while the other two callbacks are static and are subscribed
    /// through the type.
    /// </summary>
    public System.Action<bool> OnGamePaused;
    public static System.Action<StateID> OnGameStateSwitched;
    public static System.Action<bool> IsGamePlaying;

    public float splashScreenDelay;
    public AudioClip bgmLobby;
    public AudioClip bgmInGame;
    StateMachine stateMachine;
    State Splash;
    State LoadUp;
    State GameplayInit;
    State Gameplay;
    State GameOver;

    public override void Awake()
    {
        base.Awake();

        // splashScreenDelay is read once here; the same wait object is reused by both coroutines,
        // so later changes to the field have no effect.
        startDelay = new WaitForSeconds(splashScreenDelay);
        InitializeStates();
    }

    void InitializeStates()
    {
        // An existing StateMachine component is reused, and one is added only if the object has
        // none.
        stateMachine = gameObject.GetComponent<StateMachine>();
        if (stateMachine == null)
        {
            stateMachine = gameObject.AddComponent<StateMachine>();
        }

        Splash = new State(StateID.Splash.ToString(), (int)StateID.Splash);
        Splash.OnEnter = Handle_OnSplashEnter;
        Splash.OnExit = Handle_OnSplashExit;
        AddState(Splash);

        LoadUp = new State(StateID.LoadUp.ToString(), (int)StateID.LoadUp);
        LoadUp.OnEnter = Handle_OnLoadUpEnter;
        LoadUp.OnExit = Handle_OnLoadUpExit;
        AddState(LoadUp);

        GameplayInit = new State(StateID.GameplayInit.ToString(), (int)StateID.GameplayInit);
        GameplayInit.OnEnter = Handle_OnGameplayInitEnter;
        GameplayInit.OnUpdate = Handle_OnGameplayInitUpdate;
        GameplayInit.OnExit = Handle_OnGameplayInitExit;
        AddState(GameplayInit);

        Gameplay = new State(StateID.Gameplay.ToString(), (int)StateID.Gameplay);
        Gameplay.OnEnter = Handle_OnGameplayEnter;
        Gameplay.OnUpdate = Handle_OnGameplayUpdate;
        Gameplay.OnExit = Handle_OnGameplayExit;
        AddState(Gameplay);

        GameOver = new State(StateID.GameOver.ToString(), (int)StateID.GameOver);
        GameOver.OnEnter = Handle_OnGameOverEnter;
        GameOver.OnExit = Handle_OnGameOverExit;
        AddState(GameOver);

        // Switching to Splash here runs its enter handler during Awake, which calls
        // GUIManager.Instance.OpenMenu, so GUIManager's menu registry must be ready by then.
        SwitchGameState(StateID.Splash);
    }

    void AddState(State _state)
    {
        if (statesDict == null)
        {
            statesDict = new Dictionary<StateID, State>();
        }

        // The key is recovered by parsing stateName. Enum.Parse would throw on a name that is not
        // a StateID member; every state above is named from StateID, so each name parses.
        StateID stateId = (StateID)System.Enum.Parse(typeof(StateID), _state.stateName);
        if (statesDict.ContainsKey(stateId))
        {
            Debug.Log("<color=red> States already present: " + _state.stateName + "</color>");
            return;
        }

        statesDict.Add(stateId, _state);
    }

    public void SwitchGameState(StateID _stateId)
    {
        // None is ignored, and so is any ID that was never registered, because TryGetValue leaves
        // state null.
        if (_stateId == StateID.None)
            return;

        State state;
        statesDict.TryGetValue(_stateId, out state);

        if (state != null)
        {
            Debug.Log("Switching state: " + state.stateName);
            stateMachine.SwitchState(state);
            // Listeners are notified only after SwitchState has been called.
            if (OnGameStateSwitched != null)
            {
                OnGameStateSwitched(_stateId);
            }
        }

    }

    public void GamePaused(bool _isGamePaused)
    {
        isGamePaused = _isGamePaused;

        Debug.Log("GamePuased: " + isGamePaused.ToString());
        if (OnGamePaused != null)
        {
            OnGamePaused(isGamePaused);
        }
    }

    public void StartGameplay(bool isPlaying)
    {
        isGamePlaying = isPlaying;
        if (IsGamePlaying != null)
        {
            IsGamePlaying(isGamePlaying);
        }
    }

    void Handle_OnSplashEnter()
    {
        GUIManager.Instance.OpenMenu(MenuID.SplashScreen);
    }
    void Handle_OnSplashExit()
    {

    }
    void Handle_OnLoadUpEnter()
    {
        GUIManager.Instance.CloseAllActiveMenus();
        GUIManager.Instance.OpenMenu(MenuID.MainMenu);
        SoundManager.PlayBGM(bgmLobby, true, 3);
        // LoadUp hides both fighters and resets the score, AI tuning and round timer, so each
        // return to the main menu starts from the same values.
        PlayerNeo.Instance.gameObject.SetActive(false);
        EnemyNeo.Instance.gameObject.SetActive(false);
        DataManager.Instance.ResetSessionData();
        AIController.Instance.ResetAIStats();
        SessionManager.Instance.Reset();
    }

    void Handle_OnLoadUpExit()
    {
        GUIManager.Instance.CloseAllActiveMenus();
        SoundManager.StopBGM(false, 0);
    }

    void Handle_OnGameplayInitEnter()
    {
        // The score goes back to 0 and the round number back to 1 each time gameplay initialises.
        DataManager.Instance.ResetSessionData();

        GUIManager.Instance.OpenMenu(MenuID.Preround);
        PlayerNeo.Instance.gameObject.SetActive(true);
        EnemyNeo.Instance.gameObject.SetActive(true);
    }
    void Handle_OnGameplayInitUpdate()
    {

    }
    void Handle_OnGameplayInitExit()
    {

    }


    void Handle_OnGameplayEnter()
    {
        SoundManager.PlayBGM(bgmInGame,false);
        GUIManager.Instance.OpenMenu(MenuID.HUD);
        // BeginRound starts the countdown and fires the round-begin callback, which AIController
        // uses to shorten attackDelay.
        SessionManager.Instance.BeginRound();
    }

    void Handle_OnGameplayUpdate()
    {

    }
    void Handle_OnGameplayExit()
    {
        SoundManager.StopBGM(false);
        // This pops the HUD opened on entry, as long as nothing was pushed above it in the
        // meantime.
        GUIManager.Instance.CloseMenu();

        // Broadcasting false through IsGamePlaying makes PlayerController stop input and physics.
        StartGameplay(false);
    }

    void Handle_OnGameOverEnter()
    {
        SoundManager.PlayBGM(bgmLobby,false);
        // The round counter advances here, and SessionManager.EndRound compares it with maxRounds
        // after switching to this state.
        DataManager.Instance.UpdateSessionData();
    }

    void Handle_OnGameOverExit()
    {
        SoundManager.StopBGM(false);
        GUIManager.Instance.CloseAllActiveMenus();
    }


    IEnumerator StartGame()
    {
        // After the splash delay, the game moves on to the main-menu state.
        yield return startDelay;
        SwitchGameState(StateID.LoadUp);
    }

    IEnumerator EndGame()
    {
        yield return startDelay;
        GUIManager.Instance.OpenMenu(MenuID.GameOverMenu);
    }


    void OnDisable()
    {
    }
}
