// Parameter keys of the room-object operation (op 177, OperationCode.RoomSceneAction) and its events.
// Game's own op-177 requests put the sub-operation under 244 and their data table under 11,
// and the item uid under 14 (RequestPickUpItem).
internal static class GameActorOperationCode
{
    internal const byte NewLeaderId = 0;
    internal const byte Total = 1;
    internal const byte ObjectUniqueID = 2;   // same key as the object id in a region-change request
    internal const byte CurTotal = 3;
    internal const byte SceneReEnter = 4;
    internal const byte ObjectInfo = 5;
    internal const byte ObjectType = 6;
    internal const byte PositionX = 7;
    internal const byte PositionZ = 8;
    internal const byte UintGroup = 9;
    internal const byte DataTable = 11;
    internal const byte ItemUniqueID = 14;
    internal const byte SubOperationCode = 244;
}
