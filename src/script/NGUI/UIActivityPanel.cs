/*
 * Runs a tabbed activity window as a MonoBehaviour whose newest instance is reachable through a
 * static accessor, switching child panels on and off by activating their GameObjects. SetShowFlag
 * is the main entry: it opens or closes the root object and, when opening, either refreshes
 * offline experience or resets to the Actions tab and recomputes which action buttons are visible.
 * ClickTabBtn hides the tab in m_CurPanal, shows the requested one, and records it. Showing the
 * cumulative-recharge panel, by either route, asks ActivityData for the activity list.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIActivityPanel : MonoBehaviour {
    public Transform btnClose;
    public GameObject pancelGoods;
    public GameObject cumulativeRecharge;
    public GameObject activeListPopupForm;
    public GameObject rootObject;
    public GameObject FirstConsumption;
    public GameObject ActivePanel;

    public GameObject WarmPromptPanel;
    public GameObject Background;
    public UIInput ActNumInput;
    public GameObject Btn_duihuan;

    public GameObject ActionLists;
    public GameObject TimingGift;
    public GameObject LotteryScore;

    public UIGrid m_BtnControl;

    public GameObject ActionBtn_FirstReward;
    public GameObject ActionBtn_TimingGift;
    public GameObject ActionBtn_LotteryScore;
    public GameObject ActionBtn_ExchangeButton;
    /// <summary>
    /// Set in Awake, so it stays null until an instance has awoken, and a later instance replaces
    /// an earlier one.
    /// </summary>
    private static UIActivityPanel mInstance = null;
    public int ActiveNum { get; set; }
    public static UIActivityPanel instance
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

	/// <summary>
	/// Starts with the recharge panel, its detail popup and the goods table closed.
	/// </summary>
	void Start () {
        Hide_CumulativeRechargeFormAll();
	}

    /// <summary>
    /// Each time the component is enabled, the root object is switched off until SetShowFlag(true)
    /// is called.
    /// </summary>
    void OnEnable()
    {
        SetShowFlag(false);
    }



    /// <summary>
    /// The goods list reaches the table only if the object carries a FormCRGoodsTable component;
    /// otherwise the object is only activated.
    /// </summary>
    public void Show_PancelGoods(List<GoodsInfo> goods)
    {
        if (pancelGoods != null)
        {
            pancelGoods.SetActive(true);
            FormCRGoodsTable form = pancelGoods.GetComponent<FormCRGoodsTable>();
            if (form != null)
            {
                form.ShowView(goods);
            }
        }
    }

    public void Hide_PancelGoods()
    {
        if (pancelGoods != null)
        {
            pancelGoods.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the popup and goods table first, so the recharge list appears alone before the
    /// activity list is requested.
    /// </summary>
    public void Show_CumulativeRecharge()
    {
        Hide_CumulativeRechargeFormAll();
        if (cumulativeRecharge != null)
        {
            cumulativeRecharge.SetActive(true);
            ActivityData.instance.GueryActivityList();
        }
    }

    public void Hide_CumulativeRecharge()
    {
        if (cumulativeRecharge != null)
        {
            cumulativeRecharge.SetActive(false);
        }
    }

    /// <summary>
    /// The data is delivered by Unity's SendMessage to any InitShowInfo method on the object;
    /// DontRequireReceiver means no error is raised if none exists.
    /// </summary>
    public void Show_ActiveListPopupForm(ActivityListData info)
    {
        Hide_CumulativeRechargeFormAll();
        if (activeListPopupForm != null)
        {
            activeListPopupForm.SetActive(true);
            FormCumulativeRechargeDetail form = activeListPopupForm.GetComponent<FormCumulativeRechargeDetail>();
            if (form != null)
            {
                form.SendMessage("InitShowInfo", info, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void Hide_CumulativeRechargeFormAll()
    {
        Hide_ActiveListPopupForm();
        Hide_CumulativeRecharge();
        Hide_PancelGoods();
    }

    public void Hide_ActiveListPopupForm()
    {
        if (activeListPopupForm != null)
        {
            activeListPopupForm.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the Show and Hide helpers, this uses the three panels without null checks.
    /// </summary>
    public void SetShowWarmPrompt()
    {
        FirstConsumption.SetActive(false);
        ActivePanel.SetActive(false);
        WarmPromptPanel.SetActive(true);
    }

    /// <summary>
    /// With flag false only the root is hidden. With flag true and showexp true, the three panels
    /// are hidden and OffLineExp refreshes; with flag true and showexp false, the window resets to
    /// the Actions tab.
    /// </summary>
    public void SetShowFlag(bool flag,bool showexp = false)
    {
        rootObject.SetActive(flag);

        if (showexp && flag)
        {
            FirstConsumption.SetActive(false);
            ActivePanel.SetActive(false);
            WarmPromptPanel.SetActive(false);

            OffLineExp.Refresh();
        }
        else if (flag)
        {
            ClickTabBtn(E_TabPanal.ETP_Actions);
            RefreshActionBtn();

            UIHelpButton.SetTeachingHelp(HelpButtonType.Help_Activity, false);
            Background.SetActive(true);
            FirstConsumption.SetActive(false);
            ActivePanel.SetActive(false);
            WarmPromptPanel.SetActive(false);

            // The recharge forms are closed here only when the recharge panel is assigned.
            if (cumulativeRecharge != null)
            {
                Hide_CumulativeRechargeFormAll();
            }
        }
    }

    /// <summary>
    /// Holds the last shown tab; before any click it is E_TabPanal's default value.
    /// </summary>
    E_TabPanal m_CurPanal;
    public void ClickTabBtn(E_TabPanal newPanal)
    {
        // Clicking the current tab shows it again instead of toggling it off, which for the
        // recharge tab re-requests the activity list.
        if (m_CurPanal == newPanal)
        {
            ShowTabPanal(newPanal, true);
            return;
        }

        ShowTabPanal(m_CurPanal, false);
        ShowTabPanal(newPanal, true);

        m_CurPanal = newPanal;
    }

    /// <summary>
    /// Enum values without a case do nothing; the exchange tab clears the input box each time it is
    /// shown.
    /// </summary>
    void ShowTabPanal(E_TabPanal ePanal, bool bShow)
    {
        switch (ePanal)
        {
            case E_TabPanal.ETP_Actions:
                if (ActionLists)
                {
                    ActionLists.SetActive(bShow);
                }
                break;
            case E_TabPanal.ETP_CumulativeRecharge:
                    if (cumulativeRecharge != null)
                    {
                        cumulativeRecharge.SetActive(bShow);
                        if (bShow)
                        {
                            ActivityData.instance.GueryActivityList();
                        }
                        // Leaving the recharge tab also closes its detail popup so it does not
                        // linger over another tab.
                        if (!bShow)
                        {
                            activeListPopupForm.SetActive(bShow);
                        }
                    }
                    break;
            case E_TabPanal.ETP_ExchagePanel:
                    if (ActivePanel != null)
                    {
                        ActivePanel.SetActive(bShow);
                        if (bShow && ActNumInput != null)
                        {
                            ActNumInput.text = string.Empty;
                        }
                    }
                break;
            case E_TabPanal.ETP_FirstConsumption:
                    if (FirstConsumption != null)
                    {
                        FirstConsumption.SetActive(bShow);
                    }
                break;
            case E_TabPanal.ETP_WarmPrompt:
                    if (WarmPromptPanel != null)
                    {
                        WarmPromptPanel.SetActive(bShow);
                    }
                break;
            case E_TabPanal.ETP_TimingGift:
                if (TimingGift != null)
                {
                    TimingGift.SetActive(bShow);
                }
                break;
            case E_TabPanal.ETP_LotteryScore:
                if (LotteryScore != null)
                {
                    LotteryScore.SetActive(bShow);
                }
                break;
        }
    }

    /// <summary>
    /// Timing-gift and lottery-score buttons follow whether LotteryScoreMsgHandler reports that
    /// action kind as running; first-reward and exchange buttons follow flags on Hero.MyHero.
    /// </summary>
    public void RefreshActionBtn()
    {
        bool active = LotteryScoreMsgHandler.Instance.HasActionActiving((int)ACTION_KIND.TIME_GIFT);
        ActionBtn_TimingGift.SetActive(active);
        active = LotteryScoreMsgHandler.Instance.HasActionActiving((int)ACTION_KIND.SCORE_LOTTERY);
        ActionBtn_LotteryScore.SetActive(active);


        ActionBtn_FirstReward.SetActive(Hero.MyHero.IsFirstReward);
        ActionBtn_ExchangeButton.SetActive(Hero.MyHero.IsCodeExchange);

        // Asks the UIGrid to lay its children out again, so the buttons still shown close the gaps
        // left by hidden ones.
        if (null != m_BtnControl)
        {
            m_BtnControl.repositionNow = true;
        }
    }
    
}
