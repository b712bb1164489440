/*
 * Plays an Animator state on the object in parameter 5 and, depending on the end type in parameter
 * 1, keeps the event alive until an end condition holds. _state moves from Play to Update to Over.
 * FirstUpdataPlayAnim starts the state and stores the animator, the layer and the hash to watch,
 * and UpdataPlayAnim checks the condition each frame. The event returns FrameRender while these
 * return true and ExitEvent once they return false.
 */
using UnityEngine;

public class UAiObjectPlayAnim : UnityAIEvent
{
	AnimState _state = AnimState.Play;
	AnimEndType _animEndType;
	
	int _shortNameHash;
	int _layer;
	Animator _animator;
	public bool FirstUpdataPlayAnim(UnityAI unityAI,DataList parameter,bool updateAnimator)
	{
		switch(_state)
		{
		case AnimState.Over:return false;
		case AnimState.Play:
			GameObject obj = (GameObject)parameter[5];
			if(obj!=null){
				_animator = obj.GetComponent<Animator>();
				if(_animator != null)
				{
					int shortNameHash = (int)parameter[0];
					_layer = (int)parameter[4];
					// Only a false flag passes normalized time 0, which starts the state from its
					// beginning. A true flag leaves the start time to Animator.Play's default.
					bool restart = (bool)parameter[3];
				    if(restart == false){
						_animator.Play(shortNameHash,_layer,0);
					}else{
						_animator.Play(shortNameHash,_layer);
					}
					
					_animEndType = (AnimEndType)(int)parameter[1];
					switch(_animEndType)
					{
					case  AnimEndType.None :
						_state = AnimState.Over;
						if(updateAnimator){
							_animator.Update(0);
						
						}
						return false;
					case AnimEndType.CurrentStateEnd:
						// This type always forces an evaluation. The check in UpdataPlayAnim
						// compares the current state hash with the requested one, and without this
						// it would still see the previous state and end at once.
						_animator.Update(0);
				        _shortNameHash = shortNameHash;
						break;
					case AnimEndType.SetupEndState:
						if(updateAnimator){
							_animator.Update(0);
						}
						_shortNameHash = (int)parameter[2];
			            break;
						
					    case AnimEndType.DefaultState:
						if(updateAnimator){
							_animator.Update(0);
						}
						break;
					case AnimEndType.OnlyUpdateStartFrame:
						_animator.Update(0);
						_state = AnimState.Over;
						return false;
					}
					
					
				}
			}
			// A null object or a missing Animator also lands here. The next UpdataPlayAnim then
			// finds no animator, sets Over and ends the event.
			_state = AnimState.Update;
			return true;
		}
		
		return true;
	}
	
	public bool UpdataPlayAnim()
	{
		if(_animator == null){
			_state = AnimState.Over;
			return false;
		}
		switch(_state)
		{
		case AnimState.Update:
			switch(_animEndType)
			{
			case AnimEndType.None:
				_state = AnimState.Over;
			    return false;
			case AnimEndType.CurrentStateEnd:
				AnimatorStateInfo info =_animator.GetCurrentAnimatorStateInfo(_layer);
				// The event ends once the animator has left the played state, is in a transition,
				// or has reached normalized time 1.
				if(info.shortNameHash!= _shortNameHash || _animator.IsInTransition(_layer) || _animator.GetCurrentAnimatorStateInfo(_layer).normalizedTime>=1f){
					_state = AnimState.Over;
					return false;
				}
				break;
			case AnimEndType.SetupEndState:
				if(_animator.IsInTransition(_layer))
				{
					if(_animator.GetNextAnimatorStateInfo(_layer).shortNameHash == _shortNameHash){
						_state = AnimState.Over;
					    return false;
					}
				}
				// The event ends as soon as the end-state hash from parameter 2 is either the
				// target of a transition or the current state.
				if(_animator.GetCurrentAnimatorStateInfo(_layer).shortNameHash == _shortNameHash){
					_state = AnimState.Over;
					return false;
				}
				break;
			case AnimEndType.DefaultState:
				_state = AnimState.Over;
			    return false;
			case AnimEndType.StopPlay:
				if(_animator.GetCurrentAnimatorStateInfo(_layer).normalizedTime >= 1f && _animator.GetNextAnimatorClipInfo(_layer).Length==0)
				{
				    _state = AnimState.Over;
					return false;
				}
					
				break;
			case AnimEndType.OnlyUpdateStartFrame:
				if(_animator != null){
					_animator.Update(0);
				}
			    _state = AnimState.Over;
				return false;
			}
			return true;
		  case AnimState.Over:return false;
		  case AnimState.Play:return false;
		  
		}
		return true;
	}
	
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime, DataList parameter,DataList groupParameter){
		if(FirstUpdataPlayAnim(unityAI,parameter,false)==false){
			return UAiEventState.ExitEvent;
		}
        
        return UAiEventState.FrameRender;
	}
	
	public override UAiEventState ReUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime)
    {
		if(UpdataPlayAnim()==false){
			return UAiEventState.ExitEvent;
		}
		return UAiEventState.FrameRender;
	}
	
}
