// Parameter keys of the VIP requests sent under ClientOperationCode.Mall.
public enum MallSubOperationCode : byte
{
    GetDataTable_VipConfig = 0,   // ask for the VIP reward table
    GetGoods_VipConfig = 1,       // take the VIP gift of the given level
}
