/*
 * Preloads prefabs by instantiating and then destroying them, spread over frames, and publishes
 * progress to LoadingSyn. Awake counts the units of work first; LoadGameObject then walks the same
 * configured transforms to the set depth, and Update reports the done-to-total ratio each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RefabLoad : MonoBehaviour 
{
    [System.Serializable]
    public struct LoadObject
    {
        public GameObject _loadObjects;
        /// <summary>
        /// Depth to descend: 1 or less loads each direct child, 2 each grandchild, and so on.
        /// </summary>
        public int child;
    }

    public List<GameObject> _free;

    public LoadObject[]_refLoadObjects;

    private int _loadNum = 0;
    /// <summary>
    /// It starts at 1, so the ratio never divides by zero; e.g. a root with three children at depth
    /// 1 gives a total of 5 and a finished count of 4.
    /// </summary>
    private int _loadTotal = 1;


	// Use this for initialization
	void Awake () 
    {
        TotalLoadUnit();
        RawImageSeal.InitRawImage();
	}
	
    void Start()
    {
        Cursor.visible = false;
    }

    void Update()
    {
        LoadingSyn.s_schedule = (float)_loadNum / (float)_loadTotal;
    }

    void TotalLoadUnit()
    {
        for (int i = 0; i != _refLoadObjects.Length; i++)
        {
            if (_refLoadObjects[i]._loadObjects != null)
            {
                LoadUnitChild(_refLoadObjects[i]._loadObjects.transform, _refLoadObjects[i].child);
            }
        }
    }
    /// <summary>
    /// Mirrors RefLoadObjects: it counts one unit per node reached at the final depth plus one for
    /// each node visited on the way down.
    /// </summary>
    void LoadUnitChild(Transform tran, int child)
    {
        child--;
        for (int i = 0; i != tran.childCount; i++)
        {
            if (child > 0)
            {
                LoadUnitChild(tran.GetChild(i), child);
            }
            else
            {
                _loadTotal++;
            }
        }
        _loadTotal++;
    }

    public IEnumerator LoadGameObject(CoroutineState state)
    {
        for (int i = 0; i != _refLoadObjects.Length; i++)
        {
            if (_refLoadObjects[i]._loadObjects != null)
            {
                yield return StartCoroutine(RefLoadObjects(_refLoadObjects[i]._loadObjects.transform, _refLoadObjects[i].child));
            }
        }
        state.Done = true;
    }
    /// <summary>
    /// Post-order walk with one frame per node: children load before their parent, and the progress
    /// count is not touched.
    /// </summary>
    public IEnumerator LoadGameObjectChild(Transform tran)
    {
        for (int i = 0; i != tran.childCount; i++)
        {
            yield return StartCoroutine(LoadGameObjectChild(tran.GetChild(i)));
        }
        GameObject g = GameObject.Instantiate(tran.gameObject);
        Destroy(g);
        yield return 0;
    }
    public IEnumerator RefLoadObjects(Transform tran, int child)
    {
        child--;
        for (int i = 0; i != tran.childCount; i++)
        {
            if (child > 0)
            {
                yield return StartCoroutine(RefLoadObjects(tran.GetChild(i), child));
            }
            else
            {
                GameObject g = GameObject.Instantiate(tran.gameObject) as GameObject;
                Destroy(g);
                _loadNum++;
            }
            yield return 0;
        }
        GameObject g2 = GameObject.Instantiate(tran.gameObject) as GameObject;
        Destroy(g2);
        _loadNum++;
        yield return 0;
    }

}
