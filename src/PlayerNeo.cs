/*
 * Player actor and state machine. Awake records the start position, finds the state components on
 * the same GameObject and fills the animation offset table. Update runs the current state's
 * Execute only while isReady. SwitchAnimation records the clip length that SwitchStateDelayed
 * later adds to its delay. GameManager state switches reset health and activate or deactivate the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNeo : Singleton<PlayerNeo>
{
    /// <summary>
    /// Subscribers receive the tag of the colliding object.
    /// </summary>
    public delegate void DelegateOnCollision(string tag);
    /// <summary>
    /// Subscribers receive the name of the state just entered.
    /// </summary>
    public delegate void DelegateOnStateSwitch(string playerState);
    /// <summary>
    /// Health Bar
    /// </summary>
    public Slider healthBar;
    /// <summary>
    /// Player Health
    /// </summary>
    public int health = 100;
    /// <summary>
    /// Player Name
    /// </summary>
    public string playerName;
    /// <summary>
    /// Max Stam
    /// </summary>
    public int stamina;

    /// <summary>
    /// Actor's Characteristics
    /// </summary>
    public bool isReady;
    private int dodgeCount;

    public Dictionary<PlayerState, float> animDelayDict;
    /// <summary>
    /// This is the world position recorded in Awake. Dodge returns here, and PlayerPhyx accepts
    /// hits only while the player is exactly here.
    /// </summary>
    public Vector3 initialPos;
    public DelegateOnCollision OnCollisionDelegate;
    public DelegateOnStateSwitch Delegate_OnStateSwitch;
    /// <summary>
    /// Body Animator
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Attack Trigger
    /// </summary>
    public GameObject hitBoxPunch;
    /// <summary>
    /// Player Body For Colliders
    /// </summary>
    public BoxCollider2D hitBoxBody;
    /// <summary>
    /// Current State of the player
    /// </summary>
    public StateNeo currentState;
    public PlayerIdle stateIdle;
    public PlayerPunch statePunch;
    public PlayerBlock stateBlock;
    public PlayerGetHit stateGetHit;
    public PlayerDodge stateDodge;
    /// <summary>
    /// This is written by SwitchAnimation and read by SwitchStateDelayed. States must therefore
    /// switch animation before scheduling a delayed switch.
    /// </summary>
    public float currentAnimClipLength;

    private void OnEnable()
    {
        // The matching removal is in OnDisable.
        GameManager.OnGameStateSwitched += Handle_OnGameStateSwitched;
    }

    private void Awake()
    {
        // The position is captured before anything can move the player.
        initialPos = transform.position;
        Initialize();
    }

    private void Initialize()
    {
        animator = GetComponentInChildren<Animator>();
        animator.gameObject.SetActive(false);
        hitBoxPunch.SetActive(false);

        stateIdle = GetComponent<PlayerIdle>();
        // The state names come from PlayerState.ToString(). PlayerPhyx compares against the same
        // text to detect a dodge.
        stateIdle.Init(PlayerState.Idle.ToString(), 0);

        statePunch = GetComponent<PlayerPunch>();
        statePunch.Init(PlayerState.Punch.ToString(), 1);

        stateBlock = GetComponent<PlayerBlock>();
        stateBlock.Init(PlayerState.Block.ToString(), 2);

        stateGetHit = GetComponent<PlayerGetHit>();
        stateGetHit.Init(PlayerState.GetHit.ToString(), 3);

        stateDodge = GetComponent<PlayerDodge>();
        stateDodge.Init(PlayerState.Dodge.ToString(), 4);

        PopulateAnimDict();
    }

    private void Update()
    {
        // Input is read only while the player is ready, i.e. during a round.
        if (currentState != null && isReady)
        {
            currentState.Execute();
        }
    }

    /// <summary>
    /// Switches the player on or off
    /// </summary>
    public void ActivatePlayer(bool isActorActive)
    {
        // Both branches end in idle. Deactivation clears isReady first, so Update stops running
        // Execute.
        if (!isActorActive)
        {
            isReady = false;
            
            SwitchState(stateIdle);
            animator.gameObject.SetActive(false);
        }

        if (isActorActive)
        {
            isReady = true;
            animator.gameObject.SetActive(true);
            SwitchState(stateIdle);
        }
    }

    /// <summary>
    /// Switch State with Delay
    /// </summary>
    public void SwitchStateDelayed(StateNeo newState, float delay)
    {
        // Unlike the enemy, there is no isReady check. The wait is the recorded clip length plus
        // the delay, for example 0.5 s + 0.25 s = 0.75 s for a get-hit.
        StartCoroutine(AddDelay(newState, currentAnimClipLength + delay));
    }

    /// <summary>
    /// Main Switch State
    /// </summary>
    public void SwitchState(StateNeo newState)
    {
        // Switching to the state already current does nothing, so a delayed return to idle while
        // already idle does not re-enter it.
        if (currentState != null && currentState == newState)
            return;

        if (currentState != null)
        {
            currentState.Exit();
        }

        currentState = newState;
        currentState.Enter();

        // Listeners are told after Enter has run.
        if (Delegate_OnStateSwitch != null)
        {
            Delegate_OnStateSwitch(currentState.stateName);
        }
    }
    public void SwitchAnimation(PlayerState animId)
    {
        animator.SetInteger("AnimId", (int)animId);
        // The clip info is read right after setting the parameter, so the length is that of the
        // clip the animator reports at this moment. Layer 0 must have a clip.
        var clipInfo = animator.GetCurrentAnimatorClipInfo(0);
        currentAnimClipLength = clipInfo[0].clip.length;
    }

    public void UpdateHealth()
    {
        // Each hit costs 10. At 0 or below, the session is asked to end the round.
        health -= 10;
        healthBar.value = health;

        if (health <= 0)
        {
            SessionManager.Instance.EndRound();
        }
    }

    /// <summary>
    /// This only toggles readiness and the animator's visibility. It does not stop pending delayed
    /// switches.
    /// </summary>
    public void Activate(bool isActive)
    {
        if (isActive)
        {
            Handle_OnRoundStart();
        }

        if (!isActive)
        {
            Handle_OnRoundEnd();
        }

    }
    /// <summary>
    /// Populate Dictionary Offsets
    /// </summary>
    private void PopulateAnimDict()
    {
        // PlayerState values not listed here, such as DodgeLeft, read as 0.
        animDelayDict = new Dictionary<PlayerState, float>();
        animDelayDict.Add(PlayerState.Idle, 0.35f);
        animDelayDict.Add(PlayerState.Punch, 0.30f);
        animDelayDict.Add(PlayerState.Block, 0.43f);
        animDelayDict.Add(PlayerState.GetHit, 0.25f);
        animDelayDict.Add(PlayerState.Dodge, 0.33f);
    }

    private void RegenHealth()
    {
        health += 5;
        if (health >= 100)
            health = 100;

    }

    #region EventHandlers
    /// <summary>
    /// The player is shown before entering idle, so the idle animation is set on an active
    /// animator.
    /// </summary>
    private void Handle_OnRoundStart()
    {
        isReady = true;
        animator.gameObject.SetActive(true);
        SwitchState(stateIdle);
        Debug.Log("Round Enter: " + isReady.ToString());
    }

    private void Handle_OnRoundEnd()
    {
        isReady = false;
        animator.gameObject.SetActive(false);
        Debug.Log("Round End");
    }

    private void Handle_OnGameStateSwitched(StateID stateId)
    {
        // GameplayInit restores full health and the bar. Gameplay activates the player, and
        // GameOver deactivates it.
        if (stateId == StateID.GameplayInit)
        {
            health = 100;
            healthBar.value = health;
        }

        if (stateId == StateID.Gameplay)
        {
            ActivatePlayer(true);
        }

        if (stateId == StateID.GameOver)
        {
            ActivatePlayer(false);
        }
    }

    IEnumerator AddDelay(StateNeo newState, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The switch happens even if the state has changed meanwhile. The same-state guard in
        // SwitchState only skips it when the target is already current.
        SwitchState(newState);
    }
    #endregion

    public override void OnDisable()
    {
        GameManager.OnGameStateSwitched -= Handle_OnGameStateSwitched;
    }
}
