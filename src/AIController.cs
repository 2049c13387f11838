/*
 * Drives the enemy with a three-state machine of idle, monitor and attack, built in Awake and
 * moved by player state-switch events and by SessionManager's round begin and end events. When the
 * player switches to Idle, the machine enters monitor, which raises an inactivity flag. Update
 * then counts the idle time and punches once it passes playerInactivityTime. A player dodge enters
 * attack, which punches and drops straight back to idle. Round events make the timing values
 * harsher, and ResetAIStats restores them from copies taken in Awake.
 */
using UnityEngine;
using System;
public class AIController : Singleton<AIController>
{
    public PlayerNeo plrController;
    public EnemyIdle enemyController;
    public EnemyNeo enemyCtlr;
    /// <summary>
    /// Seconds the player may stay idle before being punched; it shrinks by 5% at each round end.
    /// </summary>
    public float playerInactivityTime;
    public float attackInitDelay;
    public float attackDelay;
    /// <summary>
    /// Lowered by a flat 0.2 at each round end and restored by ResetAIStats.
    /// </summary>
    public float blockProbability;
    public string[] actionQueue;
    public bool isBusy;

    PlayerState lastPlayerState;


    bool isPlayerInactive;

    /// <summary>
    /// Seconds of player inactivity so far; only Update advances it, and ResetInActivityStats sets
    /// it back to zero.
    /// </summary>
    float plrInactiveRngCntr;

    /// <summary>
    /// Inspector values copied in Awake, before any round scales the live fields, so that
    /// ResetAIStats can restore them.
    /// </summary>
    float initPlrInactvTime;
    float initAtkInitDelay;
    float initAtkDelay;
    float initBlkProbability;

    int dodgeCounter = 2;

    StateMachine enemyFSM;
    State idle;
    State monitor;
    State attack;

    /// <summary>
    /// SessionManager.Instance and plrController must already be usable here, and OnDisable must
    /// remove exactly these three handlers.
    /// </summary>
    void OnEnable()
    {
        SessionManager.Instance.Delegate_OnRoundBegin += Handle_OnRoundStart;
        SessionManager.Instance.Delegate_OnRoundEnd += Handle_OnRoundEnd;
        plrController.Delegate_OnStateSwitch += Handle_OnPlrStateSwitch;
    }
    private void Awake()
    {



        // The state machine is a separate component on this object, and each State only holds
        // callbacks into the handlers below.
        enemyFSM = gameObject.AddComponent<StateMachine>();

        idle = new State(AIStates.idle.ToString(), (int)AIStates.idle);
        idle.OnEnter = Handle_OnIdleEnter;
        idle.OnUpdate = Handle_OnIdleUpdate;
        idle.OnExit = Handle_OnIdleExit;

        monitor = new State(AIStates.monitor.ToString(), (int)AIStates.monitor);
        monitor.OnEnter = Handle_OnMonitorEnter;
        monitor.OnUpdate = Handle_OnMonitorUpdate;
        monitor.OnExit = Handle_OnMonitorExit;

        attack = new State(AIStates.attack.ToString(), (int)AIStates.attack);
        attack.OnEnter = Handle_OnAttackEnter;
        attack.OnUpdate = Handle_OnAttackUpdate;
        attack.OnExit = Handle_OnAttackExit;


        // The machine starts in idle, whose handlers only log, until the first player state event
        // arrives.
        enemyFSM.SwitchState(idle);


        initAtkDelay = attackDelay;
        initBlkProbability = blockProbability;
        initAtkInitDelay = attackInitDelay;
        initPlrInactvTime = playerInactivityTime;
    }

    private void Update()
    {
        // O is a debug key that punches at once, regardless of the machine's state.
        if (Input.GetKeyDown(KeyCode.O))
        {
            enemyController.Punch();
        }

        // Counts idle time outside the FSM as well, so an idle player is punched even when the
        // FSM is not in Monitor. Only this counts, so the time advances once per frame.
        if (isPlayerInactive)
        {
            plrInactiveRngCntr += Time.deltaTime;
            // The comparison is strict, so with playerInactivityTime 2 the punch lands on the
            // first frame where the total passes 2 s. The reset clears the flag, so there is one
            // punch per idle spell until monitor entry or a round start raises the flag again.
            if (plrInactiveRngCntr > playerInactivityTime)
            {
                enemyController.Punch();
                ResetInActivityStats();
            }
        }
    }

