/*
 * Keeps a blob shadow on the highest floor under an AI object. When the AI enters a TriggerBox,
 * FirstUpdate adds that trigger's BoxCollider to a FloorShadow component on the AI, creating the
 * component on first use. UAiFloorShadowExit removes the collider from the same list when the AI
 * leaves. Each LateUpdate, FloorShadow casts a ray straight down against every tracked collider
 * and moves the shadow to the highest hit. FloorShadow needs a ShadowProjectorLink on the same
 * object and a UnityAI on the AI's transform parent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------------------------------
// 影子触发脚本(进入)
//--------------------------------------------------
public class UAiFloorShadowEnter : UnityAIEvent
{
    //--------------------------------------------------
    // 影子组件
    //--------------------------------------------------
    public class FloorShadow:MonoBehaviour
    {
        private Ray _ray;
        private Vector3 _org;
        /// <summary>
        /// Both the enter and exit events edit this list. A destroyed collider compares equal to
        /// null under Unity's overloaded ==, which is why stale entries are purged before use.
        /// </summary>
        public List<BoxCollider> _currentFloor;
        public UnityAI _parentUnityAI;
        public ShadowProjectorLink _shadowProjection;

        //---------------------------------------------------
        // 初始化函数
        //---------------------------------------------------
        private void Awake()
        {
            _currentFloor = new List<BoxCollider>();
            _ray = new Ray(new Vector3(), Vector3.down);
            _org = new Vector3();
            // LateUpdate dereferences this link's _shadow every frame the list is non-empty.
            _shadowProjection = transform.GetComponent<ShadowProjectorLink>();
        }

        //---------------------------------------------------
        // 重新设置影子的位置
        //---------------------------------------------------
        private void LateUpdate()
        {
            // Iterating backwards lets RemoveAt drop destroyed colliders without skipping the
            // element that slides into the freed index.
            for (int i = _currentFloor.Count - 1; i >= 0;--i )
            {
                if (_currentFloor[i] == null)
                {
                    _currentFloor.RemoveAt(i);
                }
            }
            if (_currentFloor.Count == 0)
            {
                return;
            }
            // This stays null when the AI's parent had no UnityAI at creation, so the shadow is
            // never moved for that object.
            if (_parentUnityAI == null)
            {
                return;
            }
            _org.x = _shadowProjection._shadow.transform.position.x;
            // The ray starts one unit above the parent AI's height, so a floor surface up to one
            // unit above the parent is still hit. Anything higher lies above the ray's start and
            // is missed.
            _org.y = _parentUnityAI.transform.position.y + 1.0f;
            _org.z = _shadowProjection._shadow.transform.position.z;
            _ray.origin = _org;
            _ray.direction = Vector3.down;
            RaycastHit hit;
            // y keeps the highest hit point and yInit records whether anything was hit. With hits
            // at 0.0 and 2.5 the shadow goes to 2.5; with no hits it keeps its last position.
            float y = float.MinValue;
            bool yInit = false;
            for (int i = _currentFloor.Count - 1; i >= 0; --i)
            {
                if (_currentFloor[i].Raycast(_ray, out hit, float.MaxValue))
                {
                    if (hit.point.y > y)
                    {
                        y = hit.point.y;
                        yInit = true;
                    }
                }
            }
            if (yInit)
            {
                // Only the height comes from the raycast; x and z follow this component's own
                // transform.
                _shadowProjection._shadow.transform.position = new Vector3(transform.position.x, y, transform.position.z);
            }
        }
    }

    public enum ParameIndex
    {
        /// <summary>
        /// 自身物体
        /// </summary>
        My,
        
        /// <summary>
        /// 触发的地面
        /// </summary>
        Other
    }
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // Slot Other (index 1) of the group parameters holds the entered trigger; anything that is
        // not a TriggerBox ends the event.
        TriggerBox trigger = (UnityEngine.Object)groupParameter[(int)ParameIndex.Other] as TriggerBox;
        if (trigger == null)
        {
            return UAiEventState.ExitEvent;
        }
        BoxCollider col = trigger.GetComponent<BoxCollider>();
        FloorShadow floorShadow = unityAI.GetComponent<FloorShadow>();
        if (floorShadow == null)
        {
            floorShadow = unityAI.gameObject.AddComponent<FloorShadow>();
            // The parent AI supplies the reference height for the downward ray. This lookup
            // happens only when the component is first added.
            floorShadow._parentUnityAI = unityAI.transform.parent.GetComponent<UnityAI>();
            if (floorShadow._parentUnityAI == null)
            {
                return UAiEventState.ExitEvent;
            }
        }
        // Prevents the same collider being tracked twice and purges destroyed entries along the
        // way.
        for (int i = floorShadow._currentFloor.Count - 1; i >= 0; --i)
        {
            if (floorShadow._currentFloor[i] == null)
            {
                floorShadow._currentFloor.RemoveAt(i);
                continue;
            }
            if (floorShadow._currentFloor[i].Equals(col))
            {
                return UAiEventState.ExitEvent;
            }
        }
        floorShadow._currentFloor.Add(col);
        return UAiEventState.ExitEvent;
    }
}
