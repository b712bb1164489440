/*
 * Copies inspector-set level display data into static fields of _关卡条件显示 when 应用关卡条件显示 is called.
 * Awake packs the three per-star flags and after-completion strings into arrays indexed 0 to 2, so
 * it must run before that call.
 */
using UnityEngine;
using System;

public class GKTJ关卡条件显示 : MonoBehaviour
{

    // Use this for initialization
    public String _场景名;
    public Sprite _场景图;
    public String _建议等级;
    public String[] _星;


    public bool _星1仅一次;
    public bool _星2仅一次;
    public bool _星3仅一次;

    public String _星1仅一次内容完成后;
    public String _星2仅一次内容完成后;
    public String _星3仅一次内容完成后;

    String[] _仅一次内容完成后;
    bool[] _仅一次;

    void Awake()
    {
        _仅一次 = new bool[3];
        _仅一次[0] = _星1仅一次;
        _仅一次[1] = _星2仅一次;
        _仅一次[2] = _星3仅一次;

        _仅一次内容完成后 = new string[3];
        _仅一次内容完成后[0] = _星1仅一次内容完成后;
        _仅一次内容完成后[1] = _星2仅一次内容完成后;
        _仅一次内容完成后[2] = _星3仅一次内容完成后;

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void 应用关卡条件显示()
    {
        string[] _星 = new string[this._星.Length];
        for (int i = 0; i != this._星.Length; ++i)
        {
            // Builds a new array, so later edits to this component's _星 array don't alter the
            // static copy. A null entry throws here.
            _星[i] = this._星[i].Clone() as String;
        }

        _关卡条件显示.s_starDoc = _星;
        // These two arrays are shared by reference, not copied.
        _关卡条件显示.s_仅一次 = _仅一次;
        _关卡条件显示.s_仅一次完成后 = _仅一次内容完成后;

        _关卡条件显示.s_场景名 = _场景名;
        _关卡条件显示.s_场景图 = _场景图;
        _关卡条件显示.s_建议等级 = _建议等级;


    }
}
