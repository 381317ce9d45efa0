// Bind state of an item (InvGameItem.BindFlag: 1 bound, 0 free).
public enum eBindLimitType
{
    eBLT_Bind = 1,
}
