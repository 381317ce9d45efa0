// Keys of the object-info answer of op 177 beside the GameActorOperationCode ones.
public enum ROOM_C_S_BASE : byte
{
    REQ_RS_RULE_LIST = 10,  // room rules; a key no GameActorOperationCode uses
}