    public void ResetAIStats()
    {
        playerInactivityTime = initPlrInactvTime;
        attackInitDelay = initAtkInitDelay;
        attackDelay = initAtkDelay;
        blockProbability = initBlkProbability;
    }

    #region State_Idle
    void Handle_OnIdleEnter()
    {
        Debug.Log("AI_FSM_ENTER: Idle");
    }

    void Handle_OnIdleUpdate()
    {
        Debug.Log("AI_FSM_UPDATE: Idle");

    }

    void Handle_OnIdleExit()
    {
        Debug.Log("AI_FSM_EXIT: Idle");

    }
    #endregion

    #region State_Monitor
    void Handle_OnMonitorEnter()
    {
        Debug.Log("AI_FSM_ENTER: Monitor");
        // Monitor only raises the flag; the seconds are counted in Update.
        isPlayerInactive = true;
    }

    void Handle_OnMonitorUpdate()
    {
        Debug.Log("AI_FSM_UPDATE: Monitor");
        if (isPlayerInactive)
        {
            // This check and the one in Update test the same threshold. Whichever reaches it first
            // punches and resets, so the other then sees a cleared flag and a counter of zero, and
            // does not punch again.
            if (plrInactiveRngCntr > playerInactivityTime)
            {
                enemyController.Punch();
                ResetInActivityStats();
                enemyFSM.SwitchState(idle);
            }
        }
    }

    void Handle_OnMonitorExit()
    {
        Debug.Log("AI_FSM_EXIT: Monitor");
        // Leaving monitor for any reason cancels a pending inactivity punch.
        ResetInActivityStats();
    }
    #endregion


    #region State_Attack
    void Handle_OnAttackEnter()
    {
        Debug.Log("AI_FSM_ENTER: Attack");
        // Attack is transient: it punches once on entry and switches to idle from inside its own
        // enter handler.
        enemyController.Punch();
        enemyFSM.SwitchState(idle);
    }

    void Handle_OnAttackUpdate()
    {
        Debug.Log("AI_FSM_UPDATE: Attack");


    }

    void Handle_OnAttackExit()
    {
        Debug.Log("AI_FSM_EXIT: Attack");
    }
    #endregion
    void ResetInActivityStats()
    {
        isPlayerInactive = false;
        plrInactiveRngCntr = 0;
    }

    void Handle_OnRoundStart()
    {
        // Each round start cuts attackDelay by 10%, for example 1.0, then 0.9, then 0.81. Raising
        // the flag also lets a player who stays still at the round start be punched.
        attackDelay *= 0.9f;
        isPlayerInactive = true;
    }

    void Handle_OnRoundEnd()
    {
        // Each round end scales these two values by 0.95, so a playerInactivityTime of 3 becomes
        // 2.85 and then 2.7075, while blockProbability drops linearly.
        attackInitDelay *= 0.95f;
        playerInactivityTime *= 0.95f;
        blockProbability -= 0.2f;

        ResetInActivityStats();
    }

    void Handle_OnPlrStateSwitch(string state)
    {
        // Any player state change restarts the inactivity clock before the new state is handled.
        ResetInActivityStats();

        // If the string does not parse, TryParse leaves lastPlayerState at the enum's zero value,
        // and the switch below acts on that value.
        Enum.TryParse(state, out lastPlayerState);
        switch (lastPlayerState)
        {
            case PlayerState.Idle:
                enemyFSM.SwitchState(monitor);
                break;


            case PlayerState.Dodge:
                // While the enemy is in StateInitJab or StateCombat, a dodge leaves the machine
                // where it is. The inactivity stats were already cleared above.
                if (enemyCtlr.currentState.stateName == "StateInitJab" || enemyCtlr.currentState.stateName == "StateCombat")
                {
                    return;
                }
                enemyFSM.SwitchState(attack);
                break;


            default:
                // Any other player state sends the machine to idle.
                enemyFSM.SwitchState(idle);
                break;
        }
    }

    void OnDisable()
    {
        // These mirror the subscriptions made in OnEnable.
        SessionManager.Instance.Delegate_OnRoundBegin -= Handle_OnRoundStart;
        SessionManager.Instance.Delegate_OnRoundEnd -= Handle_OnRoundEnd;
        plrController.Delegate_OnStateSwitch -= Handle_OnPlrStateSwitch;
    }
}
