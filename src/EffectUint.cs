/*
 * Defines the serializable settings for one effect (a kind, an id, gravity ranges and timing, a
 * prefab, an offset and a follow flag) and a static entry point that hands those settings to
 * EffectPlay.Play.
 */
using UnityEngine;
using System;

public class EffectUint : MonoBehaviour
{

    [Serializable]
    public enum EffectType
    {
        _无,
        _原点,
        _跟随,
        _重力,
    }

    [Serializable]
    public class EffectData
    {
        /// <summary>
        /// New data starts as _无 until a kind is chosen.
        /// </summary>
        public EffectType _effectType = EffectType._无;
        public int _effectId;
        public bool _effectUseHitPos;
        public bool _useGravity;
        public Vector2 _gravityX;
        public Vector2 _gravityY;
        public float _gravityT;
        public float _gravityDeclineStop;
        public GameObject _effectPrefab;
        public Vector3 _offset = new Vector3();
        public bool _follow;
    }

    /// <summary>
    /// Passes the settings, gravity and owning unit straight to EffectPlay.Play with no checks of
    /// its own.
    /// </summary>
    public static void PlayEffect(EffectData effectData, GameStruct.Gravity gravity, UnityAI mastUnityAI)
    {
        EffectPlay.Play(effectData, gravity, mastUnityAI);
    }
}
