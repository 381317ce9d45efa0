/*
 * One row of the holy selection grid. SetValue fills it from a GuildHolyInfo and the guild's
 * current holy type, ClearValue empties it, and On_SelectedRow pushes its data into the shared
 * FormSelectHoly instance. Effect text comes from GuildHolyDetailConfigDB by holy type and level.
 */
using UnityEngine;

public class DataRowHoly : MonoBehaviour
{
    [HideInInspector]
    public int ID = 0;
    [HideInInspector]
    public string HolyName = string.Empty;
    [HideInInspector]
    public string EffectText = string.Empty;

    [HideInInspector]
    public int HolyType = 0;

    public UILabel txtName;
    public UISprite icon;
    public UILabel txtEffectText;
    public Transform selectedBG;
    public BoxCollider boxCollider;
    public GameObject currentHoly;
    public GameObject iconGO;
    public GameObject iconGOBg;

    /// <summary>
    /// Clears every row's highlight before turning this one's on, so that only one row shows as
    /// selected.
    /// </summary>
    public void On_SelectedRow(GameObject go)
    {
        if (selectedBG != null)
        {
            FormSelectHoly.Instance.CleanSelectedStyle();
            selectedBG.gameObject.SetActive(true);
        }
        FormSelectHoly.Instance.ShowLeftDivInfo();

        // Must be set before ShowCurrentSelectedInfo, which looks up the effect text through
        // currentRow rather than through this.
        FormSelectHoly.Instance.currentRow = this;
        ShowCurrentSelectedInfo();
    }

    public void ShowCurrentSelectedInfo()
    {
        FormSelectHoly.Instance.currentName.text = HolyName;

        GuildHolyInfo gInfo = GuildHolyDetailConfigDB.Instance.GetInfo(FormSelectHoly.Instance.currentRow.HolyType, FormSelectHoly.Instance.CurrentHolyLevel);
        FormSelectHoly.Instance.currentEffectText.text = gInfo.EffectText;

        FormSelectHoly.Instance.currentID = ID;

        // UpdateHolyModule returns at once if this type is already its target, so selecting the
        // same row again does not reload the model.
        FormSelectHoly.Instance.UpdateHolyModule(HolyType);
    }

    /// <summary>
    /// InsertUpdate uses FormSelectHoly's ShowForm values, with 1 meaning update. The row is made
    /// clickable, its icon shown and its name label hidden, and the effect text is taken for the
    /// given level rather than from info.
    /// </summary>
    public void SetValue(GuildHolyInfo info, int InsertUpdate, int currentHolyType, int currentHolyLevel)
    {
        ID = info.ID;
        this.HolyName = info.Name;
        if (this.boxCollider != null)
        {
            this.boxCollider.enabled = true;
        }
        this.HolyType = info.HolyType;

        if (icon != null)
        {
            icon.spriteName = FormCommonDatas.Instance.GetHolyIconSpriteName(info.HolyType);
            icon.MakePixelPerfect();
        }
        if (iconGO != null)
        {
            iconGO.SetActive(true);
        }
        if (iconGOBg != null)
        {
            iconGOBg.SetActive(true);
        }
        if (currentHoly != null)
        {
            currentHoly.SetActive(false);
        }
        if (txtName != null)
        {
            txtName.gameObject.SetActive(false);
        }
        GuildHolyInfo gInfo = GuildHolyDetailConfigDB.Instance.GetInfo(info.HolyType, currentHolyLevel);
        EffectText = gInfo.EffectText;
        if (txtEffectText != null)
        {
            txtEffectText.text = EffectText;
        }

        //update or insert
        if (InsertUpdate == 1)//update
        {
            // In update mode the row for the guild's current, nonzero holy type is marked as
            // current and its collider disabled; e.g. currentHolyType 3 locks only the row whose
            // HolyType is 3.
            if (info.HolyType != 0 && info.HolyType == currentHolyType)//当前已是
            {
                if (this.boxCollider != null)
                {
                    this.boxCollider.enabled = false;
                }
                if (currentHoly != null)
                {
                    currentHoly.SetActive(true);
                }
            }
            else
            {

            }
        }
        else//insert
        {

        }
    }

    /// <summary>
    /// Hides and blanks the row and disables its collider; ID, HolyName and HolyType keep their old
    /// values.
    /// </summary>
    public void ClearValue()
    {
        if (this.boxCollider != null)
        {
            this.boxCollider.enabled = false;
        }
        if (this.txtName != null)
        {
            this.txtName.text = string.Empty;
        }
        if (this.txtEffectText != null)
        {
            this.txtEffectText.text = string.Empty;
        }
        if (currentHoly != null)
        {
            currentHoly.SetActive(false);
        }
        if (iconGO != null)
        {
            iconGO.SetActive(false);
        }
        if (iconGOBg != null)
        {
            iconGOBg.SetActive(false);
        }

    }
}
