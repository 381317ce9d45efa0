// Keys of one JP VIP plan's Hashtable in the JP VIP info reply (op 140), read by
// JPVIPNetMsg as Xml.ParameterCode: seconds left, gift taken, auto-renew.
namespace Xml
{
    public enum ParameterCode : byte
    {
        DialogId = 0,
        Options = 1,
        ItemBox = 2,
    }
}
