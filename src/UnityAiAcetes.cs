/*
 * Holds per-character data that can move between UnityAI bodies, together with a static registry
 * of ExistTrackCustom groups. Each group has an id and lists ExistTrack marker components.
 * SetupExistTrackCustom creates the list and a group, and GetExistTrackCustom looks a group up.
 * When unityAI is set to a different body, every registry entry holding the old body's ExistTrack
 * is replaced by the new body's, which is added if missing. This way the groups follow the
 * character from body to body.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnityAiAcetes
{
    public static List<ExistTrackCustom> s_existTrackCustoms;

    public enum RoleType
    {
        Unknown,
        Monster,
        Hero,
    }

    public class ExistTrack : MonoBehaviour
    {

    }
    public class ExistTrackCustom
    {
        public int id;//编号
        public List<ExistTrack> existTracks;//自体
    }

    public static ExistTrackCustom GetExistTrackCustom(int customId)
    {

        if (s_existTrackCustoms != null)
        {
            // The search runs from the end, so with duplicate ids the last added group wins. It
            // returns null when the list was never created.
            for (int i = s_existTrackCustoms.Count - 1; i != -1; i--)
            {
                if (s_existTrackCustoms[i] != null && s_existTrackCustoms[i].id == customId)
                {
                    return s_existTrackCustoms[i];
                }
            }
        }
        return null;
    }

    public static void SetupExistTrackCustom(int customId)
    {


        // The list is created lazily. Calling again with an existing id leaves that group
        // untouched.
        if (s_existTrackCustoms == null)
        {
            s_existTrackCustoms = new List<ExistTrackCustom>();
        }
        ExistTrackCustom etc = GetExistTrackCustom(customId);

        if (etc == null)
        {
            etc = new ExistTrackCustom();
            etc.existTracks = new List<ExistTrack>();
            etc.id = customId;
            s_existTrackCustoms.Add(etc);
        }
    }





    private UnityAI _self;
    private RoleType _roleType = RoleType.Unknown;
    public RoleType roleType
    {
        get
        {
            return this._roleType;
        }
        set
        {
            this._roleType = value;

        }
    }


    public UnityAI unityAI
    {
        get
        {
            return _self;
        }
        set
        {
            // The first assignment only stores the body; later assignments with a different body
            // migrate the tracks.
            if(_self == null)
            {
                this._self = value;
            }
            else if(!_self.Equals(value))
            {
                //改变自体，需要对就数据上的自体，更新为最新的自体
                ExistTrack existTrack = _self.GetComponent<ExistTrack>();

                // Only a body carrying ExistTrack has registry entries to move. This path requires
                // s_existTrackCustoms to have been created by SetupExistTrackCustom.
                if(existTrack != null)
                {
                    ExistTrack newExistTrack = value.GetComponent<ExistTrack>();
                    if(newExistTrack == null)
                    {
                        newExistTrack = value.gameObject.AddComponent<ExistTrack>();
                    }

                    for(int i = 0; i != s_existTrackCustoms.Count; i++)
                    {
                        for(int j = 0; j != s_existTrackCustoms[i].existTracks.Count; j++)
                        {
                            if(s_existTrackCustoms[i].existTracks[j].Equals(existTrack))
                            {
                                // Entries are replaced in place, so list order and counts stay the
                                // same. The old body's ExistTrack component stays on it.
                                s_existTrackCustoms[i].existTracks[j] = newExistTrack;
                            }
                        }
                    }
                }
                this._self = value;
            }
        }
    }
}
