/*
 * Enemy actor and state machine. Awake finds the state components on the same GameObject, gives
 * each a name and id, and fills the animation offset table. Update runs the current state's
 * Execute every frame. Trigger hits are forwarded by tag to OnCollisionDelegate, which EnemyIdle
 * listens to. GameManager state switches reset health, and they activate or deactivate the enemy.
 * isReady gates both collisions and delayed switches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyNeo : Singleton<EnemyNeo>
{
    /// <summary>
    /// Subscribers receive the tag of the collider that entered the trigger.
    /// </summary>
    public delegate void DelegateOnCollision(string tag);
    /// <summary>
    /// Health Bar
    /// </summary>
    public Slider healthBar;
    /// <summary>
    /// Enemy Health
    /// </summary>
    public int health = 50;
    /// <summary>
    /// Enemy Name
    /// </summary>
    public string actorName;
    /// <summary>
    /// Max Stam
    /// </summary>
    public int stamina;
    /// <summary>
    /// Attack delay in seconds
    /// </summary>
    public float attackDelay;
    /// <summary>
    /// Readiness of Enemy to Attack
    /// </summary>
    public float attackCoolDown;
    /// <summary>
    /// Enemy's Animator
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Enemy's Hit Box to determine collision
    /// </summary>
    public BoxCollider2D hitBox;

    /// <summary>
    /// Current State of the enemy
    /// </summary>
    public StateNeo currentState;
    public EnemyIdle stateIdle;
    public EnemyPunch statePunch;
    public EnemyBlock stateBlock;
    public EnemyGetHit stateGetHit;
    public EnemyUpperCut stateUppercut;
    public EnemyDodge stateDodge;
    public EnemyKnockedOut stateKnockedOut;
    public EnemyInitJab stateInitJab;
    /// <summary>
    /// Per-animation offsets in seconds. States add them to the clip length when scheduling a
    /// return to idle.
    /// </summary>
    public Dictionary<EnemyAnimState, float> animDelayDict;
    public DelegateOnCollision OnCollisionDelegate;

    /// <summary>
    /// While false, collisions are ignored and SwitchStateDelayed refuses to schedule.
    /// </summary>
    public bool isReady;


    public void OnEnable()
    {
        // The static event is removed again in OnDisable, so a disabled enemy stops reacting to
        // game state changes.
        GameManager.OnGameStateSwitched += Handle_OnGameStateSwitched;

    }

    public void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        // The enemy starts hidden and inert until Activate or a round start shows the animator
        // object.
        isReady = false;
        animator = GetComponentInChildren<Animator>();
        animator.gameObject.SetActive(false);
        hitBox.gameObject.SetActive(false);

        stateIdle = GetComponent<EnemyIdle>();
        // These names are what EnemyIdle compares against ("StateGetHit", "StateBlock"). The ids
        // skip 6.
        stateIdle.Init("EnemyIdle", 0);

        statePunch = GetComponent<EnemyPunch>();
        statePunch.Init("StateCombat", 1);

        stateBlock = GetComponent<EnemyBlock>();
        stateBlock.Init("StateBlock", 2);

        stateGetHit = GetComponent<EnemyGetHit>();
        stateGetHit.Init("StateGetHit", 3);

        stateUppercut = GetComponent<EnemyUpperCut>();
        stateUppercut.Init("StateUppercut", 4);

        stateDodge = GetComponent<EnemyDodge>();
        stateDodge.Init("StateDodge", 5);

        stateKnockedOut = GetComponent<EnemyKnockedOut>();
        stateKnockedOut.Init("StateKnockedOut", 7);

        stateInitJab = GetComponent<EnemyInitJab>();
        stateInitJab.Init("StateInitJab", 8);

        PopulateAnimDict();
    }

    // Update is called once per frame
    private void Update()
    {
        // currentState is null until the first SwitchState.
        if (currentState != null)
        {
            currentState.Execute();
        }
    }

    /// <summary>
    /// Both branches end in idle. Deactivation clears isReady first, so new collisions and delayed
    /// switches are refused from then on.
    /// </summary>
    public void Activate(bool isActorActive)
    {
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

    public void SwitchStateDelayed(StateNeo newState, float delay)
    {
        if (!isReady)
            return;

        // Layer 0 must have a clip playing, or c[0] fails.
        var c = animator.GetCurrentAnimatorClipInfo(0);
        var length = c[0].clip.length;
        // Total wait is the clip length plus the extra delay. For example, a 0.5 s clip with delay
        // 0.35 gives 0.85 s.
        length = length + delay;
        StartCoroutine(AddDelay(newState, length));
    }

    /// <summary>
    /// There is no same-state check here, so switching to the current state runs its Exit and Enter
    /// again.
    /// </summary>
    public void SwitchState(StateNeo newState)
    {
        if (currentState != null)
        {
            currentState.Exit();
        }

        currentState = newState;
        Debug.Log("ENEMY_STATE: " + currentState);
        newState.Enter();
    }

    public void SwitchAnimation(EnemyAnimState animState)
    {
        // The enum value is written to the animator's "AnimId" integer parameter.
        animator.SetInteger("AnimId", (int)animState);
    }

    /// <summary>
    /// Update HP and Stam
    /// </summary>
    public void UpdateStats()
    {
        // Each hit costs 10. From the 100 set at GameplayInit, the tenth hit reaches 0 and asks
        // the session to end the round.
        health -= 10;
        healthBar.value = health;

        if (health <= 0)
        {
            SessionManager.Instance.EndRound();
        }
    }

    /// <summary>
    /// Populate Dictionary Offsets
    /// </summary>
    private void PopulateAnimDict()
    {
        // A new dictionary is built on every call, so repeated Initialize calls do not hit
        // duplicate-key errors. Animation states missing from the table read as 0.
        animDelayDict = new Dictionary<EnemyAnimState, float>();
        animDelayDict.Add(EnemyAnimState.Idle, 0.41f);
        animDelayDict.Add(EnemyAnimState.Punch, 0.60f);
        animDelayDict.Add(EnemyAnimState.Block, 0.68f);
        animDelayDict.Add(EnemyAnimState.GetHit, 0.35f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isReady)
            return;

        Debug.Log("COLLISION: " + collision.name);

        if (OnCollisionDelegate != null)
        {
            // Only the tag is passed on, so listeners cannot tell which collider hit.
            OnCollisionDelegate(collision.tag);
        }
    }

    #region EventHandlers

    /// <summary>
    /// Readies the enemy and enables the animator before entering idle, so the idle animation is
    /// set on a running animator.
    /// </summary>
    private void Handle_OnRoundStart()
    {
        isReady = true;
        animator.gameObject.SetActive(true);
        animator.enabled = true;
        SwitchState(stateIdle);
        Debug.Log("Round Enter: "+ isReady.ToString());
    }

    private void Handle_OnRoundEnd()
    {
        // This cancels pending AddDelay switches started on this component. Coroutines started by
        // the state components keep running.
        StopAllCoroutines();
        // Clearing currentState first makes SwitchState skip the old state's Exit and only enter
        // idle.
        currentState = null;
        SwitchState(stateIdle);
        isReady = false;
        animator.enabled = false;
        animator.gameObject.SetActive(false);
        Debug.Log("Round End");
    }

    private void Handle_OnGameStateSwitched(StateID stateId)
    {
        // GameplayInit restores full health and the bar. Gameplay activates the enemy, and
        // GameOver deactivates it.
        if (stateId == StateID.GameplayInit)
        {
            health = 100;
            healthBar.value = health;
        }
        
        if (stateId == StateID.Gameplay)
        {
            Activate(true);
        }

        if (stateId == StateID.GameOver)
        {
            Activate(false);
        }
    }

    IEnumerator AddDelay(StateNeo newState, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The switch happens even if the state has changed in the meantime, and it does not
        // recheck isReady.
        SwitchState(newState);
    }
    #endregion

    public override void OnDisable()
    {
        GameManager.OnGameStateSwitched -= Handle_OnGameStateSwitched;
    }
}
