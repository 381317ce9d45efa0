/*
 * Dialog for changing a guild member's post. SetValue copies the member's ID, role ID and shown
 * texts from a DataRowGuildMember, the select button opens the post picker, and the chosen post
 * arrives through OnDictItem_Click, the message FormPostDict sends. OK sends the change request
 * for PlayerRoleID only when a post above 0 was chosen, then closes.
 */
using UnityEngine;

public class FormUpdatePost : MonoBehaviour
{
    public UISprite iconProfession;

    public UILabel txtCurrentSelectPost;
    public UILabel txtPlayerName;
    public UILabel txtPost;
    public UILabel txtGrade;
    int currentNewPostID;

    [HideInInspector]
    public int ID;
    [HideInInspector]
    public int PlayerRoleID;

    private void OK_Click(GameObject go)
    {
        StartUpdatePost();
    }

    void StartUpdatePost()
    {
        // currentNewPostID stays 0 until a post is picked, and the picker's key is 0 for an
        // unknown name, so either case only closes the dialog.
        if (currentNewPostID > 0)
        {
            GuildlMsgHandler.Instance.RequestGuild_Update_Post(PlayerRoleID, currentNewPostID);
        }
        FormBaseInfo.Instance.Hide_FormUpdatePost();
    }
    private void Close_Click(GameObject go)
    {
        FormBaseInfo.Instance.Hide_FormUpdatePost();
    }

    private void OnSelect_Click(GameObject go)
    {
        FormBaseInfo.Instance.Show_FormPostDict();
    }

    /// <summary>
    /// The choice is stored only when txtCurrentSelectPost is set; the post ID is passed as a
    /// string to look up its display text.
    /// </summary>
    void OnDictItem_Click(int id)
    {
        if (txtCurrentSelectPost != null)
        {
            currentNewPostID = id;
            txtCurrentSelectPost.text = FormCommonDatas.Instance.GetDisplayText_Post(currentNewPostID.ToString());
        }
    }

    public void SetValue(DataRowGuildMember dr)
    {
        {
            ID = dr.ID;
            PlayerRoleID = dr.PlayerRoleID;
            if (txtPlayerName != null)
            {
                txtPlayerName.text = dr.txtPlayerName.text;
            }

            if (txtPost != null)
            {
                txtPost.text = dr.txtPost.text;
            }

            if (iconProfession != null)
            {
                iconProfession.gameObject.SetActive(true);
                iconProfession.spriteName = dr.iconProfession.spriteName;
            }
            if (txtGrade != null)
            {
                txtGrade.text = dr.txtGrade.text;
            }
        }
    }
}
