/*
 * Runs the survival mode HUD: a health bar for the defended tower NPC, plus two 0.1 s-step
 * countdowns in a shared info label. The start countdown simply hides when done, while the win
 * countdown then switches the HUD to the survival win state. A static Instance set in Awake lets
 * other code start the countdowns. Binding to the tower happens in Check, at Start and again when
 * survival gameplay starts.
 */
using UnityEngine;

public class HUDNian : MonoBehaviour 
{
    public UISlider m_HpLine;
    public UILabel m_info;
    private Health m_health = null;
    private static HUDNian mInstance;
    private float m_startCountDown = 0f;
    private float m_winStartCountDown = 0f;
    public static HUDNian Instance
    {
        get
        {
            return mInstance;
        }
    }
    void OnDestroy()
    {
        mInstance = null;
        // Unsubscribes and stops all three repeating invokes so none outlive the destroyed object.
        MultiplayManager.Instance.onMPEvent -= new MultiplayManager.OnEventHandler(HandleMPEvent);
        CancelInvoke("UpdateHealth");
        CancelInvoke("UpdateHUDStartCountDown");
        CancelInvoke("UpdateHUDWinStartCountDown");
    }
    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        m_info.gameObject.SetActive(false);
        m_HpLine.gameObject.SetActive(false);
        MultiplayManager.Instance.onMPEvent += new MultiplayManager.OnEventHandler(HandleMPEvent);
        Check();
    }
    
    /// <summary>
    /// Re-runs Check on gameplay start, since the tower NPC may not exist when Start runs.
    /// </summary>
    private void HandleMPEvent(MPEventArgs args)
    {
        if (args.Type == MPETypes.SURVIVAL_GAMEPLAY_START)
        {
            Check();
        }
    }

    /// <summary>
    /// Binds to the tower's Health only once, because m_health is cached, then polls it ten times a
    /// second. Without a NianController both widgets are hidden.
    /// </summary>
    public void Check()
    {
        if (NianController.Instance == null)
        {
            m_HpLine.gameObject.SetActive(false);
            m_info.gameObject.SetActive(false);
            return;
        }
        if (m_health == null)
        {
            GameObject obj = NianController.Instance.GetTowerNPC();
            if (obj == null)
            {
                Debug.Log("NPC null");
                return;
            }
            m_health = obj.GetComponent(typeof(Health)) as Health;
            if (m_health != null)
            {
                CancelInvoke("UpdateHealth");
                InvokeRepeating("UpdateHealth", 0f, 0.1f);
            }
        }
    }

    /// <summary>
    /// Hides the bar once the tower's real health is zero or below, and otherwise shows it as a
    /// fraction of MaxHP.
    /// </summary>
    private void UpdateHealth()
    {
        if (m_health == null)
        {
            return;
        }
        if (m_health.realHealth <= 0)
        {
            m_HpLine.gameObject.SetActive(false);
        }
        else
        {
            m_HpLine.gameObject.SetActive(true);
            m_HpLine.sliderValue = (float)m_health.realHealth / (float)m_health.MaxHP;
        }
    }

    /// <summary>
    /// Shows the first value immediately, then ticks every 0.1 s. For example, 3 seconds shows 3.0,
    /// 2.9 and so on until the value is no longer positive, which hides the label.
    /// </summary>
    public void DoHUDStartCountDown(int nSec)
    {
        m_startCountDown = nSec;
        m_info.gameObject.SetActive(true);
        m_info.text = string.Format(GameConfig.GetString("SURV_START"), m_startCountDown.ToString("F1"));
        CancelInvoke("UpdateHUDStartCountDown");
        InvokeRepeating("UpdateHUDStartCountDown", .1f, 0.1f);
    }
    public void UpdateHUDStartCountDown()
    {
        m_startCountDown -= 0.1f;
        if (m_startCountDown > 0)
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

    /// <summary>
    /// Same 0.1 s countdown as the start timer, with its own text and state, so the two can run
    /// side by side.
    /// </summary>
    public void DoHUDWinStartCountDown(int nSec)
    {
        m_winStartCountDown = nSec;
        m_info.gameObject.SetActive(true);
        m_info.text = string.Format(GameConfig.GetString("NIAN_WIN"), m_winStartCountDown.ToString("F1"));
        CancelInvoke("UpdateHUDWinStartCountDown");
        InvokeRepeating("UpdateHUDWinStartCountDown", .1f, 0.1f);
    }
    public void UpdateHUDWinStartCountDown()
    {
        m_winStartCountDown -= 0.1f;
        if (m_winStartCountDown > 0)
        {
            m_info.gameObject.SetActive(true);
            m_info.text = string.Format(GameConfig.GetString("NIAN_WIN"),m_winStartCountDown.ToString("F1"));
        }
        else
        {
            CancelInvoke("UpdateHUDWinStartCountDown");
            m_info.gameObject.SetActive(false);
            // Entering the survival win state happens only after the win countdown has run out.
            GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SURVIVALWIN);
        }
    }
}
