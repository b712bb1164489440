/*
 * Slides this object's child named "POS" sideways as an AI event: FirstUpdate reads a speed and
 * caches the child's RectTransform, then ReUpdate moves it every call until it passes x 800.
 */
using UnityEngine;

public class MoveCard : UnityAIEvent
{
    private float _moveX;

    //卡牌相关信息
    private Transform _tran;

    private RectTransform _rectTransform;

    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter,
        DataList groupParameter)
    {
        // Speed in anchored units per second, scaled by smoothDeltaTime in ReUpdate.
        _moveX = (float)parameter[0];

        Transform tran = unityAI.gameObject.transform.FindChild("POS");
        _rectTransform = tran.GetComponent<RectTransform>();

        return UAiEventState.CanChild | UAiEventState.ReUpdate;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        Vector2 temp = _rectTransform.anchoredPosition;
        _rectTransform.anchoredPosition = new Vector2(temp.x + Time.smoothDeltaTime * _moveX, temp.y);

        // Tests the position from before this frame's move, so exit comes one call after crossing
        // 800.
        if(temp.x > 800)
        {
            return UAiEventState.ExitEvent;
        }

        return UAiEventState.CanChild | UAiEventState.ReUpdate;
    }
}
