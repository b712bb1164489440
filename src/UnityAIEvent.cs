/*
 * Base class for AI event steps, plus helpers they share: reflective calls and coroutine starts on
 * components named in a DataList, a phased Animator driver, operations on user data, and picking
 * the right side of a trigger collision. For animation, GetAnimatorPlayerData builds an
 * AnimatorPlayerData in the Play state once. UpdataPlayAnim is then called each tick with that
 * same state by ref: Play issues Animator.Play and usually moves to Update, Update polls the
 * Animator until the AnimEndType condition holds, and then Over. Subclasses override FirstUpdate,
 * ReUpdate and InterruptUpdate.
 */
using System;
using UnityEngine;
public class UnityAIEvent
{
    //  AnimEndType 六种类型
    //	None ,					初始化完成，就结束状态机
    //CurrentStateEnd, 			在设定的 动作时间完成后，才结束状态机
    //SetupEndState,			并且跳到下一个状态结束,当前状态不做限定.
    //DefaultState, 			是调到 Animaton的默认动作状态--giddy,结束状态机.
    //StopPlay						设置完状态机，直接结束状态机，动画继续播放
    //OnlyUpdateStartFrame	设置完状态机，直接结束状态机，动画停止
    public enum AnimEndType
    {
        None,
        CurrentStateEnd,
        SetupEndState,
        DefaultState,
        StopPlay,
        OnlyUpdateStartFrame,
    }
    //播放状态  默认状态：Update状态，Over状态，第一帧已经触发了播放动画的指令,第三帧，动画数据已经OK，可以播放动画了
    //传统的播放动画方式，需要延迟三帧，才能正确的访问，播放动画数据的OK性，所以现阶段，我们访问四个值来表示-- 
    //1）播放动画 AnimState.Play -- Animator.Play(hashCode,0);-- 
    //2）更新动画数据 AnimState.Update-- Animator.Update(0);  --3访问隔数据
    //3）AnimState.Over--动画状态设置完成 根据不同的动作类型返回不同的
    public enum AnimState
    {
        /// <summary>
        /// UpdataPlayAnim advances a state in place. Play moves to Update, or straight to Over for
        /// None and OnlyUpdateStartFrame. Update moves to Over once its end condition holds. Over
        /// is terminal.
        /// </summary>
        Update,
        Over,
        Play
    }

    //动画播放状态类--
    public struct AnimatorPlayerData
    {
        /// <summary>
        /// Starts at Play and is written back by the ref overload of UpdataPlayAnim.
        /// </summary>
        public AnimState animState;//访问动画播放状态
        public int layer;//防止动画播放层
        public int stateHash;//动画状态状态
        public AnimEndType endType;//动画状态结束类型,嵌入数据结束类型--
        /// <summary>
        /// Short-name hash tested by CurrentStateEnd and SetupEndState; DefaultState compares
        /// against unityAI.defualtAnimatorState instead.
        /// </summary>
        public int endTypeHasStateHashId;//动画结束判断状态 使用
        /// <summary>
        /// Read inversely to its name: false restarts the state at normalized time 0, while true
        /// calls Play without a start time.
        /// </summary>
        public bool rePlay;//重播
    };
    //动画状态列表
    public class AnimStateList
    {
        public int[] _animHashs;
        public string[] _animStrings;
    }

    public UnityAIEvent()
    {

    }

    //动态的计算相关的方法
    public object CalFunction(UnityAI unityAI, DataList parameter, int classkey, int functionkey, int parmKey)
    {
        // parameter holds the component type name at classkey and the public method name at
        // functionkey; parmKey is read only when that method takes exactly one argument.
        string _class = (string)parameter[classkey];
        string _function = (string)parameter[functionkey];
        //动态执行方法
        Component componet = unityAI.gameObject.GetComponent(_class);
        if (componet != null)
        {
            // GetMethod by name sees only public methods, and it throws AmbiguousMatchException if
            // the name is overloaded.
            System.Reflection.MethodInfo _Method = componet.GetType().GetMethod(_function);
            if (_Method != null)
            {
                System.Reflection.ParameterInfo[] pars = _Method.GetParameters();
                // Only methods with zero or one parameter are invoked. Two or more parameters, or
                // an unlisted parameter type, fall through to return null.
                if (pars.Length == 0)
                {
                    return _Method.Invoke(componet, null);
                }
                else if (pars.Length == 1)
                {
                    System.TypeCode _TypeCode = System.Type.GetTypeCode(pars[0].ParameterType);
                    switch (_TypeCode)
                    {
                        case TypeCode.Boolean:
                            {
                                bool s1 = (bool)parameter[parmKey];
                                object[] objects = { s1 };
                                return _Method.Invoke(componet, objects);
                            }
                        // A double parameter is also read from the DataList as float.
                        case TypeCode.Single:
                        case TypeCode.Double:
                            {
                                float f1 = (float)parameter[parmKey];
                                object[] objects = { f1 };
                                return _Method.Invoke(componet, objects);
                            }
                        case TypeCode.String:
                            {
                                string s1 = (string)parameter[parmKey];
                                object[] objects = { s1 };
                                return _Method.Invoke(componet, objects);
                            }
                        case TypeCode.Int32:
                            {
                                int int1 = (int)parameter[parmKey];
                                object[] objects = { int1 };
                                return _Method.Invoke(componet, objects);
                            }
                        // Any other parameter type receives the raw _objectV of the DataUnit
                        // rather than a typed cast.
                        case TypeCode.Object:
                            {
                                System.Object a1 = parameter[parmKey]._objectV;
                                object[] objects = { a1 };
                                return _Method.Invoke(componet, objects);
                            }
                        default:
                            break;
                    }
                }
            }


        }
        // Also reached when the component or method is missing, so null here does not tell failure
        // apart from a method that returns null or void.
        return null;
    }

