/*
 * Queues scene loads and runs them one at a time, loading each scene without activating it.
 * Callers reach the persistent instance through single, register scenes with AddPrefabScene, and
 * later claim the operation with PopAsyncOperation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 进入副本后，会产生一个预加载关卡的过程，这个过程涉及到两个关卡的切换
/// 切换完成后将产生相反的切换过程。
/// 为了保持资源不被释放，所以所有涉及场景的切换都要经过该管理器，
/// 再有一点是同时只能涉及一个场景切换（不考虑协程的处理等问题）
/// ，所以将做异步的请求队列。
///
/// </summary>
public class PrefabSceneManager : MonoBehaviour
{
	public class AsyncOperationInfo
	{
		public AsyncOperation asyncOperation;
		public int sceneNameHash;
		public string sceneName;
		public bool waitComplete;

		public bool isComplete()
		{
			if (!waitComplete) return false;
			// With activation disabled, Unity's progress stops at 0.9, so that value marks a
			// finished load.
			if (asyncOperation.progress >= 0.9f)
			{
				return true;
			}
			return false;
		}
	}

	private static PrefabSceneManager s_srefabSceneManager;

	/// <summary>
	/// _asyncs keeps every registered request until popped; _waitAsyncs holds only those not yet
	/// started.
	/// </summary>
	List<AsyncOperationInfo> _asyncs;
	List<AsyncOperationInfo> _waitAsyncs;
	AsyncOperationInfo _currnet;

	void Awake()
	{
		_asyncs = new List<AsyncOperationInfo>();
		_waitAsyncs = new List<AsyncOperationInfo>();
	}

	void Start()
	{
	}

	void FixedUpdate()
	{
		if(_currnet == null)
		{
			if(_waitAsyncs.Count != 0)
			{
				_currnet = _waitAsyncs[0];
				_waitAsyncs.RemoveAt(0);
				
				_currnet.asyncOperation = SceneManager.LoadSceneAsync(_currnet.sceneName);
				// The scene stays loaded but inactive until the holder of the operation enables
				// activation.
				_currnet.asyncOperation.allowSceneActivation = false;

				_currnet.waitComplete = true;
			}
		}
		else
		{
			if(_currnet.isComplete())
			{
				// Clearing the current request lets the next FixedUpdate start another load; the
				// info remains in _asyncs.
				_currnet = null;

			}

		}
	}

	public static PrefabSceneManager single
	{
		get
		{
			if (s_srefabSceneManager == null)
			{
				GameObject res = Resources.Load("data/PrefabSceneManager", typeof(GameObject)) as GameObject;
				GameObject p = GameObject.Instantiate(res);
				GameObject.DontDestroyOnLoad(p);
				s_srefabSceneManager = p.GetComponent<PrefabSceneManager>();
			}
			return s_srefabSceneManager;
		}
	}

	public void AddPrefabScene(string sceneName)
	{
		AsyncOperationInfo asyncOperation = new AsyncOperationInfo();
		asyncOperation.sceneNameHash = Animator.StringToHash(sceneName);
		asyncOperation.sceneName = sceneName;

		_asyncs.Add(asyncOperation);
		_waitAsyncs.Add(asyncOperation);
	}

	/// <summary>
	/// Removes only the first match by name hash; returns null for a scene never added or already
	/// popped.
	/// </summary>
	public AsyncOperationInfo PopAsyncOperation(string sceneName)
	{
		int hashValue = Animator.StringToHash(sceneName);
		for (int i = 0; i != this._asyncs.Count; ++i)
		{
			if (_asyncs[i].sceneNameHash == hashValue)
			{
				AsyncOperationInfo info = this._asyncs[i];
				this._asyncs.RemoveAt(i);
				return info;
			}
		}
		return null;
	}
}
