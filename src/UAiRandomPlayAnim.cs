/*
 * Plays one animator state picked at random from a configured list and keeps the AI event alive
 * until that state counts as finished. _state moves from Play to Update when the first call starts
 * the animation, and to Over when an end test passes. FirstUpdate drives the first step and
 * ReUpdate polls the second. How finished is judged depends on the entry's AnimEndType, and no
 * shown code moves _state back to Play.
 */
using UnityEngine;

public class UAiRandomPlayAnim : UnityAIEvent
{
	/// <summary>
	/// 播放动画结束类型
	/// </summary>
	private AnimEndType _animEndType;
	/// <summary>
	/// State hash the end test compares against: the played state for CurrentStateEnd, the entry's
	/// end-test state for SetupEndState.
	/// </summary>
	private int _shortNameHash;
	/// <summary>
	/// 动画所在层
	/// </summary>
	private int _layer;

	private AnimState _state = AnimState.Play;
	
	/// <summary>
	/// 第一帧执行动画播放
	/// </summary>
	public bool FirstUpdataPlayAnim(UnityAI unityAI, int layer, int stateHash, AnimEndType endType, bool rePlay, int endTestStateHash, bool updateAnimator)
	{
		switch (this._state)
		{
		case AnimState.Over:
			return false;
		case AnimState.Play:
		{	
			Animator animator = unityAI.GetComponent<Animator>();
			if (animator != null)
			{
				int nameHash = stateHash;
				_layer = layer;
				bool replay = rePlay;
				
				if (replay == false)      // 如果是连贯的动画 那么就不要重播动画
				{
					// Time 0 forces playback from the first frame.
					animator.Play(nameHash, _layer, 0);
				}
				else
				{
					animator.Play(nameHash, _layer);
				}
				
				
				_animEndType = endType;
				
				switch (_animEndType)
				{
				case AnimEndType.None:
					this._state = AnimState.Over;
					if (updateAnimator == true)
					{
						animator.Update(0);
					}
					return false;
				case AnimEndType.CurrentStateEnd:
					
					// Always updated so the current state info reports the new state before the
					// first poll; otherwise the old state's hash could end the wait at once.
					animator.Update(0);
					
					_shortNameHash = nameHash;
					
					break;
				case AnimEndType.SetupEndState:
					
					if (updateAnimator == true)
					{
						animator.Update(0);
					}
					
					_shortNameHash = endTestStateHash;
					break;
				case AnimEndType.DefaultState:
					if (updateAnimator == true)
					{
						animator.Update(0);
					}
					break;
				// Applies the first frame and finishes without any polling.
				case AnimEndType.OnlyUpdateStartFrame:
					animator.Update(0);
					this._state = AnimState.Over;
					return false;
				}
			}
			
			// Reached for every end type that needs polling, and also when the AI has no Animator.
			this._state = AnimState.Update;
			return true;
		}
		}
		
		return true;
	}

