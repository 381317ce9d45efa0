/*
 * Caches nothing: every call asks Hero.MyHero or RoomObjectController afresh, and returns null
 * when no object is found.
 */
using UnityEngine;

// 角色id -> 场景中的角色物体(房间物件表), 本地主角
public class RoleTransformDict
{
    static RoleTransformDict mInstance = null;
    public static RoleTransformDict Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RoleTransformDict();
            }
            return mInstance;
        }
    }

    public Transform m_LocalPlayerTrans
    {
        get
        {
            GameObject go = Hero.MyHero.heroObj;
            return go != null ? go.transform : null;
        }
    }

    public Transform GetRoleTransform(int nRoleId)
    {
        GameObject go = RoomObjectController.Instance.GetObjectGameObject(nRoleId);
        return go != null ? go.transform : null;
    }
}
