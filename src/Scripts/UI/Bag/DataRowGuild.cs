/*
 * One row of a guild list. SetValue copies a GuildInfo into its labels and enables the collider.
 * Clicking makes the row FormGuild's current row. ClearValue disables the collider.
 */
using UnityEngine;

public class DataRowGuild : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtGrade;
    public UILabel txtMemberCount;
    public UILabel txtIntroduction;
    public UILabel txtStatus;
    public UILabel txtHoly;
    public Transform selectedBG;
    public BoxCollider boxCollider;


    [HideInInspector]
    public int guildID;
    [HideInInspector]
    public int status;
    [HideInInspector]
    public int level;
    public void On_SelectedRow(GameObject go)
    {
        // FormGuild's current row and click flag are set before ShowButtonByPurview runs, and
        // other rows' highlight is cleared before this one is turned on.
        FormGuild.Instance.currentRow = this;
        FormGuild.Instance.isClickSelectedRow = true;
        FormGuild.Instance.ShowButtonByPurview();
        if (selectedBG != null)
        {
            FormGuild.Instance.CleanSelectedStyle();
            selectedBG.gameObject.SetActive(true);
        }
    }
    public void SetValue(GuildInfo info)
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }
        guildID = info.ID;
        level = info.Grade;
        txtName.text = info.Name;
        txtGrade.text = info.Grade.ToString();
        txtMemberCount.text = info.MemberCount.ToString();
        txtIntroduction.text = info.Introduction;
        txtHoly.text = info.HolyName;
    }

    /// <summary>
    /// Labels are left as they were; only the collider changes.
    /// </summary>
    public void ClearValue()
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
    }
}
