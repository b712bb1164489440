using UnityEngine;

// Effect Class Hash: 907725886  -- Effect
public class EffectGeneral : EffectBase
{
    /// <summary>
    /// Adds nothing to EffectBase; EffectClass picks it for hash 907725886.
    /// </summary>
    public EffectGeneral()
    { }
}
