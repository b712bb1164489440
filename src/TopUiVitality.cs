/*
 * Shows the player's vitality as current over maximum, shows a countdown while the player has no
 * VIP purchase, and shows MAX once they do. Update polls the player data each frame and rewrites
 * the texts only when a value changes. The countdown panel is visible only while a non-VIP player
 * is below maximum vitality.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TopUiVitality : MonoBehaviour
{
    int _vit;
    int _mvit;
    public Text _vitText;
    public Text _倒计时;
    public Transform _倒计时面板;

    int _lastTime;

    bool _maxUpdate;
    /// <summary>
    /// Static, so the 600-second tick is shared by every instance and kept when the component is
    /// recreated; the first Awake sets it.
    /// </summary>
    static float s_startTime = 0;
    void Awake()
    {        
        if( s_startTime == 0 )
        {
            s_startTime = Time.fixedTime;
        }
        _vit = GameDataSave.currPlayerData._VIT;
        _vitText.text = _vit.ToString();
     
    }
    public void AddVIT()
    {
    }
    public void AddSj()
    {
        GameDataSave.currPlayerData._sj += 1000;
    }
    // Use this for initialization
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {
        bool isChange = false;
        if(_vit != GameDataSave.currPlayerData._VIT )
        {
            _vit = GameDataSave.currPlayerData._VIT;
            isChange = true;
        }
        if( _mvit != GameDataSave.currPlayerData._MVIT)
        {
            _mvit = GameDataSave.currPlayerData._MVIT;
            isChange = true;
        }

        // Every 600 seconds of fixed time the local _vit rises by one toward _mvit. Only the
        // displayed copy changes, not the player data.
        if(s_startTime + 600  <= Time.fixedTime )
        {
            s_startTime = Time.fixedTime;
            if( _vit < _mvit )
                _vit++;
        }
        if( isChange )
        {
            // For example, vitality 5 of 10 shows as "5 / 10 ".
            _vitText.text = String.Format("{0:d} / {1:d} ", _vit, _mvit);
        }
        if (GameDataSave.currPlayerData._buyVip == 0 && _倒计时 != null )
        {
            // Counts down from 90 using TimeBackstage.s_deltaTime, truncated and clamped at 0, so
            // a delta of 30.4 shows 59.
            int time  = Mathf.Max(0, (int)(90-TimeBackstage.s_deltaTime));
            if( _lastTime != time )
            {
                _lastTime = time;
                _倒计时.text = time.ToString();
            }
        }
        if (GameDataSave.currPlayerData._buyVip == 0)
        {
            if (GameDataSave.currPlayerData._VIT >= GameDataSave.currPlayerData._MVIT)
            {
                if (_倒计时面板 != null && _倒计时面板.gameObject.activeSelf )
                {
                    _倒计时面板.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_倒计时面板 != null && _倒计时面板.gameObject.activeSelf == false )
                {
                    _倒计时面板.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (_倒计时面板 != null && _倒计时面板.gameObject.activeSelf)
            {
                _倒计时面板.gameObject.SetActive(false);
            }
        }
        // Latches so that MAX is written once after the player becomes VIP.
        if (_maxUpdate == false && GameDataSave.currPlayerData._buyVip != 0)
        {
            _maxUpdate = true;
            _vitText.text = "MAX";
        }

    }
}
