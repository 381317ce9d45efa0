/*
 * Drives the login screen. SetCurStatue picks which panels are visible, choosing one SDK-specific
 * login panel by comparing Game.Instance.yyy_clientsdk, and showing a rules checkbox when
 * Game.Instance.isKorea is set. Start fills the account field from PlayerPrefs key "SAV_AC" and
 * the password field from the static ms_savedPassword, and SaveAccount writes both back. WebLogin
 * passes to AppServerController only once the Korean rules checkbox is ticked; otherwise it opens
 * the rules panel, which RuleAgree and RuleDisagree close.
 */
using Networking;
using UnityEngine;

public class GameUILogin : MonoBehaviour
{
    public enum E_UISTATUS
    {
        E_NONE = 0,
        E_MAINMENU = 1,
        E_INPUTACCOUNT = 2,
        E_INPUTMOBILE = 3,
    }

	
	public GameObject mInputAccountPanel;

	public GameObject m_yyyLoginPanel;
    public GameObject m_91verLoginPanel;
    public GameObject m_sogouverLoginPanel;
    public GameObject m_JPNverLoginPanel;
    public GameObject m_normalLoginPanel;

    public GameObject m_rulesPanel;
    public UICheckbox m_rulesAgree;

    public UIInput mTxtAcount;
	public UIInput mTxtPassword;
	public UICheckbox m_saveAccount;
	public static string ms_savedPassword = string.Empty;//密码只保存在本次运行中,不写入本地
	
	private E_UISTATUS mCurStatus;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes or
    /// after it is destroyed.
    /// </summary>
    private static GameUILogin mInstance = null;
    public static GameUILogin Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

	// Use this for initialization
	void Start ()
	{
        // GetString returns an empty string when the key has never been stored.
        mTxtAcount.text = PlayerPrefs.GetString("SAV_AC");
        mTxtPassword.text = ms_savedPassword;
        // Masks the password label's displayed characters.
        mTxtPassword.label.password = true;
	}
	
	public void SaveAccount()
	{
        if (m_saveAccount.isChecked)
        {
            PlayerPrefs.SetString("SAV_AC", this.mTxtAcount.text);
            // "SAV_PS" is blanked in both branches, so any password stored earlier under that key
            // is wiped on every save.
            PlayerPrefs.SetString("SAV_PS", string.Empty);
            ms_savedPassword = this.mTxtPassword.text;
            // Flushes the preference changes to disk now instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SAV_AC", string.Empty);
            PlayerPrefs.SetString("SAV_PS", string.Empty);
            ms_savedPassword = string.Empty;
            PlayerPrefs.Save();
        }
	}
	
	public void SetCurStatue( E_UISTATUS curStatus)
	{
		mCurStatus = curStatus;

		switch ( mCurStatus )
		{
		// Enables exactly one of four login variants. For example, yyy_clientsdk "Sogou" shows
		// only the Sogou panel. Any value not named here, including null, falls to the normal
		// panel.
		case E_UISTATUS.E_INPUTMOBILE:
			m_yyyLoginPanel.SetActive(true);
		    if (Game.Instance.yyy_clientsdk == "UMI" || Game.Instance.yyy_clientsdk == "BaiDu" ||
		        Game.Instance.yyy_clientsdk == "PP" || Game.Instance.yyy_clientsdk == "Lenovo" ||
		        Game.Instance.yyy_clientsdk == "OPPO" || Game.Instance.yyy_clientsdk == "YYW")
		    {
                m_91verLoginPanel.SetActive(true);
		        m_sogouverLoginPanel.SetActive(false);
                m_normalLoginPanel.SetActive(false);
		        m_JPNverLoginPanel.SetActive(false);
		    }
            else if (Game.Instance.yyy_clientsdk == "Sogou")
            {
                m_91verLoginPanel.SetActive(false);
                m_sogouverLoginPanel.SetActive(true);
                m_normalLoginPanel.SetActive(false);
                m_JPNverLoginPanel.SetActive(false);
            }
		    else if (Game.Instance.yyy_clientsdk == "JpGarnorex")
		    {
                m_91verLoginPanel.SetActive(false);
                m_sogouverLoginPanel.SetActive(false);
                m_normalLoginPanel.SetActive(false);
                m_JPNverLoginPanel.SetActive(true);
		    }
            else
            {
                m_91verLoginPanel.SetActive(false);
                m_sogouverLoginPanel.SetActive(false);
                m_normalLoginPanel.SetActive(true);
                m_JPNverLoginPanel.SetActive(false);
            }

            if (Game.Instance.isKorea)
            {
                m_rulesAgree.gameObject.SetActive(true);
            }
            else
            {
                m_rulesAgree.gameObject.SetActive(false);
            }
            m_rulesPanel.SetActive(false);
		    mInputAccountPanel.SetActive(false);
		    break;
		// This state turns on the account panel and turns off the other panels it lists.
		case E_UISTATUS.E_INPUTACCOUNT:
			mInputAccountPanel.SetActive(true);
            m_yyyLoginPanel.SetActive(false);
            m_91verLoginPanel.SetActive(false);
            m_JPNverLoginPanel.SetActive(false);
            m_normalLoginPanel.SetActive(false);
            m_rulesPanel.SetActive(false);
			break;

		// Only the parent panels are hidden here. The SDK-specific sub-panels keep whatever state
		// they had last.
		case E_UISTATUS.E_NONE:
			m_yyyLoginPanel.SetActive(false);
			mInputAccountPanel.SetActive(false);
            m_rulesPanel.SetActive(false);
			break;
			
		// E_MAINMENU lands here, so it records the status without changing any panel.
		default:
			break;
		}
	}
	
	private void OnEnable()
	{	
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}

    public bool HandleQuitTheGame()
    {
        // Requests the exit, then reports the quit as handled.
        Game.Instance.GameAppExit();

        return true;
    }

	/// <summary>
	/// The submitted name is ignored. Submitting only clears the password field.
	/// </summary>
	public void OnSubmitName( string inputString)
	{
		mTxtPassword.text = string.Empty;
	}
	
	public void WebLogin()
	{
        if (Game.Instance.isKorea)
        {
            // An unticked box opens the rules panel instead of logging in. The player retries
            // after RuleAgree ticks it.
            if (!m_rulesAgree.isChecked)
            {
                m_rulesPanel.SetActive(true);
            }
            else
            {
                AppServerController.Instance.WebLogin();
            }
        }
        else
        {
            AppServerController.Instance.WebLogin();
        }
	}

    public void RuleAgree()
    {
        m_rulesAgree.isChecked = true;
        m_rulesPanel.SetActive(false);
    }

    public void RuleDisagree()
    {
        m_rulesAgree.isChecked = false;
        m_rulesPanel.SetActive(false);
    }

    public void RuleCheck()
    {
        m_rulesPanel.SetActive(true);
    }

    /// <summary>
    /// Static flag that starts false. Nothing in this class changes it.
    /// </summary>
    public static bool ms_finishLoad = false;
}
