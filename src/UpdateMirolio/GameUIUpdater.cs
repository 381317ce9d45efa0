/*
 * Drives the updater screen. SetShow resets the progress text, SetUpdatePhase maps phase names to
 * localized status text, and SetSilderValue moves the bar. SetUpdateFailed starts a
 * once-per-second countdown that reruns the updater. When the FINISH phase arrives, either a
 * resource notice is shown in an OK box that exits the app, or a finish event is queued for the
 * multiplayer manager. The version label is refreshed on every SetShow call and on FINISH.
 */
using UnityEngine;

/// <summary>
/// GameUIUpdater
/// </summary>
public class GameUIUpdater : MonoBehaviour
{

	// CONSTS
	public const int COUNTDOWNSEC = 5;
	
	// VARS
	public GameObject m_uiRoot;
	public UILabel m_lblContent;
	public UILabel m_lblPercent;
	public UISlider m_sliderBar;
	public UILabel version_Label;

    private static GameUIMessageBox.OkBoxResultHandler ec;

	// SINGLETON
	private static GameUIUpdater mInstance;
	public static GameUIUpdater Instance
	{
		get { return mInstance; }
	}
	
	// MONOBEHAVIOURS
	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		mInstance = null;
		CancelInvoke("Retry");
	}

	public void SetShow(bool bValue)
	{
		VCShow();
		if (m_uiRoot.activeSelf != bValue)
		{
			m_uiRoot.SetActive(bValue);
			if (bValue)
			{
				m_sliderBar.sliderValue = 0;
				m_lblContent.text = GameConfig.GetString("UP_START");
				m_lblPercent.text = string.Empty;
			}
		}
	}

    private string m_resNotice = string.Empty;
	public int leftSec = COUNTDOWNSEC;
	private string lastErrMsg = string.Empty;
	// 注意这里的message传进来的是常量string，像"DOWN_END"这种
	public void SetUpdatePhase(string message)
	{
		// The text key is the message with a UP_ prefix, so DOWN_END looks up UP_DOWN_END;
		// messages not listed below change nothing.
		string msgTag = string.Concat("UP_", message);

        if (message == "FINISH")
        {
            m_lblContent.text = GameConfig.GetString(msgTag);
            m_resNotice = AppServerController.Instance.GetResNotice();
            if (m_resNotice != string.Empty)
            {
                GameUIMessageBox.DoMessageOKBox(m_resNotice, () => { Game.Instance.GameAppExit(); return true; });
            }
            else
            {
                MultiplayManager.Instance.AddNewEvent(MPETypes.YYYUPDATER_FINISH);
            }
            VCShow();
        }
        else if (message == "DOWN_START")
        {
            m_lblContent.text = GameConfig.GetString(msgTag);
        }
        else if (message == "DOWN_START_APK")
        {
            m_lblContent.text = GameConfig.GetString(msgTag);
        }
		else if (message == "DOWN_END")
		{
			m_lblContent.text = GameConfig.GetString(msgTag);
		}
        else if (message == "UNZIP_START")
        {
            m_lblContent.text = GameConfig.GetString(msgTag);
        }
		else if (message == "UNZIP_END")
		{
			m_lblContent.text = GameConfig.GetString(msgTag);
		}
	}

	public void SetSilderValue(string number)
	{
		// The number is a percent string: "42" puts the bar at 0.42 and the label at 42%.
		m_sliderBar.sliderValue = float.Parse(number) / 100f;
		m_lblPercent.text = number + "%";
	}

	public void SetUpdateFailed(string erroMsg)
	{
		lastErrMsg = erroMsg;
		// Cancelling first keeps a second failure from adding another repeating Retry alongside
		// the running one.
		CancelInvoke("Retry");
		InvokeRepeating("Retry", 0, 1);
		leftSec = COUNTDOWNSEC;
	}

	public void Retry()
	{
		// Counting from 5, the ticks show 5 down to 0 in the message; the next tick sees -1,
		// reruns the updater and stops the repeat.
		if (leftSec < 0)
		{
			AppServerController.Instance.RunUpdater();
			CancelInvoke("Retry");
		}
		else
		{
			m_lblContent.text = string.Format(GameConfig.GetString("UP_FAILED_CODE_RETRY"), leftSec, lastErrMsg);
			m_lblPercent.text = string.Empty;
		}
		leftSec--;
	}

	public void VCShow()
	{
		if (version_Label != null)
		{
            string vercode = AppServerController.Instance.GetVerCode();
            string resourcever = AppServerController.Instance.GetResourceVer();
            version_Label.text = string.Format(GameConfig.GetString("TW_VERSION"), vercode, resourcever);
		}
	}
}
