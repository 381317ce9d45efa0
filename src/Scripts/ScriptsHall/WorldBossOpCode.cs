// Sub-operations of the world-boss operation (OperationCode.WorldBoss), in ParameterCode.OpCode.
public enum WorldBossOpCode : byte
{
    OpCode_RequestData = 0,     // day times and opening hours
    OpCode_TryJoin = 1,         // enter the world-boss map
}
