/*
 * RestPos moves this object back to its local origin, then calls UpdateMax twice on the linked
 * ViewCameraFollw if one is set; PlaySingleSkill does nothing.
 */
using UnityEngine;


public class HeroViewCtrl : MonoBehaviour {
    [@HideInInspector]
    public ViewCameraFollw _viewCameraFollw = null;

    public void RestPos()
    {
        base.transform.localPosition = Vector3.zero;

        if (_viewCameraFollw != null)
        {
            _viewCameraFollw.UpdateMax();
            _viewCameraFollw.UpdateMax();
        }
    }

    public void PlaySingleSkill()
    {

    }
}
