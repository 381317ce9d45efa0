/*
 * Drives the survival HUD: the tower's health bar, a timed tower-protection banner and three
 * countdowns that share one info label. Check finds the tower's Health once a SurvivalController
 * exists and retries on the gameplay-start event; when there is no controller it hides everything.
 * Each timer is started by a Do method or an event, then ticks every 0.1 seconds through
 * InvokeRepeating, subtracting 0.1 from its own field until it reaches zero and hides its label.
 */
using UnityEngine;
using System;

public class HUDSurvival : MonoBehaviour {
	
	#region 成员
	public UISlider m_HpLine = null;
    public GameObject m_btnUI = null;
    /// <summary>
    /// Cached once found; after that Check does not look the tower up again.
    /// </summary>
    private Health m_health = null;
    public UILabel m_towerGod = null;
    public UILabel m_info = null;
    public UISprite m_imgTowerGod = null;
    public Color m_colorTowerGod = Color.white;
    public GameObject m_curLevel = null;
    public UILabel m_lblCurLevel = null;
    private static HUDSurvival mInstance = null;
    /// <summary>
    /// Seconds left on the tower banner, taken from the event's UID.
    /// </summary>
    private float m_leftSec = 0;
    private float m_startCountDown = 0;
    private float m_nextWaveCountDown = 0;
    private int m_nextWaveID = 0;
    private float m_waitRewardCountDown = 0;
    private string m_nextWaveFormat = string.Empty;
	#endregion

	#region 公共函数
	public static HUDSurvival Instance
    {
        get
        {
            return mInstance;
        }
    }
	#endregion

	#region 保护函数
	// Use this for initialization
	void Awake () 
	{
        mInstance = this;
	}
	
	void Start () 
	{
        MultiplayManager.Instance.onMPEvent += HandleMPEvent;
        Check();
	}

    void OnDestroy()
    {
        mInstance = null;
        MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
        CancelInvoke("UpdateHealth");
        CancelInvoke("UpdateHUDStartCountDown");
        CancelInvoke("UpdateHUDNextWaveCountDown");
        CancelInvoke("UpdateHUDWaitRewardCountDown");
    }

