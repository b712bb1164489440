using UnityEngine;

/// <summary>
/// The goods window: Create opens it from Resources, shows one entry for each received good and
/// gives the goods through the window's FetchGoods, then saves.
/// </summary>
public class HCDZ获得道具 : MonoBehaviour
{
    public enum GoodsType
    {
        水晶,
        瓶盖,
        体力,
        血瓶,
        英雄,
        武器,
    }

    /// <summary>
    /// What one goods id (the id of "id,num") gives and how it is shown.
    /// </summary>
    [System.Serializable]
    public class GoodsDefine
    {
        public int _编号;
        public GoodsType _类型;
        /// <summary>
        /// 英雄 and 武器: the hero's name, e.g. "EVE".
        /// </summary>
        public string _英雄名;
        /// <summary>
        /// 武器: the weapon's sid.
        /// </summary>
        public int _武器编号;
        public Sprite _图;
        public int _描述Lid;
    }

    public GoodsDefine[] _goodsDefines;
    /// <summary>
    /// The first entry; each further good gets a copy of it beside it.
    /// </summary>
    public HCDZ资源 _item;

    public static HCDZ获得道具 Create(SdkApi.ExchangeCodeResult result)
    {
        GameObject prefab = Resources.Load("ui/HCDZ获得道具", typeof(GameObject)) as GameObject;
        GameObject go = GameObject.Instantiate(prefab);
        HCDZ获得道具 window = go.GetComponent<HCDZ获得道具>();
        window.Show(result);
        return window;
    }

    void Show(SdkApi.ExchangeCodeResult result)
    {
        FetchGoods fetchGoods = GetComponent<FetchGoods>();
        if (fetchGoods == null)
        {
            fetchGoods = gameObject.AddComponent<FetchGoods>();
        }
        int shown = 0;
        for (int i = 0; i != result._goods.Length; ++i)
        {
            SdkApi.ExchangeCodeResult.Goods goods = result._goods[i];
            GoodsDefine define = GetGoodsDefine(goods.id);
            if (define == null)
            {
                Debug.LogWarning("HCDZ获得道具: unknown goods id " + goods.id);
                continue;
            }

            HCDZ资源 item = _item;
            if (shown != 0)
            {
                GameObject copy = GameObject.Instantiate(_item.gameObject);
                copy.transform.SetParent(_item.transform.parent, false);
                item = copy.GetComponent<HCDZ资源>();
            }
            ++shown;
            item._goodsAi = GetComponent<UnityAI>();
            item._图.sprite = define._图;
            item._描述.text = LocalString.GetStringForID(define._描述Lid);
            item._值.text = goods.num.ToString();
            item._值.gameObject.SetActive(true);

            // A weapon shows its own icon and text, set by FetchGoods.
            fetchGoods._HCDZ资源 = item;
            switch (define._类型)
            {
                case GoodsType.水晶:
                    fetchGoods.增加水晶(goods.num);
                    break;
                case GoodsType.瓶盖:
                    fetchGoods.增加瓶盖(goods.num);
                    break;
                case GoodsType.体力:
                    fetchGoods.增加体力(goods.num);
                    break;
                case GoodsType.血瓶:
                    fetchGoods.增加血瓶(goods.num);
                    break;
                case GoodsType.英雄:
                    fetchGoods.UnlockHero(define._英雄名);
                    break;
                case GoodsType.武器:
                    fetchGoods.UnlockHeroWeapon(define._英雄名, define._武器编号);
                    break;
            }
        }
        // FetchGoods adds currencies without saving.
        GameDataSave.SaveAll();
    }

    GoodsDefine GetGoodsDefine(int id)
    {
        return DataArray.Find(_goodsDefines, d => d._编号 == id);
    }
}
