// Parameter keys of the moon-festival gift exchange, sent with the award operation (op 162):
// the result key is AWARD_OP_CODE.OP_AWARD_MOON_FESTIVAL_ButtonClick (answered under the same
// key, Form_AwardsMoonFestival.RefreshUIView) and the item key DATA_CONTINUOUS_ITEMID.
public enum MessageStatus : byte
{
    OPER_RESULT = (byte)AWARD_OP_CODE.OP_AWARD_MOON_FESTIVAL_ButtonClick,
    ItemId = (byte)AWARD_OP_CODE.DATA_CONTINUOUS_ITEMID,
}
