/*
 * Spawns units from up to four prefabs, one per interval, up to a maximum alive count. Their
 * damage is fed into a separate HP holder instantiated from a Resources prefab, whose HP comes
 * from slot 0. Each live spawn is followed by a ResTrack, and its prefab stays out of the pool
 * until it dies, so each prefab has at most one live instance. When the holder's HP reaches 0,
 * every remaining spawn is zeroed and triggered, and the event ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 无限刷新小怪
/// </summary>
public class UAiBoss5 : UnityAIEvent
{
    public class ResTrack
    {
        public UnityAiAcetes _unityAiAcetes;
        public GameObject _res;
        public int _lastHp;

        /// <summary>
        /// Returns the HP lost since the previous call and moves _lastHp to the current HP. A rise
        /// in HP updates _lastHp but returns 0. Example: _lastHp 100 and HP 70 returns 30 and
        /// stores 70. A missing or dead unit returns 0 and leaves _lastHp at the last value seen
        /// alive.
        /// </summary>
        public int HitHp()
        {
            if (_unityAiAcetes == null)
            {
                return 0;
            }
            if (_unityAiAcetes.unityAI == null)
            {
                return 0;
            }
            if (_unityAiAcetes.unityAI.HP <= 0)
            {
                return 0;
            }

            if (_lastHp != _unityAiAcetes.unityAI.HP)
            {
                int a = Math.Max(0, _lastHp - _unityAiAcetes.unityAI.HP);
                _lastHp = _unityAiAcetes.unityAI.HP;
                return a;
            }
            return 0;
        }

        /// <summary>
        /// True while the unit exists and has HP above 0; ReUpdate drops the track once this
        /// returns false.
        /// </summary>
        public bool Update()
        {
            if (_unityAiAcetes == null)
            {
                return false;
            }
            if (_unityAiAcetes.unityAI == null)
            {
                return false;
            }
            if (_unityAiAcetes.unityAI.HP <= 0)
            {
                return false;
            }

            return true;
        }


    }

    List<GameObject> _res;
    List<ResTrack> _fightTrack;

    Transform _pos;
    float _width;

    int _maxFight;
    float _betweenTime;
    float _passTime;


    UnityAI _hpAi;
    public override UAiEventState FirstUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime, DataList parameter, DataList groupParameter)
    {

        _res = new List<GameObject>();
        _fightTrack = new List<ResTrack>();
        _pos = parameter[2]._objectV as Transform;
        if (_pos == null)
        {
            return UAiEventState.ExitEvent;
        }
        _betweenTime = (float)parameter[4];
        // Starting the timer at the interval makes the first ReUpdate spawn at once.
        _passTime = _betweenTime;
        _width = (float)parameter[3];
        _maxFight = (int)parameter[1];
        int hpMax = (int)parameter[0];
        GameObject hpAiRes = Resources.Load("data/BossHpAI") as GameObject;
        GameObject hpAiO = UnityEngine.Object.Instantiate(hpAiRes);
        _hpAi = hpAiO.GetComponent<UnityAI>();
        _hpAi.SetHP(hpMax, hpMax);

        // Reads slots 11 to 14 and skips empty ones, so the pool may hold fewer than four prefabs.
        for (int i = 11; i != 15;i++ )
        {
            GameObject obj = parameter[i]._objectV as GameObject;
            if (obj != null) {

                _res.Add(obj);
            }
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;
    }


    void AddRole(UnityAI parentUnityAI)
    {
        if (_res.Count == 0)
        {
            return;
        }

        // Removing the chosen prefab keeps it out of the pool until its instance dies; with an
        // empty pool, nothing spawns.
        int index = UnityEngine.Random.Range(0, _res.Count);
        GameObject obj = _res[index];
        _res.RemoveAt(index);



        GameObject subObj = UnityEngine.Object.Instantiate(obj);
        // Random x offset up to half the width on either side of _pos, with y and z taken from
        // _pos. Example: width 4 places the unit between x−2 and x+2.
        float r = UnityEngine.Random.Range(-_width / 2, _width / 2);
        subObj.gameObject.transform.position = new Vector3(_pos.position.x + r, _pos.position.y, _pos.position.z);

        ResTrack track = new ResTrack();
        track._res = obj;
        track._unityAiAcetes = subObj.GetComponent<UnityAI>().unityAiAcetes;
        // The spawn's starting HP is the baseline HitHp measures losses against.
        track._lastHp = track._unityAiAcetes.unityAI.HP;
        subObj.transform.SetParent(parentUnityAI.sceneNodeManage.transform);

        _fightTrack.Add(track);
    }

    public override UAiEventState ReUpdate(UnityAI unityAI, AiThreadRealTime threadRealTime)
    {
        _passTime += UnityEngine.Time.fixedDeltaTime;
        if (_passTime >= _betweenTime)
        {
            // The timer resets only when a spawn is attempted. While at the maximum it keeps
            // growing, so a spawn follows as soon as a track is freed.
            if (_fightTrack.Count < _maxFight)
            {
                _passTime = 0;
                AddRole(unityAI);
            }
        }

        // Backward loop, so RemoveAt does not skip entries.
        for (int i = _fightTrack.Count - 1; i > -1; i--)
        {
            _hpAi.HP -= _fightTrack[i].HitHp();

            if (_fightTrack[i].Update() == false)
            {
                // Subtracting the last observed HP makes each spawn's total contribution equal its
                // starting HP. Example: a spawn starts at 100 and is seen at 70, which takes 30.
                // When it dies, another 70 is taken, 100 in all.
                _hpAi.HP -= _fightTrack[i]._lastHp;
                _res.Add(_fightTrack[i]._res);

                _fightTrack.RemoveAt(i);
            }
        }


        if (_hpAi.HP <= 0)
        {
            // Remaining spawns are ended by zeroing their HP and firing the death trigger, and the
            // list is cleared before exiting.
            for (int i = _fightTrack.Count - 1; i > -1; i--)
            {
                _fightTrack[i]._unityAiAcetes.unityAI.HP = 0;
                _fightTrack[i]._unityAiAcetes.unityAI.Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._死亡流程__死亡1, null);
            }

            _fightTrack.Clear();

            return UAiEventState.ExitEvent;
        }

        return UAiEventState.Update | UAiEventState.Interrupt | UAiEventState.Back;

    }


}
