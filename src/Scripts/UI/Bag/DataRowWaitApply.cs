/*
 * One row of the pending-application list, with its own pair of apply buttons. Clicking a row
 * records it as FormBaseInfo's current application, clears other rows' highlight through
 * FormHandleApplication, highlights this one and shows its two buttons. SetValue refills a reused
 * row from a GuildMemberInfo after resetting its highlight and buttons. ClearValue empties the row
 * and disables the collider.
 */
using UnityEngine;

public class DataRowWaitApply : MonoBehaviour
{
    public UISprite iconProfession;
    public UILabel txtName;
    public UILabel txtProfession;
    public UILabel txtGrade;

    public Transform selectedBG;
    public BoxCollider boxCollider;
    public GameObject btnApplyCancel;
    public GameObject btnApplyOK;
    public Transform rowTrans;


    [HideInInspector]
    public int ID;
    [HideInInspector]
    public int PK_PlayerRoleID;
    public void On_SelectedRow(GameObject go)
    {
        // The current row is recorded in FormBaseInfo, but the highlight is cleared through
        // FormHandleApplication; the buttons appear only after this click.
        FormBaseInfo.Instance.currentDataRowWaitApply = this;
        if (selectedBG != null)
        {
            FormHandleApplication.Instance.CleanSelectedStyle();
            selectedBG.gameObject.SetActive(true);
        }
        Show_Button();
    }

    public void Hide_SelectedBG()
    {
        if (selectedBG != null)
        {
            selectedBG.gameObject.SetActive(false);
        }
    }

    #region 按钮显示与隐藏
    public void Show_Button()
    {
        Show_btnApplyCancel();
        Show_btnApplyOK();
    }
    public void Hide_Button()
    {
        Hide_btnApplyCancel();
        Hide_btnApplyOK();
    }

    public void Hide_btnApplyOK()
    {
        if (btnApplyOK != null)
        {
            btnApplyOK.SetActive(false);
        }
    }
    public void Hide_btnApplyCancel()
    {
        if (btnApplyCancel != null)
        {
            btnApplyCancel.SetActive(false);
        }
    }


    void Show_btnApplyCancel()
    {
        if (btnApplyCancel != null)
        {
            btnApplyCancel.SetActive(true);
        }
    }
    void Show_btnApplyOK()
    {
        if (btnApplyOK != null)
        {
            btnApplyOK.SetActive(true);
        }
    }
    #endregion


    public void SetValue(GuildMemberInfo info)
    {
        // A reused row starts unselected with its buttons hidden, so a previous selection does not
        // carry over to the new applicant.
        if (selectedBG != null)
        {
            selectedBG.gameObject.SetActive(false);
        }
        Hide_Button();
        ID = info.ID;
        PK_PlayerRoleID = info.PlayerRoleID;
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }
        #region 姓名
        if (txtName != null)
        {
            txtName.text = info.PlayerName;
        }
        #endregion
        #region 职业
        if (iconProfession != null)
        {
            iconProfession.gameObject.SetActive(true);
            // Non-numeric profession text parses to 0 before the sprite lookup.
            int profession = 0;
            int.TryParse(info.Profession, out profession);
            iconProfession.spriteName = FormCommonDatas.Instance.GetProfessionSpriteName(profession);
        }
        if (txtProfession != null)
        {
        }
        #endregion
        #region 等级
        if (txtGrade != null)
        {
            txtGrade.text = info.Grade;
        }
        #endregion
    }

    /// <summary>
    /// Highlight and buttons are left as they are; only text, icon and collider change.
    /// </summary>
    public void ClearValue()
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
        if (txtName != null)
        {
            txtName.text = string.Empty;
        }
        if (iconProfession != null)
        {
            iconProfession.gameObject.SetActive(false);
        }
        if (txtProfession != null)
        {
            txtProfession.text = string.Empty;
        }
        if (txtGrade != null)
        {
            txtGrade.text = string.Empty;
        }
    }
}
