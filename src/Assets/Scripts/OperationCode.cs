// Photon operation codes sent by name (numbers as in E_OP_TYPE and NetMsgHandler's cases).
public enum OperationCode : byte
{
    Family = 140,           // JP VIP requests; answered as op 140 (JPVIPNetMsg)
    WorldBoss = 141,
    OfflineexpInfo = 149,
    RoomSceneAction = 177,  // room objects (RoomObjectMsg)
    Guild = 184,
    Kakao = 204,
    OpCode = 244,           // parameter key of the event code in a room event (op 253)
}
