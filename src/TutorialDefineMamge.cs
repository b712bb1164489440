/*
 * A name-keyed registry of tutorial targets, stored by Animator.StringToHash of the name, so
 * lookups must pass the same string. Instance finds or creates a persistent object named _TDM_
 * holding the list. The static helpers turn a name into a screen position or UnityAI. The class
 * also holds the static flag that tutorials use to skip collider touches.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialDefineMamge : MonoBehaviour {

	static bool s_skipColliderTouch;

	public List<Unit> _list;

	static public TutorialDefineMamge Instance {
		get {
			// Searches the scene by name on every access; no reference is cached.
			GameObject go = GameObject.Find ("_TDM_");

			TutorialDefineMamge t;

			if (go == null) {
				go = new GameObject ();
				GameObject.DontDestroyOnLoad (go);
				go.name = "_TDM_";
				t = go.AddComponent<TutorialDefineMamge> ();
				// The list is created only for a freshly made object; a found _TDM_ keeps its
				// component's existing list.
				t._list = new List<Unit> ();
			} else {
				t = go.gameObject.GetComponent<TutorialDefineMamge> ();
			}

			return t;
		}
	}

	void Awake ()
	{

	}

	/// <summary>
	/// Writes the same static flag as SetSkipColliderTouch.
	/// </summary>
	public void SetColliderTouch(bool b)
	{
		s_skipColliderTouch = b;
	}

	public bool Add (string name, Camera camera, GameObject g)
	{

		int sid = Animator.StringToHash (name);

		// A repeated name replaces the object and camera of the existing entry instead of adding
		// another; both paths return true.
		for (int index = 0; index != _list.Count; index++) {

			if (_list [index].sid == sid) {

				_list [index].g = g;
				_list [index].camera = camera;

				return true;
			}
		}


		Unit unit = new Unit ();

		unit.g = g;
		unit.sid = sid;
		unit.camera = camera;

		_list.Add (unit);

		return true;
	}

	public void Clear ()
	{
		_list.Clear ();
	}

	Vector3 getScreenPos (string name)
	{
	
		int sid = Animator.StringToHash (name);

		for (int index = 0; index != _list.Count; index++) {
		
			// Entries whose object was destroyed fail Unity's null check and are skipped.
			if (_list [index].sid == sid && _list [index].g != null) {
				Camera camera = _list [index].camera;

				if (camera == null) {
					camera = Camera.main;
				}

				// UI objects return their RectTransform position directly; others are projected
				// through the entry's camera, falling back to Camera.main.
				RectTransform rectTransform =  _list [index].g.GetComponent<RectTransform> ();

				if (rectTransform != null) {
					return rectTransform.position;
				}

				return camera.WorldToScreenPoint (_list [index].g.transform.position);

			}
		}

		// Vector3.zero when no live entry matches.
		return new Vector3();

	}


	GameObject getGameObject(string name)
	{
		int sid = Animator.StringToHash (name);
		
		for (int index = 0; index != _list.Count; index++) {
			
			if (_list [index].sid == sid && _list [index].g != null) {

					return _list [index].g;

			}
		}
		
		return null;

	}

	static public Vector3 GetScreenPos (string name)
	{
		return Instance.getScreenPos (name);
	}

	static public UnityAI GetUnityAI(string name)
	{
		GameObject g = Instance.getGameObject (name);

		if (g)
		{
			return g.GetComponent<UnityAI>();
		}

		return null;

	}


	static public bool IsSkipColliderTouch()
	{
		return s_skipColliderTouch;
	}

	static public void SetSkipColliderTouch(bool b)
	{
		s_skipColliderTouch = b;
	}


	public class Unit
	{
		public GameObject g;
		public Camera camera;
		public RectTransform[]_同步位置;
		public int sid;
	}


}
