using UnityEngine;

/// <summary>
/// Put on a fighting hero: while it is enabled, its UnityAI is the current player that the HUD reads
/// (HerobotCtrl reads the potion count from userData[4]).
/// </summary>
public class CurrnetHero : MonoBehaviour
{
    public static UnityAI s_player;
    UnityAI _ai;

    void OnEnable()
    {
        _ai = GetComponent<UnityAI>();
        s_player = _ai;
    }

    void OnDisable()
    {
        // A hero enabled in its place has already taken the slot; only our own entry is cleared.
        if (s_player == _ai)
        {
            s_player = null;
        }
    }
}
