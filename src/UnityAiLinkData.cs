/*
 * Serializable bundle of one AI's linked data: camera shakes, effects, audio, thread user data,
 * and a main thread plus sub-threads. It also provides a lookup from thread id to thread data.
 */
using System;
using UnityEngine;

[Serializable]
public class UnityAiLinkData
{
    public GameStruct.Waggle[] _cameraWaggels;
    public GameStruct.EffectUnit[] _effects;
    public EffectUint.EffectData[] _effectList; //显示列表
    public GameStruct.AudioData[] _audioList; //显示列表
    public int _audioSID = 1;
    public int _effectSID = 1;
    public int _aiGroupID = 1;
    public int _cameraWaggelsID = 1; 
    public DataList _userData; //线程数据
    public int _thID;
    public AiThreadSrcData _mainTh;
    public AiThreadSrcData[] _subTh;

    /// <summary>
    /// Checks _mainTh first, then _subTh in order, and returns null when no id matches; both must
    /// be non-null.
    /// </summary>
    public AiThreadSrcData GetAiThreadSrcDataForID(int threadID)//根据ID 获取数据对象--
    {
        if (_mainTh._threadId == threadID)
            return _mainTh;
        for (int i = 0; i != _subTh.Length; i++)
        {
            if (_subTh[i]._threadId == threadID)
                return _subTh[i];
        }
        return null;
    }
}
