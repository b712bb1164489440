/*
 * Drives one memory card entry. On wake it spawns the card prefab under itself and records the
 * camera's start position; at start it gives the card a preview sprite loaded from resources by
 * the node scene prefab's name. Enter is a coroutine that blocks menu input, glides the camera to
 * the entry point over one second, spawns the node scene, switches off the other enabled cameras
 * and then sets the shared state's Done flag. The snapshot methods instead spawn a node scene
 * briefly, render its camera once into its render texture, copy that into an opaque sprite and
 * destroy the copy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class MemoryCardData : MonoBehaviour
{
    /// <summary>
    /// Card prefab; Awake clones it as a child of this object and keeps its Mcard component, which
    /// Start and GetCard rely on.
    /// </summary>
    public GameObject _cardRes;
    public MapNodeSceneCtrl _nodeSceneRes;
    public Camera _camera;
    public Transform _cameraEnterPos;
    /// <summary>
    /// World position of _camera taken in Awake, before Enter moves it.
    /// </summary>
    [HideInInspector]public Vector3 _cameraPosOrg;

    MapNodeSceneCtrl _nodeSceneCtrl;
    Mcard _mcard;
    /// <summary>
    /// Cameras that Enter switched off; a new list is built on each call.
    /// </summary>
    List<Camera> _disbaleCamera;

	// Use this for initialization
	void Awake ()
    {

        GameObject CardOBJ = GameObject.Instantiate(_cardRes) as GameObject;
        // Passing false keeps the prefab's local layout relative to this parent.
        CardOBJ.transform.SetParent(transform, false);
        _mcard = CardOBJ.GetComponent<Mcard>();
        _cameraPosOrg = _camera.transform.position;
    }

	void Start()
	{
        if (_nodeSceneRes != null)
        {
            // The preview is looked up by the prefab's object name under ui/MemoryView; if no such
            // texture exists, the card keeps its current sprite.
            Texture tempTexture = Resources.Load("ui/MemoryView/" + _nodeSceneRes.gameObject.name, typeof(Texture)) as Texture;
            if (tempTexture != null)
            {
                Rect rect = new Rect(0, 0, tempTexture.width, tempTexture.height);
                // The cast needs the loaded asset to be a Texture2D; the pivot (0.5, 0.5) centres
                // the sprite.
                _mcard._view.sprite = Sprite.Create((Texture2D)tempTexture, rect, new Vector2(0.5f, 0.5f));
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public GameObject GetCard()
    {
        return _mcard.gameObject;
    }

    public void SceneNodeToView()
    {

    }

    /// <summary>
    /// Moves the camera in a straight line from its position at the first step to target, arriving
    /// after moveTime seconds of game time.
    /// </summary>
    IEnumerator moveCameraToTargetPass(Camera camera, Vector3 target, float moveTime)
    {
        float startTime = Time.time;
        Vector3 pos = camera.transform.position;
        while (true)
        {
            // Elapsed time is clamped to moveTime, so the last step lands exactly on target and
            // the equality test ends the loop; e.g. with moveTime 1, at 0.25 s the camera is a
            // quarter of the way there.
            float time = Math.Min(moveTime, Time.time - startTime);
            float x = pos.x + (target.x - pos.x) * (time / moveTime);
            float y = pos.y + (target.y - pos.y) * (time / moveTime);
            float z = pos.z + (target.z - pos.z) * (time / moveTime);
            camera.transform.position = new Vector3(x, y, z);
            if (time == moveTime)
                break;
            yield return 0;
        }
    }

    public IEnumerator Enter(CoroutineState state)
    {
        // Needs a SelectMenuItem on this object; its menu stops taking input here, and Enter does
        // not turn input back on.
        SelectMenu selectMenu = GetComponent<SelectMenuItem>().GetSelectMenu();
        selectMenu.disableInput = true;
        // The scene is spawned only after the camera move has finished.
        yield return StartCoroutine(moveCameraToTargetPass(_camera, _cameraEnterPos.position, 1.0f));
        if (_nodeSceneRes != null)
        {
            GameObject node = GameObject.Instantiate(_nodeSceneRes.gameObject) as GameObject;
            _nodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
            // Only the node camera's AudioListener is disabled; the camera itself stays enabled
            // and the sweep below skips it.
            AudioListener audioListener = _nodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
            if (audioListener != null)
            {
                audioListener.enabled = false;
            }
            // Sets the layer on the spawned root object only; its children keep their own layers.
            node.layer = 11;
        }

        _disbaleCamera = new List<Camera>();
        // Camera.allCameras lists the enabled cameras, so each one except the node camera is
        // switched off and recorded.
        Camera[] cameras = Camera.allCameras;
        for (int i = 0; i != cameras.Length; i++)
        {
            // _nodeSceneCtrl is null when no scene resource is set; the node camera check is then
            // skipped.
            if (cameras[i] != null && cameras[i].enabled && (_nodeSceneCtrl == null || !cameras[i].Equals(_nodeSceneCtrl._nodeCamera)))
            {
                cameras[i].enabled = false;
                _disbaleCamera.Add(cameras[i]);
            }
        }
        // _camera is in _disbaleCamera only if the loop found it enabled.
        _camera.enabled = false;
        // Tells whoever waits on the shared CoroutineState that entry has finished.
        state.Done = true;
    }

    /// <summary>
    /// Paints a solid border pixelSize pixels thick along all four edges, then uploads it; e.g. a
    /// 100x50 texture with pixelSize 10 gets rows 0-9 and 40-49 and columns 0-9 and 90-99.
    /// </summary>
    public void Drawframe(Texture2D texture, Color c, int pixelSize)
    {
        for (int x = 0; x != texture.width; x++)
        {
            for (int i = 0; i != pixelSize; i++)
            { 
                texture.SetPixel(x, i, c);
            }
        }
        for (int x = 0; x != texture.width; x++)
        {
            for (int i = 0; i != pixelSize; i++)
            {
                texture.SetPixel(x, texture.height - pixelSize + i, c);
            }
        }
        for (int y = 0; y != texture.height; y++)
        {
            for (int i = 0; i != pixelSize; i++)
            {
                texture.SetPixel(i, y, c);
            }
        }
        for (int y = 0; y != texture.height; y++)
        {
            for (int i = 0; i != pixelSize; i++)
            {
                texture.SetPixel(texture.width - pixelSize + i, y, c);
            }
        }
        texture.Apply();
    }

    /// <summary>
    /// Copies the render texture into a new Texture2D of the same size and wraps it in a centred
    /// sprite; every call allocates a new texture.
    /// </summary>
    Sprite RenderTextureToSprite(RenderTexture renderTexture, Color frameLine, int pixelSize)
    {
        Rect rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
        Texture2D texture2D = new Texture2D(renderTexture.width, renderTexture.height);
        // ReadPixels reads from the active render texture, so that is set before the read and
        // reset to null afterwards.
        RenderTexture.active = renderTexture; //set current 
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        for (int x = 0; x != renderTexture.width; x++)
        {
            for (int y = 0; y != renderTexture.height; y++)
            {
                Color pixel = texture2D.GetPixel(x, y);
                // Any pixel that is not fully opaque gets alpha 1, so the sprite shows no
                // transparency.
                if (pixel.a != 1)
                {
                    pixel.a = 1.0f;
                    texture2D.SetPixel(x, y, pixel);
                }
            }
        }
        texture2D.Apply();
        RenderTexture.active = null;
        return Sprite.Create(texture2D, rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Renders the node camera once into the scene's render texture and puts the result on
    /// viewPlane; then the camera is detached and disabled so it stops rendering each frame.
    /// </summary>
    void CameraToSprite(MapNodeSceneCtrl mapNodeSceneCtrl, SpriteRenderer viewPlane)
    {
        mapNodeSceneCtrl._nodeCamera.targetTexture = mapNodeSceneCtrl.sceneNodeTexture;
        mapNodeSceneCtrl._nodeCamera.Render();
        viewPlane.sprite = RenderTextureToSprite(mapNodeSceneCtrl.sceneNodeTexture, new Color(19.0f / 255.0f, 1.0f, 0.0f, 1.0f), 10);
        mapNodeSceneCtrl._nodeCamera.targetTexture = null;
        mapNodeSceneCtrl._nodeCamera.enabled = false;
    }
    /// <summary>
    /// Same steps as the overload above, but it returns the sprite.
    /// </summary>
    Sprite CameraToSprite(MapNodeSceneCtrl mapNodeSceneCtrl)
    {
        mapNodeSceneCtrl._nodeCamera.targetTexture = mapNodeSceneCtrl.sceneNodeTexture;
        mapNodeSceneCtrl._nodeCamera.Render();
        Sprite s = RenderTextureToSprite(mapNodeSceneCtrl.sceneNodeTexture, new Color(19.0f / 255.0f, 1.0f, 0.0f, 1.0f), 10);
        mapNodeSceneCtrl._nodeCamera.targetTexture = null;
        mapNodeSceneCtrl._nodeCamera.enabled = false;
        return s;
    }
    void LoadSceneNodeToView(GameObject nodeSceneRes, SpriteRenderer viewPlane)
    {
        MapNodeSceneCtrl mapNodeSceneCtrl;
        GameObject prefab = nodeSceneRes;
        if (prefab != null)
        {
            // The static flag is true only while Instantiate runs, so components that read it in
            // the Awake or OnEnable calls made during Instantiate see it set.
            UAiSceneRoleGenerator.disableGenerator = true;
            GameObject node = GameObject.Instantiate(prefab);
            UAiSceneRoleGenerator.disableGenerator = false;
            if (node != null)
            {
                mapNodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
                mapNodeSceneCtrl._nodeCamera.targetTexture = mapNodeSceneCtrl.sceneNodeTexture;
                mapNodeSceneCtrl.StopSceneNode(true);
                AudioListener audioListener = mapNodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
                if (audioListener != null)
                {
                    audioListener.enabled = false;
                }
                // The snapshot is taken before Destroy, which Unity carries out at the end of the
                // frame.
                viewPlane.sprite = CameraToSprite(mapNodeSceneCtrl);
                GameObject.Destroy(node);
            }
        }
    }

    /// <summary>
    /// Returns null when no node scene prefab is set.
    /// </summary>
    public Sprite GetSceneNodeView()
    {
        if (_nodeSceneRes != null)
        {
            return LoadSceneNodeToView(_nodeSceneRes.gameObject);
        }
        return null;
    }

    /// <summary>
    /// Spawns a temporary copy of the prefab, takes one camera snapshot of it and returns it as a
    /// sprite, or null for a null prefab; the prefab needs a MapNodeSceneCtrl with a node camera
    /// and render texture.
    /// </summary>
    public Sprite LoadSceneNodeToView(GameObject nodeSceneRes)
    {
        MapNodeSceneCtrl mapNodeSceneCtrl;
        Sprite sprite = null;
        GameObject prefab = nodeSceneRes;
        if (prefab != null)
        {
            UAiSceneRoleGenerator.disableGenerator = true;
            GameObject node = GameObject.Instantiate(prefab);
            UAiSceneRoleGenerator.disableGenerator = false;
            if (node != null)
            {
                mapNodeSceneCtrl = node.GetComponent<MapNodeSceneCtrl>();
                mapNodeSceneCtrl._nodeCamera.targetTexture = mapNodeSceneCtrl.sceneNodeTexture;
                mapNodeSceneCtrl.StopSceneNode(true);
                AudioListener audioListener = mapNodeSceneCtrl._nodeCamera.GetComponent<AudioListener>();
                if (audioListener != null)
                {
                    audioListener.enabled = false;
                }
                sprite = CameraToSprite(mapNodeSceneCtrl);
                GameObject.Destroy(node);
            }
        }
        return sprite;
    }



}
