/*
 * Fills one reward slot. The amount decides whether the icon is visible and what the count label
 * reads. A valid item id then pulls the icon sprite and the name from the game's item database.
 */
using UnityEngine;

public class Form_AMF_ItemRow : MonoBehaviour
{
    public UISprite icon;
    public UILabel name;
    public UILabel count;

    public void SetValue(int itemID,int amount)
    {
        //数量大于0时 显示物品
        if (amount > 0)
        {
            Show_Icon();
            if (null != count)
            {
                count.text = ""+amount;
            }
        }
        else
        {
            Hide_Icon();
            if (null != count)
            {
                count.text = "";
            }
            if (null != name)
            {
                name.text = "";
            }
        }
        // Ids of zero or below stop here, so the icon keeps its previous sprite. With amount zero
        // and a found item, the name label is filled again below even though the icon stays
        // hidden.
        if (itemID <= 0)
        {
            return;
        }
        ItemBase itemBase = GameConfig.Instance.ItemDatabase.FindItemByID(itemID);
        if (null != icon && null != itemBase)
        {
            icon.atlas = itemBase.iconAtlas;
            icon.spriteName = itemBase.iconName;
            icon.MakePixelPerfect();
            if (null != name)
            {
                name.text = itemBase.name;
            }
        }
    }
    private void Hide_Icon()
    {
        if (null != icon)
        {
            icon.gameObject.SetActive(false);
        }
    }
    private void Show_Icon()
    {
        if (null != icon)
        {
            icon.gameObject.SetActive(true);
        }
    }
}
