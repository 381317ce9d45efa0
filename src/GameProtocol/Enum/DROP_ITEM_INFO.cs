/// <summary>
/// Byte keys 1 to 7 describing a dropped item, including its x and z position.
/// </summary>
public enum DROP_ITEM_INFO : byte
{
    OBJECTID = 1,
    BASEITEMID = 2,
    LEVEL = 3,
    QUALITY = 4,
    POSX = 5,
    POSZ = 6,
    OWNER = 7,
}
