/*
 * Player hit reaction. On entry it shows the get-hit animation, schedules idle after the recorded
 * clip length plus the offset, and plays a random hit sound.
 */
using UnityEngine;

public class PlayerGetHit : StateNeo
{
    private PlayerNeo controller;
    public AudioClip[] sfxGetHit;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<PlayerNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(PlayerState.GetHit);
        // Uses the GetHit offset, 0.25 s, after the clip.
        controller.animDelayDict.TryGetValue(PlayerState.GetHit, out var length);
        controller.SwitchStateDelayed(controller.stateIdle, length);
        // x ranges from 0 to Length-1, so at least one clip must be assigned.
        var x = Random.Range(0, sfxGetHit.Length);
        SoundManager.PlaySFX(sfxGetHit[x]);
    }
}
