/// <summary>
/// 符文之研数据
/// </summary>
public enum EQUIP_SOUL_DATA
{
    EQUIP_SOUL_UID = 0,	    
    EQUIP_SOUL_PROTYPE,		
    EQUIP_SOUL_MINLEVEL,	
    EQUIP_SOUL_MAXLEVEL,	
    EQUIP_SOUL_VALUE,		
    /// <summary>
    /// EQUIP_SOUL_END is 5, the number of fields declared before it.
    /// </summary>
    EQUIP_SOUL_END			
}
