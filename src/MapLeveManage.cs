/*
 * Holds level layout data on a prefab loaded from Resources and turns it into per-run scene
 * choices. Scene groups are indexed by level and then by node group. GetFightSceneRealtime resets
 * indices that are too high to 0. It keeps the group's items that need no role or whose role is
 * unlocked in GameDataSave, and returns them in a LeveNodeRealtime. GetSceneNode then draws random
 * scene files from those items, removing a drawn item when the group forbids repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 每层当中的分组
public class MapLeveManage : MonoBehaviour
{
    [Serializable]
    public class OverProcess
    {
        public bool apply = false;
        public int trigger;
        public int chunnel;
    }
    [Serializable]
    public class RandomGroup
    {
        [Serializable]
        public class SceneNodeRes
        {
            public string _resFile;
        }
        [Serializable]
        public class Item
        {
            public SceneNodeRes[] _sceneNodeRes;
            /// <summary>
            /// -1 makes the item available without a role; any other value requires that role to be
            /// unlocked.
            /// </summary>
            public int _relateRoleSid;
        }
        public OverProcess _winProcess;
        public int[] _unlockLevel;
        public string _groupName;
        public int _gid;
        public string _bgFile;
        public bool _noRepeat;
        public Item[] _items;
    }
    [Serializable]
    public class MapLevelUnlock
    {
        public int roleSid;
        public int roleLeve;   // 角色等级
        public int mapRandomGid;   // 增加一个随机组
    }
    
    [Serializable]
    public class SceneGroup
    {
        public RandomGroup[] _scneNodeGroup;
    }
    public SceneGroup[] _sceneGroup;
    public RandomGroup[] _randomGroups;
    public MapLevelUnlock[] _mapLevelUnlocks;

    static MapLeveManage s_mapLeveManage;
    public static MapLeveManage Instance
    {
        get
        {
            // The component is read from the prefab asset without instantiating it. If the prefab
            // is missing, the property returns null and tries again on the next access.
            if (s_mapLeveManage == null)
            {
                GameObject oj = Resources.Load("data/MapLeveManage") as GameObject;
                if (oj)
                {
                    s_mapLeveManage = oj.GetComponent<MapLeveManage>();
                }
            }
            return s_mapLeveManage;
        }
    }

    /// <summary>
    /// Indexes level and node group directly, without the fallback that GetFightSceneRealtime
    /// applies.
    /// </summary>
    public OverProcess GetSceneLevelWinProcess(int level, int nodeScene)
    {
        return _sceneGroup[level]._scneNodeGroup[nodeScene]._winProcess;
    }

    // 目前采用组中的随机
    public static LeveNodeRealtime GetFightSceneRealtime(int level, int nodeGroup)
    {
        LeveNodeRealtime realtime = new LeveNodeRealtime();

        // Indices that are too high go to the first entry. With three scene groups, level 5
        // becomes 0; with two node groups, node group 4 becomes 0.
        if (level >= Instance._sceneGroup.Length)
        {
            level = 0;
        }
        if (Instance._sceneGroup[level]._scneNodeGroup.Length <= nodeGroup)
            nodeGroup = 0;

        var randomGroup = Instance._sceneGroup[level]._scneNodeGroup[nodeGroup];
        RandomGroup.Item[] all = randomGroup._items;
        realtime._sceneNodeList = new List<RandomGroup.Item>();
        for(int i = 0; i != all.Length;++i)
        {
            if(all[i]._relateRoleSid == -1)
            {
                realtime._sceneNodeList.Add(all[i]);
            }
            else
            {
                GameDataSave.RoleInfo role = GameDataSave.GetRoleInfoForRoleSid(all[i]._relateRoleSid);
                // A role that is missing from the save data or still locked leaves the item out.
                if (role != null && role.unlock == true)
                {
                    realtime._sceneNodeList.Add(all[i]);
                }
            }
        }
        realtime._bgSprite = randomGroup._bgFile;
        realtime._noRepeat = randomGroup._noRepeat;
        return realtime;
    }

    public class LeveNodeRealtime
    {
        public class SceneNodeInfo
        {            
            public enum Type
            {
                None,
                General,
                Boss
            }
            public Type _type = Type.None;
            public string _sceneFile;
        }

        /// <summary>
        /// Items that passed the unlock filter; GetSceneNode can shrink this list when _noRepeat is
        /// set.
        /// </summary>
        public List<RandomGroup.Item> _sceneNodeList;
        /// <summary>
        /// Counts successful draws; a draw from an empty list returns before counting.
        /// </summary>
        public int _createNodeCount;

        public bool _noRepeat;
        public int _boosSceneNodeOrder;
        public string _bgSprite;
        public SceneNodeInfo GetSceneNode()
        {
            SceneNodeInfo info = new SceneNodeInfo();
            string res;
            int randomIndex;
            // With no items, the result keeps type None and a null file after logging. With one
            // item, a random resource is taken from it and the item stays. With several items, a
            // random item is picked and then a random resource within it.
            switch (_sceneNodeList.Count)
            {
                case 0:
                    Debug.LogError("组内容不能为空");
                    return info;
                case 1:
                    // 数组 随机出数组
                    randomIndex = UnityEngine.Random.Range(0, _sceneNodeList[0]._sceneNodeRes.Length);
                    res = _sceneNodeList[0]._sceneNodeRes[randomIndex]._resFile;
                    break;
                default:
                    // 多个组了
                    int index = UnityEngine.Random.Range(0, _sceneNodeList.Count);

                    randomIndex = UnityEngine.Random.Range(0, _sceneNodeList[index]._sceneNodeRes.Length);
                    res = _sceneNodeList[index]._sceneNodeRes[randomIndex]._resFile;
                    // 不重复的情况
                    if(_noRepeat)
                    {
                        if (_sceneNodeList.Count > 1)
                            _sceneNodeList.RemoveAt(index);
                    }
                    break;
            }
            _createNodeCount++;
            info._type = LeveNodeRealtime.SceneNodeInfo.Type.General;
            info._sceneFile = res;
            return info;
        }
    }
}
