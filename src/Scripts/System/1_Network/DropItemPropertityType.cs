// Keys of a dropped item's detail (op 177 object detail).
public enum DropItemPropertityType : byte
{
    DROP_ITEM_ID = 0,
    DROP_OWNERPOSX,
    DROP_OWNERPOSZ,
    DROP_COUNT,
    DROP_OWNER,
}
