/*
 * Per-role login data whose instances sort by Level; setting RoleType also resets the model ID
 * array.
 */
using UnityEngine;


// 角色登陆场景数据和用户数据
public class RoleLoginData : System.IComparable
{
    public int RoleID;

    public string Name = string.Empty;
    public int Level = 1;
    private int mRoleType;

    public int Sex;
    public int Face;
    public int[] ModelIDs;

    public RoleLoginData()
    {
    }

    public int SceneID
    {
        get;
        set;
    }

    public int GuildID
    {
        get;
        set;
    }

    public int RoleType
    {
        get
        {
            return mRoleType;
        }
        set
        {
            // Assign RoleType before filling ModelIDs, because each set replaces them with eight
            // zeros.
            int number = 8;
            ModelIDs = new int[number];
            for (int i = 0; i < ModelIDs.Length; i++)
            {
                ModelIDs[i] = 0;
            }
            mRoleType = value;
        }
    }

    #region IComparable Members

    public int CompareTo(object obj)
    {
        RoleLoginData info = obj as RoleLoginData;
        if (info != null)
        {
            // Sorts ascending by Level: levels 5 and 3 give 2, so the level-5 role comes after.
            // Null or any other type throws.
            return this.Level - info.Level;
        }
        else
        {
            throw new System.ArgumentException("Object is not a PersonInfo!");
        }
    }

    #endregion
}
