/// <summary>
/// Byte parameter keys for login server commands, numbered down from 0xFF to 0xF7 with one distinct
/// value for each of the nine constants.
/// </summary>
static class CLGCommandParameter
{
    internal const byte CommandType = 0xFF;
    internal const byte GameServerID = 0xFE;
    internal const byte AccountID = 0xFD;
    internal const byte ServerList = 0xFC;
    internal const byte GiftState = 0xFB;
    internal const byte PageIndex = 0xFA;		//2014.05.06 添加，Key值需和LOGIN Server统一
    internal const byte IsIOS = 0xF9;      //2014.05.08 服务端是否审核 0为审核状态值
    internal const byte ServerNum = 0xF8;	//2014.05.22添加，开服总数
    internal const byte RegionNum = 0xF7;	//2014.05.22添加，开服总服数
}
