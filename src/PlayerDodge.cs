/*
 * Player dodge state. On entry it hides the body hit box, plays the dodge sound and picks the
 * right or left animation from the idle state's stored direction. It then schedules idle after the
 * clip plus the Dodge offset. Exit restores the hit box and snaps the player back to the starting
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDodge : StateNeo
{
    private PlayerNeo controller;
    /// <summary>
    /// Dodge SFX
    /// </summary>
    public AudioClip sfxDodge;
    public BoxCollider2D playerHitBoxBody;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<PlayerNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        // With the body hit box off, enemy punches cannot reach the player during the dodge.
        playerHitBoxBody.gameObject.SetActive(false);
        SoundManager.PlaySFX(sfxDodge);
        // PlayerIdle.Dodge stores dir before switching here. 1 selects Dodge, -1 selects
        // DodgeLeft, and any other value leaves the animation unchanged.
        var dir = controller.stateIdle.dir;
        var length = 0f;
        if (dir == 1)
        {
            controller.SwitchAnimation(PlayerState.Dodge);
        }
        else if (dir == -1)
        {
            controller.SwitchAnimation(PlayerState.DodgeLeft);

        }
        // Both directions use the Dodge offset of 0.33 s.
        controller.animDelayDict.TryGetValue(PlayerState.Dodge, out length);
        controller.SwitchStateDelayed(controller.stateIdle, length);
    }

    IEnumerator TurnOnHitBox()
    {
        yield return new WaitForSeconds(1.3f);
        playerHitBoxBody.gameObject.SetActive(true);
    }

    public override void Exit()
    {
        base.Exit();
        playerHitBoxBody.gameObject.SetActive(true);
        // This undoes the sideways shift applied in PlayerIdle.Dodge. PlayerPhyx only forwards
        // hits when the player is back at this position.
        this.transform.position = controller.initialPos;
    }
}
