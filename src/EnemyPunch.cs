/*
 * Enemy punch state. On entry it plays the punch animation and sound, and turns the enemy hit box
 * on briefly. It returns to idle 0.2 s after the current clip ends. Exit also turns the hit box
 * off, so leaving early never leaves it active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPunch : StateNeo
{
    public EnemyNeo controller;
    public AudioClip sfxPunch;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<EnemyNeo>();

    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.Punch);
        controller.hitBox.gameObject.SetActive(true);

        // The hit box is live for only 0.05 s. This coroutine runs on this component, so
        // EnemyNeo's StopAllCoroutines does not cancel it.
        StartCoroutine(DisableHitBox());
        controller.SwitchStateDelayed(controller.stateIdle, 0.2f);
        SoundManager.PlaySFX(sfxPunch);
    }

    public override void Exit()
    {
        base.Exit();
        controller.hitBox.gameObject.SetActive(false);
    }

    IEnumerator DisableHitBox()
    {
        yield return new WaitForSeconds(0.05f);
        controller.hitBox.gameObject.SetActive(false);
    }
}
