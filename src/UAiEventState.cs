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
    
    FrameRender = 1 << 10,          //渲染答题

    /// <summary>
    /// All bits except ExitTrggerGroup and FrameRender. Every other bit stays set.
    /// </summary>
    EventMask = ~(1 << 5 | 1 << 10),
}
