using UnityEngine;

/// <summary>
/// 碰撞阻挡
/// Added by each TriggerBox. UAiCollideBlock records the box overlapping it on the left or right;
/// on the next physics step DisposeUpdate weighs the resistances when this box moves into that
/// neighbour: a weaker neighbour is carried along by the step, an equal or stronger one blocks the
/// owner on that side (UnityAI.blockResistance, which slows the owner when it has _blockSlow).
/// The neighbours are then forgotten until recorded again.
/// </summary>
public class ColliderBlockManager : MonoBehaviour
{
    private float _selfResistance;
    private TriggerBox _leftSide;
    private TriggerBox _rightSide;

    public float selfResistance
    {
        get { return _selfResistance; }
        set { _selfResistance = value; }
    }

    public TriggerBox leftSide
    {
        get { return _leftSide; }
        set { _leftSide = value; }
    }

    public TriggerBox rightSide
    {
        get { return _rightSide; }
        set { _rightSide = value; }
    }

    public void Reset()
    {
        _leftSide = null;
        _rightSide = null;
    }

    public void DisposeUpdate(Vector3 moveDirection)
    {
        if (moveDirection.x > 0 && _rightSide != null)
        {
            Push(_rightSide, moveDirection.x, false);
        }
        if (moveDirection.x < 0 && _leftSide != null)
        {
            Push(_leftSide, moveDirection.x, true);
        }
        Reset();
    }

    private void Push(TriggerBox other, float moveX, bool left)
    {
        UnityAI selfAI = GetComponent<TriggerBox>().GetUnityAI();
        UnityAI otherAI = other.GetUnityAI();
        if (otherAI == null || otherAI.Equals(selfAI))
        {
            return;
        }
        if (other.selfResistance < _selfResistance)
        {
            Vector3 pos = otherAI.transform.position;
            otherAI.transform.position = new Vector3(pos.x + moveX, pos.y, pos.z);
        }
        else if (selfAI != null)
        {
            if (left)
            {
                selfAI.blockResistance.left += 1;
            }
            else
            {
                selfAI.blockResistance.right += 1;
            }
        }
    }
}
