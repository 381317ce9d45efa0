/*
 * Runs the settings panel and holds five on/off options as static ints that other code reads.
 * Awake registers the singleton and loads each option from PlayerPrefs, falling back to its
 * default. Every setter updates its checkbox sprite and writes PlayerPrefs straight away, while
 * Confirm flushes the stored values with Save. Opening the panel redraws the volume bars, option
 * sprites, and quality and frame-limit checkboxes from current values. Default resets whichever
 * tab ButtonTitleSettings last recorded.
 */
using UnityEngine;
using System;

public class GameUISettings : MonoBehaviour 
{
    public static string AutoPickKey = "SAV_AUTOPICK";

    public static string AutoShootKey = "SAV_AUTOSHOOT";

    public static string AutoAimKey = "SAV_AUTOAIM";

    public static string AutoFpsKey = "SAV_AUTOFPS";

    public static string NETUDPKey = "SAV_NETUDP";

    /// <summary>
    /// Cached option values, with 1 for on and 0 for off. Being static, they keep the values loaded
    /// in Awake or set since, even after this object is destroyed.
    /// </summary>
    public static int mAutoPick = 0;

    public static int mAutoShoot = 0;

    public static int mAutoAim = 0;

    public static int mAutoFps = 0;

    public static int mNETUDP = 0;

    private static GameUISettings mInstance = null;
	
	public static GameUISettings Instance { get { return mInstance; } }

    public GameObject m_rootUI;

    public UICheckbox[] m_boxs;

    public UICheckbox[] m_fpsboxs;

    /// <summary>
    /// Volume that Default applies to both music and sound.
    /// </summary>
    private float defaultValue = 0.75f;

    /// <summary>
    /// Fallbacks used when a key is missing: pick and the frame readout are off, while shoot, aim
    /// and NETUDP are on.
    /// </summary>
    private int defaultAutoPick = 0;

    private int defaultAutoShoot = 1;

    private int defaultAutoAim = 1;

    private int defaultAutoFps = 0;

    private int defaultNETUDP = 1;
	
	private Color focusColor = new Color(145.0f / 255, 131.0f / 255, 97.0f / 255);
    
	private Color unfocusColor = new Color(100.0f / 255, 100.0f / 255, 100.0f / 255);

    public GameObject m_GameRoot;
    public UISprite gameImgBar;
    public UISprite gameImgBg;
    public UILabel gameTitle;

    public GameObject m_FunRoot;
    public UISprite funImgBar;
    public UISprite funImgBg;
    public UILabel funTitle;

    public UISprite autoPickImg;
    public UISprite autoShootImg;
    public UISprite autoAimImg;
    public UISprite autoFpsImg;
    public UISprite NETUDPImg;
    
    void Awake()
    {
        mInstance = this;
        // SetShow(false) acts only if the root is active, so an active root is hidden and an
        // inactive one is left as it is.
        SetShow(false);
        mAutoPick = PlayerPrefs.GetInt(AutoPickKey, defaultAutoPick);
        mAutoShoot = PlayerPrefs.GetInt(AutoShootKey, defaultAutoShoot);
        mAutoAim = PlayerPrefs.GetInt(AutoAimKey, defaultAutoAim);
        mAutoFps = PlayerPrefs.GetInt(AutoFpsKey, defaultAutoFps);
        mNETUDP = PlayerPrefs.GetInt(NETUDPKey, defaultNETUDP);
        
    }

	void Start () 
	{
	
	}

	void OnDestroy()
	{
		mInstance = null;
	}

