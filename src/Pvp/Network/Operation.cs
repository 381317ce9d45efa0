// Photon operation codes sent by PVPMsgHandler (number as in E_OP_TYPE and NetMsgHandler's case).
public enum Operation : byte
{
    FREERACE = (byte)E_OP_TYPE.OP_CODE_PVP,
}
