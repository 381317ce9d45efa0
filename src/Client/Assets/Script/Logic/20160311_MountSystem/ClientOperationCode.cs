// Photon operation codes that GuildlMsgHandler sends requests under (numbers as in E_OP_TYPE).
public enum ClientOperationCode : byte
{
    Mall = 156,     // E_OP_TYPE.OP_VIP: VIP reward table and VIP gift requests
    Guild = 184,    // E_OP_TYPE.GUILD: guild requests, answered as op 184 (NetMsgHandler)
}