    //动态计算数据的方法--
    public Coroutine CalFunctionCoroutine(UnityAI unityAI, DataList parameter, int classkey, int functionkey, int parmKey, CoroutineState state)
    {
        string _class = (string)parameter[classkey];
        string _function = (string)parameter[functionkey];
        Component component = unityAI.gameObject.GetComponent(_class);
        if (component != null)
        {
            MonoBehaviour mono = component as MonoBehaviour;
            if (mono)
            {
                System.Reflection.MethodInfo _Method = component.GetType().GetMethod(_function);
                if (_Method != null)
                {
                    // Only one-parameter methods get a value; every other method is started with
                    // null.
                    object par = null;
                    System.Reflection.ParameterInfo[] pars = _Method.GetParameters();
                    if (pars.Length == 1)
                    {
                        System.TypeCode _TypeCode = System.Type.GetTypeCode(pars[0].ParameterType);
                        switch (_TypeCode)
                        {
                            case TypeCode.Boolean:
                                par = (bool)parameter[parmKey];
                                break;
                            case TypeCode.Single:
                            case TypeCode.Double:
                                par = (float)parameter[parmKey];
                                break;
                            case TypeCode.String:
                                par = (string)parameter[parmKey];
                                break;
                            case TypeCode.Int32:
                                par = (int)parameter[parmKey];
                                break;
                            case TypeCode.Object:
                                // Unlike CalFunction, an object-typed parameter receives the
                                // CoroutineState passed in, not a DataList value.
                                par = state;
                                break;
                            default:
                                // An unsupported single parameter type returns null without
                                // starting anything.
                                return null;
                        }
                    }
                    // StartCoroutine by string looks the method up again by name; the MethodInfo
                    // above only checks that it exists and reads its parameter type.
                    return mono.StartCoroutine(_function, par);
                }
            }
        }
        return null;
    }
    //数据如何触发从UnityAi 移动到这里-- 
    //动画信息接口 一次性更新--
    public AnimatorPlayerData GetAnimatorPlayerData(DataList dastaList)
    {
        AnimatorPlayerData animData = new AnimatorPlayerData();
        // Starting at Play makes the first UpdataPlayAnim call issue Animator.Play.
        animData.animState = AnimState.Play;
        animData.layer = (int)dastaList[GameEnum.AiDataIndex.AnimatorLayer];
        animData.stateHash = (int)dastaList[GameEnum.AiDataIndex.AnimatorStateHash];
        //code 相关的数据定义和配置源数据一样--
        animData.endType = (AnimEndType)((int)dastaList[GameEnum.AiDataIndex.AnimatorEndMethod]);
        animData.endTypeHasStateHashId = (int)dastaList[GameEnum.AiDataIndex.AnimatorHasEndStateId];
        animData.rePlay = (bool)dastaList[GameEnum.AiDataIndex.AnimatorResetPlay];
        return animData;
    }
    //动画信息接口
    public bool UpdataPlayAnim(UnityAI unityAI, ref AnimatorPlayerData playData, bool updateAnimator = false)
    {
        // Passes playData.animState by ref, so phase changes land back in the caller's struct.
        return UpdataPlayAnim(unityAI, ref playData.animState, playData.layer, playData.stateHash, playData.endType, playData.endTypeHasStateHashId, playData.rePlay, updateAnimator);
    }

