/*
 * Keeps a grid of UIEnhanceSlot children in step with the items in ItemListTemp. RefreshGrid gets
 * the slot count from IdentifyCalculate, and FillGrid adds or destroys children to match it.
 * FillGrid then fills the slots in child order, one item each, and registers each slot's check
 * object with the UIEnhancePanel singleton, which must exist before any refresh.
 */
using UnityEngine;

/// <summary>
/// 鉴定界面的可鉴定装备列表
/// </summary>
public class UIIdentifyGrid : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid()
    {
        FillGrid(gameObject, m_template, IdentifyCalculate.GetItemAmount());
    }

    //按 ItemListTemp 中的物品生成并刷新 UIEnhanceSlot 格子
    public static void FillGrid(GameObject grid, GameObject template, int count)
    {
        // The check list is rebuilt from empty, so it ends up with one entry per slot filled
        // below, in child order.
        UIEnhancePanel.Instance.UIenhanceSlotcheck.Clear();

        int cur = grid.transform.childCount;
        if (count > cur)
        {
            for (int i = 0; i < count - cur; i++)
            {
                NGUITools.AddChild(grid, template);
            }
        }
        else if (cur > count)
        {
            for (int i = 0; i < cur - count; i++)
            {
                // Always removes child 0, because DestroyImmediate takes it out of the hierarchy
                // at once and the next child moves up to index 0; for example, 5 children and a
                // count of 3 run this twice.
                Object.DestroyImmediate(grid.transform.GetChild(0).gameObject);
            }
        }

        int index = 0;
        if (template != null && grid.transform.childCount > 0)
        {
            foreach (InvGameItem item in ItemListTemp.Instance.ItemList.Values)
            {
                // When ItemList has more items than there are children, the extra items get no
                // slot.
                if (index >= grid.transform.childCount)
                {
                    break;
                }
                UIEnhanceSlot slot = grid.transform.GetChild(index).gameObject.GetComponent<UIEnhanceSlot>();
                index++;
                UIEnhancePanel.Instance.UIenhanceSlotcheck.Add(slot.UIcheck);
                slot.slot = item.ItemUID;
                slot.icon.enabled = true;
                slot.icon.atlas = item.baseItem.iconAtlas;
                slot.icon.spriteName = item.baseItem.iconName;
                slot.icon.MakePixelPerfect();
                slot.background.color = item.ItemColor;
                slot.background.enabled = true;
                slot.label.text = item.IsOnEquip ? "E" : string.Empty;
            }
        }

        UIEnhancePanel.Instance.DisableUIfixSlot();
        UITable table = grid.GetComponent<UITable>();
        if (table != null)
        {
            table.repositionNow = true;
        }
    }
}
