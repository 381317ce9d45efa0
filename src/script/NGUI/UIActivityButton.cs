/*
 * Handles clicks on the activity window's buttons, with the inspector-chosen buttonType selecting
 * the action. Most tab buttons defer to UIActivityPanel.ClickTabBtn, while a few hide the panel's
 * sub-panels directly before refreshing their own content. The reward and exchange buttons first
 * check local state, such as the first-recharge reward status, free backpack slots and the typed
 * activation number. Only then do they send a request to the server, and a failed check shows a
 * message box and returns.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine.Utility;

public class UIActivityButton : MonoBehaviour {

    public enum UIActivityButtonType
    {
        EveryDayReward, //每日奖励
        FirstConsumption, //首冲礼包
        CloseRewardDialog,  //关闭奖励对话框
        OpenRewardDialog,   //打开首冲奖励对话框
        GetReward,          //获得奖励
        Pay,                //立即充值（首冲）
        Exchage,            //兑换（首冲）
        ExchagePanelOpen,   //兑换面板
        WarmPrompt,         //温馨提示
        CumulativeRecharge,      //累计充值
        OfflineBtn,             //离线经验按钮
        DayActiveness,     //每日活跃度
        closeDayActiveness,//关闭每日活跃度
        GetDayActivenessItem,//获取每日活跃度道具
        closeRewardDetailPanel,//关闭查看奖励面板
        Actions , //活动按钮
        TimingGift,     //定时礼包按钮
        LotteryScore,   //充值抽奖
    }
    public UIActivityButtonType buttonType;
    public UISprite background;
    public UISprite backgroundLine;
    public UILabel lable;
    Color backgroundColor;
    Color backgroundLineColor;
    Color lableColor;
    bool check_disable;

	void Start () {	
	}

    /// <summary>
    /// Every branch acts on singletons such as UIActivityPanel.instance,
    /// FirstConsumptionBox.instance and DayEventManager.Instance, so those objects must exist when
    /// the button is clicked.
    /// </summary>
    void OnClick()
    {
        switch (buttonType)
        {
            // Cumulative recharge, first consumption, exchange panel, warm prompt, actions, timing
            // gift and lottery score only pass their tab value to ClickTabBtn.
            case UIActivityButtonType.CumulativeRecharge:
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_CumulativeRecharge);
                break;
            // Everyday reward and offline experience hide the same three sub-panels by hand
            // instead of using ClickTabBtn; offline experience then refreshes OffLineExp.
            case UIActivityButtonType.EveryDayReward:
                {
                    UIActivityPanel.instance.FirstConsumption.SetActive(false);
                    UIActivityPanel.instance.ActivePanel.SetActive(false);
                    UIActivityPanel.instance.WarmPromptPanel.SetActive(false);
                }break;
            case UIActivityButtonType.FirstConsumption:
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_FirstConsumption);
                break;
            case UIActivityButtonType.CloseRewardDialog:
                FirstConsumptionBox.instance.SetDialog(false, FirstConsumptionType.rewardList);
                break;
            // A reward status of 2 keeps the dialog closed; every other status opens the reward
            // list.
            case UIActivityButtonType.OpenRewardDialog:
                if (FirstConsumptionData.instance.GetRewardButtonStatus != 2)
                {
                    FirstConsumptionBox.instance.SetDialog(true, FirstConsumptionType.rewardList);
                }
                break;
            case UIActivityButtonType.GetReward:
                // Only status 1 lets the claim go ahead; when IsEmpty reports true the pack-full
                // dialog shows instead and no request is sent.
                if (FirstConsumptionData.instance.GetRewardButtonStatus == 1)
                {
                    //背包已满
                    if (FirstConsumptionData.instance.IsEmpty())
                    {
                        FirstConsumptionBox.instance.SetDialog(true, FirstConsumptionType.packFull);
                    }
                    else
                    {
                        FirstConsumptionData.instance.SendCmdReward(AWARD_OP_CODE.OP_CLIENT_REQUIRE_PREPAID_AWARD);//发送获取的请求
                    }
                }
                break;
            case UIActivityButtonType.Pay:
                    AppServerController.Instance.Pay();
                break;
            case UIActivityButtonType.Exchage:
                // Exchange checks run in order: full backpack, then unparsable text, then empty
                // text, then range, and each failure stops before anything is sent.
                if (Hero.MyHero.HeroBackpack.IsFull())
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"));
                    return;
                }
                int number = 0;

                string strNumber = UIGoftPanel.instance.input.text;
                // Empty input returns silently, while non-numeric text such as "12ab" gets the
                // invalid-number message.
                if (strNumber.Length > 0)
                {
                    if (!int.TryParse(strNumber, out number))
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ACTNUMINVALID"));
                        return;
                    }
                }
                else
                {
                    return;
                }
                // Only seven- or eight-digit values pass: 1234567 is sent, while 999999, zero and
                // any negative number are rejected.
                if (number > 99999999 || number <= 999999)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("LBL_ACTNUMINVALID"));
                    return;
                }
                // The accepted number is kept on UIActivityPanel.ActiveNum as well as sent to the
                // server.
                UIActivityPanel.instance.ActiveNum = number;
                send_activeNum(number);
                break;
            case UIActivityButtonType.ExchagePanelOpen:
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_ExchagePanel);
                break;
            case UIActivityButtonType.WarmPrompt:
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_WarmPrompt);
                break;
            case UIActivityButtonType.OfflineBtn:
                {
                    UIActivityPanel.instance.FirstConsumption.SetActive(false);
                    UIActivityPanel.instance.ActivePanel.SetActive(false);
                    UIActivityPanel.instance.WarmPromptPanel.SetActive(false);
                    OffLineExp.Refresh(); ;
                }break;
            // Daily activeness also hides the panel's Background, which closeDayActiveness turns
            // back on, and then rebuilds the mission grids.
            case UIActivityButtonType.DayActiveness:
                {
                  
                    UIActivityPanel.instance.FirstConsumption.SetActive(false);
                    UIActivityPanel.instance.ActivePanel.SetActive(false);
                    UIActivityPanel.instance.WarmPromptPanel.SetActive(false);
                    UIActivityPanel.instance.Background.SetActive(false);
                    DayEventManager.Instance.RefreshMissionGrids();
                }break;
            case UIActivityButtonType.closeDayActiveness:
                {
                    UIActivityPanel.instance.FirstConsumption.SetActive(false);
                    UIActivityPanel.instance.ActivePanel.SetActive(false);
                    UIActivityPanel.instance.WarmPromptPanel.SetActive(false);
                    UIActivityPanel.instance.Background.SetActive(true);
                }break;
            case UIActivityButtonType.GetDayActivenessItem:
                {
                    // Claiming needs at least one empty backpack slot and a non-negative
                    // award_Result; a negative result shows the system-busy message instead.
                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() == 0)
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
                        return;
                    }

                    if (Hero.MyHero.HeroBackpack.GetCountOfEmptyPosition() < 1)
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("BACKPACK_FULL"));
                        return;
                    }
                    if (DayEventManager_date.award_Result < 0)
                    {
                        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DayActive_Sysbusy"));
                        return;
                    }
                    // The reward index comes from the GetReward_Button component, which must sit
                    // on the same GameObject as this button.
                    Game.Instance.RequestDayEventAward(this.GetComponent<GetReward_Button>().m_index );
                }break;
            case UIActivityButtonType.closeRewardDetailPanel:
                {
                    // Only DayEventManager's reward detail panel is hidden here.
                    DayEventManager.Instance.RewardPanel.SetActive(false);

                }break;
            case UIActivityButtonType.Actions:
            {
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_Actions);
            }break;
            case UIActivityButtonType.TimingGift:
            {
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_TimingGift);
            }break;
            case UIActivityButtonType.LotteryScore:
            {
                UIActivityPanel.instance.ClickTabBtn(E_TabPanal.ETP_LotteryScore);
            }break;
            default:
                break;
        }
    }

    /// <summary>
    /// Wraps the number in a byte-keyed parameter dictionary under key 108 and passes it to
    /// Game.SendToServer with operation code 162.
    /// </summary>
    private void send_activeNum(int num)
    {
        Dictionary<byte, object> package = new Dictionary<byte, object>();
        package.Add((byte)108, num);
        Game.Instance.SendToServer(162, package, true);
    }
}
