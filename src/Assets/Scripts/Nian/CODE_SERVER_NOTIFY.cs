// Codes of what the server tells on its own; the Nian player status comes with the code of
// the Nian room operation (op 178, E_OP_TYPE.OP_CODE_NIANROOM), which NetMsgHandler also
// hands to NianController.ProcessOpNian.
public enum CODE_SERVER_NOTIFY : byte
{
    OPERATION_NIAN_PLAYER_STATUS = (byte)E_OP_TYPE.OP_CODE_NIANROOM,
}
