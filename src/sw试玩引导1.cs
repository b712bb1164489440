/*
 * Two public handlers fire _触摸__点击_左键 on the UnityAI of HeroSelect.single's GameObject, passing a
 * DataList whose slot 0 holds a string and slot 1 an int: "EVE" with 2, or "YUMIKO" with 3. Start
 * and Update are empty.
 */
using UnityEngine;
using UAiThreadData;

public class sw试玩引导1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectHero()
    {
        DataList list = new DataList();
        list[0] = "EVE";
        list[1] = 2;
        HeroSelect.single.gameObject.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键, list);

    }

    public void SelectYumikoHero()
    {
        DataList list = new DataList();
        list[0] = "YUMIKO";
        list[1] = 3;
        HeroSelect.single.gameObject.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._触摸__点击_左键, list);
    }
}
