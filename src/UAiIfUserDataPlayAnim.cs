/*
 * Picks the first entry whose user-data condition holds, starts that entry's Animator state, and
 * keeps the event alive until the entry's end condition is met. FirstUpdate tests the entries and
 * calls FirstUpdataPlayAnim, which plays the state and moves _state from Play to Update or Over.
 * ReUpdate then calls UpdataPlayAnim each update, which polls the Animator. _animEndType, _layer
 * and _shortNameHash carry the chosen entry's settings between these calls, so UpdataPlayAnim
 * depends on FirstUpdataPlayAnim having run first.
 */
using UnityEngine;
using System;

public class UAiIfUserDataPlayAnim : UnityAIEvent {
	[Serializable]
	public class Entry {
	    public int layer;

	    public int stateHash;
	    public UnityAIEvent.AnimEndType endType;
	    public bool rePlay;
	    public int endTestStateHash;
	    public DataList ifUserData;
	}

	[Serializable]
	public class Data : DataUnit.UserObject {
		public UAiIfUserDataPlayAnim.Entry[] entrys;
	}

	private UnityAIEvent.AnimEndType _animEndType;
	private int _shortNameHash;
	private int _layer;
	/// <summary>
	/// _state starts at Play and no shown path returns it to Play. FirstUpdataPlayAnim plays only
	/// in that state, so an instance starts an animation at most once.
	/// </summary>
	private UnityAIEvent.AnimState _state = UnityAIEvent.AnimState.Play;

	public bool FirstUpdataPlayAnim(UnityAI unityAI, int layer, int stateHash, UnityAIEvent.AnimEndType endType, bool rePlay, int endTestStateHash, bool updateAnimator) {

		switch(_state) {
		case UnityAIEvent.AnimState.Over:
			return false;

		case UnityAIEvent.AnimState.Play:
			Animator aniamtor = unityAI.GetComponent<Animator>();
			if(aniamtor != null) {
				int stateHashV = stateHash;
				_layer = layer;
				
				// Without rePlay the state restarts at normalized time 0; with rePlay the time
				// argument is left out of the Play call.
				if(!rePlay) {
					aniamtor.Play(stateHashV, _layer, 0.0f);
				}
				else {
					aniamtor.Play(stateHashV, _layer);
				}
				
				_animEndType = endType;
				// Update(0) applies the Play call at once, so state queries see the new state.
				// CurrentStateEnd and OnlyUpdateStartFrame always do this; the other types do it
				// only when updateAnimator is set, and FirstUpdate passes false.
				switch(_animEndType) {
				case UnityAIEvent.AnimEndType.None:
					_state = UnityAIEvent.AnimState.Over;
					if(updateAnimator)
						aniamtor.Update(0.0f);
					return false;
					
				case UnityAIEvent.AnimEndType.CurrentStateEnd:
					aniamtor.Update(0.0f);
					// The played state's hash becomes the one UpdataPlayAnim expects to stay
					// current.
					_shortNameHash = stateHashV;
					break;
					
				case UnityAIEvent.AnimEndType.DefaultState:
					if(updateAnimator)
						aniamtor.Update(0.0f);
					break;
					
				case UnityAIEvent.AnimEndType.SetupEndState:
					if(updateAnimator) 
						aniamtor.Update(0.0f);
					// SetupEndState instead waits for a different state, endTestStateHash, to be
					// reached.
					_shortNameHash = endTestStateHash;
					break;
					
				case UnityAIEvent.AnimEndType.OnlyUpdateStartFrame:
					aniamtor.Update(0.0f);
					_state = UnityAIEvent.AnimState.Over;
					return false;
					
				default:
					break;
				}
			}
			// Every path that has not returned yet, including a missing Animator, moves to Update
			// and reports that polling should continue.
			_state = UnityAIEvent.AnimState.Update;
			return true;
		default:
			return true;
		}
	}

