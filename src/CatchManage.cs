using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 抓取管理
/// Sits on a catch parent and holds the AIs caught there: each step every held AI is moved so its
/// catch point (UnityAI.GetCatchPos) lies on the catch parent, and its gravity is skipped until it
/// is released by ClearCatch. Destroyed AIs drop out of the count.
/// </summary>
public class CatchManage : MonoBehaviour
{
    public class CatchUnit
    {
        public UnityAI _byCatchAi;
        public Transform _catchParent;
    }

    public List<CatchUnit> _catchUnits = new List<CatchUnit>();

    public int catchCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i != _catchUnits.Count; i++)
            {
                if (_catchUnits[i]._byCatchAi != null)
                {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// The unit holding this AI, or null when it is not held.
    /// </summary>
    public CatchUnit FindCatch(UnityAI unityAI)
    {
        return _catchUnits.Find(f => f._byCatchAi != null && f._byCatchAi.Equals(unityAI));
    }

    public void AddCatch(Transform catchParent, UnityAI target, DataList groupParameter)
    {
        CatchUnit catchUnit = new CatchUnit();
        catchUnit._byCatchAi = target;
        catchUnit._catchParent = catchParent;
        _catchUnits.Add(catchUnit);
        target.SkipGravitation(true);
        Hold(catchUnit);
    }

    /// <summary>
    /// Releases every held AI; a new list is made, so a walk over the old one is not disturbed.
    /// </summary>
    public void ClearCatch()
    {
        List<CatchUnit> catchUnits = _catchUnits;
        _catchUnits = new List<CatchUnit>();
        for (int i = 0; i != catchUnits.Count; i++)
        {
            if (catchUnits[i]._byCatchAi != null)
            {
                catchUnits[i]._byCatchAi.SkipGravitation(false);
            }
        }
    }

    void FixedUpdate()
    {
        _catchUnits = _catchUnits.FindAll(f => f._byCatchAi != null);
        for (int i = 0; i != _catchUnits.Count; i++)
        {
            Hold(_catchUnits[i]);
        }
    }

    void LateUpdate()
    {
        for (int i = 0; i != _catchUnits.Count; i++)
        {
            Hold(_catchUnits[i]);
        }
    }

    void Hold(CatchUnit catchUnit)
    {
        if (catchUnit._byCatchAi == null || catchUnit._catchParent == null)
        {
            return;
        }
        Transform catchPos = catchUnit._byCatchAi.GetCatchPos();
        Vector3 skew = catchUnit._catchParent.position - catchPos.position;
        catchUnit._byCatchAi.transform.position = catchUnit._byCatchAi.transform.position + skew;
    }
}
