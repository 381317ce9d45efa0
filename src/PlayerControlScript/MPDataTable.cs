/*
 * Plain data holders for multiplayer room listings and events; MPEventArgs creates its parameter
 * list on first access, so Params never returns null.
 */
using System;
using System.Collections;


public class MPRoomData
{
    public int RoomID;

    public string RoomName;

    public int SceneID;

    public int HardLevel;

    public int MemberCount;
}
public class MPEventArgs
{
    public MPETypes Type;

    public int UID;

    private ArrayList m_Params;

    public ArrayList Params
    {
        get
        {
            if (this.m_Params == null)
            {
                this.m_Params = new ArrayList();
            }
            return this.m_Params;
        }
    }
}
