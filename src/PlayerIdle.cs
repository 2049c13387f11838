/*
 * Player idle state and the player's input and damage gate. While current, it reads keys, so A and
 * D dodge and W punches. Enemy hits reported by PlayerPhyx become a get-hit plus a health loss.
 * Enter clears isBusy and Exit sets it, so input and hits are taken only while idle is the current
 * state.
 */
using UnityEngine;

/// <summary>
/// Player idle state: it reads keys and takes enemy hits only while not busy and the player is ready.
/// </summary>
public class PlayerIdle : StateNeo
{
    /// <summary>
    /// Parent GameObj
    /// </summary>
    private PlayerNeo controller;
    /// <summary>
    /// Switch State Validator
    /// </summary>
    public bool isBusy;
    /// <summary>
    /// This provides the collision events this state subscribes to.
    /// </summary>
    public PlayerPhyx physx;
    /// <summary>
    /// This holds the last dodge direction, -1 or 1, which PlayerDodge reads on entry.
    /// </summary>
    public int dir;

    private void OnEnable()
    {
        physx.Delegate_OnCollision += Handle_OnCollision;
    }

    private void OnDisable()
    {
        physx.Delegate_OnCollision -= Handle_OnCollision;
    }

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<PlayerNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        isBusy = false;
        controller.SwitchAnimation(PlayerState.Idle);
    }

    public override void Execute()
    {
        // Execute is called only from PlayerNeo.Update while the player is ready.
        base.Execute();

        if (!isBusy)
        {
            // If several keys go down in one frame, the first switch runs Exit and sets isBusy.
            // The later Dodge or Punch calls then return early.
            if (Input.GetKeyDown(KeyCode.A))
            {
                Debug.Log("Move left");
                Dodge(-1);
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                Debug.Log("Move Right");
                Dodge(1);
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                Debug.Log("Punch");
                Punch();
            }
        }
    }

    public override void Exit()
    {
        base.Exit();
        isBusy = true;
    }

    private void Handle_OnCollision(string collisionTag)
    {
        // A hit during any other state, or outside a round, is dropped.
        if (isBusy || !controller.isReady)
            return;

        if (collisionTag == "Enemy")
        {
            controller.SwitchState(controller.stateGetHit);
            // The state switch comes before the health loss. If health reaches 0, the round ends
            // with the player already in get-hit.
            controller.UpdateHealth();
        }
    }

    /// <summary>
    /// On Attack Button Pressed
    /// </summary>
    public void Punch()
    {
        if (isBusy)
            return;

        controller.SwitchState(controller.statePunch);
    }

    /// <summary>
    /// Dodge Logic
    /// </summary>
    public void Dodge(float direction)
    {
        if (isBusy)
            return;

        // dir must be set before the switch because PlayerDodge.Enter reads it.
        dir = (int)direction;
        controller.SwitchState(controller.stateDodge);
        // The player is shifted one unit per unit of direction along x. For example, with
        // initialPos.x 2 and direction -1, x becomes 1. PlayerDodge.Exit moves it back.
        this.transform.localPosition = new Vector3(controller.initialPos.x + direction, controller.initialPos.y, controller.initialPos.z);
    }
}