	/// <summary>
	/// 更新播放动画
	/// </summary>
	public bool UpdataPlayAnim(UnityAI unityAI)
	{
		switch (this._state)
		{
		case AnimState.Update:
		{
			switch (_animEndType)
			{
			case AnimEndType.None:
				
				this._state = AnimState.Over;
				
				return false;
			case AnimEndType.CurrentStateEnd:
				
				Animator animatorClip = unityAI.GetComponent<Animator>();
				
				
				AnimatorStateInfo animatorStateInfo = animatorClip.GetCurrentAnimatorStateInfo(_layer);
				
				// 如果现在的动画跟我要找的动画不一样了 或 正在过度 那么我就认为我找的动画已经播放过了
				if (animatorStateInfo.shortNameHash != _shortNameHash || animatorClip.IsInTransition(_layer) == true || animatorClip.GetCurrentAnimatorStateInfo(_layer).normalizedTime >= 1.0f)
				{
					this._state = AnimState.Over;
					
					return false;
				}
				
				break;
			case AnimEndType.SetupEndState:
				
				Animator animatorClip1 = unityAI.GetComponent<Animator>();
				
				
				// A transition heading into the end-test state already counts as reaching it.
				if (animatorClip1.IsInTransition(_layer) == true)
				{
					AnimatorStateInfo nextAnimatorStateInfo = animatorClip1.GetNextAnimatorStateInfo(_layer);
					if (nextAnimatorStateInfo.shortNameHash == _shortNameHash)
					{
						this._state = AnimState.Over;
						
						return false;
					}
				}      // 如果正在过度 那么我认为他正在执行我指定的状态
				
				AnimatorStateInfo animatorStateInfo1 = animatorClip1.GetCurrentAnimatorStateInfo(_layer);
				// 如果现在的动画跟我要找的动画一样了 那么我就认为我找的动画已经播放完了
				if (animatorStateInfo1.shortNameHash == _shortNameHash)
				{
					this._state = AnimState.Over;
					
					return false;
				}
				
				break;
			case AnimEndType.DefaultState:
				
				Animator animatorClip2 = unityAI.GetComponent<Animator>();
				
				if (animatorClip2.IsInTransition(_layer) == true)     // 如果正在过度
				{
					// A transition with no next clips is treated as finished.
					if (animatorClip2.GetNextAnimatorClipInfo(_layer).Length == 0)
					{
						this._state = AnimState.Over;
						
						return false;
					}
					
					AnimatorStateInfo animatorStateInfo3 = animatorClip2.GetNextAnimatorStateInfo(_layer);
					
					if (animatorStateInfo3.shortNameHash == unityAI.defualtAnimatorState)    // 跟默认动画相同了那么就认为播放完了
					{
						this._state = AnimState.Over;
						
						return false;
					}
				} 
				
				AnimatorStateInfo animatorStateInfo4 = animatorClip2.GetCurrentAnimatorStateInfo(_layer);
				
				if (animatorStateInfo4.shortNameHash == unityAI.defualtAnimatorState)     // 跟默认动画相同了那么就认为播放完了
				{
					this._state = AnimState.Over;
					
					return false;
				}
				
				break;
			case AnimEndType.StopPlay: // 用于判断是否动画已经停止了

				Animator animatorClip3 = unityAI.GetComponent<Animator>();
				
				
				// Done when the current state has run at least one full pass and no next clip is
				// queued.
				if (animatorClip3.GetCurrentAnimatorStateInfo(_layer).normalizedTime >= 1.0f && animatorClip3.GetNextAnimatorClipInfo(_layer).Length == 0)
				{
					this._state = AnimState.Over;
					
					return false;
				}

				break;
			case AnimEndType.OnlyUpdateStartFrame:
				
				Animator animatorClip4 = unityAI.GetComponent<Animator>();
				
				if (animatorClip4 != null)
				{
					animatorClip4.Update(0);
				}
				
				this._state = AnimState.Over;
				
				return false;
			}
			
			return true;
		}
		case AnimState.Over:
			return false;
		case AnimState.Play:
			return false;
		}
		
		return true;
	}

	public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
	{
		// parameter[0] must hold a Data object; an empty entry list exits without playing.
		Data data = (DataUnit.UserObject)parameter[0] as Data;

		if (data.entrys.Length == 0)
		{
			return UAiEventState.ExitEvent;
		}

		// The int Range excludes the upper bound, so each entry is equally likely; with three
		// entries the index is 0, 1 or 2.
		Entry entry = data.entrys[Random.Range(0,data.entrys.Length)];


		// Passing false means the animator is force-updated only for the end types that always do
		// so.
		bool ret = FirstUpdataPlayAnim (unityAI, entry.layer, entry.stateHash, entry.endType, entry.rePlay, entry.endTestStateHash , false);

		if (ret == false)
		{
			return UAiEventState.ExitEvent;
		}

        // CheckDistory keeps the event running so ReUpdate can poll the end test.
        return (UAiEventState.CheckDistory);
    }

	public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
	{
		bool ret = UpdataPlayAnim (unityAI);
		
		if (ret == false)
		{
			return UAiEventState.ExitEvent;
		}

        return (UAiEventState.CheckDistory);
	}

	[System.Serializable]
	public class Entry
	{
		public int layer;
		public int stateHash;
		public AnimEndType endType;
		public bool rePlay;
		public int endTestStateHash;
	}
	
	[System.Serializable]
	public class Data : DataUnit.UserObject
	{
		public Entry[] entrys;
	}
}
