/*
 * Keeps a list of AiCallBack delegates, and CallBack invokes them in order with one DataList. Add
 * skips a delegate equal to one already listed, while the + operator appends without checking, so
 * a delegate added that way can fire twice. Every member uses the list that Awake creates.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnityAiCallBack : MonoBehaviour
{
    public delegate void AiCallBack(DataList parameter);
    public List<AiCallBack> _aiCallBacks;

    void Awake()
    {
        this._aiCallBacks = new List<AiCallBack>();
    }
    public void CallBack(DataList parameter)
    {
        if (_aiCallBacks.Count > 0)
        {
            for (int i = 0; i != _aiCallBacks.Count; i++)
            {
                _aiCallBacks[i](parameter);
            }
        }
    }

    public void Add(AiCallBack aiCallBack)
    {
        for (int i = 0; i != this._aiCallBacks.Count; i++)
        {
            if (this._aiCallBacks[i].Equals(aiCallBack))
            {
                return;
            }
        }
        this._aiCallBacks.Add(aiCallBack);
    }
    public void Remove(AiCallBack aiCallBack)
    {
        // List.Remove drops only the first equal delegate, so a duplicate added with + remains.
        this._aiCallBacks.Remove(aiCallBack);
    }

    /// <summary>
    /// Used as an expression such as callBacks + handler; it returns the handler, not the
    /// component.
    /// </summary>
    public static AiCallBack operator +(UnityAiCallBack l, AiCallBack r)
    {
        l._aiCallBacks.Add(r);
        return r;
    }

    public static AiCallBack operator -(UnityAiCallBack l, AiCallBack r)
    {
        l._aiCallBacks.Remove(r);
        return r;
    }
}
