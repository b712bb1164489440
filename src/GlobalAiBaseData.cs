/*
 * Lazily loads a prefab from Resources and caches its GlobalAiBaseData component as a shared
 * instance holding two DataList fields.
 */
using UnityEngine;

public class GlobalAiBaseData : MonoBehaviour {
	
	public DataList _baseData;
	public DataList _perdureData;
	
	private static GlobalAiBaseData s_globalUnityAi;
	
	/// <summary>
	/// Returns null while the resource is missing and tries loading again on the next access.
	/// </summary>
	public static GlobalAiBaseData Instance{
		get{
			if( s_globalUnityAi == null ){
				GameObject obj = Resources.Load("data/GlobalAiBaseData") as GameObject;
				if( obj != null){
					GameObject.DontDestroyOnLoad(obj);
					s_globalUnityAi = obj.GetComponent<GlobalAiBaseData>();
				}
			}
			return s_globalUnityAi;
		}
	}	

}
