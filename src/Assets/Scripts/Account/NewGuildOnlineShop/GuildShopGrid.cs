/*
 * Lays out the guild shop's item slots under an NGUI grid. RefreshSlots reuses slots it has
 * already made and creates missing ones from the template. It shows only the first targetCount
 * slots, refreshes each one and then flags the grid to reposition. SetClean blanks the shown
 * contents of every created slot without hiding it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 格子部分的商店格子
/// </summary>
public class GuildShopGrid : MonoBehaviour
{

    //格子item
    public GameObject m_template;

    //格子队列
    private Dictionary<string, GuildShopItemSlot> m_slots;
    //ngui格子
    private UIGrid m_grid;

    void Awake()
    {
        m_slots = new Dictionary<string, GuildShopItemSlot>();
        m_grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }

    /// <summary>
    /// 清空所有格子
    /// </summary>
    public void SetClean()
    {

        foreach (var v in m_slots)
        {
            v.Value.Clean();
        }
    }

    /// <summary>
    /// 给对应序号的格子填入对应的item
    /// </summary>
    /// <param name="targetCount"></param>
    public void RefreshSlots(int targetCount)
    {
        if (m_template != null)
        {
            //重新添加物品
            int count = Mathf.Max(targetCount, this.transform.childCount);
            string name = string.Empty;
            GuildShopItemSlot slot = null;

            for (int i = 0; i < count; ++i)
            {
                // The key is the template name plus i+1000, so index 3 of a template named Item
                // becomes Item1003; the same position maps to the same slot on every refresh.
                name = m_template.name + (i + 1000).ToString();

                if (m_slots.ContainsKey(name))
                {
                    slot = m_slots[name];
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(this.gameObject, m_template);
                    obj.name = name;

                    slot = obj.GetComponent(typeof(GuildShopItemSlot)) as GuildShopItemSlot;
                    // Set once at creation, this index is what the slot later uses to ask the shop
                    // for its item.
                    slot.nIndexOfShop = i;//格子序号
                    m_slots[name] = slot;
                }

                slot.gameObject.SetActive(i < targetCount);
                slot.Refresh();
            }
        }

        //标记格子 更改 更新格子样式
        m_grid.repositionNow = true;
    }
}
