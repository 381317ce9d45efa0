// Parameter keys of a story-room event, after BASE_OPERATION_CODE.OPERATION_TYPE.
public enum CODE_STORY_ROOM_PARAM : byte
{
    PARAM_STORY_ID = 2,
    PARAM_ALLOC_X,
    PARAM_ALLOC_Z,
    PARAM_SECTION_ID,
    PARAM_STORY_BOSS_MODE,
}
