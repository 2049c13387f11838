/*
 * A named state with an optional integer ID and delegate slots that the state machine calls on
 * enter, on each update phase and on exit. The one-argument constructor leaves the ID at 0. All
 * three update slots share the OnStateUpdate delegate type.
 */
using UnityEngine;

public class State 
{
    private readonly int ID;
    private readonly string name; // Similar to a tag

    public int id
    {
        get{return ID;}
    }

    public string stateName
    {
        get{return name;}
    }

    public State(string _stateName, int _ID)
    {
        name = _stateName;
        ID = _ID;
    }

    public State(string _stateName)
    {
        name = _stateName;
    }
    // Methods as Delegates
    public delegate void OnStateEnter();
    public delegate void OnStateUpdate();
    public delegate void OnStateLateUpdate();
    public delegate void OnStateFixedUpdate();
    public delegate void OnStateExit();

    public OnStateEnter OnEnter;
    public OnStateUpdate OnUpdate;
    public OnStateUpdate OnFixedUpdate;
    public OnStateUpdate OnLateUpdate;
    public OnStateExit OnExit;
}
