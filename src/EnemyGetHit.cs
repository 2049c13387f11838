/*
 * Enemy hit reaction. On entry it shows the get-hit animation, plays one randomly chosen hit sound
 * and schedules idle after the clip length plus the GetHit offset.
 */
using UnityEngine;

public class EnemyGetHit : StateNeo
{
    public EnemyNeo controller;
    public AudioClip[] sfxGetHit;

    public override void Init(string name, int id)
    {
        base.Init(name, id);

        controller = GetComponent<EnemyNeo>();
    }

    public override void Enter()
    {
        base.Enter();
        controller.SwitchAnimation(EnemyAnimState.GetHit);
        // The integer Random.Range excludes its upper bound, so x runs from 0 to Length-1.
        // sfxGetHit must therefore hold at least one clip.
        var x = Random.Range(0, sfxGetHit.Length);
        SoundManager.PlaySFX(sfxGetHit[x]);
        // The GetHit offset is 0.35 s. If the key were missing, length would stay 0 and idle would
        // follow the bare clip length.
        controller.animDelayDict.TryGetValue(EnemyAnimState.GetHit, out var length);
        controller.SwitchStateDelayed(controller.stateIdle, length);
    }
}
