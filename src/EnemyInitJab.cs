using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wind-up before a punch. It plays the sound and animation, then switches to the punch state after
/// AIController's attackInitDelay.
/// </summary>
public class EnemyInitJab : StateNeo
{
    public EnemyNeo controller;
    public AudioClip sfxInitPunch;
    public float delay;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<EnemyNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.InitJab);
        SoundManager.PlaySFX(sfxInitPunch);
        delay = AIController.Instance.attackInitDelay;
        // Runs on this component, so EnemyNeo's StopAllCoroutines does not cancel it; Exit does.
        StartCoroutine(DelayedSwitch(delay));
    }

    public override void Exit()
    {
        base.Exit();
        // A wind-up cut short by a hit, a block or the round's end must not punch later.
        StopAllCoroutines();
    }

    IEnumerator DelayedSwitch(float delay)
    {
        yield return new WaitForSeconds(delay);
        controller.SwitchState(controller.statePunch);
    }
}
