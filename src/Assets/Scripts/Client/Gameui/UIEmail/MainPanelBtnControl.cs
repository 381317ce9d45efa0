//------------------------------------------------------------------------------
// 脚本功能：主按钮用这个脚本。并且不止调用Btn脚本内一行

using UnityEngine;

/// <summary>
/// Each mail panel button has one Btns value set in the inspector. A click routes that value
/// through SetStatus to UIMailPanelControl, its friend or explain subpanels, or UIMailGrids.
/// </summary>
public class MainPanelBtnControl : MonoBehaviour {

    public enum Btns   // 按钮的几种“种类”。这样接下来的脚本就可以用它们来进行判定然后进行下一步操作。这里非常重要省掉了很多类的搞法
    {
		Quit,    
		Clear,   // 清空邮件
		deleteRead,  // 删除已读
		send,   // 点击发送
		showsendpanel, // 发送界面
		showmyemail, // 收件箱
		showreceivepanel, // 返回收件箱按钮
		returntopanel, // 返回收件箱按钮
		DetailDelete, // 删除按钮
		ChooseFriend, // 选择好友
		AddItem,   // 添加附件
		Reject, // 屏蔽发送人
		CheckItem, // 查看附件
		Reply,  // 回复
		PickItem, // 领取附件
		Agree,  // 同意
		help,    // 帮助图片

		showexplain,   // 显示说明按钮
		closeexplain, // 关闭说明按钮

		closefriendlist, // 关闭好友列表
		
		switchLeft, // 左切换按钮
		switchRight, // 右切换按钮
	}

    public Btns type;   // 定义当前按钮的种类
    #region function
    /// <summary>
    /// NGUI sends this click message to the button's object.
    /// </summary>
    private void OnClick()   // 主按钮事件处理
    {
        SetStatus(type);
    }
    /// <summary>
    /// Public, so code can trigger a button's action without a click; every Btns value has a case
    /// here.
    /// </summary>
    public void SetStatus(Btns temp)   // 传入按钮种类，用来匹配
    {
        switch (temp)
        {
            case Btns.Quit:
                {
                    // Only hides the mail root object; no other mail state is reset here.
                    UIMailPanelControl.Instance.UIRootMailpanel.SetActive(false);
                }
                break;
            case Btns.Clear:
                {
                    UIMailPanelControl.Instance.OnBtnClear();
                }
                break;
            case Btns.deleteRead:
                {
                    UIMailPanelControl.Instance.OnBtnDeleteRead();
                }
                break;
			case Btns.send:
                {
                    UIMailPanelControl.Instance.OnBtnSendMail();// 发送邮件
                }
                break;
		
            case Btns.showmyemail:
                {


                    // Despite the enum name, this opens the mail detail through OnBtnShowDetail.
                    UIMailPanelControl.Instance. OnBtnShowDetail();
                }
                break;
            case Btns.showsendpanel:
                {
                    UIMailPanelControl.Instance.SetSatus(UIMailPanelControl.PanelType.sendmail);

                }
                break;
            // showreceivepanel and returntopanel both switch the panel to the receive-mail state.
            case Btns.showreceivepanel:
                {
                    UIMailPanelControl.Instance.SetSatus(UIMailPanelControl.PanelType.receivemail);

                }
                break;
            case Btns.returntopanel:
                {
                    UIMailPanelControl.Instance.SetSatus(UIMailPanelControl.PanelType.receivemail);

                }
                break;
            case Btns.DetailDelete:
                {
                    UIMailPanelControl.Instance.OnBtnDeleteCurrent();

                }
                break;
            case Btns.ChooseFriend:
                {
                    // The friend list is rebuilt every time the panel opens; m_friendlistGrids
                    // must have a UIFriendmailGrids component.
                    UIMailPanelControl.Instance.friendPanel.SetActive(true);
					UIMailPanelControl.Instance.m_friendlistGrids.GetComponent<UIFriendmailGrids>().RefreshGrid();
                    
                }
                break;
            case Btns.AddItem:
                {
                    // Shows an OK box with the UI_NOFUNCTION text and no callback; return has the
                    // same effect as break because nothing follows the switch.
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_NOFUNCTION"), null);
                    return;
                }
            case Btns.Reject:
                {
                    UIMailPanelControl.Instance.OnBtnReject();
                }
                break;
            case Btns.CheckItem:  // 附件查看
                {
                    UIMailPanelControl.Instance.OnBtnCheckItem();
                }
                break;
            case Btns.Reply:
                {
                    UIMailPanelControl.Instance.OnBtnReply();
                }
                break;
            case Btns.PickItem:   //附件领取
                {
					UIMailPanelControl.Instance.OnBtnPickItem();
                }
                break;
            case Btns.Agree: // 同意
                {
                    UIMailPanelControl.Instance.OnBtnAgree();
                }
                break;
		 
			// help and showexplain both open the same explain panel.
			case Btns.help:
                {
					UIMailPanelControl.Instance.explainPanel.SetActive(true);
                }
                break;
            case Btns.showexplain:
                {
					UIMailPanelControl.Instance.explainPanel.SetActive(true);
                }
                break;
            case Btns.closeexplain:
                {
                    UIMailPanelControl.Instance.explainPanel.SetActive(false);
                }
                break;
            case Btns.closefriendlist:
                {
                    UIMailPanelControl.Instance.friendPanel.SetActive(false);
                }
                break;
            case Btns.switchLeft:
                {
                    // Clamped at 0, so on the first page the page stays 0; the grid is still
                    // refreshed.
                    UIMailPanelControl.Instance.CurPage = Mathf.Max(UIMailPanelControl.Instance.CurPage-1,0);
					UIMailGrids.Instance.RefreshGrid();
                }
                break;
            case Btns.switchRight:
                {
                    // Clamped to the last page: with GetMaxPage() at 3 and CurPage at 2, the
                    // result is min(3, 2) = 2. If GetMaxPage() returns 0, the result is -1.
                    UIMailPanelControl.Instance.CurPage = Mathf.Min(UIMailPanelControl.Instance.CurPage+1,UIMailPanelControl.Instance.GetMaxPage()-1);
					UIMailGrids.Instance.RefreshGrid();
                }
                break;
        }
    }
    #endregion
}
