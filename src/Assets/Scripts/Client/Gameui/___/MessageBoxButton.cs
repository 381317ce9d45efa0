/*
 * Click handler shared by message box buttons. The inspector-set btnType decides whether a click
 * answers GameUIMessageBox (yes, no, input, OK, not-enough-money), takes a ticket item from
 * GameUITicket, or starts or cancels quick team matching through Game.Instance for the story in
 * GameUILevelSelector.Instance.m_tryStartStoryID.
 */
using UnityEngine;

public class MessageBoxButton : MonoBehaviour
{
    public enum MSGBOXBUTTONTYPE
    {
        BUTTONYES,
        BUTTONNO,
        BUTTONINPUTYES,
        BUTTONINPUTNO,
        BUTTONINPUTOK,
        BUTTONGETTICKETITEM,                // 领取卷轴物品
        BUTTON_GAME_VERSION,
        BUTTON_WAIT_EXIT,              // 等待退出
        BUTTON_NOTENOUGHMONEY_QUICKPAY,
        BUTTON_NOTENOUGHMONEY_CLOSE,
        BUTTON_QUICKTEAM,                 // 快速组队按钮
    }

    public MSGBOXBUTTONTYPE btnType;

    public UILabel label;

    private void OnClick()
    {
        switch (btnType)
        {
            case MSGBOXBUTTONTYPE.BUTTONYES: GameUIMessageBox.Instance.DoBtnYes(); break;
            case MSGBOXBUTTONTYPE.BUTTONNO: GameUIMessageBox.Instance.DoBtnNo(); break;
            case MSGBOXBUTTONTYPE.BUTTONINPUTYES: GameUIMessageBox.Instance.DoInputBox(true); break;
            case MSGBOXBUTTONTYPE.BUTTONINPUTNO: GameUIMessageBox.Instance.DoInputBox(false); break;
            case MSGBOXBUTTONTYPE.BUTTONINPUTOK: GameUIMessageBox.Instance.DoBtnOk(); break;
            case MSGBOXBUTTONTYPE.BUTTONGETTICKETITEM: GameUITicket.Instance.GetItem(); break;
            // The version button does nothing on click.
            case MSGBOXBUTTONTYPE.BUTTON_GAME_VERSION: break;
            case MSGBOXBUTTONTYPE.BUTTON_WAIT_EXIT: {
                    // The cancel request is sent only while a search is active, but the waiting
                    // box is hidden in every case.
                    if (Hero.MyHero.IsSearchingQuickTeam)  // 如果正在寻找 那么就发协议去取消
                    {
                        Hero.MyHero.IsSearchingQuickTeam = false;  // 设置为不寻找

                        Game.Instance.RequestQuickTeam(GameUILevelSelector.Instance.m_tryStartStoryID, OP_QUICK_TEAM.CANCEL_QUICK_TEAM);// 取消快速组队
                    }
                    GameUIMessageBox.HideWaitingBox();
                } break;
            case MSGBOXBUTTONTYPE.BUTTON_NOTENOUGHMONEY_QUICKPAY: GameUIMessageBox.Instance.NotEnoughMoneyConfirm(); break;
            case MSGBOXBUTTONTYPE.BUTTON_NOTENOUGHMONEY_CLOSE: GameUIMessageBox.Instance.CloseNotEnoughMoneyBox(); break;
            // Sends the start request, closes this box through DoBtnNo, then opens the quick team
            // waiting box. IsSearchingQuickTeam is not set here.
            case MSGBOXBUTTONTYPE.BUTTON_QUICKTEAM:
                {
                    Game.Instance.RequestQuickTeam(GameUILevelSelector.Instance.m_tryStartStoryID, OP_QUICK_TEAM.START_QUICK_TEAM);// 快速组队开始的协议
                    GameUIMessageBox.Instance.DoBtnNo();// 关闭该对话框
                    GameUIMessageBox.Instance.QuickTeamWaitingShow(22); // 出现正在等待的对话框
                }break;
        }
    }

    /// <summary>
    /// Does nothing when no label is assigned.
    /// </summary>
    public void SetText(string val)
    {
        if (label != null)
        {
            label.text = val;
        }
    }
}