    public void SetShow(bool bShow)
    {
        // Calls that match the current state are ignored, so reopening an already open panel does
        // not reset its tab.
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                SetGameShow(true);
                SetFunShow(false);
                // Volume times bar count gives the last bar to light; with 20 bars, a volume of
                // 0.5 lights keys 0 to 10.
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.MUSIC, SoundManager.ms_volumeMusic * ButtonUIGameSettings.musicDict.Count);
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.SOUND, SoundManager.ms_volumeSound * ButtonUIGameSettings.soundDict.Count);
                // Reapplying the cached values redraws the sprites, writes PlayerPrefs again and,
                // for the FPS option, shows or hides the readout, so FPSShowControl.Instance must
                // exist by now.
                SetAutoFps(mAutoFps);
                SetAutoPick(mAutoPick);
                SetAutoAim(mAutoAim);
                SetAutoShoot(mAutoShoot);
                SetNETUDP(mNETUDP);
                
                // The enum values index the checkbox arrays directly, so the order of each array
                // must follow the matching GameConfig enum order.
                m_boxs[(int)GameConfig.Instance.GetCurQuality()].isChecked = true;
                m_fpsboxs[(int)GameConfig.Instance.GetCurFps()].isChecked = true;
            }
        }
    }

    /// <summary>
    /// Works like SetShow but opens on the fun tab and leaves the quality and frame-limit
    /// checkboxes untouched.
    /// </summary>
    public void SetFistFuncShow(bool bShow)
    {
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
            if (bShow)
            {
                SetGameShow(false);
                SetFunShow(true);
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.MUSIC, SoundManager.ms_volumeMusic * ButtonUIGameSettings.musicDict.Count);
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.SOUND, SoundManager.ms_volumeSound * ButtonUIGameSettings.soundDict.Count);
                SetAutoFps(mAutoFps);
                SetAutoPick(mAutoPick);
                SetAutoAim(mAutoAim);
                SetAutoShoot(mAutoShoot);
                SetNETUDP(mNETUDP);
            }
        }
    }

    /// <summary>
    /// The setters have already written the values, and Save flushes them to disk.
    /// </summary>
    public void Confirm()
    {
        PlayerPrefs.Save();
    }

    public void Default()
    {
        // The tab comes from the static ButtonTitleSettings.screen, which starts at GAMESETTING
        // and changes only when a title button is clicked.
        switch (ButtonTitleSettings.screen)
        {
            case ButtonTitleSettings.TITLE_STYLE.GAMESETTING: 
                SoundManager.Instance.SetSoundVolume(defaultValue);
                SoundManager.Instance.SetMusicVolume(defaultValue);
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.MUSIC, defaultValue * ButtonUIGameSettings.musicDict.Count);
                ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.SOUND, defaultValue * ButtonUIGameSettings.soundDict.Count);
                // Fixed slots 1 and 2 select the default quality and frame-limit checkboxes.
                m_boxs[1].isChecked = true;
                m_fpsboxs[2].isChecked = true;
                break;
            case ButtonTitleSettings.TITLE_STYLE.FUNSETTING: 
                SetAutoPick(defaultAutoPick);
                SetAutoAim(defaultAutoAim);
                SetAutoShoot(defaultAutoShoot);
                SetAutoFps(defaultAutoFps);
                SetNETUDP(defaultNETUDP);
                break;
        }
    }

    public void SilentGBM()
    {
        SoundManager.Instance.SetMusicVolume(0.0f);
        // Zero volume still lights bar 0, because key 0 is not above nIndex 0.
        ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.MUSIC, 0.0f);
    }

    public void SilentSOUND()
    {
        ButtonUIGameSettings.SetVoice(ButtonUIGameSettings.PROGRESS_STYLE.SOUND, 0.0f);
        SoundManager.Instance.SetSoundVolume(0.0f);
    }

    /// <summary>
    /// Shows or hides the game tab and styles its header: the focused tab gets the selected
    /// background sprite and the warm focus colour, and the unfocused one gets grey.
    /// </summary>
    public void SetGameShow(bool mValue)
    {
        m_GameRoot.SetActive(mValue);
        gameImgBar.enabled = mValue;
        if (mValue)
        {
            gameImgBg.spriteName = "chatchannel_s";
            gameTitle.color = focusColor;
        }
        else
        {
            gameImgBg.spriteName = "chatchannel";
            gameTitle.color = unfocusColor;
        }
    }

    public void SetFunShow(bool mValue)
    {
        m_FunRoot.SetActive(mValue);
        funImgBar.enabled = mValue;
        if (mValue)
        {
            funImgBg.spriteName = "chatchannel_s";
            funTitle.color = focusColor;
        }
        else
        {
            funImgBg.spriteName = "chatchannel";
            funTitle.color = unfocusColor;
        }
    }

    public void SetAutoPick(int mValue)
    {
        // Any value other than 1 shows the unchecked sprite but is stored exactly as given.
        mAutoPick = mValue;
        if (mAutoPick == 1)
        {
            autoPickImg.spriteName = "checkbox_selected";
        }
        else
        {
            autoPickImg.spriteName = "checkbox_normal";
        }
        PlayerPrefs.SetInt(AutoPickKey, mAutoPick);
    }

    public void SetAutoShoot(int mValue)
    {
        mAutoShoot = mValue;
        if ( mAutoShoot == 1)
        {
            autoShootImg.spriteName = "checkbox_selected";
        }
        else
        {
            autoShootImg.spriteName = "checkbox_normal";
        }
        PlayerPrefs.SetInt(AutoShootKey, mAutoShoot);
    }

    public void SetAutoAim(int mValue)
    {
        mAutoAim = mValue;
        if (mAutoAim == 1)
        {
            autoAimImg.spriteName = "checkbox_selected";
        }
        else
        {
            autoAimImg.spriteName = "checkbox_normal";
        }
        PlayerPrefs.SetInt(AutoAimKey, mAutoAim);
    }

    public void SetAutoFps(int mValue)
    {
        mAutoFps = mValue;
        if (mAutoFps == 1)
        {
            autoFpsImg.spriteName = "checkbox_selected";
            // Besides updating the sprite, this option also turns the FPS readout on or off.
            FPSShowControl.Instance.SetShowFPS(true);
        }
        else
        {
            autoFpsImg.spriteName = "checkbox_normal";
            FPSShowControl.Instance.SetShowFPS(false);
        }
        PlayerPrefs.SetInt(AutoFpsKey, mAutoFps);
    }

    public void SetNETUDP(int mValue)
    {
        mNETUDP = mValue;
        if (mNETUDP == 1)
        {
            NETUDPImg.spriteName = "checkbox_selected";
        }
        else
        {
            NETUDPImg.spriteName = "checkbox_normal";
        }
        PlayerPrefs.SetInt(NETUDPKey, mNETUDP);
    }

    public bool jpnSetQuality(GameConfig.E_GRAPHIC_QUALITY qulity)
    {
        return false;
    }

    /// <summary>
    /// Only a true value applies a setting, so a call with false changes nothing.
    /// </summary>
    public void OnHigh(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurQuality(GameConfig.E_GRAPHIC_QUALITY.E_HIGH);
        }
    }

    public void OnMid(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurQuality(GameConfig.E_GRAPHIC_QUALITY.E_MID);
        }
    }

    public void OnLow(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurQuality(GameConfig.E_GRAPHIC_QUALITY.E_LOW);
        }
    }

    /// <summary>
    /// The three frame-limit handlers map to unlimited, 40 and 30 respectively.
    /// </summary>
    public void OnFpsHigh(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurFps(GameConfig.E_FPS_LIMIT.E_INFINITE);
        }
    }

    public void OnFpsMid(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurFps(GameConfig.E_FPS_LIMIT.E_40);
        }
    }

    public void OnFpsLow(bool bValue)
    {
        if (bValue)
        {
            GameConfig.Instance.SetCurFps(GameConfig.E_FPS_LIMIT.E_30);
        }
    }
}
