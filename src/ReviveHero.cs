/*
 * A selectable hero entry on the revive screen. It identifies its hero by the
 * Animator.StringToHash of _heroName and checks unlock state in the current player data. Touch
 * moves focus from the previously selected entry to this one through the shared Defeat component
 * and updates the revive value. UpdateEvent then fires one of three events on the Defeat object's
 * UnityAI: locked, unlocked and alive, or unlocked and dead.
 */
using GameDefine;
using UnityEngine;

public class ReviveHero : MonoBehaviour
{

    public string _heroName;
    public int _unlockSj;
    public Defeat _defeat;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool AllowRevive()
    {
        // Gives the same answer as IsUnlockHero: reviving is allowed only for an unlocked hero.
        return GameDataSave.currPlayerData.IsUnLock(Animator.StringToHash(_heroName));
    }
    public void SwitchHero()
    {
        // Selects this hero for the player by storing its name hash as the hero sid.
        GameDataSave.currPlayerData._heroSid = Animator.StringToHash(_heroName);
    }
    public bool IsUnlockHero()
    {
        return GameDataSave.currPlayerData.IsUnLock(Animator.StringToHash(_heroName));
    }

    public void Touch()
    {
        if (_defeat == null)
        {
            // Caches the Defeat component from the object tagged Defeat so later touches skip the
            // search.
            GameObject dobj = GameObject.FindGameObjectWithTag("Defeat");
            _defeat = dobj.GetComponent<Defeat>();
        }
        if (_defeat != null)
        {
            // The previously focused entry is told it lost focus before this entry takes focus.
            if (_defeat._lastReviveHero != null)
            {
                _defeat._lastReviveHero.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点离开, null);
            }

            _defeat._lastReviveHero = this;

            GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._选择菜单__焦点进入, null);


            if (_defeat._reviveValue != null)
            {
                _defeat.SetReviveValue(_unlockSj);
            }

            UpdateEvent();
        }
    }

    public void UpdateEvent()
    {
        if (_defeat != null)
        {
            // The checks run in order, locked first and then alive, so any locked hero gets the
            // locked event whatever its alive state.
            if (!GameDataSave.currPlayerData.IsUnLock(Animator.StringToHash(_heroName)))
            {
                _defeat.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._复活__选中_未解锁, null);
            }
            else if (_defeat.CheckHeroAlive(Animator.StringToHash(_heroName)))
            {
                _defeat.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._复活__选中_已触锁_活着, null);
            }
            else
            {
                _defeat.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._复活__选中_已触锁_死亡, null);
            }
        }
    }
}
