/*
 * Main menu gift button pulse. UIFlashFlag calls FlashChange with the aggregate EFT_ALL state,
 * which turns the button's TweenScale on, or turns it off and resets the scale to one.
 */
using UnityEngine;

public class MainUIFlash : MonoBehaviour {
    #region instance member
    private static MainUIFlash mInstance = null;
    public static MainUIFlash Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion

    #region editable property
    public TweenScale m_BtnGift;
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
        // Catches up on changes that UIFlashFlag dropped while this object was inactive.
        FlashChange(UIFlashFlag.Instance.IsFlashing(E_FLASH_TYPE.EFT_ALL));
    }
    #endregion
    #region external used member
    public void FlashChange(bool bFlashed)
    {
        if(m_BtnGift == null)
        {
            return;
        }
        if (bFlashed)
        {
            m_BtnGift.enabled = true;
        }
        else
        {
            m_BtnGift.enabled = false;
            // Resets to one rather than to the tween's 'to' value as GiftUIFlash does.
            m_BtnGift.transform.localScale = Vector3.one;
        }
    }
    #endregion
}