    //动画状态控制--
    public bool UpdataPlayAnim(UnityAI unityAI, ref AnimState animState, int layer, int stateHash, AnimEndType endType, int endTestStateHash, bool rePlay, bool updateAnimator)
    {
        // A zero hash means no animation is configured: the state is left unchanged and false ends
        // the step.
        if (stateHash == 0)
            return false;

        switch (animState)
        {
            case AnimState.Update:
                // Each branch checks its end condition once per tick. If the condition fails,
                // control breaks out to the final return true so the caller polls again.
                switch (endType)
                {
                    case AnimEndType.None:
                        animState = AnimState.Over;
                        return false;
                    case AnimEndType.CurrentStateEnd:
                        Animator animator0 = unityAI.GetComponent<Animator>();
                        AnimatorStateInfo info0 = animator0.GetCurrentAnimatorStateInfo(layer);
                        // Ends when the layer has left the target state, is blending elsewhere, or
                        // has played the state through once. For example, normalizedTime 0.6 in
                        // the target state with no transition keeps polling, while 1.0 ends the
                        // step.
                        if (info0.shortNameHash != endTestStateHash || (animator0.IsInTransition(layer) == true) || animator0.GetCurrentAnimatorStateInfo(layer).normalizedTime >= 1)
                        {
                            animState = AnimState.Over;
                            return false;
                        }
                        break;
                    case AnimEndType.SetupEndState://并且跳到下一个状态结束--
                        Animator animator1 = unityAI.GetComponent<Animator>();
                        // Ends as soon as a transition targets endTestStateHash or the current
                        // state already is it, whatever the state being left is doing.
                        if (animator1.IsInTransition(layer) == true)
                        {
                            if (animator1.GetNextAnimatorStateInfo(layer).shortNameHash == endTestStateHash)
                            {
                                animState = AnimState.Over;
                                return false;
                            }

                        }
                        if (animator1.GetCurrentAnimatorStateInfo(layer).shortNameHash == endTestStateHash)
                        {
                            animState = AnimState.Over;
                            return false;

                        }
                        break;
                    case AnimEndType.DefaultState://到animaton的redy状态结束--
                        Animator animator2 = unityAI.GetComponent<Animator>();
                        if (animator2.IsInTransition(layer) == true)
                        {
                            // A transition whose next state has no clips counts as finished.
                            if (animator2.GetNextAnimatorClipInfo(layer).Length == 0)
                            {
                                animState = AnimState.Over;
                                return false;
                            }
                            // Ends when the layer is heading to, or already in,
                            // unityAI.defualtAnimatorState.
                            if (animator2.GetNextAnimatorStateInfo(layer).shortNameHash == unityAI.defualtAnimatorState)
                            {
                                animState = AnimState.Over;
                                return false;
                            }

                        }
                        if (animator2.GetCurrentAnimatorStateInfo(layer).shortNameHash == unityAI.defualtAnimatorState)
                        {
                            animState = AnimState.Over;
                            return false;
                        }
                        break;
                    case AnimEndType.StopPlay://设置完状态机，直接结束状态机，动画继续播放--
                        Animator animator3 = unityAI.GetComponent<Animator>();
                        // Ends once the current state reaches normalizedTime 1 with no next clip
                        // queued; nothing here stops the Animator.
                        if (animator3.GetCurrentAnimatorStateInfo(layer).normalizedTime >= 1 && animator3.GetNextAnimatorClipInfo(layer).Length == 0)
                        {
                            animState = AnimState.Over;
                            return false;
                        }
                        break;
                    case AnimEndType.OnlyUpdateStartFrame:
                        Animator animator = unityAI.GetComponent<Animator>();
                        // Unlike the other Update branches, this one tolerates a missing Animator.
                        // Update(0) evaluates with zero elapsed time to apply the pending state.
                        if (animator != null)
                        {
                            animator.Update(0);
                        }
                        animState = AnimState.Over;
                        return false;
                    default:
                        break;
                }
                //访问部分动画状态中的数据--
                //此处可以访问 动画状态机里面的相关数据
                break;
            case AnimState.Over:
                // Repeated calls after finishing do nothing and return false.
                return false;
            case AnimState.Play:
                //json属性直接提供animator 状态的Hash 模式，让代码直接获取Hash 播放动画
                Animator animator4 = unityAI.GetComponent<Animator>();
                if (animator4 != null)
                {
                    int hash = stateHash;
                    bool _re = rePlay;
                    // With rePlay false, the state restarts at time 0 even if it is already
                    // playing.
                    if (_re == false)
                    {
                        animator4.Play(hash, layer, 0);
                    }
                    else
                    {
                        animator4.Play(hash, layer);
                    }
                    switch (endType)
                    {
                        //如果是直接播放动画 ，播放完就终止状态动画 --同步第1帧的状态数据--开发者可以自定义第二帧的数据
                        case AnimEndType.None:
                            animState = AnimState.Over;
                            // None finishes immediately after Play; updateAnimator lets the caller
                            // apply the Play within this same frame.
                            if (updateAnimator == true)
                                animator4.Update(0);
                            return false;
                        case AnimEndType.CurrentStateEnd:
                            animator4.Update(0);//马上同步数据--Play后 必须访问 Update 才会马上修改ANimator的状态机数据--
                            break;
                        // SetupEndState and DefaultState only sync immediately when the caller
                        // asks; otherwise the Animator's own update applies the Play.
                        case AnimEndType.SetupEndState:
                            if (updateAnimator == true)
                                animator4.Update(0);
                            break;
                        case AnimEndType.DefaultState:
                            if (updateAnimator == true)
                                animator4.Update(0);
                            break;
                        case AnimEndType.OnlyUpdateStartFrame:
                            // Applies the new state's first frame and finishes at once, without an
                            // Update phase.
                            animator4.Update(0);
                            animState = AnimState.Over;
                            return false;
                        default:
                            break;
                    }
                }
                // The remaining end types move on to polling, and true asks the caller to tick
                // again. This line is also reached when unityAI has no Animator.
                animState = AnimState.Update;
                return true;
            default:
                break;
        }
        return true;
    }


