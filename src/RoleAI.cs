/*
 * An AI that carries an Idle, Hit or Walk role state and forwards Unity's Awake, Start and
 * FixedUpdate to the base AI hooks.
 */
using UnityEngine;

public class RoleAI : UnityAI {
    public RoleState roleState {
        get { return _roleState; }
        set { _roleState = value; }
    }

    RoleState _roleState;

    public enum RoleState {
        Idle,
        Hit,
        Walk,
    }

    void Awake() {
        AiAwake();
    }

    // Use this for initialization
    void Start() {
        AiStart();
    }

    void FixedUpdate() {
        AiFixedUpdate();
    }
}
