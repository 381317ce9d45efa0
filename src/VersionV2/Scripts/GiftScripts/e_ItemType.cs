// Item types read by the gift reward preview: an item of the "extended interface" type is a
// gift pack whose action names one gift per role class (ActionBase.param1..param4).
public enum e_ItemType
{
    E_EXTENDED_INTERFACE = (int)EItemType.EIT_GIFT,
}
