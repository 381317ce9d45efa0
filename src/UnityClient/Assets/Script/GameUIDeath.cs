/*
 * Runs the death screen for the player's hero: a REVIVE attribute change on the hero opens it, and
 * SetShow maps the current map type to a death mode. SetDeathUI then fills the labels, sets which
 * buttons are usable and starts a once-per-second countdown through Unity's InvokeRepeating. When
 * the countdown runs out, wild and guild modes enable the revive button, while story and survival
 * modes leave the room. The buttons revive through a server call, a revive potion or a paid
 * revive, and the potion and paid routes ask for confirmation in a message box first.
 */
using UnityEngine;

public class GameUIDeath : MonoBehaviour
{
    /// <summary>
    /// Death modes picked by SetShow from the map type; they decide the label texts, where the
    /// countdown shows and what happens when it ends.
    /// </summary>
    public enum E_DEATH_TYPE
    {
        E_STORY,
        E_WILD,
		E_SURVIVAL,
        E_GUILD
    }

    /// <summary>
    /// Set by each Awake and cleared in OnDestroy, so it points at the most recently awakened
    /// instance or is null.
    /// </summary>
    private static GameUIDeath mInstance = null;
    public static GameUIDeath Instance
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

    void OnDestroy()
    {
        // Removes the handler that Start added, so the hero's event stops calling into a destroyed
        // component.
        Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;

        mInstance = null;
    }

    public GameObject m_uiRoot = null;
    public UILabel m_lblCenter = null;
    public UILabel m_lblContent = null;
    public UILabel m_lbLeftTime = null;
    public UISprite m_LeftTimeBg;
    public UIButtonEvent m_btnRevive = null;
    public UIButtonEvent m_btnLeave = null;
    public UIButtonEvent m_btnForceRevive = null;

    /// <summary>
    /// Written only by SetDeathUI, and read by the countdown tick, the finish step and the button
    /// handlers.
    /// </summary>
    private E_DEATH_TYPE m_curDeathType = E_DEATH_TYPE.E_STORY;

    public void Start()
    {
        m_btnRevive.onClickHandler += OnBtnGameOverContinue;
        m_btnLeave.onClickHandler += OnBtnGameOverLeave;
        m_btnForceRevive.onClickHandler += OnBtnForceContinue;

        Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;

        // The screen stays hidden until the hero reports a REVIVE change.
        m_uiRoot.SetActive(false);
    }