    /// <summary>
    /// 数据相关的操作--
    /// </summary>
    /// <param name="userDataIdField">用户的数据索引</param>
    /// <param name="rootData">用户的空间</param>
    /// <param name="parameter"></param>
    /// <param name="varField">操作的值-使用原型值，必须标定DataType</param>
    /// <param name="opField">操作符</param>
    public static void DataListValueOp(DataList rootData, DataList parameter, int userDataIdField, int varField, int opField, UnityAI unityAI)
    {
        // The value at userDataIdField is an index into rootData. For example, 3 targets
        // rootData[3], which DataList.ValueOp combines with the operand at varField using the
        // operator code at opField.
        int dataKey = (int)parameter[userDataIdField];
        DataUnit srcValue = rootData[dataKey];
        DataUnit changeValue = parameter[varField];
        DataList.VAROP op = (DataList.VAROP)(int)parameter[opField];
        DataList.ValueOp(srcValue, op, changeValue, unityAI);
    }

    /// <summary>
    /// Returns the UnityAI of whichever box in the trigger's group parameters does not belong to
    /// myUnityAI. If the Other box is actually mine, the My box's owner is returned.
    /// </summary>
    public UnityAI GetColliderOtherUnityAI(UnityAI myUnityAI, DataList groupParameter)
    {
        if (groupParameter == null)
            return null;
        // The stored value is cast through UnityEngine.Object, and as yields null when it is not a
        // TriggerBox.
        TriggerBox other = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
        if (other == null)
            return null;
        if (myUnityAI.Equals(other.GetUnityAI()))
        {
            TriggerBox my = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.My]) as TriggerBox;
            return my.GetUnityAI();
        }
        else
        {
            TriggerBox other1 = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
            return other1.GetUnityAI();
        }
    }
    /// <summary>
    /// Same selection as GetColliderOtherUnityAI, but returns the box itself; groupParameter must
    /// not be null here.
    /// </summary>
    public TriggerBox GetColliderOtherTriggerBox(UnityAI myUnityAI, DataList groupParameter)
    {
        TriggerBox other = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
        if (other == null)
            return null;
        if (myUnityAI.Equals(other.GetUnityAI()))
        {
            TriggerBox my = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.My]) as TriggerBox;
            return my;
        }
        else
        {
            TriggerBox other1 = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
            return other1;
        }
    }

    /// <summary>
    /// The mirror of GetColliderOtherTriggerBox: returns the box owned by myUnityAI, meaning Other
    /// when it is mine and My otherwise.
    /// </summary>
    public TriggerBox GetColliderMyTriggerBox(UnityAI myUnityAI, DataList groupParameter)
    {
        TriggerBox other = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
        if (other == null)
            return null;
        if (myUnityAI.Equals(other.GetUnityAI()))
        {
            TriggerBox my = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.Other]) as TriggerBox;
            return my;
        }
        else
        {
            TriggerBox other1 = (UnityEngine.Object)(groupParameter[TriggerBox.ParameIndex.My]) as TriggerBox;
            return other1;
        }
    }
    /// <summary>
    /// Both update hooks return ExitEvent by default and InterruptUpdate does nothing, so a base
    /// event ends at once unless a subclass overrides them.
    /// </summary>
    public virtual UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter) { return UAiEventState.ExitEvent; }
    public virtual UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) { return UAiEventState.ExitEvent; }
    public virtual void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime) { }
}
