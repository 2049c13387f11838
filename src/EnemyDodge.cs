/*
 * Enemy dodge state. On entry it shows the dodge animation, then returns to idle after the length
 * of the clip reported at that moment.
 */
using UnityEngine;

public class EnemyDodge : StateNeo
{
    public EnemyNeo controller;
    public AudioClip sfxDodge;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<EnemyNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.Dodge);
        controller.SwitchStateDelayed(controller.stateIdle, 0);
    }
}
