/*
 * Shows whether the hero at HeroSelect's current index is unlocked and places an info panel over a
 * 3D anchor.
 */
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	

public class HeroLockInfo : MonoBehaviour
{
	public HeroSelect _heroSelect;
	public Text _lockDescription;
	public Transform _3dTo2dUi;
	public Camera _camera;
	public RectTransform _uiInfo;
	
	private int _lastIndex = -1;
	private void Start()
	{
		// Runs Update once so the state is shown before the first frame.
		Update();
		
		// The panel is placed only once, at the anchor's screen projection.
		Vector3 t = _camera.WorldToScreenPoint(_3dTo2dUi.position);
		_uiInfo.position = t;
	}
	
	private void Update()
	{
		// Does work only when the selected index changes.
		if(_lastIndex == _heroSelect.currentIndex){
			return;
		}
		_lastIndex = _heroSelect.currentIndex;
		PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.heroDefines[_heroSelect.currentIndex];
		if(heroDefine != null){
			GameDataSave.HeroAttribute heroAttribute = GameDataSave.currPlayerData.GetHeroAttributeForSid(heroDefine.sid);
			// A saved attribute means unlocked; without one, the localized lock description is
			// shown.
			if(heroAttribute != null){
				UnityAI unityAI = GetComponent<UnityAI>();
				if(unityAI != null){
					unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__当前角色已解锁, null);
				}
				
			}else{
				_lockDescription.text = LocalString.GetStringForID(heroDefine.lockDescriptionLid);
				UnityAI unityAI = GetComponent<UnityAI>();
				if(unityAI != null){
					unityAI.Trigger(GameEnum.TriggerSource.UI, ThreadDefine.TriggerSelect._英雄选择__当前角色未解锁, null);
				}
				
			}
		}
	}
}
