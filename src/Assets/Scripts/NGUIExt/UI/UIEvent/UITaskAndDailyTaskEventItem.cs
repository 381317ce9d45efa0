/*
 * Dispatches a click on a task or daily task button to the handler chosen by mType. The handler
 * may be the task list, the daily task panel, the task tracker, the task dialog, a localized
 * difficulty message or the tips panel. SELECTFINISHED and any unlisted type do nothing.
 */
using UnityEngine;
using Engine;
//任务前端事件界面通用类
public class TaskButton : MonoBehaviour
{
    //事件类型
    public enum E_BTNTYPE
    {   
        SELECTFINISHED=0,   //完成的任务
        SELECTUNFINISH,     //未完成的任务
        TASKGIVEUP,         //放弃任务
        DAILYTASKBUTTON,    //每日活动面板的单个按钮事件
        DAILYTASKPAY,       //每日任务支付
        DAILYTASKQUICK,     //每日任务快速完成（点击事件）
        DAILYTASKACCEPT,    //每日任务快速完成接受	
        TASKAUTOWAY,        //路点寻路
        TASKTRACKNEXT,      //下一个追踪
        TASKTRACKPREV,      //前一个追踪   
        LEVEL_DIFFICULT2,
        LEVEL_DIFFICULT3,
        LEVEL_DIFFICULT4,
        TASK_ACCEPT,
        TASK_GIVEUP,
        TASK_FINISH,
        TIPSHOW_POPUP,
        TIPSHOW_LEFT,
        TIPSHOW_RIGHT,
        TIPSHOW_CLICK,
    }

    public E_BTNTYPE mType;

    private void OnClick()
    {
        switch (mType)
        {
            case E_BTNTYPE.SELECTUNFINISH:
                // Selecting an unfinished task matters only during the guide. It shows the help
                // flow when the current flow is the view-task flow and its sequence number is 3,
                // and does nothing otherwise.
                if (HelpFlowConfig.CurrentHelpFlowID == EnumHelpID.EnumFlowID_5_ViewPlayerTask)
                    if (HelpFlowConfig.CurrentSequenceNumber == 3)
                        UnLock_Datas.Instance.ShowHelpFlow();
                break;
            case E_BTNTYPE.TASKGIVEUP:
                // Give-up and auto-way go to the task list, while the two track buttons step the
                // task tracker forward or back.
                GameUITaskList.Instance.DoButtonGiveUp();
                break;
            case E_BTNTYPE.DAILYTASKBUTTON:
                // Each of the four daily types calls one GameUIDailyTask action: the per-entry
                // button, paying for a refresh, quick finish or accept.
                GameUIDailyTask.Instance.DoButton();
                break;
            case E_BTNTYPE.DAILYTASKPAY:
                GameUIDailyTask.Instance.DoRefreshPay();
                break;
            case E_BTNTYPE.DAILYTASKQUICK:
                GameUIDailyTask.Instance.DoQuickFinish();
                break;
            case E_BTNTYPE.DAILYTASKACCEPT:
                GameUIDailyTask.Instance.DoAccept();
                break;
            case E_BTNTYPE.TASKAUTOWAY:
                GameUITaskList.Instance.DoButtonAutoWay();
                break;
            case E_BTNTYPE.TASKTRACKNEXT:
                GameUITaskTrack.Instance.NextTrack();
                break;
            case E_BTNTYPE.TASKTRACKPREV:
                GameUITaskTrack.Instance.PrevTrack();
                break;
            case E_BTNTYPE.LEVEL_DIFFICULT2:
                // Each difficulty type shows an OK box with its own localized string, passing null
                // as the second argument.
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TASK_TAB_DIFFICULT2"), null);
                break;
            case E_BTNTYPE.LEVEL_DIFFICULT3:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TASK_TAB_DIFFICULT3"), null);
                break;
            case E_BTNTYPE.LEVEL_DIFFICULT4:
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TASK_TAB_DIFFICULT4"), null);
                break;
            case E_BTNTYPE.TASK_ACCEPT:
                GameUIDialog.Instance.ButtonAccept();
                break;
            case E_BTNTYPE.TASK_GIVEUP:
                GameUIDialog.Instance.ButtonGiveUp();
                break;
            case E_BTNTYPE.TASK_FINISH:
                GameUIDialog.Instance.ButtonFinish();
                break;
            case E_BTNTYPE.TIPSHOW_POPUP:
                // The tip types check ShowTipsXX.Instance for null first, so these clicks do
                // nothing when no tips panel exists.
                if (ShowTipsXX.Instance != null)
                    ShowTipsXX.Instance.PopUpTipShow();
                break;
            case E_BTNTYPE.TIPSHOW_LEFT:
                if (ShowTipsXX.Instance != null)
                    ShowTipsXX.Instance.TipTextLeft();
                break;
            case E_BTNTYPE.TIPSHOW_RIGHT:
                if (ShowTipsXX.Instance != null)
                    ShowTipsXX.Instance.TipTextRight();
                break;
            case E_BTNTYPE.TIPSHOW_CLICK:
                if (ShowTipsXX.Instance != null)
                    ShowTipsXX.Instance.OnClick();
                break;
            default:
                break;
        }
    }
}
