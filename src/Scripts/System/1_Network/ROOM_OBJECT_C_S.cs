// Keys of an object request of op 177.
public enum ROOM_OBJECT_C_S
{
    REQ_RS_OBJECTID = 2,    // the object id, as in the region-change request
}
