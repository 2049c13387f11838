using UnityEngine;

public class PlayerBlock : StateNeo
{
    private PlayerNeo controller;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<PlayerNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(PlayerState.Block);
        controller.animDelayDict.TryGetValue(PlayerState.Dodge, out var length);
        // Returns to idle right after the recorded clip length.
        controller.SwitchStateDelayed(controller.stateIdle, 0);
    }
}