    private void HandleMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.SURVIVAL_GAMEPLAY_START)
        {
            Check();
        }
        else if (args.Type == MPETypes.SURVIVAL_TOWER_GOD)
        {
            StartTowerGOD(args.UID);
        }
    }

    private void Check()
    {
        // With no survival controller, every survival widget is hidden.
        if (null == SurvivalController.Instance)
        {
            m_HpLine.gameObject.SetActive(false);
            m_btnUI.SetActive(false);
            m_curLevel.SetActive(false);
            m_towerGod.gameObject.SetActive(false);
            m_info.gameObject.SetActive(false);
            return;
        }
       
        
        if(null == m_health)
        {
            GameObject go_Tower = SurvivalController.Instance.GetTowerNPC();
            // The tower may not exist yet; m_health stays null, and the next
            // SURVIVAL_GAMEPLAY_START event retries.
            if (null == go_Tower)
                return;
            m_health = go_Tower.GetComponent(typeof(Health)) as Health;

            if (null != m_health)
            {
                // Cancelling first keeps a repeated Check from stacking a second polling loop.
                CancelInvoke("UpdateHealth");
                InvokeRepeating("UpdateHealth", 0, 0.1f);
                m_btnUI.SetActive(true);
            }
        }
    }

    void UpdateHealth()
    {
        if (null == m_health)
            return;

        // A dead tower hides the bar and the button; otherwise the slider shows the ratio, e.g.
        // 300 of 1200 gives 0.25.
        if (m_health.realHealth <= 0)
        {
            m_HpLine.gameObject.SetActive(false);
            m_btnUI.SetActive(false);
        } else
        {
            m_HpLine.gameObject.SetActive(true);
            //update it.
            m_HpLine.sliderValue = (float)m_health.realHealth / (float)m_health.MaxHP;
        }
    }

    void StartTowerGOD(int nSEC)
    {
        m_leftSec = nSEC;
        CancelInvoke("UpdateTowerGOD");
        InvokeRepeating("UpdateTowerGOD", 0.1f, 0.1f);
        m_imgTowerGod.color = m_colorTowerGod;
        m_towerGod.gameObject.SetActive(true);
        m_towerGod.text = string.Format(GameConfig.GetString("SURVIVAL_TOWER_GOD"), m_leftSec.ToString("F1"));
    }

    void UpdateTowerGOD()
    {
        // Each 0.1 s tick subtracts 0.1, so a 5 second banner runs about 50 ticks. The float total
        // need not land exactly on zero, which is why the test is > 0.
        m_leftSec -= 0.1f;
        if(m_leftSec > 0.0f)
        {
            m_imgTowerGod.color = m_colorTowerGod;
            m_towerGod.text = string.Format(GameConfig.GetString("SURVIVAL_TOWER_GOD"), m_leftSec.ToString("F1"));
        }
        else
        {
            m_imgTowerGod.color = Color.white;
            m_towerGod.text = string.Empty;
            m_towerGod.gameObject.SetActive(false);
            CancelInvoke("UpdateTowerGOD");
        }
    }

    public void DoHUDStartCountDown(int nSec)
    {
        m_startCountDown = nSec;
        m_info.gameObject.SetActive(true);
        m_info.text = string.Format(GameConfig.GetString("SURV_START"), m_startCountDown.ToString("F1"));
        // Cancelling before restarting resets the timer instead of running two loops at once.
        CancelInvoke("UpdateHUDStartCountDown");
        InvokeRepeating("UpdateHUDStartCountDown", 0.1f, 0.1f);
    }

    public void UpdateHUDStartCountDown()
    {
        m_startCountDown -= 0.1f;
        if(m_startCountDown > 0.0f)
        {
            m_info.gameObject.SetActive(true);
            m_info.text = string.Format(GameConfig.GetString("SURV_START"), m_startCountDown.ToString("F1"));
        }
        else
        {
            CancelInvoke("UpdateHUDStartCountDown");
            m_info.gameObject.SetActive(false);
        }
    }

    public void DoHUDNextWaveCountDown(int nWave, int nSec)
    {
        // Every tenth wave, wave 0 included, uses the boss text; e.g. wave 20 does and wave 21
        // does not. The format gets the wave number, then the seconds.
        if (nWave % 10 == 0)
        {
            m_nextWaveFormat = GameConfig.GetString("SURV_NEXTWAVE_BOSS");
        }
        else
        {
            m_nextWaveFormat = GameConfig.GetString("SURV_NEXTWAVE");
        }

        m_curLevel.SetActive(true);
        m_lblCurLevel.text = string.Format(GameConfig.GetString("SURVIVAL_CURLEVEL"), nWave);
        m_nextWaveID = nWave;
        m_nextWaveCountDown = nSec;
        // The start, next-wave and reward countdowns all write m_info. When one finishes and hides
        // it, any timer still running shows it again on its next tick.
        m_info.gameObject.SetActive(true);
        m_info.text = string.Format(m_nextWaveFormat, m_nextWaveID, m_nextWaveCountDown.ToString("F1"));
        CancelInvoke("UpdateHUDNextWaveCountDown");
        InvokeRepeating("UpdateHUDNextWaveCountDown", 0.1f, 0.1f);
    }

    public void UpdateHUDNextWaveCountDown()
    {
        m_nextWaveCountDown -= 0.1f;
        if(m_nextWaveCountDown > 0.0f)
        {
            m_info.gameObject.SetActive(true);
            m_info.text = string.Format(m_nextWaveFormat, m_nextWaveID, m_nextWaveCountDown.ToString("F1"));
        }
        else
        {
            CancelInvoke("UpdateHUDNextWaveCountDown");
            m_info.gameObject.SetActive(false);
        }
    }

    public void DoHUDWaitRewardCountDown(int nSec)
    {
        m_waitRewardCountDown = nSec;
        m_info.gameObject.SetActive(true);
        m_info.text = string.Format(GameConfig.GetString("SURVIVAL_WAIT_REWARD"), m_waitRewardCountDown.ToString("F1"));
        CancelInvoke("UpdateHUDWaitRewardCountDown");
        InvokeRepeating("UpdateHUDWaitRewardCountDown", 0.1f, 0.1f);
    }

    public void UpdateHUDWaitRewardCountDown()
    {
        m_waitRewardCountDown -= 0.1f;
        if(m_waitRewardCountDown > 0.0f)
        {
            m_info.gameObject.SetActive(true);
            m_info.text = string.Format(GameConfig.GetString("SURVIVAL_WAIT_REWARD"), m_waitRewardCountDown.ToString("F1"));
        }
        else
        {
            CancelInvoke("UpdateHUDWaitRewardCountDown");
            m_info.gameObject.SetActive(false);
        }
    }

    public void StopHUDWaitRewardCountDown()
    {
        // Stops the reward ticks but leaves m_info and its text as they are.
        CancelInvoke("UpdateHUDWaitRewardCountDown");
    }

	#endregion
}
