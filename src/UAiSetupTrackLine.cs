/*
 * Draws a line between two Transforms with an AITrackLine component. FirstUpdate removes any
 * existing line component on the AI and adds a new one, either on the AI or on a named child. It
 * then fills in the endpoints, width, material, sorting layer and colour from the parameters. The
 * component draws in Start and redraws only when an endpoint moves.
 */
using SLua;
using UnityEngine;
using LuaInterface;

//设置跟踪线
[CallGenerate.SLua.Outside]
public class UAiSetupTrackLine : UnityAIEvent
{
    //Data0跟踪点1坐标
    //Data1跟踪点2坐标
    //Data2线条尺寸
    //Data3线条材质

    //Data-1线条颜色
    //Data-2线条颜色

    public class AITrackLine : MonoBehaviour
    {
        /// <summary>
        /// Hash of the name in parameter 4.
        /// </summary>
        public int sid;
        public Transform start;
        public Transform end;
        public float size;
        public Material material;
        public Color color;
        /// <summary>
        /// Passed to LayerManage to get the sorting layer name.
        /// </summary>
        public int _layer;
        /// <summary>
        /// The LineRenderer in use; null means nothing is drawn, and Update does nothing.
        /// </summary>
        LineRenderer _line;
        /// <summary>
        /// Last drawn endpoint positions, compared each frame to skip redrawing when nothing moved.
        /// </summary>
        Vector3 _start;
        Vector3 _end;
        /// <summary>
        /// Start runs after FirstUpdate has filled in the fields; a missing endpoint disables the
        /// component without drawing.
        /// </summary>
        void Start()
        {
            if (start == null || end == null)
            {
                enabled = false;
                return;
            }
            _start = start.position;
            _end = end.position;
            ReDrawLine();
        }
        void Update()
        {
            if (_line != null)
            {
                // If an endpoint is destroyed, the line is removed and _line is left null, so
                // drawing stops until something else calls ReDrawLine.
                if (start == null || end == null)
                {
                    DestroyObject(_line);
                    _line = null;
                    return;
                }
                if (start.position != _start
                    || end.position != _end)
                {
                    _start = start.position;
                    _end = end.position;
                    ReDrawLine();
                }
            }
        }
        /// <summary>
        /// Disabling the component removes the line, including the case where Start disables it.
        /// </summary>
        void OnDisable()
        {
            ClearLine();
        }
        /// <summary>
        /// Reuses an existing LineRenderer on the object and adds one only if none is there, then
        /// sets two points, equal start and end widths, and one colour for both ends.
        /// </summary>
        void ReDrawLine()
        {
            _line = gameObject.GetComponent<LineRenderer>();
            if(_line==null)
            {
                _line = gameObject.AddComponent<LineRenderer>();
            }
            
            if (_line != null)
            {
                _line.receiveShadows = false;
                _line.sortingLayerName = LayerManage.CreateLayerHandle(_layer).layerName;
                _line.material = material;
                _line.SetVertexCount(2);
                _line.SetWidth(size, size);
                _line.SetPosition(0, _start);
                _line.SetPosition(1, _end);
                _line.SetColors(color, color);
            }
        }
        /// <summary>
        /// Destroys only the LineRenderer component; the AITrackLine itself stays.
        /// </summary>
        public void ClearLine()
        {
            if (_line != null)
            {
                DestroyObject(_line);
                _line = null;
            }
        }
    }
    //Data0跟踪点1坐标
    //Data1跟踪点2坐标
    //Data2线条尺寸
    //Data3线条材质
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        // Any previous line component on the AI object is destroyed before the new one is added,
        // so a repeated event replaces the old line.
        AITrackLine track = ((GameObject)unityAI.gameObject).GetComponent<AITrackLine>();
        if (track != null)
        {
            GameObject.Destroy(track);
        }
        // When flag 6 is set, a child named by parameter 4 is created under the AI with its local
        // transform kept, and the line lives there.
        bool createChild = (bool)parameter[6];
        if(createChild)
        {
            GameObject go = new GameObject((string)parameter[4]);
            go.transform.SetParent(unityAI.transform,false);
            track = go.AddComponent<AITrackLine>();
        }
        else
        {
            track = ((GameObject)unityAI.gameObject).AddComponent<AITrackLine>();
        }
        track.sid = Animator.StringToHash((string)parameter[4]);
        track.start = parameter[0]._objectV as Transform;
        track.end = parameter[1]._objectV as Transform;
        track.size = (float)parameter[2];
        track.material = parameter[3]._objectV as Material;

        track._layer = (int)parameter[5];
        // The colour is assembled from the vector in parameter -1, with alpha taken from parameter
        // -2.
        Vector3 backUpColor = (Vector3)parameter[-1];
        Color colorTemp;
        colorTemp.r = backUpColor.x;
        colorTemp.b = backUpColor.y;
        colorTemp.g = backUpColor.z;
        colorTemp.a = (float)parameter[-2];
        track.color = colorTemp;

        return UAiEventState.ExitEvent;
    }

}
