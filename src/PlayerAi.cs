/*
 * Player UnityAI: forwards lifecycle callbacks to the base, tags its object Player, and relays
 * touch input to the base's Trigger and direction into _direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerAi : UnityAI
{
    public float _moveSpeed;
    public GameEnum.Direction _direction;
    public RoleComponent _roleComponent;

    void Awake()
    {
        AiAwake();
        transform.tag = "Player";
        // Starts with no direction, whatever the inspector held.
        _direction = GameEnum.Direction.None;
    }
    void Start()
    {
        AiStart();
    }

    void FixedUpdate()
    {
        AiFixedUpdate();
    }

    private void UpdateDirection()
    {
        
    }
    public void Touch(ThreadDefine.Trigger triggerType, PointerEventData eventData)
    {
        // Only triggerType is passed on, marked as coming from Input.
        Trigger(GameEnum.TriggerSource.Input, triggerType);
    }

    public void Direction(GameEnum.Direction direction)
    {
        _direction = direction;
        UpdateDirection();
    }
}
