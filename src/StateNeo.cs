/*
 * Base state holding a name and id set by Init. Subclasses override Enter, Execute and Exit, which
 * do nothing here.
 */
using UnityEngine;

public class StateNeo : MonoBehaviour {
    public string stateName;
    public int stateId;

    public virtual void Init(string _name, int _id) {
        this.stateName = _name;
        this.stateId = _id;
    }

    public virtual void Enter() {
    }

    public virtual void Execute() {
    }

    public virtual void Exit() {
    }
}
