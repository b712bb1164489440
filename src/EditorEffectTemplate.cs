/*
 * Declares a plain holder of hit data and an editor helper base class whose virtual hooks take an
 * EffectUnit by ref and do nothing until overridden.
 */
using UnityEngine;

public class DepositHitData
{
    public GameStruct.EffectUnit _hitEffectData;
    public float _attackHaltTime;
    public float _hitHaltTime;
    public GameEnum.Face _attackerFace;
    public float _attackRate;
    public int _hitChannel;
    public int _ATK;
    public int _deathChannel;
    public int _level;
}



/// <summary>
/// 在Editor中的添加特效的辅助类(2014.08.08-Add)
/// </summary>
public class EditorBaseEffect
{
    public EditorBaseEffect()
    { 
    
    }
    public virtual void InitDataList(ref GameStruct.EffectUnit effectUnit)
    { }
    public virtual void OnGUI(ref GameStruct.EffectUnit effectUnit,UnityAI masterAi)
    { }
}
