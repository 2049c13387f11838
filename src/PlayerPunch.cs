/*
 * Punch state for the player. On entry it plays the punch animation and sound, turns on the
 * controller's punch hit box, and schedules a return to the idle state after the punch animation's
 * delay. Exit turns the hit box off again.
 */
using UnityEngine;

public class PlayerPunch : StateNeo {

    private int inputId = -1;
    private PlayerNeo controller;
    public AudioClip sfxPunch;


    public override void Init(string name, int id) {
        base.Init(name, id);
        // Get controller
        this.controller = this.GetComponent<PlayerNeo>();
    }

    public override void Enter() {
        base.Enter();
        controller.SwitchAnimation(PlayerState.Punch);
        controller.hitBoxPunch.SetActive(true);
        SoundManager.PlaySFX(sfxPunch);

        float animDelay;
        controller.animDelayDict.TryGetValue(PlayerState.Punch, out animDelay);
        controller.SwitchStateDelayed(controller.stateIdle, animDelay);
    }

    public override void Execute() {
        base.Execute();
    }



    public void GetInput(int inputID) {
        
    }

    public void ClearInput() {
        this.inputId = -1;
    }

    public override void Exit() {
        base.Exit();

        controller.hitBoxPunch.SetActive(false);
    }
}
