// Sub-operations of the melee arena operation (op 147), in parameter 0 of a request and its response.
public enum MELEE_MSG_OPTYPE : byte
{
    EMMT_DETAIL_GET = 0,        // state, start time and champions
    EMMT_ERROR = 1,             // result code in EMMPT_ERROR
    EMMT_ROOM_REQUEST = 2,      // rooms being fought
    EMMT_RECODE_REQUEST = 3,    // fight records
    EMMT_PLAYERJOIN = 4,        // join the arena
    EMMP_RETURN_ORIGIN_ROOM = 5,
    EMMP_VISIT_ROOM = 6,        // watch a room (room id in parameter 1)
}
