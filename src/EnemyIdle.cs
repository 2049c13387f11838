/*
 * Enemy idle state and the enemy's damage gate. It listens to the EnemyNeo collision delegate and
 * to the session's round-end event. A "Player" tagged hit becomes either a block or a get-hit plus
 * a health loss. Punch starts the wind-up state.
 */
using UnityEngine;

public class EnemyIdle : StateNeo
{
    public float attackDelay;
    public float attackCoolDown;
    public EnemyNeo controller;

    private void OnEnable()
    {
        // controller is dereferenced here, so it must already hold the EnemyNeo, from the
        // inspector or an earlier Init.
        controller.OnCollisionDelegate += Handle_OnCollision;
        SessionManager.Instance.Delegate_OnRoundEnd += Handle_OnRoundEnd;
    }

    private void OnDisable()
    {
        controller.OnCollisionDelegate -= Handle_OnCollision;
        // Instance is checked because the session singleton may already be gone when this
        // component is disabled.
        if (SessionManager.Instance != null)
        {
            SessionManager.Instance.Delegate_OnRoundEnd -= Handle_OnRoundEnd;
        }
    }

    private void Awake()
    {
    }

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        // The cooldown starts equal to the configured attack delay.
        attackCoolDown = attackDelay;
        controller = GetComponent<EnemyNeo>();
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.Idle);
    }

    public void Handle_OnCollision(string collisionTag)
    {
        // Collisions are ignored while the enemy is not ready, that is, outside an active round.
        if (!controller.isReady)
            return;

        Debug.Log("<color=green>TAGGED: " + collisionTag + "</color>");

        if (collisionTag == "Player")
        {
            // These names are the ones given in EnemyNeo.Initialize. Ignoring them means a hit
            // that lands while already reacting cannot trigger a second reaction.
            if (controller.currentState.stateName == "StateGetHit" || controller.currentState.stateName == "StateBlock")
                return;

            if (Block())
            {
                controller.SwitchState(controller.stateBlock);
            }
            else
            {
                controller.SwitchState(controller.stateGetHit);
                // Only an unblocked hit costs health, 10 per hit through UpdateStats.
                controller.UpdateStats();
            }
        }
    }

    private void Handle_OnRoundEnd()
    {
        // The next round's attack delay is taken from the AI settings.
        attackDelay = AIController.Instance.attackDelay;
    }

    /// <summary>
    /// Probability of Block
    /// </summary>
    private bool Block()
    {
        // Random.Range over floats includes both ends. A block happens when the roll exceeds
        // blockProbability. For example, a value of 7 blocks about 30% of hits.
        if (Random.Range(0f, 10f) > AIController.Instance.blockProbability)
        {
            return true;
        }

        return false;
    }

    public void Punch()
    {
        // Attacks begin with the wind-up state, which moves on to the punch after its own delay.
        controller.SwitchState(controller.stateInitJab);
    }
}
