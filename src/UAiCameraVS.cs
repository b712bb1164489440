/*
 * Moves the scene camera to keep two characters in frame: the object in parameter 0, which must
 * carry a UnityAI, and either the scene player (when parameter 1 is true) or that same object.
 * FirstUpdate reads the viewport bands, the Z speed and limits, and the vertical tracking settings
 * from parameters 2–9. Each ReUpdate then centres the camera's X between the two. It steps Z out
 * or in depending on where both sit in the viewport, and eases Y toward a height that grows with
 * their separation. If the player is absent at start, checkPlayer defers binding it to a later
 * ReUpdate.
 */
using UnityEngine;
using System.Xml.Serialization;

public class UAiCameraVS : UnityAIEvent
{

    /// <summary>
    /// First endpoint: the player's transform, or the tracked object's own transform when parameter
    /// 1 is false.
    /// </summary>
    private Transform _pos1;
    /// <summary>
    /// Second endpoint; its position is always read through its unityAI, and ReUpdate waits while
    /// that is null.
    /// </summary>
    private UnityAiAcetes _pos2;
    /// <summary>
    /// Outer viewport X band, kept ordered so x &lt;= y; if either character leaves it, the camera
    /// pulls back in Z.
    /// </summary>
    private Vector2 _outSide;
    /// <summary>
    /// Inner viewport X band, ordered the same way; when both characters are inside it, the camera
    /// moves forward in Z.
    /// </summary>
    private Vector2 _inside;
    private float _cameraY;
    private float _offsetY;
    private float _newY;
    private float _speedZ;
    private float _maxZ;
    private float _minZ;
    private bool checkPlayer = false;
    /// <summary>
    /// x scales the separation (per 100 units) that is added to the target height; y is the
    /// vertical follow speed per second.
    /// </summary>
    private Vector2 _trackY;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {
        if (unityAI.sceneNodeManage.sceneCamera == null)
        {
            return UAiEventState.ExitEvent;
        }
        GameObject track = (GameObject)(parameter[0] as UnityObjectData).obj;
        if (track == null)
        {
            return UAiEventState.ExitEvent;
        }
        UnityAI targetUnityAI = track.GetComponent<UnityAI>();
        if (targetUnityAI != null)
        {
            _pos2 = targetUnityAI.unityAiAcetes;
        }
        else
        {
            return UAiEventState.ExitEvent;
        }
        if (((BoolData)parameter[1]).Value)
        {
            if (unityAI.sceneNodeManage.scenePlayer != null)
            {
                _pos1 = unityAI.sceneNodeManage.scenePlayer.transform;
            }
            else
            {
                // The player is not spawned yet; ReUpdate binds it as soon as it appears.
                checkPlayer = true;
            }
        }
        else
        {
            _pos1 = track.transform;
        }

        _outSide.x = ((FloatData)parameter[2]).Value;
        // The band is symmetric around 0.5: parameter 0.1 gives (0.1, 0.9), and 0.9 also ends as
        // (0.1, 0.9) after the swap.
        _outSide.y = 1.0f - _outSide.x;
        if (_outSide.x > _outSide.y)
        {
            float temp = _outSide.x;
            _outSide.x = _outSide.y;
            _outSide.y = temp;
        }
        _inside.x = ((FloatData)parameter[3]).Value;
        _inside.y = 1.0f - _inside.x;
        if (_inside.x > _inside.y)
        {
            float temp = _inside.x;
            _inside.x = _inside.y;
            _inside.y = temp;
        }
        _speedZ = ((FloatData)parameter[4]).Value;
        _cameraY = ((FloatData)parameter[5]).Value;
        _maxZ = ((FloatData)parameter[6]).Value;
        _minZ = ((FloatData)parameter[7]).Value;
        _offsetY = ((FloatData)parameter[8]).Value;
        _trackY = ((Vector2Data)parameter[9]).vec;

        if (_pos1 != null)
            _cameraY += _pos1.transform.position.y < _pos2.unityAI.transform.position.y ? _pos1.transform.position.y : _pos2.unityAI.transform.position.y;
        return UAiEventState.FrameRender;
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        if (checkPlayer && unityAI.sceneNodeManage.scenePlayer != null && _pos2.unityAI != null)
        {
            _pos1 = unityAI.sceneNodeManage.scenePlayer.transform;
            _cameraY += _pos1.transform.position.y < _pos2.unityAI.transform.position.y ? _pos1.transform.position.y : _pos2.unityAI.transform.position.y;
            checkPlayer = false;
        }
        // The event stays alive, without moving the camera, while either endpoint is missing.
        if (_pos1 == null || _pos2 == null || _pos2.unityAI == null)
        {
            return UAiEventState.Update;
        }
        
        float distance = _pos1.position.x - _pos2.unityAI.transform.position.x;
        // This is the X midpoint: with the endpoints at 10 and 4, distance is 6 and posx is 7.
        float posx = _pos1.position.x - distance / 2;

        float distanceY = _pos1.position.y - _pos2.unityAI.transform.position.y;
        float posy = _pos1.position.y - distanceY / 2 + _offsetY;

        Camera _camera = unityAI.sceneNodeManage.sceneCamera.GetComponent<Camera>();
        Vector3 p1 = _camera.WorldToViewportPoint(_pos1.position);
        Vector3 p2 = _camera.WorldToViewportPoint(_pos2.unityAI.transform.position);

        // These are the leftmost and rightmost of the two viewport X positions, used for the band
        // tests below.
        float min_vp = p1.x < p2.x ? p1.x : p2.x;
        float max_vp = p1.x > p2.x ? p1.x : p2.x;


        // This is the reference depth that the Z limits are measured from: pos1.z plus half of
        // (pos1.z − pos2.z).
        float _distance = _pos1.position.z + (_pos1.position.z - _pos2.unityAI.transform.position.z) / 2;
        float _z = _camera.transform.position.z;
        float cloneZ = _camera.transform.position.z;
        // Z changes by _speedZ per second, scaled by fixedDeltaTime. It decreases when either
        // character is outside the outer band and increases when both are inside the inner band.
        // Between the bands it holds.
        if (min_vp < _outSide.x || max_vp > _outSide.y)
        {
            _z = _camera.transform.position.z - _speedZ * UnityEngine.Time.fixedDeltaTime;
        }
        else if (min_vp > _inside.x && max_vp < _inside.y)
        {
            _z = _camera.transform.position.z + _speedZ * UnityEngine.Time.fixedDeltaTime;
        }
        // A step is discarded if it would put the camera nearer than |_minZ| or farther than
        // |_maxZ| from the reference depth. For example, with the reference at 0 and _minZ 5, a
        // new z of −4 reverts to the current z.
        if (Mathf.Abs(_z - _distance) < Mathf.Abs(_minZ))
        {
            _z = cloneZ;
        }
        if (Mathf.Abs(_z - _distance) > Mathf.Abs(_maxZ))
        {
            _z = cloneZ;
        }
        // Target height is the midpoint Y plus offset, plus separation/100 × _trackY.x. For
        // example, a separation of 200 with _trackY.x 3 adds 6.
        float trackY = Vector3.Distance(_pos1.position, _pos2.unityAI.transform.position);
        trackY = posy + trackY / 100 * _trackY.x;
        // Y moves toward the target at _trackY.y per second, and a step that would overshoot keeps
        // the current height instead. When the camera is exactly at the target, neither branch
        // runs and posy stays the midpoint plus offset.
        if (_camera.transform.position.y < trackY)
        {
            posy = _camera.transform.position.y + UnityEngine.Time.fixedDeltaTime * _trackY.y;
            if (posy > trackY)
            {
                posy = _camera.transform.position.y;
            }
        }
        if (_camera.transform.position.y > trackY)
        {
            posy = _camera.transform.position.y - UnityEngine.Time.fixedDeltaTime * _trackY.y;
            if (posy < trackY)
            {
                posy = _camera.transform.position.y;
            }
        }
        _camera.transform.position = new Vector3(posx, posy, _z);
        return UAiEventState.Update;
    }

}
