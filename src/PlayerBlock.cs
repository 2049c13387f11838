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
        controller.animDelayDict.TryGetValue(PlayerState.Block, out var length);
        // Returns to idle after the recorded clip length plus the Block offset.
        controller.SwitchStateDelayed(controller.stateIdle, length);
    }
}
