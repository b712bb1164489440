/*
 * Makes this AI's HP the sum of the HP of up to ten other AIs. FirstUpdate gathers UnityAI objects
 * from parameter slots 100 to 109, attaches a TotalHpSync holding them, and sets maxHP and HP to
 * the current total. TotalHpSync then recomputes the sum every frame and writes HP whenever it
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;
public class UAiTotalHpSync : UnityAIEvent {
	
	public override UAiEventState FirstUpdate(UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter)
	{
		List<TotalHpSync.Unit> newList = new List<TotalHpSync.Unit>();
		for(int i=0;i!=10;i++)
		{
			GameObject sObj = ((GameObject)parameter[100+i]);
			if(sObj!=null)
			{
				UnityAI targetUnityAI = sObj.GetComponent<UnityAI>();
				if(targetUnityAI!=null)
				{
					TotalHpSync.Unit unit = new TotalHpSync.Unit();
					unit._acetes = targetUnityAI.unityAiAcetes;
					unit._maxHp = targetUnityAI.maxHP;
					unit._Hp = targetUnityAI.HP;
					newList.Add(unit);
				}
			}
		}
		// With no valid targets nothing is attached and this AI's HP is left as it was.
		if(newList.Count==0)
		{
			return UAiEventState.ExitEvent;
		}
		  
		TotalHpSync totalHpSync = unityAI.gameObject.AddComponent<TotalHpSync>();
		totalHpSync._aiList = newList;
		unityAI.maxHP = totalHpSync.GetTotalHp();
		unityAI.HP = unityAI.maxHP;
		
		return UAiEventState.ExitEvent;
	}

	
	public class TotalHpSync : MonoBehaviour {
		private int _lastHp;
		public List<Unit> _aiList;
		void Awake () {
			
		}

		
		void Update () {
			int sumHp = 0;
			
			sumHp = GetTotalHp();
			
			if(sumHp!=_lastHp)
			{
				_lastHp = sumHp;
				GetComponent<UnityAI>().HP = sumHp;
			}

			if(_aiList.Count==0)
			{
				Destroy(this);
			}
		}
		
		public int GetTotalHp()
		{
			int sumHp = 0;
			// The loop walks backwards so that RemoveAt on an entry whose target is gone does not
			// skip the next entry; removed units no longer count toward the sum.
			for(int i=_aiList.Count-1;i>=0;--i)
			{
				if(_aiList[i]._acetes == null || _aiList[i]._acetes.unityAI==null)
				{
					_aiList.RemoveAt(i);
					continue;
				}
				sumHp+=_aiList[i]._acetes.unityAI.HP;
			}
			return sumHp;
		}
		
		
		public class Unit
		{
			public UnityAiAcetes _acetes;
			public int _Hp;
			public int _maxHp;
		}
	}
}
