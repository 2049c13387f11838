/*
 * Enemy uppercut state. On entry it shows the uppercut animation and returns to idle once the
 * current clip's length has passed.
 */
using UnityEngine;

public class EnemyUpperCut : StateNeo
{
    public EnemyNeo controller;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = this.GetComponent<EnemyNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.UpperCut);
        controller.SwitchStateDelayed(controller.stateIdle, 0);
    }
}
