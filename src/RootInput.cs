/*
 * Supplies one shared FightUi, instantiating the ui/FightUI prefab from Resources on first use.
 */
using UnityEngine;



public class RootInput : MonoBehaviour {
    public FightUi _fightUiAi;
    static FightUi s_fightUi = null;

    void Awake()
    {

    }
    public static FightUi fightUi
    {
        get
        {
            // Unity's null check also counts a destroyed FightUi as null, so a new one is
            // instantiated in that case.
            if (s_fightUi == null)
            {
                GameObject go = GameObject.Instantiate(Resources.Load("ui/FightUI")) as GameObject;
                s_fightUi = go.GetComponent<FightUi>();
            }
            return s_fightUi;
        }
    }
    
}
