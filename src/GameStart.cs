/*
 * Resets the save data on wake and again on start. On wake it also creates one copy of each
 * non-null prefab in _loadObjects and destroys that copy straight away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

	public class GameStart : MonoBehaviour
	{
		public GameObject[] _loadObjects;

		public List<GameObject> _free;

		private void Awake()
		{
			GameDataSave.Rest();
			for (int i = 0; i != _loadObjects.Length; i++)
			{
				if (_loadObjects[i] != null)
				{
					// Nothing keeps a reference to the copy; Destroy removes it once the current
					// frame's update has run.
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(_loadObjects[i]);
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}

		private void Start()
		{
			GameDataSave.Rest();
		}

		private void prefGameObject(GameObject obj)
		{
		}

		private void prefGameObjectCh(Transform trans)
		{
			MeshRenderer component = trans.GetComponent<MeshRenderer>();
			if (component != null)
			{
				for (int i = 0; i != component.materials.Length; i++)
				{
					if (component.materials[i].mainTexture != null)
					{
					}
				}
			}
		}
	}