	public bool UpdataPlayAnim(UnityAI unityAI) {

		// Returns true while the event must keep waiting. It returns false once the end condition
		// is met, or when the animation was never started.
		switch(_state) {
		case UnityAIEvent.AnimState.Update:
			switch(_animEndType) {
			case UnityAIEvent.AnimEndType.None:
				_state = UnityAIEvent.AnimState.Over;
				return false;
				
			case UnityAIEvent.AnimEndType.CurrentStateEnd:
				Animator current = unityAI.GetComponent<Animator>();
				AnimatorStateInfo caCurrentInfo = current.GetCurrentAnimatorStateInfo(_layer);
				// CurrentStateEnd ends when the layer has left the played state, begins a
				// transition, or reaches normalized time 1, meaning one full play-through.
				if(caCurrentInfo.shortNameHash != _shortNameHash ||
				   current.IsInTransition(_layer) ||
				   current.GetCurrentAnimatorStateInfo(_layer).normalizedTime >= 1) {
					_state = UnityAIEvent.AnimState.Over;
					return false;
				}
				break;
				
			case UnityAIEvent.AnimEndType.SetupEndState:
				Animator end = unityAI.GetComponent<Animator>();
				// SetupEndState ends as soon as the target hash is the next state of a running
				// transition, or is already the current state.
				if(end.IsInTransition(_layer)) {
					if(end.GetNextAnimatorStateInfo(_layer).shortNameHash == _shortNameHash) {
						_state = UnityAIEvent.AnimState.Over;
						return false;
					}
				}
				if(end.GetCurrentAnimatorStateInfo(_layer).shortNameHash == _shortNameHash) {
					_state = UnityAIEvent.AnimState.Over;
					return false;
				}
				
				break;
				
			case UnityAIEvent.AnimEndType.DefaultState:
				Animator defualt = unityAI.GetComponent<Animator>();
				// DefaultState ends when a transition has no next clips, or when the next or
				// current state is the AI's defualtAnimatorState.
				if(defualt.IsInTransition(_layer)) {
					if(defualt.GetNextAnimatorClipInfo(_layer).Length == 0) {
						_state = UnityAIEvent.AnimState.Over;
						return false;
					}
					if(defualt.GetNextAnimatorStateInfo(_layer).shortNameHash == unityAI.defualtAnimatorState) {
						_state = UnityAIEvent.AnimState.Over;
						return false;
					}
				}
				if(defualt.GetCurrentAnimatorStateInfo(_layer).shortNameHash == unityAI.defualtAnimatorState) {
					_state = UnityAIEvent.AnimState.Over;
					return false;
				}
				break;
				
			case UnityAIEvent.AnimEndType.StopPlay:
				Animator endPlay = unityAI.GetComponent<Animator>();
				// StopPlay ends once the current state has played through at least once and no
				// next clip is queued.
				if(endPlay.GetCurrentAnimatorStateInfo(_layer).normalizedTime >= 1 &&
				   endPlay.GetNextAnimatorClipInfo(_layer).Length == 0) {
					_state = UnityAIEvent.AnimState.Over;
					return false;
				}
				break;
			case UnityAIEvent.AnimEndType.OnlyUpdateStartFrame:
				Animator onlyStart = unityAI.GetComponent<Animator>();
				if(onlyStart != null) {
					onlyStart.Update(0.0f);
				}
				_state = UnityAIEvent.AnimState.Over;
				return false;
				
			default:
				break;
			}

			return true;
			
		case UnityAIEvent.AnimState.Over:
			return false;
			
		// Play here means FirstUpdataPlayAnim never ran, so there is nothing to wait for.
		case UnityAIEvent.AnimState.Play:
			return false;
			
		default:
			return true;
		}
	}

	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) {
		UAiIfUserDataPlayAnim.Data p = (DataUnit.UserObject)parameter[0] as UAiIfUserDataPlayAnim.Data;
		if(p.entrys.Length == 0)
			return UAiEventState.ExitEvent;

		// In each entry's ifUserData the hash is at 0, the compared value at 1 and the operation
		// at 2. The value and operation are swapped relative to UAiIfUserDataFace's parameters.
		for(int dataIndex = 0; dataIndex != p.entrys.Length; ++dataIndex) {
			UAiIfUserDataPlayAnim.Entry entry = p.entrys[dataIndex];
			int userDataHash = (int)entry.ifUserData[0];

			DataUnit v1 = unityAI.userData[userDataHash];
			DataUnit v2 = entry.ifUserData[1];
			ValueOperation.Operation op = (ValueOperation.Operation)(int)entry.ifUserData[2];
			switch(DataList.Cmp(v1, op, v2, unityAI)) {
			case DataList.CmpResult.Then:
				// Only the first matching entry plays. A false return means the animation is
				// already over, so the event exits instead of waiting.
				if(FirstUpdataPlayAnim(unityAI, 
				                       entry.layer, entry.stateHash, entry.endType, entry.rePlay, entry.endTestStateHash,
				                       false) == false)
					return UAiEventState.ExitEvent;
				return UAiEventState.ReUpdateEnable;
				
			case DataList.CmpResult.Else:
				break;
			case DataList.CmpResult.None:
				break;
			}
		}

		return UAiEventState.ExitEvent;
	}
	
	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime) {
		if(UpdataPlayAnim(unityAI) == false)
			return UAiEventState.ExitEvent;

		return UAiEventState.ReUpdateEnable;
	}
}
