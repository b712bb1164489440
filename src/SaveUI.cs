/*
 * Fills the save-slot screen. Each UI slot shows its saved time text and preview image; a slot
 * that has been saved also shows a head icon and level for each hero, plus play time and death
 * count. Start refreshes all slots, then selects the last one used.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveUI : MonoBehaviour 
{
    [System.Serializable]
    public class Item
    { 
        public Text time;
        public Image view;
        public SaveUiHeroInfo[] heroInfo;
        public Text gameTime;
        public Text death;
    }

    public Item[] _items;

    public int _heroDeathLid;
    public int _gameTimeLid;
	
    // Use this for initialization
	void Start ()
    {
        RefurbishInfo();
        // lastSlotId indexes the menu's item list directly, so it must be in range.
        int lastSlid = GameDataSave.currSlotInfo.lastSlotId;
        SelectMenu selectMenu = GetComponent<SelectMenu>();
        selectMenu.ChangeSelect(selectMenu._itemList[lastSlid]);
    }

    public void RefurbishInfo()
    {
        for (int i = 0; i != _items.Length; i++)
        {
            _items[i].time.text = GameDataSave.currSlotInfo.items[i].time;
            // LoadImage replaces the 800x450 size with the stored image's own size.
            Texture2D texture2D = new Texture2D(800,450);
            texture2D.LoadImage(GameDataSave.currSlotInfo.items[i].view);
            Rect rect = new Rect(0, 0, 800, 450);
            _items[i].view.sprite = Sprite.Create(texture2D, rect, new Vector2(0.5f, 0.5f));
            // All hero entries are hidden first, so a slot with fewer heroes shows no stale ones.
            for (int j = 0; j != _items[i].heroInfo.Length; j++)
            {
                _items[i].heroInfo[j].gameObject.SetActive(false);
            }
            int heroCount = 0;
            if (GameDataSave.currSlotInfo.items[i].times != 0)
            {
                GameDataSave.HeroSlot commonData = GameDataSave.GetCommonDataSlot(i);
                for (int j = 0; j != commonData._heroAttributes.Length; j++)
                {
                    int nameSid = commonData._heroAttributes[j].sid;
                    PlayerHeroData.HeroDefine heroDefine = PlayerHeroData.single.GetHeroDefineForNameSid(nameSid);
                    // heroCount advances with j, so a slot's hero count must not exceed heroInfo's
                    // length.
                    _items[i].heroInfo[heroCount].icon.sprite = heroDefine.headIcon;
                    // The level is shown plus one; e.g. a stored 0 shows as 1.
                    _items[i].heroInfo[heroCount].lv.text = (commonData._heroAttributes[j].level + 1).ToString();
                    _items[i].heroInfo[heroCount].gameObject.SetActive(true);
                    int s = (int)GameDataSave.currSlotInfo.items[i].gameTime % 60;
                    // Seconds become minutes and seconds; e.g. 125 gives 2 and 5, shown as 02:05.
                    // D2 pads to two digits but does not cap the minutes.
                    int m = ((int)GameDataSave.currSlotInfo.items[i].gameTime - s) / 60;
                    _items[i].gameTime.text = LocalString.GetStringForID(_gameTimeLid) +
                        string.Format("{0:D2}",m) + ':' + string.Format("{0:D2}", s);
                    _items[i].death.text = LocalString.GetStringForID(_heroDeathLid) + GameDataSave.currSlotInfo.items[i].heroDeath.ToString();

                    heroCount++;
                }

            }

        }
    }

	// Update is called once per frame
	void Update () 
    {

	}
}
