/*
 * On click, looks up the item whose UID is slot in ItemListTemp and calls DisableUIfixSlot. It
 * then turns its own check mark on and passes the item to SelectSlot, which gets null if the UID
 * is absent.
 */
using UnityEngine;

/// <summary>
/// 强化/鉴定/洗练/神佑界面左侧列表中的一个物品格子，点击后选中该物品
/// </summary>
public class UIEnhanceSlot : MonoBehaviour
{
    public int slot;            //物品的UID
    public UISprite icon;
    public UIWidget background;
    public UILabel label;
    public UISprite UIcheck;

    void OnClick()
    {
        InvGameItem item;
        ItemListTemp.Instance.ItemList.TryGetValue(slot, out item);
        UIEnhancePanel.Instance.DisableUIfixSlot();
        UIcheck.enabled = true;
        UIEnhancePanel.Instance.SelectSlot(item);
    }
}
