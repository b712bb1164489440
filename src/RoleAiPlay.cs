/*
 * Plays an Animator state and keeps the AI event alive until a chosen end condition holds.
 * FirstUpdate calls FirstUpdataPlayAnim to start the state and record the layer, end type and
 * target hash. ReUpdate then calls UpdataPlayAnim each step to poll the Animator. The _state field
 * carries this from Play through Update to Over, and both methods return false once it is Over.
 */
using UnityEngine;

public class RoleAiPlay : UnityAIEvent {
	
	private AnimState _state = AnimState.Play;

	private AnimEndType _animEndType;

	/// <summary>
	/// Hash of the state whose departure or arrival ends the wait, depending on _animEndType.
	/// </summary>
	private int _shortNameHash;
    private int _layer;

	/// <summary>
	/// Launches the animation once and returns true while there is still something to wait for.
	/// updateAnimator forces a zero-length Animator.Update for the end types that otherwise skip
	/// it.
	/// </summary>
	public bool FirstUpdataPlayAnim(UnityAI unityAI, DataList parameter, bool	updateAnimator){
		switch (_state) {
		case AnimState.Over:
			return false;
		case AnimState.Play:
			// With no Animator nothing is played, yet the state still moves to Update and true is
			// returned.
			Animator animator = unityAI.GetComponent<Animator>();
			if (animator != null) {

				int animatorStateHash = parameter[0];
				
				_layer = parameter[4];

			    bool isPlay = parameter[3];
				// If parameter 3 is false, the state restarts at normalized time 0; if true, Play
				// is called without a start time.
				if (!isPlay) {
					animator.Play (animatorStateHash, _layer, 0.0f);
				}else{
					animator.Play (animatorStateHash, _layer);
				}



				_animEndType = (AnimEndType)(int)parameter [1];
				switch (_animEndType) {
				case AnimEndType.None:
					_state = AnimState.Over;
                    if (updateAnimator)
                    {
                        animator.Update(0);
                    }
					return false;
				case AnimEndType.CurrentStateEnd:
					// Applies the Play at once, so the first hash check in UpdataPlayAnim sees the
					// new state.
					animator.Update (0);
					_shortNameHash = animatorStateHash;
					break;
				case AnimEndType.SetupEndState:
                    if (updateAnimator)
                    {
                        animator.Update(0);
                    }
                    _shortNameHash = parameter[2];
					break;
				case AnimEndType.DefaultState:
					if (updateAnimator) {
						animator.Update (0);
					}
					break;
                case AnimEndType.OnlyUpdateStartFrame:
                    animator.Update(0);
                    _state = AnimState.Over;
                    return false;
				default:
					break;
				}
			}
			_state = AnimState.Update;
			return true;
		default:
			return true;
		}
	}

	/// <summary>
	/// Checks the end condition chosen at launch. It returns false and moves to Over once that
	/// condition is met, and true while still waiting.
	/// </summary>
	public bool UpdataPlayAnim(UnityAI unityAI){
		switch (_state) {
		case AnimState.Update:
			switch (_animEndType) {
			case AnimEndType.None:
				_state = AnimState.Over;
				return false;
			case AnimEndType.CurrentStateEnd:
				Animator animator = unityAI.GetComponent<Animator>();
				AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo (_layer);
				// Ends when another state is current, a transition is under way, or normalizedTime
				// reaches 1.0, the end of the first full play.
				if (animatorStateInfo.shortNameHash != _shortNameHash || animator.IsInTransition(_layer) || animator.GetCurrentAnimatorStateInfo (_layer).normalizedTime >= 1.0f) {
					_state = AnimState.Over;
					return false;
				}
				break;
			case AnimEndType.SetupEndState:
				Animator animator2 = unityAI.GetComponent<Animator>();

				// Ends once the target hash is either the transition's destination or the current
				// state.
				if (animator2.IsInTransition(_layer)) {
					if (animator2.GetNextAnimatorStateInfo(_layer).shortNameHash == _shortNameHash) {
						_state = AnimState.Over;
						return false;
					}
				}
				if (animator2.GetCurrentAnimatorStateInfo (_layer).shortNameHash == _shortNameHash) {
					_state = AnimState.Over;
					return false;
				}
				break;
			case AnimEndType.DefaultState:
				Animator animator3 = unityAI.GetComponent<Animator>();
				if (animator3.IsInTransition(_layer)) {
					// A transition with no next clip also counts as finished. Otherwise the
					// default state is checked as the destination, then as the current state.
					if (animator3.GetNextAnimatorClipInfo(_layer).Length == 0) {
						_state = AnimState.Over;
						return false;
					}

					if (animator3.GetNextAnimatorStateInfo(_layer).shortNameHash == unityAI.defualtAnimatorState) {
						_state = AnimState.Over;
						return false;
					}
				}
				if (animator3.GetCurrentAnimatorStateInfo (_layer).shortNameHash == unityAI.defualtAnimatorState) {
					_state = AnimState.Over;
					return false;
				}
				break;
			case AnimEndType.StopPlay:
				Animator animator4 = unityAI.GetComponent<Animator>();
				// StopPlay ends once the current state has run at least one full length and no
				// next clip is pending.
				if (animator4.GetCurrentAnimatorStateInfo (_layer).normalizedTime >= 1.0f && animator4.GetNextAnimatorClipInfo(_layer).Length == 0) {
					_state = AnimState.Over;
					return false;
				}
				break;
            case AnimEndType.OnlyUpdateStartFrame:
                Animator animator5 = unityAI.GetComponent<Animator>();
                if (animator5 != null)
                {
                    animator5.Update(0);
                }
			    _state = AnimState.Over;
			    return false;
			default:
				break;
			}
			return true;
		case AnimState.Over:
			return false;
		case AnimState.Play:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Passes false, so only CurrentStateEnd and OnlyUpdateStartFrame force an Animator update at
	/// launch.
	/// </summary>
	public override UAiEventState FirstUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		if (!FirstUpdataPlayAnim (unityAI, parameter, false)) {
			return UAiEventState.ExitEvent;
		}
		return UAiEventState.Update;
	}

	public override UAiEventState ReUpdate (UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		if (!UpdataPlayAnim (unityAI)) {
			return UAiEventState.ExitEvent;
		}
		return UAiEventState.Update;
	}
}
