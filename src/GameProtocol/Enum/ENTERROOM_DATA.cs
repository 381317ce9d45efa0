/// <summary>
/// Byte keys for entering a room: MAP_ID is 1, RESULT_TYPE is 2 and SCENE_ID is 3.
/// </summary>
public enum ENTERROOM_DATA : byte
{
    MAP_ID = 1,
    RESULT_TYPE,
	SCENE_ID,
}
