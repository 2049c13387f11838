/*
 * Runs a single current State and forwards Unity's Update, FixedUpdate and LateUpdate to that
 * state's matching callbacks when both the state and the callback exist.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    State currentState;

    public virtual void Awake()
    {
        
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if(currentState != null && currentState.OnUpdate != null) currentState.OnUpdate();
    }

    public virtual void FixedUpdate()
    {
        if (currentState != null && currentState.OnFixedUpdate != null) currentState.OnFixedUpdate();
    }

    public virtual void LateUpdate()
    {
        if(currentState != null && currentState.OnLateUpdate != null) currentState.OnLateUpdate();
    }

    public void SwitchState(State newState)
    {
        // Switching to the same state skips its exit but runs its enter again. OnExit and OnEnter
        // are called without null checks, so every state passed in needs both set.
        if(currentState != null && currentState != newState)
        {
            currentState.OnExit();
        }
        currentState = newState;
        currentState.OnEnter();
    }
}
