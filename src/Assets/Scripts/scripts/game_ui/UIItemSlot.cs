/*
 * Base class for NGUI inventory slots. UpdateItem draws the item a subclass exposes, and drag
 * events move it through one static cursor shared by all slots. A drag records the source slot and
 * item on the cursor, and DoPickup decides whether they stay there. A drop on a slot asks
 * IsCanDrop and then DoDropdown. The cursor is emptied whatever they return, so nothing stays held
 * after a drop.
 */
using UnityEngine;

/// <summary>
/// 物品格子基类：显示一个物品（图标、品质底色、堆叠数量），并处理拖拽拾取与放下。
/// 子类决定格子里是什么物品（observedItem）、格子类型、能否放下，以及拾取/放下时做什么。
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>
    /// 拖拽来源的格子类型
    /// </summary>
    public enum DragFrom
    {
        kskAwardItem,
    }

    /// <summary>
    /// 鼠标上正在拖动的东西：一个物品，或一个技能（天赋ID）
    /// </summary>
    public class CursorItem
    {
        public InvGameItem draggedItem;
        /// <summary>
        /// Holds the talent ID for a skill drag and 0 for an item drag.
        /// </summary>
        public int nValue;
        public UIItemSlot oldPosition;
        private bool m_isItem;
        private bool m_exist;

        public bool IsExist
        {
            get { return m_exist; }
        }

        public bool IsItem
        {
            get { return m_isItem; }
        }

        /// <summary>
        /// oldPosition is left as it is, because OnDrag sets it before calling this.
        /// </summary>
        public void SetItem(InvGameItem item)
        {
            draggedItem = item;
            nValue = 0;
            m_isItem = true;
            m_exist = true;
        }

        public void SetSkillItem(int talentID)
        {
            draggedItem = null;
            nValue = talentID;
            m_isItem = false;
            m_exist = true;
        }

        /// <summary>
        /// 物品已被放下处理，鼠标上清空
        /// </summary>
        public void CleanItem()
        {
            draggedItem = null;
            nValue = 0;
            m_isItem = false;
            m_exist = false;
            // Clearing oldPosition too means the cursor keeps no reference to the source slot.
            oldPosition = null;
        }

        /// <summary>
        /// 物品回到原来的格子（拾取时并未从原处移走，所以只需清空鼠标）
        /// </summary>
        public void ReturnItem()
        {
            CleanItem();
        }
    }

    /// <summary>
    /// Shared by all slots, so only one thing can be dragged at a time.
    /// </summary>
    public static CursorItem s_cursorItem = new CursorItem();

    public UISprite icon;
    public UISprite background;
    public UILabel label;

    public UIItemSetBase ItemSets;

    /// <summary>
    /// Cached by UpdateItem. OnDrag uses this copy, so a slot not refreshed since its item changed
    /// drags the old value.
    /// </summary>
    protected InvGameItem mItem;

    protected abstract InvGameItem observedItem { get; }

    public abstract void OnTooltip(bool show);

    public abstract bool IsCanDrop();

    public abstract int GetSlotType();

    protected abstract bool DoPickup();

    protected abstract bool DoDropdown();

    /// <summary>
    /// 重新读取格子里的物品并刷新显示
    /// </summary>
    public void UpdateItem()
    {
        mItem = observedItem;
        if (mItem != null && mItem.baseItem != null)
        {
            if (icon != null)
            {
                icon.atlas = mItem.baseItem.iconAtlas;
                icon.spriteName = mItem.baseItem.iconName;
                icon.enabled = true;
            }
            if (background != null)
            {
                background.color = mItem.ItemColor;
                background.enabled = true;
            }
            if (label != null)
            {
                // A stack of 5 shows "5", and a single item shows nothing.
                label.text = mItem.CountOfStack > 1 ? mItem.CountOfStack.ToString() : string.Empty;
            }
        }
        else
        {
            if (icon != null)
            {
                icon.enabled = false;
            }
            if (background != null)
            {
                // For an empty slot the background only goes back to white and stays enabled,
                // unlike the icon.
                background.color = Color.white;
            }
            if (label != null)
            {
                label.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 开始拖动：把格子里的物品放到鼠标上，由子类决定是否允许拾取
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        // A drag while the cursor already holds something is ignored, so the first picked thing
        // stays until it is dropped.
        if (s_cursorItem.IsExist)
        {
            return;
        }
        s_cursorItem.oldPosition = this;
        // An empty slot still becomes oldPosition, but the cursor stays empty unless DoPickup
        // fills it.
        if (mItem != null)
        {
            s_cursorItem.SetItem(mItem);
        }
        if (!DoPickup())
        {
            // A refused pickup empties the cursor, including oldPosition.
            s_cursorItem.ReturnItem();
        }
    }

    /// <summary>
    /// 在格子上放下鼠标上的东西
    /// </summary>
    void OnDrop(GameObject go)
    {
        if (!s_cursorItem.IsExist)
        {
            return;
        }
        // Because of short-circuit evaluation, DoDropdown runs only when IsCanDrop allows the
        // drop.
        if (!IsCanDrop() || !DoDropdown())
        {
            s_cursorItem.ReturnItem();
            return;
        }
        // If DoDropdown left the cursor filled, it is emptied here.
        if (s_cursorItem.IsExist)
        {
            s_cursorItem.ReturnItem();
        }
    }
}
