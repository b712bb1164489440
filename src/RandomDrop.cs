/*
 * Drop prefabs on a lazily loaded prefab instance that persists across scenes. One lookup picks a
 * cap prefab by value threshold, the other a random _tboxItem.
 */
using System;
using UnityEngine;
/// <summary>
/// Random drop.
/// </summary>
public class RandomDrop : MonoBehaviour {
	[System.Serializable]
	public class CapItem{
		public int  capValue;
		public GameObject  capRes;
	}
	public CapItem[] _capItem;
	public GameObject[] _tboxItem;
	private static RandomDrop s_randomCap;
	public static RandomDrop Instance{ //從資源載入物件實體
		get{
			if(s_randomCap == null){
				GameObject res = Resources.Load("data/RandomDrop") as GameObject;
				GameObject go = Instantiate(res) as GameObject;
				DontDestroyOnLoad(go);
				s_randomCap = go.GetComponent<RandomDrop>();
			}
			return s_randomCap;
		}
	}
	public static GameObject GetCapPrefab(int capValue){
		// Returns the first item whose capValue exceeds the value, so order matters. With
		// thresholds 100, 200 and 500, a value of 150 gives the second item and 500 or more gives
		// null.
		for(int i=0;i!=Instance._capItem.Length;++i){
			if(capValue < Instance._capItem[i].capValue){
				return Instance._capItem[i].capRes;
			}
		}
		return null;
	}
	public static GameObject GetTboxPrefab(){
		// Integer Random.Range excludes the upper bound, so every index is equally likely.
		int rand = UnityEngine.Random.Range(0, Instance._tboxItem.Length);
		return Instance._tboxItem[rand];
	}
}
