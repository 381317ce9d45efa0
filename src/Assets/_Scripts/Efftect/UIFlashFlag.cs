// 闪烁的标志
public class UIFlashFlag
{
    /// <summary>
    /// Bit mask with one bit per flash type. FlashChange sets or clears bit 1 &lt;&lt; (int)eType,
    /// so a type whose enum value is 3 owns bit 8. Zero means nothing is flashing.
    /// </summary>
    private int m_AllFlash = 0;

    /// <summary>
    /// The state lives only in this shared instance. The flash views read it back through
    /// IsFlashing.
    /// </summary>
    public static readonly UIFlashFlag Instance = new UIFlashFlag();

    #region external used
    public void ClearAll()
    {
        // ClearAll sends no notifications, so active views keep their current look until the next
        // FlashChange or until they are re-enabled.
        m_AllFlash = 0;
    }

    public bool IsFlashing(E_FLASH_TYPE eType)
    {
        // EFT_ALL is not answered from its own bit: it is true whenever any bit is set.
        if (eType == E_FLASH_TYPE.EFT_ALL)
        {
            return (m_AllFlash > 0);
        }
        return ((m_AllFlash & (1<<(int)(eType))) > 0);
    }
    public void FlashChange(E_FLASH_TYPE eType,bool bFlashed)
    {
        bool bOldFlashed = IsFlashing(eType);
        // The early return makes notifications fire only on a real change, so repeating the same
        // state does nothing.
        if(bOldFlashed == bFlashed)
        {
            return;
        }
        NotifyFlash(eType,bFlashed);
        int nOldAllFlash = m_AllFlash;
        if(bFlashed)
        {
            m_AllFlash |= (1 << (int)(eType));
            // The aggregate EFT_ALL notice fires only on the first bit set after an empty mask,
            // and in the else branch only when the last bit is cleared.
            if(nOldAllFlash == 0)
            {
                NotifyFlash(E_FLASH_TYPE.EFT_ALL, true);
            }
        }
        else
        {
            m_AllFlash &= ~(1 << (int)(eType));
            if (nOldAllFlash > 0 && m_AllFlash == 0)
            {
                NotifyFlash(E_FLASH_TYPE.EFT_ALL, false);
            }
        }
    }
    #endregion

    #region tool
    /// <summary>
    /// The notice goes to a view only when that view exists and is active. Otherwise it is dropped,
    /// and the view catches up in its OnEnable by calling IsFlashing.
    /// </summary>
    void NotifyFlash(E_FLASH_TYPE eType, bool bFlashed)
    {   
        switch (eType)
        {
            case E_FLASH_TYPE.EFT_ONLINE:
            case E_FLASH_TYPE.EFT_LOGIN:
            case E_FLASH_TYPE.EFT_DAYACTIVE:
            case E_FLASH_TYPE.EFT_OFFLINEEXP:
                if (GiftUIFlash.Instance != null && GiftUIFlash.Instance.gameObject.activeSelf)
                {
                    GiftUIFlash.Instance.FlashChange(eType, bFlashed);
                }
                break;
            case E_FLASH_TYPE.EFT_ALL:
                if (MainUIFlash.Instance != null && MainUIFlash.Instance.gameObject.activeSelf)
                {
                    MainUIFlash.Instance.FlashChange(bFlashed);
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
