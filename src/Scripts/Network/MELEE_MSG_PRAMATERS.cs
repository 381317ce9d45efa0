// Parameter keys of the melee arena responses and of its event (196).
public enum MELEE_MSG_PRAMATERS : byte
{
    EMMPT_ETYPE = 0,                // event type (MELEE_MSG_ETYPE), where a response has its sub-operation
    EMMPT_NEW_TAG_ROOMSTATE = 1,    // MeleeRoomState
    EMMPT_START_TIME = 2,
    EMMPT_ROOM_NUMBERINFO = 3,
    EMMPT_ERROR = 4,                // MELEE_MSG_RESULT
    EMMPT_RECODE_REQUEST = 5,
    EMMPT_ONECOUNTVALUE = 6,
    EMMPT_PLAYERJIONCOUNT = 7,
    EMMPT_RULE = 8,                 // MELEE_MSG_GAMESTYLE
    EMMPT_OWNERNAME = 9,
    EMMPT_RESULTWINS = 10,
    EMMPT_USERID = 11,
    EMMPT_DATA = 12,
    EMMPT_OLDOWNER = 13,
}
