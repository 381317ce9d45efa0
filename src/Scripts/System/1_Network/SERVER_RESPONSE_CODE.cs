// Sub-operations of Game's op-177 item requests (key 244), after the ROOM_C_S_SUBOPEAR_TYPE ones.
public enum SERVER_RESPONSE_CODE : byte
{
    MS_INVENTORY_OPERATE = 22,
    MS_PICKUP_ITEM,
}
