// Photon operation codes of the melee arena requests (number as in E_OP_TYPE and NetMsgHandler's case).
public enum ActionCode : byte
{
    MeleeMassage = (byte)E_OP_TYPE.OP_CODE_MELEE,
}
