/*
 * Displays one goods cell: ShowUI and HideUI switch the icon and background on and off, with
 * HideUI also blanking both labels. SetValue fills the icon, name, count and background tint from
 * an item definition.
 */
using UnityEngine;

public class DR_FormCRGoodsTable : MonoBehaviour
{
    public UILabel txtName;
    public UISprite imgIcon;
    public UIWidget background;
    public UILabel lblCount;

    public void ShowUI()
    {
        bool v = true;
        if (imgIcon != null) imgIcon.gameObject.SetActive(v);
        if (background != null) background.gameObject.SetActive(v);
    }

    public void HideUI()
    {
        bool v = false;
        if (imgIcon != null) imgIcon.gameObject.SetActive(v);
        if (background != null) background.gameObject.SetActive(v);
        if (lblCount != null) lblCount.text = string.Empty;
        if (txtName != null) txtName.text = string.Empty;
    }

    public void SetValue(GoodsInfo info, ItemBase bTmp)
    {
        if (imgIcon != null)
        {
            imgIcon.atlas = bTmp.iconAtlas;
            imgIcon.spriteName = bTmp.iconName;
        }
        if (txtName != null)
        {
            txtName.text = bTmp.name;
        }
        if (lblCount != null)
        {
            // Concatenating with the empty string turns the count into text, so 0 shows as "0".
            lblCount.text = string.Empty + info.num;
        }
        if (background != null)
        {
            // The background takes the item's icon colour, and it is switched on whenever an item
            // is given.
            background.color = bTmp != null ? bTmp.iconColor : Color.white;
            background.enabled = bTmp != null ? true : false;
        }
    }
}
