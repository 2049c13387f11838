/*
 * Enemy block state. On entry it shows the block animation, plays the block sound and schedules a
 * return to idle once the current clip finishes, with no extra delay.
 */
using UnityEngine;

public class EnemyBlock : StateNeo
{
    public EnemyNeo controller;
    public AudioClip sfxBlock;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<EnemyNeo>();

    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.Block);
        // SwitchStateDelayed uses the length of whatever clip the animator reports at this call.
        // It does nothing if the enemy is not ready.
        controller.SwitchStateDelayed(controller.stateIdle, 0);
        SoundManager.PlaySFX(sfxBlock);
    }

    public override void Exit()
    {
        base.Exit();
    }
}
