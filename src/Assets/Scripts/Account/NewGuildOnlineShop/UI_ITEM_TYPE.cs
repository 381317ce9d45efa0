// Slot type of the guild shop's item slots (UIItemSlot.GetSlotType).
public enum UI_ITEM_TYPE
{
    GUILDSHOP = 0,
}
