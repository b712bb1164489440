using System;

[Serializable]
public enum UAiEventState
{

    Update = 1 << 0,                //更新
    ExitEvent = 1 << 1,             //退出事件
    ExitGroup = 1 << 2,             //退出组
    ExitTrggerGroup = 1 << 5,

    Jmp = 1 << 3,                   //跳到标签
    Call = 1 << 4,                  //调用标签
    
    Interrupt = 1 << 6,
    Back = 1 << 7,
    Normal = 1 << 8,
    Custom = 1 << 9,
    FrameRender = 1 << 10,          //渲染答题
    ReUpdateEnable = 1 << 11,
    WaitExecute = 1 << 12,
    ReUpdate = 1 << 13,
    CanChild = 1 << 14,
    CheckDistory = 1 << 15,
    NotCheckDistory = 1 << 16,      //with ExitEvent: the walk of the group stops for this frame
    ClosePrefix = 1 << 17,          //with ExitEvent: the walk of the whole thread stops for this frame

    /// <summary>
    /// All bits except ExitTrggerGroup and FrameRender. Every other bit stays set.
    /// </summary>
    EventMask = ~(1 << 5 | 1 << 10),
}
