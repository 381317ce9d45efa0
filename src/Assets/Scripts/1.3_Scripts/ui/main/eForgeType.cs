/// <summary>
/// 铁匠铺的锻造请求（Game.RequestForge 的子操作码，见 NetMsgHandler.ItemOpProcess）
/// </summary>
public enum eForgeType : byte
{
    eDecompose = 12,     //装备分解
    eConvChip2Equ = 13,  //碎片合成装备
    eEquipResh = 29,     //等级转换
    eQualityResh = 30,   //品阶转换
}
