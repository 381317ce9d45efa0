// Slot types returned by UIItemSlot.GetSlotType of the shop, show, skill, survival-award
// and advance slots.
public enum ItemSlotType
{
    SHOP = 0,
    SHOW,
    SKILL,
    SKILL_SHORTCUT,
    SURVAIL_AWARD,
    TYPE_TO_ADVANCE,
}
