// Keys of one game server's Hashtable in the login server's server lists (op 243, param 252),
// read by ServerItem.LoadFromHashTable. They are the keys of E_CLG_GAMESERVER_INFO, the login
// server's game-server info; the real zone id comes after them.
public enum SC_PROTOCAL_ACCOUNT : byte
{
    SERVERID = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_ID,
    NAME = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_NAME,
    GATE_IP = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_IP,
    COMMENDATION = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_RECOMMEND,
    SERVARID = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_INDEX,
    REAL_ZONEID = (byte)E_CLG_GAMESERVER_INFO.CL_SERVER_REC_REGION + 1,
}
