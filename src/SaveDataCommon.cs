/*
 * Instance methods over the static GameDataSave store, callable from scene objects: slot choice,
 * empty-slot checks, deletion and grouped saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveDataCommon : MonoBehaviour 
{
    public void SetCurrSlotID(int id)
    {
        GameDataSave.currSlotID = id;
        GameDataSave.Rest();
    }
    public int GetCurrSlotID()
    {
        return GameDataSave.currSlotID;
    }
    /// <summary>
    /// A slot counts as new when its times field is zero.
    /// </summary>
    public bool CurrSlotIsNewSave()
    {
        var slotData = GameDataSave.currSlotInfoItem();
        if (slotData.times != (ulong)0)
            return false;
        return true;
    }
    public bool IsNewSaveForSlotId(int id)
    {
        // id must be a valid index into the slot items.
        var slotData = GameDataSave.currSlotInfo.items[id];
        if (slotData.times != (ulong)0)
            return false;
        return true;
    }
    /// <summary>
    /// Replaces the current slot's entry with a fresh one and clears its cloud data under H, M and
    /// one key per hero sid, then resets the in-memory player and hero data.
    /// </summary>
    public void DeleteCurrSlot()
    {
        GameDataSave.currSlotInfo.items[GameDataSave.currSlotID] = GameDataSave.SlotInfo.Item.Create();
        GameDataSave.currSlotInfo.SaveNoChange();

        SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath() + "H");
        SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath() + "M");
        for (int i = 0; i != PlayerHeroData.single.heroDefines.Length; i++)
        {
            SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath() + PlayerHeroData.single.heroDefines[i].sid);
        }

        GameDataSave.ResetCurrentPlayerData();
        GameDataSave.RestCurrentHeroData();
    }
    /// <summary>
    /// Clears the slot the same way, but leaves the in-memory data untouched.
    /// </summary>
    public void DeleteSlot(int slotId)
    {
        GameDataSave.currSlotInfo.items[slotId] = GameDataSave.SlotInfo.Item.Create();
        GameDataSave.currSlotInfo.SaveNoChange();

        SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath(slotId) + "M");
        SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath(slotId) + "H");
        for (int i = 0; i != PlayerHeroData.single.heroDefines.Length; i++)
        {
            SaveData.ClearCloud(GameDataSave.SaveSlotHeadPath(slotId) + PlayerHeroData.single.heroDefines[i].sid);
        }
    }
    public void RealTimeRest()
    {
        GameDataSave.RealTimeRest();
    }
 
    public void SaveSlotInfo()
    {
        GameDataSave.currSlotInfo.Save();
    }
    /// <summary>
    /// AllSave writes scene, monster and player data, CommonSave omits player data, and HeroSave
    /// writes only player data; each ends by saving the slot info.
    /// </summary>
    public void AllSave()
    {
        GameDataSave.currSceneData.Save();
        GameDataSave.currMonsterData.Save();
        GameDataSave.currPlayerData.Save();
        GameDataSave.currSlotInfo.Save();
    }
    public void CommonSave()
    {
        GameDataSave.currSceneData.Save();
        GameDataSave.currMonsterData.Save();
        GameDataSave.currSlotInfo.Save();
    }
    public void HeroSave()
    {
        GameDataSave.currPlayerData.Save();
        GameDataSave.currSlotInfo.Save();
    }
}
