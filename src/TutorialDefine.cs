/*
 * Registers this GameObject and its camera with TutorialDefineMamge under _defineName, either in
 * Awake unless _noAwakeAdd is set, or later through AddTutorialDefine.
 */
using UnityEngine;

public class TutorialDefine : MonoBehaviour
{

	public Camera _camera;
	public string _defineName;
	public bool _noAwakeAdd;//不让awake自动添加

	void Awake ()
	{
		if (_noAwakeAdd) {
			return;
		}



		TutorialDefineMamge.Instance.Add (_defineName, _camera, gameObject);

	}

	public void AddTutorialDefine (string defineName, Camera camera)
	{
		_defineName = defineName;
		_camera = camera;
		TutorialDefineMamge.Instance.Add (_defineName, _camera, gameObject);
	}

	
}
