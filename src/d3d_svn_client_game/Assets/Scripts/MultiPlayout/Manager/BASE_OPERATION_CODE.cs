// Parameter key of the sub-operation in the room operations and their events (key 1, as Game.RequestStoryRoom sends it).
public enum BASE_OPERATION_CODE : byte
{
    OPERATION_TYPE = 1,
}
