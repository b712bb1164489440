/*
 * Applies a hit reaction from the hit data deposited on the AI. FirstUpdate picks the effect, may
 * restart an animator state and turns the AI by the attacker's facing. ReUpdate then freezes the
 * Animator for the stored halt time and sets its speed back to 1.
 */
using UnityEngine;

public class HitRoleAi : UnityAiGravity {
	
	/// <summary>
	/// Positions in the event parameter list.
	/// </summary>
	public enum Param {
		HitDirection = 0,
		HitAnimatorStateHash = 1,
		DisableAtackEffect = 2,
        EnableHitEffect = 3,
		EnableHitEffectID = 4,
	    HitAnimatorStateLayer = 5,
	}

	public enum RunState {
		Effect,
		HitHaltTime,
		HitHaltTimePass,
		End,
	}
	
	private GameStruct.EffectUnit _hitEffectData;
	
	private float _hitHaltTime;
	
	private float _hitHaltTimePassTime;
	
    private RunState _runState ;

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		// With no deposited hit data, the event ends before touching anything.
		if (unityAI.depositHitData == null) {
			return UAiEventState.ExitEvent;
		}
		
		_hitHaltTime = unityAI.depositHitData._hitHaltTime;
		
		// If index 2 is false, the deposited effect is kept; if true, the effect is looked up by
		// the ID at index 4, but only when index 3 is set.
		if (!parameter[2]){
			_hitEffectData = unityAI.depositHitData._hitEffectData;
			
		}else{
			if (parameter [3]) {
				_hitEffectData = unityAI.FindEffect((int)parameter [4]);
				
			}
		}
		
		int animatorStateHash = parameter [1];
		// Zero keeps the current animation; any other hash restarts that state at time 0 on layer
		// 0.
		if (animatorStateHash != 0) {
			Animator animator = unityAI.GetComponent<Animator>();
			if (animator != null) {
				animator.Play(animatorStateHash, 0, 0.0f);
			}
		}
		
		GameEnum.HitDirection hitDirection = (GameEnum.HitDirection)(int)parameter [0];
		switch (hitDirection)
		{
		case GameEnum.HitDirection.AttackFace:
			if (unityAI.depositHitData._attackerFace == GameEnum.Face.FaceLeft) {
				unityAI.face = GameEnum.Face.FaceRight;
			}
			else{
				unityAI.face = GameEnum.Face.FaceLeft;
			}
		    break;

		case GameEnum.HitDirection.AttackFaceReverse:
			unityAI.face = unityAI.depositHitData._attackerFace;
		    break;

		default:
			break;
		}

		return UAiEventState.Update;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		// Loops only so that Effect can fall through to HitHaltTime in one call.
		while(true) {
			switch (_runState) {
			case RunState.Effect:
				_runState = RunState.HitHaltTime;
				continue;
			case RunState.HitHaltTime:
				if (_hitHaltTime != 0.0f) {
					Animator animator = unityAI.GetComponent<Animator>();
					if (animator != null) {
						animator.speed = 0.0f;
						_runState = RunState.HitHaltTimePass;
						// The count starts at this frame's delta. With a halt of 0.05 and steady
						// 0.02 deltas it goes 0.02, 0.04, 0.06, so speed returns on the second
						// later call.
						_hitHaltTimePassTime = Time.smoothDeltaTime;
					}else{
						return UAiEventState.ExitEvent;
					}
					
				}else {
					return UAiEventState.ExitEvent;
				}
				break;
				
			case RunState.HitHaltTimePass:
				
				_hitHaltTimePassTime += Time.smoothDeltaTime;
				
				if (_hitHaltTimePassTime >= _hitHaltTime) {
					Animator animator = unityAI.GetComponent<Animator>();
					animator.speed = 1.0f;
					return UAiEventState.ExitEvent;
				}
				break;
			}
			
			break;
		}
		return UAiEventState.Update;
	}
	
	private void EffectPlay() {
		
	}
}