    void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.REVIVE)
        {
            SetShow(true);
        }
    }

    public void SetShow(bool bValue)
    {
        // Works only on a real change, so repeated REVIVE events don't restart the countdown. A
        // map type that matches no branch below shows the root without calling SetDeathUI, so the
        // previous mode and texts remain.
        if (m_uiRoot.activeSelf != bValue)
        {
            m_uiRoot.SetActive(bValue);

            // Hidden by default; only the wild branch of SetDeathUI turns it back on.
            m_btnForceRevive.gameObject.SetActive(false);

            if (Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_WILD
                || Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_UNION)
            {
                SetDeathUI(E_DEATH_TYPE.E_WILD);
            }
            else if (Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_STORY)
            {
                SetDeathUI(E_DEATH_TYPE.E_STORY);
            }
            else if (Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_SURVIVAL || Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_WORLDBOSS)
            {
                SetDeathUI(E_DEATH_TYPE.E_SURVIVAL);
            }
            else if (Hero.MyHero.GetGameMapType() == (int)MAP_TYPE.MAP_GUILD)
            {
                SetDeathUI(E_DEATH_TYPE.E_GUILD);
            }
        }
    }

    public void SetDeathUI(E_DEATH_TYPE eType)
    {
        m_curDeathType = eType;

        if (eType == E_DEATH_TYPE.E_STORY)
        {
            m_lblCenter.text = GameConfig.GetString("REVIVE_CENTER");
            m_lblContent.text = GameConfig.GetString("REVIVE_STORY");

			m_lbLeftTime.gameObject.SetActive(true);
            m_LeftTimeBg.gameObject.SetActive(true);
            m_btnRevive.SetDisable(false); 
            StartDeathCountDown(120);
        }
		else if(eType == E_DEATH_TYPE.E_SURVIVAL)
		{
			m_lblCenter.text = GameConfig.GetString("REVIVE_CENTER");
            m_lblContent.text = GameConfig.GetString("REVIVE_STORY");

            m_lbLeftTime.gameObject.SetActive(true);
            m_LeftTimeBg.gameObject.SetActive(true);
            m_btnRevive.SetDisable(false); 
            StartDeathCountDown(120);
		}
        else if (eType == E_DEATH_TYPE.E_WILD)
        {
            // The nested SetShow(false) deactivates the root and calls SetDeathUI once more with
            // the same mode. The check fails again, but the root is now inactive, so that second
            // SetShow does nothing and the recursion stops.
            if (Hero.MyHero.heroController == null || !Hero.MyHero.heroController.m_bDieing)
            {
                SetShow(false);
                return;
            }

            m_btnForceRevive.gameObject.SetActive(true);

            m_lblCenter.text = GameConfig.GetString("REVIVE_CENTER");

            m_lbLeftTime.gameObject.SetActive(false);
            m_LeftTimeBg.gameObject.SetActive(false);
            m_btnRevive.SetDisable(true);
            // ReviveLeftTime is compared against Time.time and rounded up. For example, 105.2
            // minus 100.0 gives 6 seconds. A value already past gives a negative count, which ends
            // the countdown on its first tick.
            StartDeathCountDown(Mathf.CeilToInt(Hero.MyHero.ReviveLeftTime - Time.time));
        }
        else if (eType == E_DEATH_TYPE.E_GUILD)
        {
            if (Hero.MyHero.heroController == null || !Hero.MyHero.heroController.m_bDieing)
            {
                SetShow(false);
                return;
            }
            m_lblCenter.text = GameConfig.GetString("REVIVE_CENTER");

            m_lbLeftTime.gameObject.SetActive(false);
            m_LeftTimeBg.gameObject.SetActive(false);
            // The revive button stays disabled until FinishDeathCountDown enables it.
            m_btnRevive.SetDisable(true);
            StartDeathCountDown(Mathf.CeilToInt(Hero.MyHero.ReviveLeftTime - Time.time));
        }
    }

    public void StartDeathCountDown(int nSec)
    {
        // Cancels any earlier timer so only one countdown ticks at a time. The first repeat comes
        // after 1 s, so leftSec is set before that tick runs.
        CancelInvoke("UpdateDeathContinueTime");
        InvokeRepeating("UpdateDeathContinueTime", 1.0f, 1.0f);

        leftSec = nSec;
        // Runs one tick right away so nSec shows at once. With nSec = 2, the screen shows 2, 1 and
        // 0, and the next tick, with leftSec at -1, finishes. So a countdown of 120 ends after
        // about 121 s.
        UpdateDeathContinueTime();
    }

    public void UpdateDeathContinueTime()
    {
        // Zero still gets displayed; the countdown ends only once leftSec drops below it.
        if (leftSec < 0)
        {
            this.CancelInvoke("UpdateDeathContinueTime");
            FinishDeathCountDown();
            return;
        }
        // Wild and guild modes put the remaining time in the content label, while story and
        // survival modes use the separate left-time label.
        if (m_curDeathType == E_DEATH_TYPE.E_WILD)
        {
            m_lblContent.text = string.Format(GameConfig.GetString("REVIVE_WILD_LEFT"), leftSec);
        }
        else if (m_curDeathType == E_DEATH_TYPE.E_GUILD)
        {
            m_lblContent.text = string.Format(GameConfig.GetString("REVIVE_GUILD_LEFT"), leftSec);
        }
        else if (m_curDeathType == E_DEATH_TYPE.E_STORY || m_curDeathType == E_DEATH_TYPE.E_SURVIVAL)
        {
            m_lbLeftTime.text = string.Format(GameConfig.GetString("TEAM_LEFTSEC"), leftSec);
        }
        leftSec--;
    }

    public void FinishDeathCountDown()
    {
        // Nothing happens if the countdown ends after the screen was hidden.
        if (!m_uiRoot.activeSelf)
        {
            return;
        }

        if (m_curDeathType == E_DEATH_TYPE.E_WILD)
        {
            m_lblContent.text = GameConfig.GetString("REVIVE_WILD_OK");
            m_btnRevive.SetDisable(false);
        }
        else if (m_curDeathType == E_DEATH_TYPE.E_GUILD)
        {
            m_lblContent.text = GameConfig.GetString("REVIVE_GUILD_OK");
            m_btnRevive.SetDisable(false);
        }
        else if (m_curDeathType == E_DEATH_TYPE.E_STORY || m_curDeathType == E_DEATH_TYPE.E_SURVIVAL)
        {
            OnBtnGameOverLeave();
        }
    }

    public void OnBtnGameOverLeave()
    {
        Game.Instance.ConfirmRoomReturn(true);
    }

    public void OnBtnGameOverContinue()
    {
        // Wild and guild modes reach this only after the countdown has enabled the button. Other
        // modes use a potion when one is held, or else ask to pay.
        if (m_curDeathType == E_DEATH_TYPE.E_WILD || m_curDeathType == E_DEATH_TYPE.E_GUILD)
        {
            Game.Instance.HeroRevive(0, 0);
        }
        else
        {
            if (Hero.MyHero.HadRevivePotion())
            {
                if (Hero.MyHero.UseRevivePotion())
                {

                }
                else
                {
                    Debug.Log("Error UseRevivePotion");
                }
            }
            else
            {
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("GAMEOVER2"), HandleGameUIMessageBoxInstanceonMsgBoxEvent, false);
            }
        }
    }

    bool HandleGameUIMessageBoxInstanceonMsgBoxEvent(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.PayAndRevive();
        }

        // Returns true whatever the answer.
        return true;
    }

    public void OnBtnForceContinue()
    {
        string strMessage = string.Empty;

        // A potion is offered first. The paid prompt appears only when VipGold is at least 300,
        // and otherwise an OK box appears. Both mode branches choose the same strings.
        if (Hero.MyHero.HadRevivePotion())
        {
            if (m_curDeathType == E_DEATH_TYPE.E_WILD)
            {
                strMessage = GameConfig.GetString("GAMEOVER1");
            }
            else
            {
                strMessage = GameConfig.GetString("GAMEOVER1");
            }
            GameUIMessageBox.DoMessageBox(strMessage, MsgBoxForce_Potion, false);
        }
        else if (Hero.MyHero.VipGold >= 300)
        {
            if (m_curDeathType == E_DEATH_TYPE.E_WILD)
            {
                strMessage = GameConfig.GetString("GAMEOVER2");
            }
            else
            {
                strMessage = GameConfig.GetString("GAMEOVER2");
            }
            GameUIMessageBox.DoMessageBox(strMessage, MsgBoxForce_Pay, false);
        }
        else
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("GAMEOVER3"), null);
        }
    }

    bool MsgBoxForce_Potion(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.UseRevivePotion();
        }

        return true;
    }

    bool MsgBoxForce_Pay(bool bYes)
    {
        if (bYes)
        {
            Hero.MyHero.PayAndRevive();
        }

        return true;
    }
    /// <summary>
    /// Seconds still to show. StartDeathCountDown sets it, and each tick decrements it.
    /// </summary>
    int leftSec = 0;
}
