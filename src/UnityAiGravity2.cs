/*
 * A gravity event configured entirely from its parameter list that also watches a userData
 * condition. While it runs, it keeps the object's own gravitation switched off through
 * SkipGravitation. It switches gravitation back on when the run ends normally or is interrupted.
 * If the condition reports a change, the run is interrupted and control passes to IpCtrl with the
 * same parameters.
 */
using UnityEngine;
using System;


public class UnityAiGravity2 : UnityAiGravity
{
    /// <summary>
    /// Set once InterruptUpdate has run, so a later normal end does not switch gravitation on a
    /// second time.
    /// </summary>
    bool _interruptUpdate = false;
    DataList _parameter;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        float mass = (float)parameter[(int)UnityAiGravity.Index.Mass];
        bool disableFaceStrength = (bool)parameter[(int)UnityAiGravity.Index.DisableFaceStrength];

        int IdleH = (int)parameter[(int)UnityAiGravity.Index.AnimatorStateHashUp];
        int walkH = (int)parameter[(int)UnityAiGravity.Index.AnimatorStateHashDown];
        int runH = (int)parameter[(int)UnityAiGravity.Index.AnimatorStateHashOver];
        _parameter = parameter;
        SetFloorHigh((float)parameter[(int)UnityAiGravity.Index.FloorHigh]);
        // Gravitation is suspended before the run starts so it does not act alongside the scripted
        // motion.
        unityAI.SkipGravitation(true);

        return GravityFirst(unityAI, mass, IdleH, walkH, runH, disableFaceStrength);
    }
    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (IsChange(unityAI, _parameter))
        {
            InterruptUpdate(unityAI, threadRealTime);
            return IpCtrl(unityAI, threadRealTime, _parameter, null);
        }
        // Re-applied every tick in case something else has switched gravitation back on.
        if (unityAI.GetSkipGravitation() == false)
        {
            unityAI.SkipGravitation(true);
        }
        var ret = GravityUpdateFloor(unityAI);
        if (ret == UAiEventState.ExitEvent && _interruptUpdate == false)
        {
            unityAI.SkipGravitation(false);
        }
        return ret;
    }
    public override void InterruptUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _interruptUpdate = true;
        unityAI.SkipGravitation(false);
    }

    /// <summary>
    /// Looks up the userData entry named by ParameSource and compares it with Value using Operator;
    /// a change is reported when DataList.Cmp returns 0.
    /// </summary>
    bool IsChange(UnityAI unityAI, DataList parameter)
    {
        int index = (int)parameter[(int)GameEnum.ParameterIndex.ParameSource];

        var arg = unityAI.userData[index];
        var right = parameter[(int)GameEnum.ParameterIndex.Value];
        ValueOperation.Operation operation = (ValueOperation.Operation)(int)parameter[(int)GameEnum.ParameterIndex.Operator];

        int ret = (int)DataList.Cmp(arg, operation, right, unityAI);
        if (ret == 0)
        {
            return true;
        }
        return false;
    }
}
