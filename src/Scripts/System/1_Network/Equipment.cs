// Dressing slots of a role (RoleDataRaw.DressingModels), in the order of EquipPart.
public enum Equipment
{
    EQUIP_HEAD = 0,
    EQUIP_CHEST,
    EQUIP_HANG,
    EQUIP_LEG,
    EQUIP_FOOT,
    EQUIP_WEAPON,
    EQUIP_WING,
    EQUIP_CLOAK,
}
