/*
 * Drives the gift screen's button pulses from the shared UIFlashFlag state, which calls
 * FlashChange on the live instance for the four gift types. Each type maps to one TweenScale.
 * Turning a flag on enables its tween; turning it off stops the tween and snaps the button to the
 * tween's end scale. On each enable it reads all four flags again, because UIFlashFlag drops
 * changes while this object is inactive.
 */
using UnityEngine;

public class GiftUIFlash : MonoBehaviour {
    
    #region instance member
    /// <summary>
    /// Set in Awake, so it holds the instance that woke most recently.
    /// </summary>
    private static GiftUIFlash mInstance = null;
    public static GiftUIFlash Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion

    #region editable property
    public TweenScale m_BtnOnline;
    public TweenScale m_BtnLogin;
    public TweenScale m_BtnDayActive;
    public TweenScale m_BtnOfflineExp;
    #endregion

    #region unity message handlers
    void Awake()
    {
        mInstance = this;
    }

    void Destroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // Syncs each button with the stored state so the view matches after being hidden.
        FlashChange(E_FLASH_TYPE.EFT_ONLINE, UIFlashFlag.Instance.IsFlashing(E_FLASH_TYPE.EFT_ONLINE));
        FlashChange(E_FLASH_TYPE.EFT_LOGIN, UIFlashFlag.Instance.IsFlashing(E_FLASH_TYPE.EFT_LOGIN));
        FlashChange(E_FLASH_TYPE.EFT_DAYACTIVE, UIFlashFlag.Instance.IsFlashing(E_FLASH_TYPE.EFT_DAYACTIVE));
        FlashChange(E_FLASH_TYPE.EFT_OFFLINEEXP, UIFlashFlag.Instance.IsFlashing(E_FLASH_TYPE.EFT_OFFLINEEXP));
    }
    #endregion
    #region external used member
    public void FlashChange(E_FLASH_TYPE eType, bool bFlashed)
    {
        // EFT_ALL and any other type are ignored here.
        switch (eType)
        {
            case E_FLASH_TYPE.EFT_ONLINE:
                FlashBtn(m_BtnOnline, bFlashed);
                break;
            case E_FLASH_TYPE.EFT_LOGIN:
                FlashBtn(m_BtnLogin, bFlashed);
                break;
            case E_FLASH_TYPE.EFT_DAYACTIVE:
                FlashBtn(m_BtnDayActive, bFlashed);
                break;
            case E_FLASH_TYPE.EFT_OFFLINEEXP:
                FlashBtn(m_BtnOfflineExp, bFlashed);
                break;
            default:
                break;
        }
    }
    #endregion
    #region tool
    void FlashBtn(TweenScale tBtn,bool bFlashed)
    {
        // Unassigned buttons are skipped.
        if(tBtn == null)
        {
            return;
        }
        if (bFlashed)
        {
            tBtn.enabled = true;
        }
        else
        {
            tBtn.enabled = false;
            // Snapping to the tween's 'to' value keeps a stopped button from freezing at a
            // mid-pulse scale.
            tBtn.transform.localScale = tBtn.to;
        }
    }
    #endregion
}
